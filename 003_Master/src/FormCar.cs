/*
 * Dialog for entering or editing one vehicle record: an ID, a number and five area fields. The
 * caller sets ForEdit, the value properties and CheckCarIdFunction before showing it. Load copies
 * the properties into the text boxes only when editing. OK validates the input in order, writes
 * the text back to the properties and closes with DialogResult.OK. Cancel closes without touching
 * them.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Master
{
    public partial class FormCar : Form
    {
        public FormCar()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which sets Pattern to null.
            this.textId.Pattern = "^[0-9]*$";
        }

        public string Id { get; set; }
        public string Number { get; set; }
        public string Area1 { get; set; }
        public string Area2 { get; set; }
        public string Area3 { get; set; }
        public string Area4 { get; set; }
        public string Area5 { get; set; }

        public bool ForEdit { get; set; }

        public delegate bool CheckCarId(bool edit, string id);
        /// <summary>
        /// Called by buttonOk_Click without a null check, so it must be assigned first; a false
        /// return means the ID is already registered.
        /// </summary>
        public CheckCarId CheckCarIdFunction;

        private void FormCar_Load(object sender, EventArgs e)
        {
            if (this.ForEdit)
            {
                this.textId.Text = Id;
                this.textNumber.Text = Number;
                this.textArea1.Text = Area1;
                this.textArea2.Text = Area2;
                this.textArea3.Text = Area3;
                this.textArea4.Text = Area4;
                this.textArea5.Text = Area5;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.textId.Text))
            {
                MessageBox.Show("車両IDを入力してください。", "車両情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textId.Focus();
                return;
            }
            // Requires exactly ten ASCII digits: "123456789" fails, and so do full-width digits
            // that the KeyPress filter lets through.
            if (!Regex.IsMatch(this.textId.Text, "^[0-9]{10}$"))
            {
                MessageBox.Show("車両IDは半角数字10文字で設定してください。", "車両情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textId.Focus();
                return;
            }
            // On a duplicate ID, focus stays where it is, unlike the other checks.
            if (!this.CheckCarIdFunction(this.ForEdit, this.textId.Text))
            {
                MessageBox.Show("入力された車両IDは既に登録されています。", "車両情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (this.textNumber.Text.Length > 32)
            {
                MessageBox.Show("車両番号は32文字以内で設定してください。", "車両情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textNumber.Focus();
                return;
            }

            TextBox[] texts = new TextBox[] {
                this.textArea1,
                this.textArea2,
                this.textArea3,
                this.textArea4,
                this.textArea5
            };

            for (int i = 0; i < texts.Length; i++ )
            {
                // Empty area fields are allowed; only text longer than 16 characters is rejected,
                // and the message numbers the field from 1.
                if (!String.IsNullOrEmpty(texts[i].Text) && texts[i].Text.Length > 16)
                {
                    MessageBox.Show(String.Format("運行区域{0}は16文字以内で設定してください。", i + 1), "車両情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    texts[i].Focus();
                    return;
                }
            }
            // Properties change only after every check passes, so Cancel or a failed check leaves
            // the caller's values intact.
            this.Id = this.textId.Text;
            this.Number = this.textNumber.Text;
            this.Area1 = this.textArea1.Text;
            this.Area2 = this.textArea2.Text;
            this.Area3 = this.textArea3.Text;
            this.Area4 = this.textArea4.Text;
            this.Area5 = this.textArea5.Text;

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
            // Control characters such as Backspace stay allowed, so the ID can still be edited.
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
