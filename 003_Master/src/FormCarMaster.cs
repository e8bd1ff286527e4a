/*
 * Lets the user maintain the vehicle master list in a list view: rows are loaded on Load, added
 * and edited through FormCar dialogs, deleted here, and written to both the vehicle file and the
 * vehicle config file on save. The list view is the only working copy of the data, and every
 * method reads its columns by SubItems index. Changed records unsaved edits and drives the save
 * prompt in FormClosing. CheckCarId is handed to each FormCar dialog as a callback, so duplicate
 * IDs are checked against the rows currently on screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Master
{
    /// <summary>
    /// 車両マスタ登録フォーム
    /// </summary>
    public partial class FormCarMaster : Form
    {
        // 各リストビューアイテムの背景色を単一色で描画するためのイベントハンドラー
        private ListViewEventHandler listviewEventHandler;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public FormCarMaster()
        {
            // InitializeComponent must run first because it creates listviewCar, which the handler
            // below is bound to.
            InitializeComponent();
            // The form starts clean. Add, edit and remove set this to true, and only a successful
            // SaveCarList resets it.
            Changed = false;
            // リストビューアイテムの背景色を単一色で描画するためのイベントハンドラーを登録
            listviewEventHandler = new ListViewEventHandler(listviewCar, false);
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
        /// 車両マスタ変更有無を示すプロパティ
        /// </summary>
        public bool Changed
        {
            // FormClosing reads this flag to decide whether to offer a save before the form
            // closes.
            get; set;
        }

        /// <summary>
        /// Loadイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>車両マスタを読込んでリストビューに表示します。</para>
        /// </remarks>
        private void FormCarMaster_Load(object sender, EventArgs e)
        {
            // Rows are shown even when ReadError reports problems. The column order Id, Number,
            // Area1 to Area5 becomes SubItems indices 0 to 6, which every other method here relies
            // on.
            List<CarMasterItem> carList = CarMaster.GetCarList();

            foreach (CarMasterItem item in carList)
            {
                listviewCar.Items.Add(new ListViewItem(new string[] { item.Id, item.Number, item.Area1, item.Area2, item.Area3, item.Area4, item.Area5 }));
            }

            // エラーあり
            if (CarMaster.ReadError != CarMaster.ErrorNumber.None)
            {
                // ReadError is tested as bit flags, so several problems can be reported at once.
                // Each block adds a blank line only when text is already present. For example,
                // DuplicateId plus ExceededCount gives the duplicate message with its ID in
                // parentheses, a blank line, then the count message.
                string errorMessage = string.Empty;

                // エラーメッセージ生成
                // IDの重複
                if ((CarMaster.ReadError & CarMaster.ErrorNumber.DuplicateId) != 0)
                {
                    errorMessage = CarMaster.ErrorMessage.DuplicateId;
                    errorMessage += "\r\n（" + CarMaster.ErrorIdByDuplicate + "）";
                }
                // IDの不正
                if ((CarMaster.ReadError & CarMaster.ErrorNumber.IrregularityId) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    errorMessage += CarMaster.ErrorMessage.IrregularityId;
                    errorMessage += "\r\n（" + CarMaster.ErrorIdByIrregularity + "）";
                }
                // IDの長さオーバー
                if ((CarMaster.ReadError & CarMaster.ErrorNumber.ExceededLengthOfId) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    errorMessage += CarMaster.ErrorMessage.ExceededLengthOfId;
                    errorMessage += "\r\n（" + CarMaster.ErrorIdByExceededLengthOfId + "）";
                }
                // 車両番号の長さオーバー
                if ((CarMaster.ReadError & CarMaster.ErrorNumber.ExceededLengthOfNumber) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    errorMessage += CarMaster.ErrorMessage.ExceededLengthOfNumber;
                    errorMessage += "\r\n（" + CarMaster.ErrorIdByExceededLengthOfNumber + "）";
                }
                // 運行区域の長さオーバー
                if ((CarMaster.ReadError & CarMaster.ErrorNumber.ExceededLengthOfArea) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    errorMessage += CarMaster.ErrorMessage.ExceededLengthOfArea;
                    errorMessage += "\r\n（" + CarMaster.ErrorIdByExceededLengthOfArea + "）";
                }
                // 登録件数オーバー
                if ((CarMaster.ReadError & CarMaster.ErrorNumber.ExceededCount) != 0)
                {
                    if (!string.IsNullOrEmpty(errorMessage)) errorMessage += "\r\n\r\n";
                    // Unlike the other cases, no ID is appended for the count error.
                    errorMessage += CarMaster.ErrorMessage.ExceededCount;
                }
                // The message stays empty when ReadError holds only flags not tested above, and
                // then no box is shown.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(errorMessage, "車両マスタ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// FormClosingイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>フォームが閉じられるのを通知します。</para>
        /// </remarks>
        private void FormCarMaster_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 変更された場合、保存するかいなか確認する
            if (Changed)
            {
                // Answering No closes the form and discards the edits. Only a Yes followed by a
                // failed save keeps the form open.
                DialogResult result = MessageBox.Show("変更内容が保存されていません。\r\n終了する前に変更内容を保存しますか？", "車両マスタ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    bool saveResult = SaveCarList();
                    if (!saveResult)
                    {
                        // Cancelling the close keeps the unsaved rows so the user can retry.
                        // SaveCarList has already shown the reason for the failure.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// 追加ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>車両追加用ダイアログを表示します。ダイアログで取得した車両情報をリストビューに追加表示します。</para>
        /// </remarks>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // 登録数チェック
            if (listviewCar.Items.Count >= CarMaster.MaxCountOfRecord)
            {
                // 警告表示
                MessageBox.Show("車両情報が2000件登録されています。\r\n追加することはできません。", "車両マスタ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The count is checked before the dialog opens, so a full list never shows it.
                return;
            }

            using (FormCar frm = new FormCar())
            {
                // With ForEdit false, CheckCarId treats any row with the same ID as a duplicate.
                frm.ForEdit = false;
                // The dialog calls back into this form to check the ID against the current rows,
                // including additions that are not yet saved.
                frm.CheckCarIdFunction +=
                    new FormCar.CheckCarId(CheckCarId);
                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Dialog values are added in the same column order that Load uses.
                    listviewCar.Items.Add(new ListViewItem(new string[] { frm.Id, frm.Number, frm.Area1, frm.Area2, frm.Area3, frm.Area4, frm.Area5 }));
                    // 変更したようにする
                    Changed = true;
                }
            }
        }

        /// <summary>
        /// 編集ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>車両編集用ダイアログを表示します。ダイアログで取得した車両情報をリストビューに反映表示します。</para>
        /// </remarks>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // 編集ボタンはリストビューで行が1つ選択されている時のみ処理する
            if (listviewCar.SelectedItems.Count != 1)
            {
                // CheckCarId in edit mode reads SelectedIndices[0], so it depends on exactly one
                // row being selected.
                return;
            }

            using (FormCar frm = new FormCar())
            {
                ListViewItem targetItem = listviewCar.SelectedItems[0];
                frm.ForEdit = true;
                // Indices 0 to 6 follow the Id, Number, Area1 to Area5 column order.
                frm.Id = targetItem.SubItems[0].Text;
                frm.Number = targetItem.SubItems[1].Text;
                frm.Area1 = targetItem.SubItems[2].Text;
                frm.Area2 = targetItem.SubItems[3].Text;
                frm.Area3 = targetItem.SubItems[4].Text;
                frm.Area4 = targetItem.SubItems[5].Text;
                frm.Area5 = targetItem.SubItems[6].Text;
                frm.CheckCarIdFunction +=
                    new FormCar.CheckCarId(CheckCarId);
                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string[] edited = new string[] { frm.Id, frm.Number, frm.Area1, frm.Area2, frm.Area3, frm.Area4, frm.Area5 };
                    // Each cell is compared before it is overwritten, so Changed is set only by a
                    // real difference. For example, pressing OK without editing leaves Changed as
                    // it was.
                    for (int i = 0; i < edited.Length; i++)
                    {
                        // 変更有り確認用
                        if (targetItem.SubItems[i].Text != edited[i])
                        {
                            // 変更したようにする
                            Changed = true;
                        }
                        // All seven cells are written back whether or not they differ.
                        targetItem.SubItems[i].Text = edited[i];
                    }
                }
            }
        }

        /// <summary>
        /// 削除ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>車両削除を行い、リストビューから削除します。</para>
        /// </remarks>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Removal uses SelectedIndices[0], so it runs only when exactly one row is selected.
            if (listviewCar.SelectedItems.Count != 1)
            {
                return;
            }
            DialogResult result = MessageBox.Show("選択されている車両情報を削除します。\nよろしいですか？", "車両マスタ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                listviewCar.Items.RemoveAt(listviewCar.SelectedIndices[0]);
                // 変更したようにする
                Changed = true;
            }
        }

        /// <summary>
        /// 保存ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>車両情報を保存します。</para>
        /// </remarks>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The result is ignored here because SaveCarList shows its own success or failure
            // message and clears Changed only on success.
            SaveCarList();
        }

        /// <summary>
        /// 終了ボタンのClickイベントメソッド
        /// </summary>
        /// <remarks>
        /// <para>フォームを閉じる要求を行います。</para>
        /// </remarks>
        private void buttonQuit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the unsaved-changes prompt also applies to this button.
            Close();
        }

        /// <summary>
        /// 車両IDのチェックメソッド
        /// </summary>
        /// <param name="edit">編集かいなか</param>
        /// <param name="id">車両ID</param>
        /// <returns>true：OK false：NG</returns>
        /// <remarks>
        /// <para>リストビューの内容と車両IDを比較して、IDが重複していない場合はtrue、重複している場合はfalseを返却します。</para>
        /// </remarks>
        public bool CheckCarId(bool edit, string id)
        {
            // The first row whose ID matches decides the result, unless that row is the one being
            // edited.
            foreach (ListViewItem item in listviewCar.Items)
            {
                if (item.SubItems[0].Text == id)
                {
                    if (edit)
                    {
                        // 編集
                        if (item.Index != listviewCar.SelectedIndices[0])
                        {
                            // 車両情報差分でIDの重複あり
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
            // No conflicting row was found. An empty list always returns true.
            return true;
        }

        /// <summary>
        /// 車両情報ファイルの保存メソッド
        /// </summary>
        /// <returns>true：保存成功 false：保存失敗</returns>
        /// <remarks>
        /// <para>リストビューの内容を車両情報ファイルと車両コンフィグファイルに保存します。</para>
        /// </remarks>
        private bool SaveCarList()
        {
            // Both lists are built from the same rows in the same order. The config list carries
            // only Id and Number.
            List<CarMasterItem> carList = new List<CarMasterItem>();
            List<CarConfigItem> configList = new List<CarConfigItem>();
            foreach (ListViewItem item in listviewCar.Items)
            {
                carList.Add(new CarMasterItem(item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text,
                    item.SubItems[3].Text, item.SubItems[4].Text, item.SubItems[5].Text, item.SubItems[6].Text));
                configList.Add(new CarConfigItem { Id = item.SubItems[0].Text, Number = item.SubItems[1].Text });
            }

            // 車両情報保存処理
            string errorMessage = string.Empty;
            // errorMessage is passed by ref to be filled on failure, and the same variable is
            // reused for the config write.
            if (!CarMaster.SaveCarList(carList, ref errorMessage))
            {
                MessageBox.Show("車両情報の保存に失敗しました。\r\n" + errorMessage, "車両マスタ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // 車両コンフィグファイル保存処理
            if (!CarConfig.Write(configList, ref errorMessage))
            {
                MessageBox.Show("車両コンフィグファイルの保存に失敗しました。\r\n" + errorMessage, "車両マスタ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            MessageBox.Show("車両情報を保存しました。", "車両マスタ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // 初期化する
            Changed = false;
            // Changed is reset only after both writes have succeeded.
            return true;
        }
    }
}
