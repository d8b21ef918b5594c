namespace calrivex.OpenSTAGEAppPreseControl
{
    partial class ToolBoxColor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCreateColor = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnUserColor = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnBlack = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnWhite = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnYellow = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnBlue = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnRed = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.SuspendLayout();
            // 
            // btnCreateColor
            // 
            this.btnCreateColor.BackColor = System.Drawing.Color.White;
            this.btnCreateColor.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.createcolorIcon;
            this.btnCreateColor.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.createcolorIcon;
            this.btnCreateColor.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.createcolorIcon;
            this.btnCreateColor.FlatAppearance.BorderSize = 0;
            this.btnCreateColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateColor.ForeColor = System.Drawing.Color.Black;
            this.btnCreateColor.Location = new System.Drawing.Point(265, 4);
            this.btnCreateColor.Name = "btnCreateColor";
            this.btnCreateColor.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.createcolorIcon;
            this.btnCreateColor.Size = new System.Drawing.Size(17, 40);
            this.btnCreateColor.TabIndex = 7;
            this.btnCreateColor.UseVisualStyleBackColor = false;
            this.btnCreateColor.Click += new System.EventHandler(this.btnCreateColor_Click);
            // 
            // btnUserColor
            // 
            this.btnUserColor.BackColor = System.Drawing.Color.Green;
            this.btnUserColor.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.user_color_off_white;
            this.btnUserColor.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.user_color_off;
            this.btnUserColor.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.user_color_off_white;
            this.btnUserColor.FlatAppearance.BorderSize = 0;
            this.btnUserColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserColor.Location = new System.Drawing.Point(224, 4);
            this.btnUserColor.Name = "btnUserColor";
            this.btnUserColor.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.user_color_on;
            this.btnUserColor.Size = new System.Drawing.Size(40, 40);
            this.btnUserColor.TabIndex = 6;
            this.btnUserColor.UseVisualStyleBackColor = false;
            this.btnUserColor.Click += new System.EventHandler(this.btnUserColor_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // btnBlack
            // 
            this.btnBlack.BackColor = System.Drawing.Color.White;
            this.btnBlack.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_39_black;
            this.btnBlack.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_39_black;
            this.btnBlack.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_39_black;
            this.btnBlack.FlatAppearance.BorderSize = 0;
            this.btnBlack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBlack.Location = new System.Drawing.Point(180, 4);
            this.btnBlack.Name = "btnBlack";
            this.btnBlack.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_39_black;
            this.btnBlack.Size = new System.Drawing.Size(40, 40);
            this.btnBlack.TabIndex = 5;
            this.btnBlack.UseVisualStyleBackColor = false;
            this.btnBlack.Click += new System.EventHandler(this.btnBlack_Click);
            // 
            // btnWhite
            // 
            this.btnWhite.BackColor = System.Drawing.Color.White;
            this.btnWhite.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_38_white;
            this.btnWhite.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_38_white;
            this.btnWhite.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_38_white;
            this.btnWhite.FlatAppearance.BorderSize = 0;
            this.btnWhite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWhite.Location = new System.Drawing.Point(136, 4);
            this.btnWhite.Name = "btnWhite";
            this.btnWhite.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_38_white;
            this.btnWhite.Size = new System.Drawing.Size(40, 40);
            this.btnWhite.TabIndex = 4;
            this.btnWhite.UseVisualStyleBackColor = false;
            this.btnWhite.Click += new System.EventHandler(this.btnWhite_Click);
            // 
            // btnYellow
            // 
            this.btnYellow.BackColor = System.Drawing.Color.White;
            this.btnYellow.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_37_yellow;
            this.btnYellow.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_37_yellow;
            this.btnYellow.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_37_yellow;
            this.btnYellow.FlatAppearance.BorderSize = 0;
            this.btnYellow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYellow.Location = new System.Drawing.Point(92, 4);
            this.btnYellow.Name = "btnYellow";
            this.btnYellow.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_37_yellow;
            this.btnYellow.Size = new System.Drawing.Size(40, 40);
            this.btnYellow.TabIndex = 3;
            this.btnYellow.UseVisualStyleBackColor = false;
            this.btnYellow.Click += new System.EventHandler(this.btnYellow_Click);
            // 
            // btnBlue
            // 
            this.btnBlue.BackColor = System.Drawing.Color.White;
            this.btnBlue.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_36_blue;
            this.btnBlue.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_36_blue;
            this.btnBlue.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_36_blue;
            this.btnBlue.FlatAppearance.BorderSize = 0;
            this.btnBlue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBlue.Location = new System.Drawing.Point(48, 4);
            this.btnBlue.Name = "btnBlue";
            this.btnBlue.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_36_blue;
            this.btnBlue.Size = new System.Drawing.Size(40, 40);
            this.btnBlue.TabIndex = 2;
            this.btnBlue.UseVisualStyleBackColor = false;
            this.btnBlue.Click += new System.EventHandler(this.btnBlue_Click);
            // 
            // btnRed
            // 
            this.btnRed.BackColor = System.Drawing.Color.White;
            this.btnRed.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_35_red;
            this.btnRed.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_35_red;
            this.btnRed.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_35_red;
            this.btnRed.FlatAppearance.BorderSize = 0;
            this.btnRed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRed.Location = new System.Drawing.Point(4, 4);
            this.btnRed.Name = "btnRed";
            this.btnRed.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_35_red;
            this.btnRed.Size = new System.Drawing.Size(40, 40);
            this.btnRed.TabIndex = 1;
            this.btnRed.UseVisualStyleBackColor = false;
            this.btnRed.Click += new System.EventHandler(this.btnRed_Click);
            // 
            // ToolBoxColor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(286, 48);
            this.Controls.Add(this.btnCreateColor);
            this.Controls.Add(this.btnUserColor);
            this.Controls.Add(this.btnBlack);
            this.Controls.Add(this.btnWhite);
            this.Controls.Add(this.btnYellow);
            this.Controls.Add(this.btnBlue);
            this.Controls.Add(this.btnRed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ToolBoxColor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ToolBoxColor";
            this.Deactivate += new System.EventHandler(this.ToolBoxColor_Deactivate);
            this.Shown += new System.EventHandler(this.ToolBoxColor_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ToolBoxColor_FormClosed);
            this.ResumeLayout(false);

        }

        private calrivex.OpenSTAGE.Common.ChangedIconButton btnCreateColor;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnRed;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnBlue;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnYellow;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnWhite;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnBlack;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnUserColor;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
