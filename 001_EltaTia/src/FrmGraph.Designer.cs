namespace EltaTia
{
    partial class FrmGraph
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGraph));
            this.Btn_Print = new System.Windows.Forms.Button();
            this.Btn_End = new System.Windows.Forms.Button();
            this.Grd_Info = new System.Windows.Forms.DataGridView();
            this.Col_Info1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Info2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Info3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Info4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grd_Edit = new System.Windows.Forms.DataGridView();
            this.Col_No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Before = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_After = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Pic_GraphFrame = new System.Windows.Forms.PictureBox();
            this.Lbl_Item3 = new System.Windows.Forms.Label();
            this.Lbl_Item1 = new System.Windows.Forms.Label();
            this.Lbl_Item2 = new System.Windows.Forms.Label();
            this.Pic_Graph2 = new System.Windows.Forms.PictureBox();
            this.Tip_Guide = new System.Windows.Forms.ToolTip(this.components);
            this.Grd_Graph = new System.Windows.Forms.DataGridView();
            this.Col_Graph1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Graph2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Graph3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Graph4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Grp_Graph = new System.Windows.Forms.GroupBox();
            this.Scl_Graph = new System.Windows.Forms.HScrollBar();
            this.Btn_Dsp24h = new System.Windows.Forms.RadioButton();
            this.Btn_Dsp8h = new System.Windows.Forms.RadioButton();
            this.Btn_Dsp12m = new System.Windows.Forms.RadioButton();
            this.Btn_Dsp4m = new System.Windows.Forms.RadioButton();
            this.Pic_Graph = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Info)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Edit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_GraphFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Graph2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Graph)).BeginInit();
            this.Grp_Graph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Graph)).BeginInit();
            this.SuspendLayout();
            // 
            // Btn_Print
            // 
            this.Btn_Print.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Print.Location = new System.Drawing.Point(737, 598);
            this.Btn_Print.Name = "Btn_Print";
            this.Btn_Print.Size = new System.Drawing.Size(100, 58);
            this.Btn_Print.TabIndex = 12;
            this.Btn_Print.Text = "印刷";
            this.Btn_Print.UseVisualStyleBackColor = true;
            this.Btn_Print.Click += new System.EventHandler(this.Btn_Print_Click);
            // 
            // Btn_End
            // 
            this.Btn_End.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_End.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_End.Location = new System.Drawing.Point(843, 598);
            this.Btn_End.Name = "Btn_End";
            this.Btn_End.Size = new System.Drawing.Size(100, 58);
            this.Btn_End.TabIndex = 13;
            this.Btn_End.Text = "終了";
            this.Btn_End.UseVisualStyleBackColor = true;
            this.Btn_End.Click += new System.EventHandler(this.Btn_End_Click);
            // 
            // Grd_Info
            // 
            this.Grd_Info.AllowUserToAddRows = false;
            this.Grd_Info.AllowUserToDeleteRows = false;
            this.Grd_Info.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grd_Info.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grd_Info.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grd_Info.ColumnHeadersVisible = false;
            this.Grd_Info.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Info1,
            this.Col_Info2,
            this.Col_Info3,
            this.Col_Info4});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grd_Info.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grd_Info.Location = new System.Drawing.Point(12, 24);
            this.Grd_Info.Name = "Grd_Info";
            this.Grd_Info.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grd_Info.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grd_Info.RowHeadersVisible = false;
            this.Grd_Info.RowTemplate.Height = 21;
            this.Grd_Info.Size = new System.Drawing.Size(639, 129);
            this.Grd_Info.TabIndex = 1;
            // 
            // Col_Info1
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Info1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Col_Info1.HeaderText = "Col_Info1";
            this.Col_Info1.Name = "Col_Info1";
            this.Col_Info1.ReadOnly = true;
            this.Col_Info1.Width = 95;
            // 
            // Col_Info2
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Info2.DefaultCellStyle = dataGridViewCellStyle5;
            this.Col_Info2.HeaderText = "Col_Info2";
            this.Col_Info2.Name = "Col_Info2";
            this.Col_Info2.ReadOnly = true;
            this.Col_Info2.Width = 190;
            // 
            // Col_Info3
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Info3.DefaultCellStyle = dataGridViewCellStyle6;
            this.Col_Info3.HeaderText = "Col_Info3";
            this.Col_Info3.Name = "Col_Info3";
            this.Col_Info3.ReadOnly = true;
            this.Col_Info3.Width = 140;
            // 
            // Col_Info4
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Info4.DefaultCellStyle = dataGridViewCellStyle7;
            this.Col_Info4.HeaderText = "Col_Info4";
            this.Col_Info4.Name = "Col_Info4";
            this.Col_Info4.ReadOnly = true;
            this.Col_Info4.Width = 210;
            // 
            // Grd_Edit
            // 
            this.Grd_Edit.AllowUserToAddRows = false;
            this.Grd_Edit.AllowUserToDeleteRows = false;
            this.Grd_Edit.AllowUserToResizeRows = false;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grd_Edit.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.Grd_Edit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grd_Edit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_No,
            this.Col_Before,
            this.Col_After});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grd_Edit.DefaultCellStyle = dataGridViewCellStyle9;
            this.Grd_Edit.Location = new System.Drawing.Point(661, 24);
            this.Grd_Edit.Name = "Grd_Edit";
            this.Grd_Edit.ReadOnly = true;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grd_Edit.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.Grd_Edit.RowHeadersVisible = false;
            this.Grd_Edit.RowTemplate.Height = 21;
            this.Grd_Edit.Size = new System.Drawing.Size(317, 129);
            this.Grd_Edit.TabIndex = 3;
            // 
            // Col_No
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_No.DefaultCellStyle = dataGridViewCellStyle11;
            this.Col_No.HeaderText = "No.";
            this.Col_No.Name = "Col_No";
            this.Col_No.ReadOnly = true;
            this.Col_No.Width = 32;
            // 
            // Col_Before
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_Before.DefaultCellStyle = dataGridViewCellStyle12;
            this.Col_Before.HeaderText = "修正前日時";
            this.Col_Before.Name = "Col_Before";
            this.Col_Before.ReadOnly = true;
            this.Col_Before.Width = 132;
            // 
            // Col_After
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Col_After.DefaultCellStyle = dataGridViewCellStyle13;
            this.Col_After.HeaderText = "修正後日時";
            this.Col_After.Name = "Col_After";
            this.Col_After.ReadOnly = true;
            this.Col_After.Width = 132;
            // 
            // Pic_GraphFrame
            // 
            this.Pic_GraphFrame.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Pic_GraphFrame.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Pic_GraphFrame.Location = new System.Drawing.Point(12, 180);
            this.Pic_GraphFrame.Name = "Pic_GraphFrame";
            this.Pic_GraphFrame.Size = new System.Drawing.Size(966, 412);
            this.Pic_GraphFrame.TabIndex = 8;
            this.Pic_GraphFrame.TabStop = false;
            // 
            // Lbl_Item3
            // 
            this.Lbl_Item3.AutoSize = true;
            this.Lbl_Item3.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_Item3.Location = new System.Drawing.Point(12, 161);
            this.Lbl_Item3.Name = "Lbl_Item3";
            this.Lbl_Item3.Size = new System.Drawing.Size(96, 15);
            this.Lbl_Item3.TabIndex = 4;
            this.Lbl_Item3.Text = "タコグラフ表示";
            // 
            // Lbl_Item1
            // 
            this.Lbl_Item1.AutoSize = true;
            this.Lbl_Item1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_Item1.Location = new System.Drawing.Point(12, 6);
            this.Lbl_Item1.Name = "Lbl_Item1";
            this.Lbl_Item1.Size = new System.Drawing.Size(71, 15);
            this.Lbl_Item1.TabIndex = 0;
            this.Lbl_Item1.Text = "運行情報";
            // 
            // Lbl_Item2
            // 
            this.Lbl_Item2.AutoSize = true;
            this.Lbl_Item2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Lbl_Item2.Location = new System.Drawing.Point(678, 6);
            this.Lbl_Item2.Name = "Lbl_Item2";
            this.Lbl_Item2.Size = new System.Drawing.Size(103, 15);
            this.Lbl_Item2.TabIndex = 2;
            this.Lbl_Item2.Text = "時刻修正履歴";
            // 
            // Pic_Graph2
            // 
            this.Pic_Graph2.BackColor = System.Drawing.Color.White;
            this.Pic_Graph2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Pic_Graph2.Location = new System.Drawing.Point(24, 252);
            this.Pic_Graph2.Name = "Pic_Graph2";
            this.Pic_Graph2.Size = new System.Drawing.Size(945, 320);
            this.Pic_Graph2.TabIndex = 10;
            this.Pic_Graph2.TabStop = false;
            // 
            // Tip_Guide
            // 
            this.Tip_Guide.UseAnimation = false;
            this.Tip_Guide.UseFading = false;
            // 
            // Grd_Graph
            // 
            this.Grd_Graph.AllowUserToAddRows = false;
            this.Grd_Graph.AllowUserToDeleteRows = false;
            this.Grd_Graph.AllowUserToResizeColumns = false;
            this.Grd_Graph.AllowUserToResizeRows = false;
            this.Grd_Graph.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grd_Graph.ColumnHeadersVisible = false;
            this.Grd_Graph.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Graph1,
            this.Col_Graph2,
            this.Col_Graph3,
            this.Col_Graph4});
            this.Grd_Graph.Location = new System.Drawing.Point(62, 16);
            this.Grd_Graph.Name = "Grd_Graph";
            this.Grd_Graph.ReadOnly = true;
            this.Grd_Graph.RowHeadersVisible = false;
            this.Grd_Graph.RowTemplate.Height = 21;
            this.Grd_Graph.Size = new System.Drawing.Size(820, 45);
            this.Grd_Graph.TabIndex = 6;
            // 
            // Col_Graph1
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle14.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Graph1.DefaultCellStyle = dataGridViewCellStyle14;
            this.Col_Graph1.HeaderText = "Col_Graph1";
            this.Col_Graph1.Name = "Col_Graph1";
            this.Col_Graph1.ReadOnly = true;
            this.Col_Graph1.Width = 148;
            // 
            // Col_Graph2
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Graph2.DefaultCellStyle = dataGridViewCellStyle15;
            this.Col_Graph2.HeaderText = "Col_Graph2";
            this.Col_Graph2.Name = "Col_Graph2";
            this.Col_Graph2.ReadOnly = true;
            this.Col_Graph2.Width = 260;
            // 
            // Col_Graph3
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle16.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Graph3.DefaultCellStyle = dataGridViewCellStyle16;
            this.Col_Graph3.HeaderText = "Col_Graph3";
            this.Col_Graph3.Name = "Col_Graph3";
            this.Col_Graph3.ReadOnly = true;
            this.Col_Graph3.Width = 148;
            // 
            // Col_Graph4
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle17.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.Color.Black;
            this.Col_Graph4.DefaultCellStyle = dataGridViewCellStyle17;
            this.Col_Graph4.HeaderText = "Col_Graph4";
            this.Col_Graph4.Name = "Col_Graph4";
            this.Col_Graph4.ReadOnly = true;
            this.Col_Graph4.Width = 260;
            // 
            // Grp_Graph
            // 
            this.Grp_Graph.Controls.Add(this.Grd_Graph);
            this.Grp_Graph.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Grp_Graph.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Grp_Graph.Location = new System.Drawing.Point(24, 182);
            this.Grp_Graph.Name = "Grp_Graph";
            this.Grp_Graph.Size = new System.Drawing.Size(945, 67);
            this.Grp_Graph.TabIndex = 5;
            this.Grp_Graph.TabStop = false;
            this.Grp_Graph.Text = "図表毎のデータ";
            // 
            // Scl_Graph
            // 
            this.Scl_Graph.Location = new System.Drawing.Point(24, 573);
            this.Scl_Graph.Name = "Scl_Graph";
            this.Scl_Graph.Size = new System.Drawing.Size(945, 18);
            this.Scl_Graph.TabIndex = 7;
            this.Scl_Graph.ValueChanged += new System.EventHandler(this.Scl_Graph_ValueChanged);
            // 
            // Btn_Dsp24h
            // 
            this.Btn_Dsp24h.Appearance = System.Windows.Forms.Appearance.Button;
            this.Btn_Dsp24h.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_Dsp24h.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Dsp24h.Location = new System.Drawing.Point(50, 598);
            this.Btn_Dsp24h.Name = "Btn_Dsp24h";
            this.Btn_Dsp24h.Size = new System.Drawing.Size(100, 58);
            this.Btn_Dsp24h.TabIndex = 8;
            this.Btn_Dsp24h.TabStop = true;
            this.Btn_Dsp24h.Text = "24時間表示";
            this.Btn_Dsp24h.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Btn_Dsp24h.UseVisualStyleBackColor = true;
            this.Btn_Dsp24h.CheckedChanged += new System.EventHandler(this.Btn_Dsp24h_CheckedChanged);
            // 
            // Btn_Dsp8h
            // 
            this.Btn_Dsp8h.Appearance = System.Windows.Forms.Appearance.Button;
            this.Btn_Dsp8h.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_Dsp8h.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Dsp8h.Location = new System.Drawing.Point(156, 598);
            this.Btn_Dsp8h.Name = "Btn_Dsp8h";
            this.Btn_Dsp8h.Size = new System.Drawing.Size(100, 58);
            this.Btn_Dsp8h.TabIndex = 9;
            this.Btn_Dsp8h.TabStop = true;
            this.Btn_Dsp8h.Text = "8時間表示";
            this.Btn_Dsp8h.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Btn_Dsp8h.UseVisualStyleBackColor = true;
            this.Btn_Dsp8h.CheckedChanged += new System.EventHandler(this.Btn_Dsp8h_CheckedChanged);
            // 
            // Btn_Dsp12m
            // 
            this.Btn_Dsp12m.Appearance = System.Windows.Forms.Appearance.Button;
            this.Btn_Dsp12m.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_Dsp12m.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Dsp12m.Location = new System.Drawing.Point(262, 598);
            this.Btn_Dsp12m.Name = "Btn_Dsp12m";
            this.Btn_Dsp12m.Size = new System.Drawing.Size(100, 58);
            this.Btn_Dsp12m.TabIndex = 10;
            this.Btn_Dsp12m.TabStop = true;
            this.Btn_Dsp12m.Text = "12分間表示";
            this.Btn_Dsp12m.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Btn_Dsp12m.UseVisualStyleBackColor = true;
            this.Btn_Dsp12m.CheckedChanged += new System.EventHandler(this.Btn_Dsp12m_CheckedChanged);
            // 
            // Btn_Dsp4m
            // 
            this.Btn_Dsp4m.Appearance = System.Windows.Forms.Appearance.Button;
            this.Btn_Dsp4m.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Dsp4m.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn_Dsp4m.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Btn_Dsp4m.Location = new System.Drawing.Point(368, 598);
            this.Btn_Dsp4m.Name = "Btn_Dsp4m";
            this.Btn_Dsp4m.Size = new System.Drawing.Size(100, 58);
            this.Btn_Dsp4m.TabIndex = 11;
            this.Btn_Dsp4m.TabStop = true;
            this.Btn_Dsp4m.Text = "4分間表示";
            this.Btn_Dsp4m.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Btn_Dsp4m.UseVisualStyleBackColor = false;
            this.Btn_Dsp4m.CheckedChanged += new System.EventHandler(this.Btn_Dsp4m_CheckedChanged);
            // 
            // Pic_Graph
            // 
            this.Pic_Graph.BackColor = System.Drawing.Color.White;
            this.Pic_Graph.Location = new System.Drawing.Point(94, 254);
            this.Pic_Graph.Name = "Pic_Graph";
            this.Pic_Graph.Size = new System.Drawing.Size(805, 316);
            this.Pic_Graph.TabIndex = 14;
            this.Pic_Graph.TabStop = false;
            this.Pic_Graph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Pic_Graph_MouseDown);
            this.Pic_Graph.MouseLeave += new System.EventHandler(this.Pic_Graph_MouseLeave);
            this.Pic_Graph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pic_Graph_MouseMove);
            this.Pic_Graph.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Pic_Graph_MouseUp);
            // 
            // FrmGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(992, 666);
            this.Controls.Add(this.Pic_Graph);
            this.Controls.Add(this.Btn_Dsp4m);
            this.Controls.Add(this.Btn_Dsp12m);
            this.Controls.Add(this.Btn_Dsp8h);
            this.Controls.Add(this.Btn_Dsp24h);
            this.Controls.Add(this.Scl_Graph);
            this.Controls.Add(this.Grp_Graph);
            this.Controls.Add(this.Pic_Graph2);
            this.Controls.Add(this.Lbl_Item2);
            this.Controls.Add(this.Lbl_Item1);
            this.Controls.Add(this.Lbl_Item3);
            this.Controls.Add(this.Pic_GraphFrame);
            this.Controls.Add(this.Grd_Edit);
            this.Controls.Add(this.Grd_Info);
            this.Controls.Add(this.Btn_End);
            this.Controls.Add(this.Btn_Print);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmGraph";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "３要素表示ソフトウェア V1.0.0.0";
            this.Load += new System.EventHandler(this.FrmGraph_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmGraph_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Info)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Edit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_GraphFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Graph2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grd_Graph)).EndInit();
            this.Grp_Graph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Graph)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Btn_Print;
        private System.Windows.Forms.Button Btn_End;
        private System.Windows.Forms.DataGridView Grd_Info;
        private System.Windows.Forms.DataGridView Grd_Edit;
        private System.Windows.Forms.PictureBox Pic_GraphFrame;
        private System.Windows.Forms.Label Lbl_Item3;
        private System.Windows.Forms.Label Lbl_Item1;
        private System.Windows.Forms.Label Lbl_Item2;
        private System.Windows.Forms.PictureBox Pic_Graph2;
        private System.Windows.Forms.ToolTip Tip_Guide;
        private System.Windows.Forms.DataGridView Grd_Graph;
        private System.Windows.Forms.GroupBox Grp_Graph;
        private System.Windows.Forms.HScrollBar Scl_Graph;
        private System.Windows.Forms.RadioButton Btn_Dsp24h;
        private System.Windows.Forms.RadioButton Btn_Dsp8h;
        private System.Windows.Forms.RadioButton Btn_Dsp12m;
        private System.Windows.Forms.RadioButton Btn_Dsp4m;
        private System.Windows.Forms.PictureBox Pic_Graph;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_No;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Before;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_After;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Graph1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Graph2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Graph3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Graph4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Info1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Info2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Info3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Info4;


    }
}
