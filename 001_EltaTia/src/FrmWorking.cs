/*
 * Borderless-control message window that shows the given text and centres itself over its owner
 * when it loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EltaTia
{
    public partial class FrmWorking : Form
    {
        public FrmWorking(string message)
        {
            InitializeComponent();

            Text = "3要素表示ソフトウェア V" + Program.Version;
            Lbl_Message.Text = message;
        }

        /// <summary>
        /// Owner must be set before load, for example by Show(owner). A null Owner here throws a
        /// NullReferenceException.
        /// </summary>
        private void FrmWorking_Load(object sender, EventArgs e)
        {
            // 初期表示の座標をオーナーフォーム中央に設定
            Location = new Point( Owner.Location.X + (Owner.Width - Width) / 2, Owner.Location.Y + (Owner.Height - Height) / 2 );
        }
    }
}
