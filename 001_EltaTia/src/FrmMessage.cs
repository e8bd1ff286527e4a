using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace EltaTia
{
    /// <summary>
    /// Description: 運転状況グラフ表示システム メッセージ表示
    /// </summary>    
    public partial class FrmMessage : Form
    {
        private const string TIT_LOG_IN_NG = "パスワード不一致";
        private const string MES_LOG_IN_NG = "ログインIDまたはパスワードが間違っています。";
        private const string TIT_SEARCH_NONE = "検索";
        private const string MES_SEARCH_NONE = "検索しましたが、指定するデータが見つかりませんでした。";
        private const string TIT_SEARCH_NG = "検索失敗";
        private const string MES_SEARCH_NG1 = "運行データの読み込みに異常が発生しました。";
        private const string MES_SEARCH_NG2 = "一部表示されていない運行データがあります。";
        private const string TIT_SEARCH_5000 = "エラー";    
        private const string MES_SEARCH_5000 = "5000件に達したので検索を終了します。";
        private const string TIT_PRINT_NG = "エラー";
        private const string MES_PRINT_NG = "印刷可能なデバイスはありません。";
        private const string TIT_DELETE = "削除";
        private const string MES_DELETE1 = "選択したデータを削除します。よろしいですか？";
        private const string MES_DELETE2 = "※52週経過していないデータは削除せずに残ります。";
        private const string TIT_READ_NG = "エラー";
        private const string MES_READ_NG = "運行データの読み込みに失敗しました。";

        public enum MessageType
        {
            LogInNG,
            SearchNone,
            SearchNG,
            Search5000,
            PrintNG,
            Delete,
            ReadNG
        }

        private MessageType mType;

        public FrmMessage(MessageType type)
        {
            InitializeComponent();

            mType = type;
        }

        private void FrmMessage_Load(object sender, EventArgs e)
        {
            try
            {
                switch (mType)
                {
                    case MessageType.LogInNG:
                        this.Text = TIT_LOG_IN_NG;
                        Lbl_Message1.Text = MES_LOG_IN_NG;
                        Lbl_Message2.Text = "";
                        break;
                    case MessageType.SearchNone:
                        this.Text = TIT_SEARCH_NONE;
                        Lbl_Message1.Text = MES_SEARCH_NONE;
                        Lbl_Message2.Text = "";
                        break;
                    case MessageType.SearchNG:
                        this.Text = TIT_SEARCH_NG;
                        Lbl_Message1.Text = MES_SEARCH_NG1;
                        Lbl_Message2.Text = MES_SEARCH_NG2;
                        break;
                    case MessageType.Search5000:
                        this.Text = TIT_SEARCH_5000;
                        Lbl_Message1.Text = MES_SEARCH_5000;
                        Lbl_Message2.Text = "";
                        break;
                    case MessageType.PrintNG:
                        this.Text = TIT_PRINT_NG;
                        Lbl_Message1.Text = MES_PRINT_NG;
                        Lbl_Message2.Text = "";
                        break;
                    case MessageType.Delete:
                        this.Text = TIT_DELETE;
                        Lbl_Message1.Text = MES_DELETE1;
                        Lbl_Message2.Text = MES_DELETE2;
                        Lbl_Message2.ForeColor = System.Drawing.Color.Red;
                        break;
                    case MessageType.ReadNG:
                        this.Text = TIT_READ_NG;
                        Lbl_Message1.Text = MES_READ_NG;
                        Lbl_Message2.Text = "";
                        break;

                }

                Int32 iWidth;

                if (Lbl_Message1.Width > Lbl_Message2.Width)
                {
                    iWidth = Lbl_Message1.Width;
                }
                else
                {
                    iWidth = Lbl_Message2.Width;
                }

                this.Width = iWidth + 50;

                Lbl_Message1.Left = 25;
                Lbl_Message2.Left = 25;

                if (mType == MessageType.Delete)
                {
                    Btn_OK.Visible = true;
                    Btn_Cancel.Visible = true;

                    Btn_OK.Left = (this.Width - (Btn_OK.Width + Btn_Cancel.Width + 20)) / 2;
                    Btn_Cancel.Left = Btn_OK.Left + Btn_OK.Width + 20;
                }
                else
                {
                    Btn_OK.Visible = true;
                    Btn_Cancel.Visible = false;
                    Btn_OK.Left = (this.Width - Btn_OK.Width) / 2;
                }


            }
            catch (Exception ex)
            {

                Program.Log.WriteError(ex.Message, System.Reflection.MethodBase.GetCurrentMethod());
#if DEBUG
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
#endif


            }

        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {

                Program.Log.WriteError(ex.Message, System.Reflection.MethodBase.GetCurrentMethod());
#if DEBUG
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
#endif

            }
        }

        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {

                Program.Log.WriteError(ex.Message, System.Reflection.MethodBase.GetCurrentMethod());
#if DEBUG
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
#endif

            }
        }
    }
}
