namespace calrivex.DesktopAdapter
{
    partial class ToolBoxSave
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSaveAllImage = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnSaveImage = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnSaveAll = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // btnSaveAllImage
            // 
            this.btnSaveAllImage.BackColor = System.Drawing.Color.White;
            this.btnSaveAllImage.BackgroundImage = Properties.Resources.e_57_all_pic_save;
            this.btnSaveAllImage.DisabledIcon = Properties.Resources.d_57_all_pic_save;
            this.btnSaveAllImage.EnabledIcon = Properties.Resources.e_57_all_pic_save;
            this.btnSaveAllImage.FlatAppearance.BorderSize = 0;
            this.btnSaveAllImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveAllImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSaveAllImage.Location = new System.Drawing.Point(88, 4);
            this.btnSaveAllImage.Name = "btnSaveAllImage";
            this.btnSaveAllImage.SelectedIcon = Properties.Resources.s_57_all_pic_save;
            this.btnSaveAllImage.Size = new System.Drawing.Size(40, 40);
            this.btnSaveAllImage.TabIndex = 2;
            this.btnSaveAllImage.UseVisualStyleBackColor = false;
            this.btnSaveAllImage.Click += new System.EventHandler(this.btnSaveAllImage_Click);
            // 
            // btnSaveImage
            // 
            this.btnSaveImage.BackColor = System.Drawing.Color.White;
            this.btnSaveImage.BackgroundImage = Properties.Resources.e_56_pic_save;
            this.btnSaveImage.DisabledIcon = Properties.Resources.d_56_pic_save;
            this.btnSaveImage.EnabledIcon = Properties.Resources.e_56_pic_save;
            this.btnSaveImage.FlatAppearance.BorderSize = 0;
            this.btnSaveImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveImage.Location = new System.Drawing.Point(46, 4);
            this.btnSaveImage.Name = "btnSaveImage";
            this.btnSaveImage.SelectedIcon = Properties.Resources.s_56_pic_save;
            this.btnSaveImage.Size = new System.Drawing.Size(40, 40);
            this.btnSaveImage.TabIndex = 1;
            this.btnSaveImage.UseVisualStyleBackColor = false;
            this.btnSaveImage.Click += new System.EventHandler(this.btnSaveImage_Click);
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.BackColor = System.Drawing.Color.White;
            this.btnSaveAll.BackgroundImage = Properties.Resources.e_55_data_save;
            this.btnSaveAll.DisabledIcon = Properties.Resources.d_55_data_save;
            this.btnSaveAll.EnabledIcon = Properties.Resources.e_55_data_save;
            this.btnSaveAll.FlatAppearance.BorderSize = 0;
            this.btnSaveAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveAll.Location = new System.Drawing.Point(4, 4);
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.SelectedIcon = Properties.Resources.s_55_data_save;
            this.btnSaveAll.Size = new System.Drawing.Size(40, 40);
            this.btnSaveAll.TabIndex = 0;
            this.btnSaveAll.UseVisualStyleBackColor = false;
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
            // 
            // ToolBoxSave
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(132, 48);
            this.Controls.Add(this.btnSaveAllImage);
            this.Controls.Add(this.btnSaveImage);
            this.Controls.Add(this.btnSaveAll);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ToolBoxSave";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ToolBoxSave";
            this.Deactivate += new System.EventHandler(this.ToolBoxSave_Deactivate);
            this.Shown += new System.EventHandler(this.ToolBoxSave_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ToolBoxSave_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion

        private calrivex.OpenSTAGE.Common.ChangedIconButton btnSaveAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnSaveImage;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnSaveAllImage;
    }
}
