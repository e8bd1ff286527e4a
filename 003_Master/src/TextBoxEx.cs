/*
 * A TextBox that filters input at the window-message level. It can block copy, cut and paste, and
 * when Pattern is set it drops typed characters and pasted text that the regular expression
 * rejects. WndProc sends WM_CHAR to OnChar and WM_PASTE to OnPaste, and passes every other message
 * to the base control.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Master
{
    public class TextBoxEx : TextBox
    {
        public TextBoxEx()
        {
            this.AllowCopy = true;
            this.AllowCut = true;
            this.AllowPaste = true;
        }

        public bool AllowCopy { get; set; }

        public bool AllowCut { get; set; }

        public bool AllowPaste { get; set; }

        /// <summary>
        /// Tested against each typed character alone and against the whole pasted string, so
        /// "^[0-9]$" lets digits be typed but rejects pasting "12".
        /// </summary>
        public string Pattern { get; set; }

        private const int WM_CHAR = 0x0102;
        private const int WM_CUT = 0x0300;
        private const int WM_COPY = (WM_CUT + 1);
        private const int WM_PASTE = (WM_CUT + 2);

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPY && !AllowCopy)
            {
                return;
            }
            else if (m.Msg == WM_CUT && !AllowCut)
            {
                return;
            }
            else if (m.Msg == WM_PASTE)
            {
                // When AllowPaste is false, the paste message is swallowed here whether or not
                // Pattern is set.
                if (AllowPaste && string.IsNullOrEmpty(Pattern))
                {
                    // With no Pattern the default paste runs.
                    base.WndProc(ref m);
                }
                else if (AllowPaste)
                {
                    // With a Pattern, text is inserted only through OnPaste.
                    OnPaste(new EventArgs());
                }
                return;
            }
            else if (m.Msg == WM_CHAR)
            {
                KeyPressEventArgs e = new KeyPressEventArgs((char)(int)m.WParam);
                OnChar(e);

                // A rejected character is dropped simply by not passing its message on to the base
                // control.
                if (e.Handled)
                {
                    return;
                }
            }

            base.WndProc(ref m);
        }

        protected void OnChar(KeyPressEventArgs e)
        {
            // Control characters such as backspace always pass, so editing keys keep working under
            // any Pattern.
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            if (!string.IsNullOrEmpty(Pattern))
            {
                Regex regex = new Regex(Pattern);

                if (!regex.IsMatch(e.KeyChar.ToString()))
                {
                    e.Handled = true;
                }
            }
        }

        protected void OnPaste(EventArgs e)
        {
            if (!string.IsNullOrEmpty(Pattern))
            {
                IDataObject dataObject = Clipboard.GetDataObject();
                object data = (dataObject == null) ? null : dataObject.GetData(DataFormats.Text);
                // Empty or non-text clipboard content inserts nothing.
                string s = (data == null) ? null : data.ToString();

                if (!string.IsNullOrEmpty(s))
                {
                    Regex regex = new Regex(Pattern);

                    // IsMatch succeeds on a match anywhere in the text, so an unanchored "[0-9]"
                    // accepts "a1"; text that fails is not inserted and the box stays unchanged.
                    if (regex.IsMatch(s))
                    {
                        this.SelectedText = s;
                    }
                }
            }
        }
    }
}
