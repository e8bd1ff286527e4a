/*
 * Never-shown owner window that is always on top and kept out of the taskbar, so message boxes
 * owned by it appear above other windows.
 */
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// メッセージボックスを最前面に出すための、表示しない最前面のオーナー画面
    /// </summary>
    public class FormDummy : Form
    {
        public FormDummy()
        {
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
