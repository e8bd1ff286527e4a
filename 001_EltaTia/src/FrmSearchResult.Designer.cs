namespace EltaTia
{
    partial class FrmSearchResult
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSearchResult));
            this.Btn_Delete = new System.Windows.Forms.Button();
            this.Btn_Print = new System.Windows.Forms.Button();
            this.Btn_Graph = new System.Windows.Forms.Button();
            this.Btn_End = new System.Windows.Forms.Button();
            this.Grd_Result = new System.Windows.Forms.DataGridView();
            this.Col_StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_EndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_DriverName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_CarNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_DriveDays = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_RecordTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Distance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_DriveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grp_Search = new System.Windows.Forms.GroupBox();
            this.Cmb_StYear = new System.Windows.Forms.ComboBox();
            this.Btn_Search = new System.Windows.Forms.Button();
            this.Lbl_EnDay = new System.Windows.Forms.Label();
            this.Lbl_Range = new System.Windows.Forms.Label();
            this.Cmb_EnDay = new System.Windows.Forms.ComboBox();
            this.Lbl_EnMonth = new System.Windows.Forms.Label();
            this.Lbl_StYear = new System.Windows.Forms.Label();
            this.Lbl_EnYear = new System.Windows.Forms.Label();
            this.Cmb_EnMonth = new System.Windows.Forms.ComboBox();
            this.Cmb_EnYear = new System.Windows.Forms.ComboBox();
            this.Cmb_StMonth = new System.Windows.Forms.ComboBox();
            this.Cmb_StDay = new System.Windows.Forms.ComboBox();
            this.Lbl_Range2 = new System.Windows.Forms.Label();
            this.Lbl_StDay = new System.Windows.Forms.Label();
            this.Lbl_StMonth = new System.Windows.Forms.Label();
            this.Cmb_CarNo = new System.Windows.Forms.ComboBox();
            this.Lbl_CarNo = new System.Windows.Forms.Label();
            this.Cmb_DriverName = new System.Windows.Forms.ComboBox();
            this.Lbl_DriverName = new System.Windows.Forms.Label();
            this.Lbl_SearchCnt = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Result)).BeginInit();
            this.Grp_Search.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Btn_Delete
            // 
            this.Btn_Delete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_Delete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Delete.Location = new System.Drawing.Point(331, 598);
            this.Btn_Delete.Name = "Btn_Delete";
            this.Btn_Delete.Size = new System.Drawing.Size(100, 58);
            this.Btn_Delete.TabIndex = 22;
            this.Btn_Delete.Text = "データ削除";
            this.Btn_Delete.UseVisualStyleBackColor = true;
            this.Btn_Delete.Click += new System.EventHandler(this.Btn_Delete_Click);
            // 
            // Btn_Print
            // 
            this.Btn_Print.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_Print.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Print.Location = new System.Drawing.Point(476, 597);
            this.Btn_Print.Name = "Btn_Print";
            this.Btn_Print.Size = new System.Drawing.Size(100, 58);
            this.Btn_Print.TabIndex = 23;
            this.Btn_Print.Text = "一覧印刷";
            this.Btn_Print.UseVisualStyleBackColor = true;
            this.Btn_Print.Click += new System.EventHandler(this.Btn_Print_Click);
            // 
            // Btn_Graph
            // 
            this.Btn_Graph.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_Graph.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Graph.Location = new System.Drawing.Point(597, 597);
            this.Btn_Graph.Name = "Btn_Graph";
            this.Btn_Graph.Size = new System.Drawing.Size(100, 58);
            this.Btn_Graph.TabIndex = 24;
            this.Btn_Graph.Text = "グラフ表示";
            this.Btn_Graph.UseVisualStyleBackColor = true;
            this.Btn_Graph.Click += new System.EventHandler(this.Btn_Graph_Click);
            // 
            // Btn_End
            // 
            this.Btn_End.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_End.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_End.Location = new System.Drawing.Point(786, 597);
            this.Btn_End.Name = "Btn_End";
            this.Btn_End.Size = new System.Drawing.Size(100, 58);
            this.Btn_End.TabIndex = 25;
            this.Btn_End.Text = "終了";
            this.Btn_End.UseVisualStyleBackColor = true;
            this.Btn_End.Click += new System.EventHandler(this.Btn_End_Click);
            // 
            // Grd_Result
            // 
            this.Grd_Result.AllowUserToAddRows = false;
            this.Grd_Result.AllowUserToDeleteRows = false;
            this.Grd_Result.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grd_Result.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grd_Result.ColumnHeadersHeight = 39;
            this.Grd_Result.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_StartTime,
            this.Col_EndTime,
            this.Col_DriverName,
            this.Col_CarNo,
            this.Col_DriveDays,
            this.Col_RecordTime,
            this.Col_Distance,
            this.Col_DriveTime});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grd_Result.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grd_Result.Location = new System.Drawing.Point(12, 133);
            this.Grd_Result.Name = "Grd_Result";
            this.Grd_Result.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grd_Result.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grd_Result.RowHeadersVisible = false;
            this.Grd_Result.RowTemplate.Height = 21;
            this.Grd_Result.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grd_Result.Size = new System.Drawing.Size(966, 455);
            this.Grd_Result.TabIndex = 21;
            this.Grd_Result.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grd_Result_CellDoubleClick);
            this.Grd_Result.SelectionChanged += new System.EventHandler(this.Grd_Result_SelectionChanged);
            // 
            // Col_StartTime
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_StartTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.Col_StartTime.HeaderText = "記録開始日時";
            this.Col_StartTime.Name = "Col_StartTime";
            this.Col_StartTime.ReadOnly = true;
            this.Col_StartTime.Width = 140;
            // 
            // Col_EndTime
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_EndTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.Col_EndTime.HeaderText = "記録終了日時";
            this.Col_EndTime.Name = "Col_EndTime";
            this.Col_EndTime.ReadOnly = true;
            this.Col_EndTime.Width = 140;
            // 
            // Col_DriverName
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_DriverName.DefaultCellStyle = dataGridViewCellStyle6;
            this.Col_DriverName.HeaderText = "運転者名(ID)";
            this.Col_DriverName.Name = "Col_DriverName";
            this.Col_DriverName.ReadOnly = true;
            this.Col_DriverName.Width = 205;
            // 
            // Col_CarNo
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_CarNo.DefaultCellStyle = dataGridViewCellStyle7;
            this.Col_CarNo.HeaderText = "車両番号(ID)";
            this.Col_CarNo.Name = "Col_CarNo";
            this.Col_CarNo.ReadOnly = true;
            this.Col_CarNo.Width = 205;
            // 
            // Col_DriveDays
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_DriveDays.DefaultCellStyle = dataGridViewCellStyle8;
            this.Col_DriveDays.HeaderText = "運行日数";
            this.Col_DriveDays.Name = "Col_DriveDays";
            this.Col_DriveDays.ReadOnly = true;
            this.Col_DriveDays.Width = 55;
            // 
            // Col_RecordTime
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_RecordTime.DefaultCellStyle = dataGridViewCellStyle9;
            this.Col_RecordTime.HeaderText = "記録時間";
            this.Col_RecordTime.Name = "Col_RecordTime";
            this.Col_RecordTime.ReadOnly = true;
            this.Col_RecordTime.Width = 55;
            // 
            // Col_Distance
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_Distance.DefaultCellStyle = dataGridViewCellStyle10;
            this.Col_Distance.HeaderText = "運行距離";
            this.Col_Distance.Name = "Col_Distance";
            this.Col_Distance.ReadOnly = true;
            this.Col_Distance.Width = 85;
            // 
            // Col_DriveTime
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_DriveTime.DefaultCellStyle = dataGridViewCellStyle11;
            this.Col_DriveTime.HeaderText = "走行時間";
            this.Col_DriveTime.Name = "Col_DriveTime";
            this.Col_DriveTime.ReadOnly = true;
            this.Col_DriveTime.Width = 55;
            // 
            // Grp_Search
            // 
            this.Grp_Search.Controls.Add(this.Cmb_StYear);
            this.Grp_Search.Controls.Add(this.Btn_Search);
            this.Grp_Search.Controls.Add(this.Lbl_EnDay);
            this.Grp_Search.Controls.Add(this.Lbl_Range);
            this.Grp_Search.Controls.Add(this.Cmb_EnDay);
            this.Grp_Search.Controls.Add(this.Lbl_EnMonth);
            this.Grp_Search.Controls.Add(this.Lbl_StYear);
            this.Grp_Search.Controls.Add(this.Lbl_EnYear);
            this.Grp_Search.Controls.Add(this.Cmb_EnMonth);
            this.Grp_Search.Controls.Add(this.Cmb_EnYear);
            this.Grp_Search.Controls.Add(this.Cmb_StMonth);
            this.Grp_Search.Controls.Add(this.Cmb_StDay);
            this.Grp_Search.Controls.Add(this.Lbl_Range2);
            this.Grp_Search.Controls.Add(this.Lbl_StDay);
            this.Grp_Search.Controls.Add(this.Lbl_StMonth);
            this.Grp_Search.Controls.Add(this.Cmb_CarNo);
            this.Grp_Search.Controls.Add(this.Lbl_CarNo);
            this.Grp_Search.Controls.Add(this.Cmb_DriverName);
            this.Grp_Search.Controls.Add(this.Lbl_DriverName);
            this.Grp_Search.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Grp_Search.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Grp_Search.Location = new System.Drawing.Point(12, 10);
            this.Grp_Search.Name = "Grp_Search";
            this.Grp_Search.Size = new System.Drawing.Size(966, 98);
            this.Grp_Search.TabIndex = 0;
            this.Grp_Search.TabStop = false;
            this.Grp_Search.Text = "データ検索条件";
            // 
            // Cmb_StYear
            // 
            this.Cmb_StYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_StYear.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmb_StYear.FormattingEnabled = true;
            this.Cmb_StYear.Location = new System.Drawing.Point(87, 62);
            this.Cmb_StYear.Name = "Cmb_StYear";
            this.Cmb_StYear.Size = new System.Drawing.Size(76, 23);
            this.Cmb_StYear.TabIndex = 6;
            this.Cmb_StYear.SelectedIndexChanged += new System.EventHandler(this.Cmb_StYear_SelectedIndexChanged);
            // 
            // Btn_Search
            // 
            this.Btn_Search.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Search.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Search.Location = new System.Drawing.Point(850, 38);
            this.Btn_Search.Name = "Btn_Search";
            this.Btn_Search.Size = new System.Drawing.Size(100, 33);
            this.Btn_Search.TabIndex = 19;
            this.Btn_Search.Text = "検索";
            this.Btn_Search.UseVisualStyleBackColor = true;
            this.Btn_Search.Click += new System.EventHandler(this.Btn_Search_Click);
            // 
            // Lbl_EnDay
            // 
            this.Lbl_EnDay.AutoSize = true;
            this.Lbl_EnDay.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_EnDay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_EnDay.Location = new System.Drawing.Point(610, 66);
            this.Lbl_EnDay.Name = "Lbl_EnDay";
            this.Lbl_EnDay.Size = new System.Drawing.Size(22, 15);
            this.Lbl_EnDay.TabIndex = 18;
            this.Lbl_EnDay.Text = "日";
            // 
            // Lbl_Range
            // 
            this.Lbl_Range.AutoSize = true;
            this.Lbl_Range.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_Range.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_Range.Location = new System.Drawing.Point(19, 66);
            this.Lbl_Range.Name = "Lbl_Range";
            this.Lbl_Range.Size = new System.Drawing.Size(70, 15);
            this.Lbl_Range.TabIndex = 5;
            this.Lbl_Range.Text = "検索範囲:";
            // 
            // Cmb_EnDay
            // 
            this.Cmb_EnDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_EnDay.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmb_EnDay.FormattingEnabled = true;
            this.Cmb_EnDay.Location = new System.Drawing.Point(555, 62);
            this.Cmb_EnDay.Name = "Cmb_EnDay";
            this.Cmb_EnDay.Size = new System.Drawing.Size(50, 23);
            this.Cmb_EnDay.TabIndex = 17;
            this.Cmb_EnDay.SelectedIndexChanged += new System.EventHandler(this.Cmb_EnDay_SelectedIndexChanged);
            // 
            // Lbl_EnMonth
            // 
            this.Lbl_EnMonth.AutoSize = true;
            this.Lbl_EnMonth.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_EnMonth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_EnMonth.Location = new System.Drawing.Point(532, 66);
            this.Lbl_EnMonth.Name = "Lbl_EnMonth";
            this.Lbl_EnMonth.Size = new System.Drawing.Size(22, 15);
            this.Lbl_EnMonth.TabIndex = 16;
            this.Lbl_EnMonth.Text = "月";
            // 
            // Lbl_StYear
            // 
            this.Lbl_StYear.AutoSize = true;
            this.Lbl_StYear.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_StYear.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_StYear.Location = new System.Drawing.Point(167, 66);
            this.Lbl_StYear.Name = "Lbl_StYear";
            this.Lbl_StYear.Size = new System.Drawing.Size(22, 15);
            this.Lbl_StYear.TabIndex = 7;
            this.Lbl_StYear.Text = "年";
            // 
            // Lbl_EnYear
            // 
            this.Lbl_EnYear.AutoSize = true;
            this.Lbl_EnYear.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_EnYear.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_EnYear.Location = new System.Drawing.Point(454, 66);
            this.Lbl_EnYear.Name = "Lbl_EnYear";
            this.Lbl_EnYear.Size = new System.Drawing.Size(22, 15);
            this.Lbl_EnYear.TabIndex = 14;
            this.Lbl_EnYear.Text = "年";
            // 
            // Cmb_EnMonth
            // 
            this.Cmb_EnMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_EnMonth.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmb_EnMonth.FormattingEnabled = true;
            this.Cmb_EnMonth.Location = new System.Drawing.Point(478, 62);
            this.Cmb_EnMonth.Name = "Cmb_EnMonth";
            this.Cmb_EnMonth.Size = new System.Drawing.Size(50, 23);
            this.Cmb_EnMonth.TabIndex = 15;
            this.Cmb_EnMonth.SelectedIndexChanged += new System.EventHandler(this.Cmb_EnMonth_SelectedIndexChanged);
            // 
            // Cmb_EnYear
            // 
            this.Cmb_EnYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_EnYear.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmb_EnYear.FormattingEnabled = true;
            this.Cmb_EnYear.Location = new System.Drawing.Point(374, 62);
            this.Cmb_EnYear.Name = "Cmb_EnYear";
            this.Cmb_EnYear.Size = new System.Drawing.Size(76, 23);
            this.Cmb_EnYear.TabIndex = 13;
            this.Cmb_EnYear.SelectedIndexChanged += new System.EventHandler(this.Cmb_EnYear_SelectedIndexChanged);
            // 
            // Cmb_StMonth
            // 
            this.Cmb_StMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_StMonth.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmb_StMonth.FormattingEnabled = true;
            this.Cmb_StMonth.Location = new System.Drawing.Point(190, 62);
            this.Cmb_StMonth.Name = "Cmb_StMonth";
            this.Cmb_StMonth.Size = new System.Drawing.Size(50, 23);
            this.Cmb_StMonth.TabIndex = 8;
            this.Cmb_StMonth.SelectedIndexChanged += new System.EventHandler(this.Cmb_StMonth_SelectedIndexChanged);
            // 
            // Cmb_StDay
            // 
            this.Cmb_StDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_StDay.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmb_StDay.FormattingEnabled = true;
            this.Cmb_StDay.Location = new System.Drawing.Point(269, 62);
            this.Cmb_StDay.Name = "Cmb_StDay";
            this.Cmb_StDay.Size = new System.Drawing.Size(50, 23);
            this.Cmb_StDay.TabIndex = 10;
            this.Cmb_StDay.SelectedIndexChanged += new System.EventHandler(this.Cmb_StDay_SelectedIndexChanged);
            // 
            // Lbl_Range2
            // 
            this.Lbl_Range2.AutoSize = true;
            this.Lbl_Range2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_Range2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_Range2.Location = new System.Drawing.Point(345, 66);
            this.Lbl_Range2.Name = "Lbl_Range2";
            this.Lbl_Range2.Size = new System.Drawing.Size(22, 15);
            this.Lbl_Range2.TabIndex = 12;
            this.Lbl_Range2.Text = "～";
            // 
            // Lbl_StDay
            // 
            this.Lbl_StDay.AutoSize = true;
            this.Lbl_StDay.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_StDay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_StDay.Location = new System.Drawing.Point(323, 66);
            this.Lbl_StDay.Name = "Lbl_StDay";
            this.Lbl_StDay.Size = new System.Drawing.Size(22, 15);
            this.Lbl_StDay.TabIndex = 11;
            this.Lbl_StDay.Text = "日";
            // 
            // Lbl_StMonth
            // 
            this.Lbl_StMonth.AutoSize = true;
            this.Lbl_StMonth.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_StMonth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_StMonth.Location = new System.Drawing.Point(244, 66);
            this.Lbl_StMonth.Name = "Lbl_StMonth";
            this.Lbl_StMonth.Size = new System.Drawing.Size(22, 15);
            this.Lbl_StMonth.TabIndex = 9;
            this.Lbl_StMonth.Text = "月";
            // 
            // Cmb_CarNo
            // 
            this.Cmb_CarNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_CarNo.FormattingEnabled = true;
            this.Cmb_CarNo.Location = new System.Drawing.Point(516, 24);
            this.Cmb_CarNo.Name = "Cmb_CarNo";
            this.Cmb_CarNo.Size = new System.Drawing.Size(322, 23);
            this.Cmb_CarNo.TabIndex = 4;
            // 
            // Lbl_CarNo
            // 
            this.Lbl_CarNo.AutoSize = true;
            this.Lbl_CarNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_CarNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_CarNo.Location = new System.Drawing.Point(448, 28);
            this.Lbl_CarNo.Name = "Lbl_CarNo";
            this.Lbl_CarNo.Size = new System.Drawing.Size(70, 15);
            this.Lbl_CarNo.TabIndex = 3;
            this.Lbl_CarNo.Text = "車両番号:";
            // 
            // Cmb_DriverName
            // 
            this.Cmb_DriverName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_DriverName.FormattingEnabled = true;
            this.Cmb_DriverName.Location = new System.Drawing.Point(87, 24);
            this.Cmb_DriverName.Name = "Cmb_DriverName";
            this.Cmb_DriverName.Size = new System.Drawing.Size(340, 23);
            this.Cmb_DriverName.TabIndex = 2;
            // 
            // Lbl_DriverName
            // 
            this.Lbl_DriverName.AutoSize = true;
            this.Lbl_DriverName.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_DriverName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_DriverName.Location = new System.Drawing.Point(19, 28);
            this.Lbl_DriverName.Name = "Lbl_DriverName";
            this.Lbl_DriverName.Size = new System.Drawing.Size(70, 15);
            this.Lbl_DriverName.TabIndex = 1;
            this.Lbl_DriverName.Text = "運転者名:";
            // 
            // Lbl_SearchCnt
            // 
            this.Lbl_SearchCnt.AutoSize = true;
            this.Lbl_SearchCnt.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_SearchCnt.Location = new System.Drawing.Point(868, 114);
            this.Lbl_SearchCnt.Name = "Lbl_SearchCnt";
            this.Lbl_SearchCnt.Size = new System.Drawing.Size(107, 15);
            this.Lbl_SearchCnt.TabIndex = 20;
            this.Lbl_SearchCnt.Text = "検索数：1000件";
            this.Lbl_SearchCnt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 594);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(313, 62);
            this.pictureBox1.TabIndex = 26;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // FrmSearchResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(992, 666);
            this.Controls.Add(this.Lbl_SearchCnt);
            this.Controls.Add(this.Grp_Search);
            this.Controls.Add(this.Grd_Result);
            this.Controls.Add(this.Btn_End);
            this.Controls.Add(this.Btn_Graph);
            this.Controls.Add(this.Btn_Print);
            this.Controls.Add(this.Btn_Delete);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmSearchResult";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "３要素表示ソフトウェア V1.*.*.*";
            this.Load += new System.EventHandler(this.FrmSearchResult_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Result)).EndInit();
            this.Grp_Search.ResumeLayout(false);
            this.Grp_Search.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Btn_Delete;
        private System.Windows.Forms.Button Btn_Print;
        private System.Windows.Forms.Button Btn_Graph;
        private System.Windows.Forms.Button Btn_End;
        private System.Windows.Forms.DataGridView Grd_Result;
        private System.Windows.Forms.GroupBox Grp_Search;
        private System.Windows.Forms.ComboBox Cmb_DriverName;
        private System.Windows.Forms.Label Lbl_DriverName;
        private System.Windows.Forms.ComboBox Cmb_CarNo;
        private System.Windows.Forms.Label Lbl_CarNo;
        private System.Windows.Forms.Label Lbl_EnDay;
        private System.Windows.Forms.Label Lbl_Range;
        private System.Windows.Forms.ComboBox Cmb_StYear;
        private System.Windows.Forms.ComboBox Cmb_EnDay;
        private System.Windows.Forms.Label Lbl_EnMonth;
        private System.Windows.Forms.Label Lbl_StYear;
        private System.Windows.Forms.Label Lbl_EnYear;
        private System.Windows.Forms.ComboBox Cmb_EnMonth;
        private System.Windows.Forms.ComboBox Cmb_EnYear;
        private System.Windows.Forms.ComboBox Cmb_StMonth;
        private System.Windows.Forms.ComboBox Cmb_StDay;
        private System.Windows.Forms.Label Lbl_Range2;
        private System.Windows.Forms.Label Lbl_StDay;
        private System.Windows.Forms.Label Lbl_StMonth;
        private System.Windows.Forms.Button Btn_Search;
        private System.Windows.Forms.Label Lbl_SearchCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_EndTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_DriverName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_CarNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_DriveDays;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_RecordTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Distance;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_DriveTime;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
