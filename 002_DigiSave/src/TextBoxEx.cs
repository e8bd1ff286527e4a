/*
 * A TextBox whose copy, cut and paste can each be blocked through flags. It intercepts three
 * window message numbers before the base control handles them.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace DigiSave
{
    public class TextBoxEx : TextBox
    {

        /// <summary>
        /// All three flags start true, so the control acts as a plain TextBox until a caller clears
        /// one.
        /// </summary>
        public TextBoxEx()
        {
            AllowCopy = true;
            AllowCut = true;
            AllowPaste = true;
        }

        /// <summary>
        /// 複写を許可する
        /// </summary>
        public bool AllowCopy { get; set; }

        /// <summary>
        /// 切り取りを許可する
        /// </summary>
        public bool AllowCut { get; set; }

        /// <summary>
        /// 貼り付けを許可する
        /// </summary>
        public bool AllowPaste { get; set; }

        /// <summary>
        /// メッセージ処理をオーバーライド
        /// </summary>
        /// <param name="m"></param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // Returning early swallows the message, so the base TextBox never performs the action.
            // Message 769 is gated by AllowCopy, 768 by AllowCut and 770 by AllowPaste, and every
            // other message passes through.
            if (m.Msg == 769 && !AllowCopy)
            {
                return;
            }
            if (m.Msg == 768 && !AllowCut)
            {
                return;
            }
            if (m.Msg == 770 && !AllowPaste)
            {
                return;
            }
            base.WndProc(ref m);
        }
    }
}
