/*
 * Main menu form: each of its two buttons opens one master-maintenance form as a modal dialog
 * owned by this form.
 */
using System;
using System.Windows.Forms;

namespace Master
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class FormMain : Form
    {
        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 運転者マスタボタンのClickイベントメソッド
        /// </summary>
        private void buttonDriverMaster_Click(object sender, EventArgs e)
        {
            using (FormDriverMaster frm = new FormDriverMaster())
            {
                // A modal form is only hidden when closed, so the using block is what disposes it
                // after ShowDialog returns.
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// 車両マスタボタンのClickイベントメソッド
        /// </summary>
        private void buttonCarMaster_Click(object sender, EventArgs e)
        {
            using (FormCarMaster frm = new FormCarMaster())
            {
                frm.ShowDialog(this);
            }
        }
    }
}
