namespace calrivex.DesktopAdapter
{
    partial class Thumbnail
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
            this.btnClose = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.flPanelNormal = new System.Windows.Forms.FlowLayoutPanel();
            this.pbNewCapture = new System.Windows.Forms.PictureBox();
            this.btnBack = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.flPanelNormal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNewCapture)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.閉じる_size25px_2;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Location = new System.Drawing.Point(497, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(25, 25);
            this.btnClose.TabIndex = 28;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1MinSize = 5;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnBack);
            this.splitContainer1.Panel2.Controls.Add(this.btnClose);
            this.splitContainer1.Panel2MinSize = 5;
            this.splitContainer1.Size = new System.Drawing.Size(525, 525);
            this.splitContainer1.SplitterDistance = 490;
            this.splitContainer1.TabIndex = 33;
            this.splitContainer1.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.Color.SteelBlue;
            this.splitContainer2.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.splitContainer2_Panel2_MouseMove);
            this.splitContainer2.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitContainer2_Panel2_MouseDown);
            this.splitContainer2.Panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitContainer2_Panel2_MouseUp);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.flPanelNormal);
            this.splitContainer2.Size = new System.Drawing.Size(525, 490);
            this.splitContainer2.SplitterDistance = 25;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // flPanelNormal
            // 
            this.flPanelNormal.AutoScroll = true;
            this.flPanelNormal.Controls.Add(this.pbNewCapture);
            this.flPanelNormal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flPanelNormal.Location = new System.Drawing.Point(0, 0);
            this.flPanelNormal.Name = "flPanelNormal";
            this.flPanelNormal.Size = new System.Drawing.Size(525, 464);
            this.flPanelNormal.TabIndex = 33;
            this.flPanelNormal.Paint += new System.Windows.Forms.PaintEventHandler(this.flPanelNormal_Paint);
            this.flPanelNormal.MouseMove += new System.Windows.Forms.MouseEventHandler(this.flPanelNormal_MouseMove);
            this.flPanelNormal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.flPanelNormal_MouseDown);
            this.flPanelNormal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.flPanelNormal_MouseUp);
            // 
            // pbNewCapture
            // 
            this.pbNewCapture.BackColor = System.Drawing.Color.Gray;
            this.pbNewCapture.Image = global::calrivex.DesktopAdapter.Properties.Resources.no64_キャプチャ実行_size200;
            this.pbNewCapture.Location = new System.Drawing.Point(20, 20);
            this.pbNewCapture.Margin = new System.Windows.Forms.Padding(20, 20, 0, 0);
            this.pbNewCapture.Name = "pbNewCapture";
            this.pbNewCapture.Size = new System.Drawing.Size(227, 176);
            this.pbNewCapture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbNewCapture.TabIndex = 0;
            this.pbNewCapture.TabStop = false;
            this.pbNewCapture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Capture_MouseUp);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.BackColor = System.Drawing.Color.White;
            this.btnBack.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.戻る_size25px_2;
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnBack.ForeColor = System.Drawing.Color.Black;
            this.btnBack.Location = new System.Drawing.Point(469, 3);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(25, 25);
            this.btnBack.TabIndex = 29;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // Thumbnail
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(525, 525);
            this.Controls.Add(this.splitContainer1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Thumbnail";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Thumbnail";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Thumbnail_load);
            this.Shown += new System.EventHandler(this.Thumbnail_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Thumbnail_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.flPanelNormal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbNewCapture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private calrivex.OpenSTAGE.Common.ChangedIconButton btnClose;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.FlowLayoutPanel flPanelNormal;
        private System.Windows.Forms.PictureBox pbNewCapture;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnBack;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
