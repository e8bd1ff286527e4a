using System;
using System.Collections.Generic;


namespace Master
{
    partial class FormCarMaster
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCarMaster));
            this.listviewCar = new BufferedListView();
            column1 = new System.Windows.Forms.ColumnHeader();
            column2 = new System.Windows.Forms.ColumnHeader();
            column3 = new System.Windows.Forms.ColumnHeader();
            column4 = new System.Windows.Forms.ColumnHeader();
            column5 = new System.Windows.Forms.ColumnHeader();
            column6 = new System.Windows.Forms.ColumnHeader();
            column7 = new System.Windows.Forms.ColumnHeader();
            imageDummy = new System.Windows.Forms.ImageList(this.components);
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listviewCar
            // 
            this.listviewCar.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1,
            this.column2,
            this.column3,
            this.column4,
            this.column5,
            this.column6,
            this.column7});
            this.listviewCar.FullRowSelect = true;
            this.listviewCar.Location = new System.Drawing.Point(8, 12);
            this.listviewCar.MultiSelect = false;
            this.listviewCar.Name = "listviewCar";
            this.listviewCar.OwnerDraw = true;
            this.listviewCar.Size = new System.Drawing.Size(878, 410);
            this.listviewCar.SmallImageList = this.imageDummy;
            this.listviewCar.TabIndex = 1;
            this.listviewCar.UseCompatibleStateImageBehavior = false;
            this.listviewCar.View = System.Windows.Forms.View.Details;
            // 
            // column1
            // 
            this.column1.Text = "車両ID";
            this.column1.Width = 90;
            // 
            // column2
            // 
            this.column2.Text = "車両番号";
            this.column2.Width = 200;
            // 
            // column3
            // 
            this.column3.Text = "運行区域1";
            this.column3.Width = 110;
            // 
            // column4
            // 
            this.column4.Text = "運行区域2";
            this.column4.Width = 110;
            // 
            // column5
            // 
            this.column5.Text = "運行区域3";
            this.column5.Width = 110;
            // 
            // column6
            // 
            this.column6.Text = "運行区域4";
            this.column6.Width = 110;
            // 
            // column7
            // 
            this.column7.Text = "運行区域5";
            this.column7.Width = 110;
            //
            // imageDummy
            //
            this.imageDummy.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageDummy.ImageSize = new System.Drawing.Size(1, 20);
            this.imageDummy.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 432);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(90, 26);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "追加";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(100, 432);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(90, 26);
            this.buttonEdit.TabIndex = 3;
            this.buttonEdit.Text = "編集";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(192, 432);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(90, 26);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "削除";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(702, 432);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(90, 26);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.Location = new System.Drawing.Point(795, 432);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(90, 26);
            this.buttonQuit.TabIndex = 6;
            this.buttonQuit.Text = "終了";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // FormCarMaster
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(894, 468);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.listviewCar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormCarMaster";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "車両マスタ登録";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCarMaster_FormClosing);
            this.Load += new System.EventHandler(this.FormCarMaster_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private BufferedListView listviewCar;
        private System.Windows.Forms.ColumnHeader column1;
        private System.Windows.Forms.ColumnHeader column2;
        private System.Windows.Forms.ColumnHeader column3;
        private System.Windows.Forms.ColumnHeader column4;
        private System.Windows.Forms.ColumnHeader column5;
        private System.Windows.Forms.ColumnHeader column6;
        private System.Windows.Forms.ColumnHeader column7;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonQuit;
        private System.Windows.Forms.ImageList imageDummy;

    }
}
