namespace GALBETEC.Presentation
{
    partial class PenListForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PenListForm));
            this.SecondLabel = new System.Windows.Forms.Label();
            this.ReloadTimeLabel = new System.Windows.Forms.Label();
            this.PenListGridView = new System.Windows.Forms.DataGridView();
            this.contextMenuStripHover = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.hoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PenListTimer = new System.Windows.Forms.Timer(this.components);
            this.ReloadTimeComboBox = new System.Windows.Forms.ComboBox();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PenListGridView)).BeginInit();
            this.contextMenuStripHover.SuspendLayout();
            this.SuspendLayout();
            // 
            // SecondLabel
            // 
            this.SecondLabel.AutoSize = true;
            this.SecondLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SecondLabel.Location = new System.Drawing.Point(136, 336);
            this.SecondLabel.Name = "SecondLabel";
            this.SecondLabel.Size = new System.Drawing.Size(20, 13);
            this.SecondLabel.TabIndex = 4;
            this.SecondLabel.Text = "秒";
            // 
            // ReloadTimeLabel
            // 
            this.ReloadTimeLabel.AutoSize = true;
            this.ReloadTimeLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ReloadTimeLabel.Location = new System.Drawing.Point(16, 337);
            this.ReloadTimeLabel.Name = "ReloadTimeLabel";
            this.ReloadTimeLabel.Size = new System.Drawing.Size(66, 13);
            this.ReloadTimeLabel.TabIndex = 6;
            this.ReloadTimeLabel.Text = "更新時間：";
            // 
            // PenListGridView
            // 
            this.PenListGridView.AllowUserToAddRows = false;
            this.PenListGridView.AllowUserToDeleteRows = false;
            this.PenListGridView.AllowUserToResizeRows = false;
            this.PenListGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PenListGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PenListGridView.Location = new System.Drawing.Point(12, 16);
            this.PenListGridView.MultiSelect = false;
            this.PenListGridView.Name = "PenListGridView";
            this.PenListGridView.ReadOnly = true;
            this.PenListGridView.RowHeadersVisible = false;
            this.PenListGridView.RowTemplate.ContextMenuStrip = this.contextMenuStripHover;
            this.PenListGridView.RowTemplate.Height = 21;
            this.PenListGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PenListGridView.Size = new System.Drawing.Size(578, 312);
            this.PenListGridView.TabIndex = 7;
            this.PenListGridView.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.PenListGridView_CellContextMenuStripNeeded);
            // 
            // contextMenuStripHover
            // 
            this.contextMenuStripHover.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hoverToolStripMenuItem});
            this.contextMenuStripHover.Name = "contextMenuStripHover";
            this.contextMenuStripHover.ShowItemToolTips = false;
            this.contextMenuStripHover.Size = new System.Drawing.Size(185, 26);
            // 
            // hoverToolStripMenuItem
            // 
            this.hoverToolStripMenuItem.Name = "hoverToolStripMenuItem";
            this.hoverToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.hoverToolStripMenuItem.Text = "not use a hovering";
            this.hoverToolStripMenuItem.Click += new System.EventHandler(this.hoverToolStripMenuItem_Click);
            // 
            // PenListTimer
            // 
            this.PenListTimer.Tick += new System.EventHandler(this.PenListTimer_Tick);
            // 
            // ReloadTimeComboBox
            // 
            this.ReloadTimeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReloadTimeComboBox.FormatString = "N0";
            this.ReloadTimeComboBox.FormattingEnabled = true;
            this.ReloadTimeComboBox.Location = new System.Drawing.Point(85, 334);
            this.ReloadTimeComboBox.MaxLength = 2;
            this.ReloadTimeComboBox.Name = "ReloadTimeComboBox";
            this.ReloadTimeComboBox.Size = new System.Drawing.Size(45, 20);
            this.ReloadTimeComboBox.TabIndex = 8;
            this.ReloadTimeComboBox.SelectedIndexChanged += new System.EventHandler(this.ReloadTimeComboBox_SelectedIndexChanged);
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.Location = new System.Drawing.Point(504, 336);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // PenListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(602, 368);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ReloadTimeComboBox);
            this.Controls.Add(this.PenListGridView);
            this.Controls.Add(this.ReloadTimeLabel);
            this.Controls.Add(this.SecondLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PenListForm";
            this.Text = "GALBETEC::ペン一覧";
            this.Load += new System.EventHandler(this.PenListForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PenListForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.PenListGridView)).EndInit();
            this.contextMenuStripHover.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label SecondLabel;
        private System.Windows.Forms.Label ReloadTimeLabel;
        private System.Windows.Forms.DataGridView PenListGridView;
        private System.Windows.Forms.Timer PenListTimer;
        private System.Windows.Forms.ComboBox ReloadTimeComboBox;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripHover;
        private System.Windows.Forms.ToolStripMenuItem hoverToolStripMenuItem;

    }
}
