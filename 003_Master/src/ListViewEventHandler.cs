/*
 * Draws a ListView's rows by hand through its owner-draw events, which WinForms raises only when
 * the control's OwnerDraw is set. The constructor stores default colours and subscribes two
 * handlers: DrawColumnHeader, which leaves headers to default drawing, and DrawItem. DrawItem
 * paints each row's background in alternating or selection colours, draws a dotted focus rectangle
 * and optional grid lines, then calls DrawSubItem itself for every cell to draw the text. The
 * colour and grid properties are read on every draw, so changing them takes effect at the next
 * repaint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Master
{
    public class ListViewEventHandler
    {
        public ListView Target { get; set; }
        public bool DrawGridLines { get; set; }
        public Color GridLineColor { get; set; }
        public Color FocusLineColor { get; set; }
        public Color BackColorOnEvenRow { get; set; }
        public Color ForeColorOnEvenRow { get; set; }
        public Color BackColorOnOddRow { get; set; }
        public Color ForeColorOnOddRow { get; set; }
        public Color BackColorOnSelect { get; set; }
        public Color ForeColorOnSelect { get; set; }

        public ListViewEventHandler(ListView target, bool checkListView)
        {
            this.Target = target;

            this.DrawGridLines = false; // Since it is unnecessary normally.
            this.GridLineColor = Color.LightGray;
            this.FocusLineColor = Color.Black;
            this.BackColorOnEvenRow = Color.White;
            this.ForeColorOnEvenRow = Color.Black;
            // Even and odd rows default to the same white, so rows do not visibly alternate until
            // one of the pairs is changed.
            this.BackColorOnOddRow = Color.White;
            this.ForeColorOnOddRow = Color.Black;
            this.BackColorOnSelect = SystemColors.Highlight;
            this.ForeColorOnSelect = SystemColors.HighlightText;

            target.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(DrawColumnHeader);
            target.DrawItem += new DrawListViewItemEventHandler(DrawItem);
        }

        public void DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        public void DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Mono's ListViewItem repaints on every colour set, even to the same colour, so a colour
            // is set only when it changes; otherwise each draw requests the next one.
            if (e.Item.Selected)
            {
                if (e.Item.BackColor != BackColorOnSelect) e.Item.BackColor = BackColorOnSelect;
                if (e.Item.ForeColor != ForeColorOnSelect) e.Item.ForeColor = ForeColorOnSelect;
                e.DrawBackground();
            }
            else
            {
                // Index 1, the second row, takes the EvenRow colours and index 0 takes the OddRow
                // colours, so the names count rows from one.
                Color backColor = ((e.ItemIndex % 2 == 1) ? BackColorOnEvenRow : BackColorOnOddRow);
                Color foreColor = ((e.ItemIndex % 2 == 1) ? ForeColorOnEvenRow : ForeColorOnOddRow);
                if (e.Item.BackColor != backColor) e.Item.BackColor = backColor;
                if (e.Item.ForeColor != foreColor) e.Item.ForeColor = foreColor;
                e.DrawBackground();
            }

            // Focused Item
            Color lineColor = FocusLineColor;
            // The focus rectangle is drawn on every row; on rows that should not show it, its
            // colour is set to that row's background so it cannot be seen.
            ListView listView = (ListView)sender;

            // Only the focused item of a focused list keeps FocusLineColor; when the list lacks
            // focus, even the focused item's rectangle is hidden.
            if (listView.Focused)
            {
                if (!e.Item.Focused)
                {
                    if (e.Item.Selected)
                    {
                        lineColor = BackColorOnSelect;
                    }
                    else
                    {
                        lineColor = ((e.ItemIndex % 2 == 1) ? BackColorOnEvenRow : BackColorOnOddRow);
                    }
                }
            }
            else
            {
                if (e.Item.Selected)
                {
                    lineColor = BackColorOnSelect;
                }
                else
                {
                    lineColor = ((e.ItemIndex % 2 == 1) ? BackColorOnEvenRow : BackColorOnOddRow);
                }
            }

            using (Pen pen = new Pen(lineColor, (float)1))
            {
                pen.DashStyle = DashStyle.Dot;
                Rectangle focusedRect = e.Bounds;
                // Shrinks the rectangle by 1 pixel on the left and right and by 2 on the top and
                // bottom, so 100 by 20 bounds give a 98 by 16 outline inside the row.
                focusedRect.Inflate(-1, -2);
                e.Graphics.DrawRectangle(pen, focusedRect);
            }

            if (DrawGridLines)
            {
                using (Pen pen = new Pen(GridLineColor, (float)1))
                {
                    pen.DashStyle = DashStyle.Solid;
                    e.Graphics.DrawLine(pen,
                        new Point(e.Bounds.Left, e.Bounds.Top),
                        new Point(e.Bounds.Right, e.Bounds.Top));
                    e.Graphics.DrawLine(pen,
                        new Point(e.Bounds.Left, e.Bounds.Bottom),
                        new Point(e.Bounds.Right, e.Bounds.Bottom));
                }
            }

            // Cells are drawn from here, with no DrawSubItem event subscribed, so the text uses
            // the item colours set just above in this same call.
            for (int i = 0; i < e.Item.SubItems.Count; i++)
            {
                // The first subitem's bounds can span the whole row, so it is cut to the first column.
                Rectangle bounds = e.Item.SubItems[i].Bounds;
                if (i == 0) { bounds.Width = listView.Columns[0].Width; }
                DrawSubItem(sender, new DrawListViewSubItemEventArgs(e.Graphics, bounds, e.Item,
                    e.Item.SubItems[i], e.ItemIndex, i, null, e.State));
            }
        }

        /// <summary>
        /// Draws one cell: an optional vertical grid line at its right edge, inset 3 pixels from
        /// top and bottom, then its text in the item's ForeColor and the list's font, left aligned,
        /// vertically centred and not wrapped.
        /// </summary>
        public void DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (DrawGridLines)
            {
                using (Pen pen = new Pen(GridLineColor, (float)1))
                {
                    pen.DashStyle = DashStyle.Solid;
                    e.Graphics.DrawLine(pen,
                    new Point(e.Bounds.Right, e.Bounds.Top + 3),
                    new Point(e.Bounds.Right, e.Bounds.Bottom - 3));
                }
            }

            using (SolidBrush brush = new SolidBrush(e.Item.ForeColor))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.FormatFlags = StringFormatFlags.NoWrap;

                    Rectangle rect = e.Bounds;
                    // The offset moves the box 2 pixels right and the width cut keeps its right
                    // edge fixed; bounds at x 10 with width 80 become x 12 with width 78, still
                    // ending at 90.
                    rect.Offset(2, 0); // 2px(left-end side)
                    rect.Width -= 2; // 2px(left-end & right-end side)

                    e.Graphics.DrawString(e.SubItem.Text, ((ListView)sender).Font, brush, rect, format);
                }
            }
        }
    }
}
