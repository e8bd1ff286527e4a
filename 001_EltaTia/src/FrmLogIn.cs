/*
 * Login dialog whose OK button checks the entered ID and password with Program.CheckLogIn. On
 * success it sets DialogResult.OK and closes. On failure it shows a LogInNG message, moves focus
 * back to the password box and stays open. Cancel relies on the designer's DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace EltaTia
{
    /// <summary>
    /// ログイン画面（照合に成功したときだけ DialogResult.OK で閉じる）
    /// </summary>
    public partial class FrmLogIn : Form
    {
        public FrmLogIn()
        {
            InitializeComponent();

            // Replaces the designer's placeholder title with the running version.
            Text = "3要素表示ソフトウェア V" + Program.Version;
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                if (Program.CheckLogIn(Txt_LogInId.Text, Txt_Password.Text))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                // The using block disposes the modal message form once the user closes it.
                using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.LogInNG))
                {
                    lfrmMessage.ShowDialog(this);
                }
                Txt_Password.Focus();
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }
    }
}
