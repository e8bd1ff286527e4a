/*
 * Turns on ListView double buffering in the constructor so that redrawing flickers less.
 */
using System.Windows.Forms;

namespace Master
{
    /// <summary>
    /// 描画をダブルバッファリングしてちらつきを抑えるリストビュー
    /// </summary>
    public class BufferedListView : ListView
    {
        public BufferedListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
