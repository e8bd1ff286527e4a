/*
 * Loads the driver master into the list view, lets the user add, edit and delete rows through a
 * FormDriver dialog, and writes the rows back with DriverMaster.SaveDriverList. The list view is
 * the only working copy: the buttons change rows only, and saving rebuilds a DriverMasterItem list
 * from them. Changed is set by add, remove and edits that alter a value, and cleared by a
 * successful save. On closing, it triggers a save prompt, and a failed save keeps the form open.
 * CheckDriverId is handed to the dialog as a callback so a new or edited ID is checked against the
 * current rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Master
{
    /// <summary>
    /// 運転者マスタ登録フォーム
    /// </summary>
    public partial class FormDriverMaster : Form
    {
        // 各リストビューアイテムの背景色を単一色で描画するためのイベントハンドラー
        private ListViewEventHandler listviewEventHandler;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public FormDriverMaster()
        {
            // InitializeComponent must run first because it creates listviewDriver, which the
            // drawing handler below wraps.
            InitializeComponent();
            // Starts unchanged; rows added later in Load do not touch this flag, so loading never
            // counts as an edit.
            Changed = false;
            // リストビューアイテムの背景色を単一色で描画するためのイベントハンドラーを登録
            listviewEventHandler = new ListViewEventHandler(listviewDriver, false);
            // 内容部の枠線を表示
            listviewEventHandler.DrawGridLines = true;
            // フォーカスしているラインの色を指定
            listviewEventHandler.FocusLineColor = Color.Gray;
            // 背景色
            listviewEventHandler.BackColorOnEvenRow = Color.LightGreen;
            // アイテム選択時の背景色
            listviewEventHandler.BackColorOnSelect = Color.Blue;
            // アイテム選択時の前景色
            listviewEventHandler.ForeColorOnSelect = Color.White;
        }

        /// <summary>
        /// 運転者マスタ変更有無を示すプロパティ
        /// </summary>
        public bool Changed
        {
            get; set;
        }

        /// <summary>
        /// Loadイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>運転者マスタを読込んでリストビューに表示します。</para>
        /// </remarks>
        private void FormDriverMaster_Load(object sender, EventArgs e)
        {
            // The rows are shown first, and any read problems are reported afterwards in a
            // warning.
            List<DriverMasterItem> driverList = DriverMaster.GetDriverList();

            foreach (DriverMasterItem item in driverList)
            {
                listviewDriver.Items.Add(new ListViewItem(new string[] { item.Id, item.Name }));
            }

            // エラーあり
            if (DriverMaster.ReadError != DriverMaster.ErrorNumber.None)
            {
                // ReadError is tested bit by bit, so several problems can be gathered into a
                // single message box.
                string errorMessage = string.Empty;

                // エラーメッセージ生成
                // IDの重複
                if ((DriverMaster.ReadError & DriverMaster.ErrorNumber.DuplicateId) != 0)
                {
                    errorMessage = DriverMaster.ErrorMessage.DuplicateId;
                    // For example, with the DuplicateId and ExceededCount bits both set, the text
                    // is the duplicate message, a line with the offending ID in parentheses, a
                    // blank line, then the count message.
                    errorMessage += "\r\n（" + DriverMaster.ErrorIdByDuplicate + "）";
                }
                // IDの不正
                if ((DriverMaster.ReadError & DriverMaster.ErrorNumber.IrregularityId) != 0)
                {
                    // The blank-line separator is added only when text already exists, so the
                    // message never starts with empty lines.
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    errorMessage += DriverMaster.ErrorMessage.IrregularityId;
                    errorMessage += "\r\n（" + DriverMaster.ErrorIdByIrregularity + "）";
                }
                // IDの長さオーバー
                if ((DriverMaster.ReadError & DriverMaster.ErrorNumber.ExceededLengthOfId) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    errorMessage += DriverMaster.ErrorMessage.ExceededLengthOfId;
                    errorMessage += "\r\n（" + DriverMaster.ErrorIdByExceededLengthOfId + "）";
                }
                // 名前の長さオーバー
                if ((DriverMaster.ReadError & DriverMaster.ErrorNumber.ExceededLengthOfName) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    errorMessage += DriverMaster.ErrorMessage.ExceededLengthOfName;
                    errorMessage += "\r\n（" + DriverMaster.ErrorIdByExceededLengthOfName + "）";
                }
                // 登録件数オーバー
                if ((DriverMaster.ReadError & DriverMaster.ErrorNumber.ExceededCount) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    // Unlike the other cases, no ID is appended for the count overflow.
                    errorMessage += DriverMaster.ErrorMessage.ExceededCount;
                }
                // If ReadError has only bits not handled above, the text stays empty and no box is
                // shown.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(errorMessage, "運転者マスタ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// FormClosingイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>フォームが閉じられるのを通知します。</para>
        /// </remarks>
        private void FormDriverMaster_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 変更された場合、保存するかいなか確認する
            if (Changed)
            {
                DialogResult result = MessageBox.Show("変更内容が保存されていません。\r\n終了する前に変更内容を保存しますか？", "運転者マスタ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Answering No closes without saving; answering Yes saves first.
                    bool saveResult = SaveDriverList();
                    if (!saveResult)
                    {
                        // Cancelling the close after a failed save keeps the unsaved rows on
                        // screen.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// 追加ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>運転者追加用ダイアログを表示します。ダイアログで取得した運転者ID、運転者名をリストビューに追加表示します。</para>
        /// </remarks>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // 登録数チェック
            if (listviewDriver.Items.Count >= DriverMaster.MaxCountOfRecord)
            {
                // 警告表示
                MessageBox.Show("運転者情報が2000件登録されています。\r\n追加することはできません。", "運転者マスタ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The dialog is disposed when the using block ends, after its values have been read.
            using (FormDriver frm = new FormDriver())
            {
                frm.ForEdit=false;
                frm.CheckDriverIdFunction +=
                    new FormDriver.CheckDriverId(CheckDriverId);
                // Only OK adds a row; a cancelled dialog leaves both the list and Changed as they
                // were.
                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    listviewDriver.Items.Add(new ListViewItem(new string[] { frm.DriverId, frm.DriverName }));
                    // 変更したようにする
                    Changed = true;
                }
            }
        }

        /// <summary>
        /// 編集ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>運転者編集用ダイアログを表示します。ダイアログで取得した運転者ID、運転者名をリストビューに反映表示します。</para>
        /// </remarks>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // 編集ボタンはリストビューで行が1つ選択されている時のみ処理する
            if (listviewDriver.SelectedItems.Count != 1)
            {
                return;
            }

            using (FormDriver frm = new FormDriver())
            {
                // The row is captured before the dialog opens; CheckDriverId also reads
                // SelectedIndices[0] to skip this row, so the selection must still point at it
                // while the dialog is shown.
                ListViewItem targetItem = listviewDriver.SelectedItems[0];
                frm.ForEdit=true;
                frm.DriverId = targetItem.SubItems[0].Text;
                frm.DriverName = targetItem.SubItems[1].Text;
                frm.CheckDriverIdFunction +=
                    new FormDriver.CheckDriverId(CheckDriverId);
                DialogResult result = frm.ShowDialog();
                // Changed is set only when the ID or name really differs, so OK without edits does
                // not cause a save prompt on close; the comparison must happen before the values
                // are overwritten below.
                if (result == DialogResult.OK)
                {
                    // 変更有り確認用
                    if (targetItem.SubItems[0].Text != frm.DriverId ||
                        targetItem.SubItems[1].Text != frm.DriverName)
                    {
                        // 変更したようにする
                        Changed = true;
                    }

                    targetItem.SubItems[0].Text = frm.DriverId;
                    targetItem.SubItems[1].Text = frm.DriverName;
                }
            }
        }

        /// <summary>
        /// 削除ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>運転者削除を行い、リストビューから削除します。</para>
        /// </remarks>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Same single-selection guard as editing; with nothing selected the button does
            // nothing.
            if (listviewDriver.SelectedItems.Count != 1)
            {
                return;
            }
            DialogResult result = MessageBox.Show("選択されている運転者情報を削除します。\nよろしいですか？", "運転者マスタ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // MultiSelect is false, so SelectedIndices[0] is the one selected row.
                listviewDriver.Items.RemoveAt(listviewDriver.SelectedIndices[0]);
                // 変更したようにする
                Changed = true;
            }
        }

        /// <summary>
        /// 保存ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>運転者情報を保存します。</para>
        /// </remarks>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The result is not needed here because SaveDriverList shows its own success or
            // failure message.
            SaveDriverList();
        }

        /// <summary>
        /// 終了ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>フォームを閉じる要求を行います。</para>
        /// </remarks>
        private void buttonQuit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so quitting goes through the same unsaved-changes prompt
            // as the title bar button.
            Close();
        }

        /// <summary>
        /// ドライバーIDのチェックメソッド
        /// </summary>
        /// <param name="edit">編集かいなか</param>
        /// <param name="id">ドライバーID</param>
        /// <returns>true：OK false：NG</returns>
        /// <remarks>
        /// <para>リストビューの内容とドライバーIDを比較してOK,NGをIDが重複していない場合はtrue、重複している場合はfalseを返却します。</para>
        /// </remarks>
        public bool CheckDriverId(bool edit, string id)
        {
            // Linear scan comparing the first column with exact, case-sensitive string equality.
            foreach (ListViewItem item in listviewDriver.Items)
            {
                if (item.SubItems[0].Text == id)
                {
                    // For example, editing row 3 and keeping its ID matches row 3 itself, which
                    // equals the selected index, so it passes; if row 5 also has that ID, the
                    // result is false. When adding, any match is a duplicate.
                    if (edit)
                    {
                        // 編集
                        if (item.Index != listviewDriver.SelectedIndices[0])
                        {
                            // 運転者情報差分でIDの重複あり
                            return false;
                        }
                    }
                    else
                    {
                        // 追加
                        return false;
                    }
                }
            }
            // Also reached when the list is empty.
            return true;
        }

        /// <summary>
        /// 運転者情報ファイルの保存メソッド
        /// </summary>
        /// <returns>true：保存成功 false：保存失敗</returns>
        /// <remarks>
        /// <para>リストビューの内容を運転者情報ファイルに保存します。</para>
        /// </remarks>
        private bool SaveDriverList()
        {
            // Rows are saved in their current list view order.
            List<DriverMasterItem> driverList = new List<DriverMasterItem>();
            foreach (ListViewItem item in listviewDriver.Items)
            {
                driverList.Add(new DriverMasterItem(item.SubItems[0].Text, item.SubItems[1].Text));
            }

            // 運転者情報保存処理
            string errorMessage = string.Empty;
            // errorMessage is passed by ref so DriverMaster can supply the failure detail shown
            // below.
            if (DriverMaster.SaveDriverList(driverList, ref errorMessage))
            {
                MessageBox.Show("運転者情報を保存しました。", "運転者マスタ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // 初期化する
                Changed = false;
                // The true result lets FormClosing go on closing after a save from its prompt.
                return true;
            }
            else
            {
                MessageBox.Show("運転者情報の保存に失敗しました。\r\n" + errorMessage, "運転者マスタ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
