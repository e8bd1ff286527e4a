/*
 * Provides a dialog for entering or editing one driver ID and name. Before showing it, the caller
 * sets ForEdit, DriverId, DriverName and CheckDriverIdFunction. On OK, the checked text is copied
 * back to DriverId and DriverName, and DialogResult becomes OK. Keystrokes into the ID box are
 * filtered, and OK checks format, uniqueness and name length in that order.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Master
{
    public partial class FormDriver : Form
    {
        public FormDriver()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which sets textId.Pattern to null.
            this.textId.Pattern = "^[0-9]*$";
        }

        public string DriverId { get; set; }
        public string DriverName { get; set; }

        public bool ForEdit { get; set; }

        public delegate bool CheckDriverId(bool edit, string id);
        public CheckDriverId CheckDriverIdFunction;

        private void FormDriver_Load(object sender, EventArgs e)
        {
            if (this.ForEdit)
            {
                this.textId.Text = DriverId;
                this.textName.Text = DriverName;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.textId.Text))
            {
                MessageBox.Show("ドライバーIDを入力してください。", "運転者情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textId.Focus();
                return;
            }
            // The key filter does not guarantee this format. For example, "12345" passes the
            // filter but fails here. Char.IsDigit also accepts other Unicode digits, such as
            // full-width ones, which this pattern rejects.
            if (!Regex.IsMatch(this.textId.Text, "^[0-9]{10}$"))
            {
                MessageBox.Show("ドライバーIDは半角数字10文字で設定してください。", "運転者情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textId.Focus();
                return;
            }
            // The caller must assign the callback. ForEdit is passed so the owner can exempt the
            // record being edited.
            if (!this.CheckDriverIdFunction(this.ForEdit, this.textId.Text))
            {
                MessageBox.Show("入力されたドライバーIDは既に登録されています。", "運転者情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (this.textName.Text.Length > 32)
            {
                MessageBox.Show("運転者名は32文字以内で設定してください。", "運転者情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textName.Focus();
                return;
            }

            // The properties change only after every check passes, so Cancel leaves the caller's
            // values untouched.
            this.DriverId = this.textId.Text;
            this.DriverName = this.textName.Text;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void textId_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
            {
                e.Handled = false;
                return;
            }
            if (Char.IsDigit(e.KeyChar))
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }
    }
}
