namespace calrivex.OpenSTAGEAppPreseControl
{
    partial class ToolBoxShapes
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// コードエディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnRect = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnFillRect = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnCircle = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnFillCircle = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnTriangle = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnFillTriangle = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnLine = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnArrowLine = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnArrowLineD = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnRect
            // 
            this.btnRect.BackColor = System.Drawing.Color.White;
            this.btnRect.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_20_square_blank;
            this.btnRect.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_20_square_blank;
            this.btnRect.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_20_square_blank;
            this.btnRect.FlatAppearance.BorderSize = 0;
            this.btnRect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRect.ForeColor = System.Drawing.Color.White;
            this.btnRect.Location = new System.Drawing.Point(92, 4);
            this.btnRect.Name = "btnRect";
            this.btnRect.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_20_square_blank;
            this.btnRect.Size = new System.Drawing.Size(40, 40);
            this.btnRect.TabIndex = 3;
            this.btnRect.UseVisualStyleBackColor = false;
            this.btnRect.Click += new System.EventHandler(this.btnsquare1_Click);
            // 
            // btnFillRect
            // 
            this.btnFillRect.BackColor = System.Drawing.Color.White;
            this.btnFillRect.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_21_square;
            this.btnFillRect.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_21_square;
            this.btnFillRect.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_21_square;
            this.btnFillRect.FlatAppearance.BorderSize = 0;
            this.btnFillRect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFillRect.ForeColor = System.Drawing.Color.White;
            this.btnFillRect.Location = new System.Drawing.Point(92, 48);
            this.btnFillRect.Name = "btnFillRect";
            this.btnFillRect.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_21_square;
            this.btnFillRect.Size = new System.Drawing.Size(40, 40);
            this.btnFillRect.TabIndex = 8;
            this.btnFillRect.UseVisualStyleBackColor = false;
            this.btnFillRect.Click += new System.EventHandler(this.btnsquare2_Click);
            // 
            // btnCircle
            // 
            this.btnCircle.BackColor = System.Drawing.Color.White;
            this.btnCircle.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_16_circle_blank;
            this.btnCircle.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_16_circle_blank;
            this.btnCircle.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_16_circle_blank;
            this.btnCircle.FlatAppearance.BorderSize = 0;
            this.btnCircle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCircle.ForeColor = System.Drawing.Color.White;
            this.btnCircle.Location = new System.Drawing.Point(4, 4);
            this.btnCircle.Name = "btnCircle";
            this.btnCircle.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_16_circle_blank;
            this.btnCircle.Size = new System.Drawing.Size(40, 40);
            this.btnCircle.TabIndex = 1;
            this.btnCircle.UseVisualStyleBackColor = false;
            this.btnCircle.Click += new System.EventHandler(this.btncircle1_Click);
            // 
            // btnFillCircle
            // 
            this.btnFillCircle.BackColor = System.Drawing.Color.White;
            this.btnFillCircle.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_17_circle;
            this.btnFillCircle.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_17_circle;
            this.btnFillCircle.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_17_circle;
            this.btnFillCircle.FlatAppearance.BorderSize = 0;
            this.btnFillCircle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFillCircle.ForeColor = System.Drawing.Color.White;
            this.btnFillCircle.Location = new System.Drawing.Point(4, 48);
            this.btnFillCircle.Name = "btnFillCircle";
            this.btnFillCircle.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_17_circle;
            this.btnFillCircle.Size = new System.Drawing.Size(40, 40);
            this.btnFillCircle.TabIndex = 6;
            this.btnFillCircle.UseVisualStyleBackColor = false;
            this.btnFillCircle.Click += new System.EventHandler(this.btncircle2_Click);
            // 
            // btnTriangle
            // 
            this.btnTriangle.BackColor = System.Drawing.Color.White;
            this.btnTriangle.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_18_triangle_blank;
            this.btnTriangle.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_18_triangle_blank;
            this.btnTriangle.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_18_triangle_blank;
            this.btnTriangle.FlatAppearance.BorderSize = 0;
            this.btnTriangle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTriangle.ForeColor = System.Drawing.Color.White;
            this.btnTriangle.Location = new System.Drawing.Point(48, 4);
            this.btnTriangle.Name = "btnTriangle";
            this.btnTriangle.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_18_triangle_blank;
            this.btnTriangle.Size = new System.Drawing.Size(40, 40);
            this.btnTriangle.TabIndex = 2;
            this.btnTriangle.UseVisualStyleBackColor = false;
            this.btnTriangle.Click += new System.EventHandler(this.btntriangle1_Click);
            // 
            // btnFillTriangle
            // 
            this.btnFillTriangle.BackColor = System.Drawing.Color.White;
            this.btnFillTriangle.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_19_triangle;
            this.btnFillTriangle.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_19_triangle;
            this.btnFillTriangle.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_19_triangle;
            this.btnFillTriangle.FlatAppearance.BorderSize = 0;
            this.btnFillTriangle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFillTriangle.ForeColor = System.Drawing.Color.White;
            this.btnFillTriangle.Location = new System.Drawing.Point(48, 48);
            this.btnFillTriangle.Name = "btnFillTriangle";
            this.btnFillTriangle.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_19_triangle;
            this.btnFillTriangle.Size = new System.Drawing.Size(40, 40);
            this.btnFillTriangle.TabIndex = 7;
            this.btnFillTriangle.UseVisualStyleBackColor = false;
            this.btnFillTriangle.Click += new System.EventHandler(this.btntriangle2_Click);
            // 
            // btnLine
            // 
            this.btnLine.BackColor = System.Drawing.Color.White;
            this.btnLine.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_24_straight_line;
            this.btnLine.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_24_straight_line;
            this.btnLine.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_24_straight_line;
            this.btnLine.FlatAppearance.BorderSize = 0;
            this.btnLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLine.ForeColor = System.Drawing.Color.White;
            this.btnLine.Location = new System.Drawing.Point(180, 4);
            this.btnLine.Name = "btnLine";
            this.btnLine.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_24_straight_line;
            this.btnLine.Size = new System.Drawing.Size(40, 40);
            this.btnLine.TabIndex = 5;
            this.btnLine.UseVisualStyleBackColor = false;
            this.btnLine.Click += new System.EventHandler(this.btnline_Click);
            // 
            // btnArrowLine
            // 
            this.btnArrowLine.BackColor = System.Drawing.Color.White;
            this.btnArrowLine.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_22_arrow;
            this.btnArrowLine.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_22_arrow;
            this.btnArrowLine.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_22_arrow;
            this.btnArrowLine.FlatAppearance.BorderSize = 0;
            this.btnArrowLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnArrowLine.ForeColor = System.Drawing.Color.White;
            this.btnArrowLine.Location = new System.Drawing.Point(136, 4);
            this.btnArrowLine.Name = "btnArrowLine";
            this.btnArrowLine.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_22_arrow;
            this.btnArrowLine.Size = new System.Drawing.Size(40, 40);
            this.btnArrowLine.TabIndex = 4;
            this.btnArrowLine.UseVisualStyleBackColor = false;
            this.btnArrowLine.Click += new System.EventHandler(this.btnkatayajirusi_Click);
            // 
            // btnArrowLineD
            // 
            this.btnArrowLineD.BackColor = System.Drawing.Color.White;
            this.btnArrowLineD.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_23_double_headed_arrow;
            this.btnArrowLineD.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_23_double_headed_arrow;
            this.btnArrowLineD.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_23_double_headed_arrow;
            this.btnArrowLineD.FlatAppearance.BorderSize = 0;
            this.btnArrowLineD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnArrowLineD.ForeColor = System.Drawing.Color.White;
            this.btnArrowLineD.Location = new System.Drawing.Point(136, 48);
            this.btnArrowLineD.Name = "btnArrowLineD";
            this.btnArrowLineD.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_23_double_headed_arrow;
            this.btnArrowLineD.Size = new System.Drawing.Size(40, 40);
            this.btnArrowLineD.TabIndex = 9;
            this.btnArrowLineD.UseVisualStyleBackColor = false;
            this.btnArrowLineD.Click += new System.EventHandler(this.btnryouyajirusi_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // ToolBoxShapes
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(224, 92);
            this.Controls.Add(this.btnCircle);
            this.Controls.Add(this.btnFillCircle);
            this.Controls.Add(this.btnTriangle);
            this.Controls.Add(this.btnFillTriangle);
            this.Controls.Add(this.btnRect);
            this.Controls.Add(this.btnFillRect);
            this.Controls.Add(this.btnArrowLine);
            this.Controls.Add(this.btnArrowLineD);
            this.Controls.Add(this.btnLine);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ToolBoxShapes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ToolBoxFigure";
            this.Deactivate += new System.EventHandler(this.ToolBoxShapes_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ToolBoxShapes_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion

        public event System.EventHandler closedEvent;	// 閉じた
        private bool isShowSubDlg = false;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnRect;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnFillRect;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnCircle;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnFillCircle;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnTriangle;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnFillTriangle;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnLine;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnArrowLine;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnArrowLineD;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
