using System;
using System.Collections.Generic;
using System.Windows;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


namespace calrivex.DesktopAdapter
{
    public class ToolBoxColor : Form
    {
        private IContainer components;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnCreateColor;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnRed;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnBlue;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnYellow;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnWhite;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnBlack;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnUserColor;
        private ToolTip toolTip1;
        public bool isShowSubDlg = false;


        #region ---------- IDispose 구현 ----------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ---------- 컨트롤 초기화 ----------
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
            this.btnCreateColor.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.createcolorIcon;
            this.btnCreateColor.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.createcolorIcon;
            this.btnCreateColor.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.createcolorIcon;
            this.btnCreateColor.FlatAppearance.BorderSize = 0;
            this.btnCreateColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateColor.ForeColor = System.Drawing.Color.Black;
            this.btnCreateColor.Location = new System.Drawing.Point(265, 4);
            this.btnCreateColor.Name = "btnCreateColor";
            this.btnCreateColor.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.createcolorIcon;
            this.btnCreateColor.Size = new System.Drawing.Size(17, 40);
            this.btnCreateColor.TabIndex = 7;
            this.btnCreateColor.UseVisualStyleBackColor = false;
            this.btnCreateColor.Click += new System.EventHandler(this.btnCreateColor_Click);
            // 
            // btnUserColor
            // 
            this.btnUserColor.BackColor = System.Drawing.Color.Green;
            this.btnUserColor.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.user_color_off_white;
            this.btnUserColor.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.user_color_off;
            this.btnUserColor.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.user_color_off_white;
            this.btnUserColor.FlatAppearance.BorderSize = 0;
            this.btnUserColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserColor.Location = new System.Drawing.Point(224, 4);
            this.btnUserColor.Name = "btnUserColor";
            this.btnUserColor.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.user_color_on;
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
            this.btnBlack.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_39_black;
            this.btnBlack.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_39_black;
            this.btnBlack.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_39_black;
            this.btnBlack.FlatAppearance.BorderSize = 0;
            this.btnBlack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBlack.Location = new System.Drawing.Point(180, 4);
            this.btnBlack.Name = "btnBlack";
            this.btnBlack.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_39_black;
            this.btnBlack.Size = new System.Drawing.Size(40, 40);
            this.btnBlack.TabIndex = 5;
            this.btnBlack.UseVisualStyleBackColor = false;
            this.btnBlack.Click += new System.EventHandler(this.btnBlack_Click);
            // 
            // btnWhite
            // 
            this.btnWhite.BackColor = System.Drawing.Color.White;
            this.btnWhite.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_38_white;
            this.btnWhite.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_38_white;
            this.btnWhite.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_38_white;
            this.btnWhite.FlatAppearance.BorderSize = 0;
            this.btnWhite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWhite.Location = new System.Drawing.Point(136, 4);
            this.btnWhite.Name = "btnWhite";
            this.btnWhite.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_38_white;
            this.btnWhite.Size = new System.Drawing.Size(40, 40);
            this.btnWhite.TabIndex = 4;
            this.btnWhite.UseVisualStyleBackColor = false;
            this.btnWhite.Click += new System.EventHandler(this.btnWhite_Click);
            // 
            // btnYellow
            // 
            this.btnYellow.BackColor = System.Drawing.Color.White;
            this.btnYellow.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_37_yellow;
            this.btnYellow.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_37_yellow;
            this.btnYellow.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_37_yellow;
            this.btnYellow.FlatAppearance.BorderSize = 0;
            this.btnYellow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYellow.Location = new System.Drawing.Point(92, 4);
            this.btnYellow.Name = "btnYellow";
            this.btnYellow.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_37_yellow;
            this.btnYellow.Size = new System.Drawing.Size(40, 40);
            this.btnYellow.TabIndex = 3;
            this.btnYellow.UseVisualStyleBackColor = false;
            this.btnYellow.Click += new System.EventHandler(this.btnYellow_Click);
            // 
            // btnBlue
            // 
            this.btnBlue.BackColor = System.Drawing.Color.White;
            this.btnBlue.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_36_blue;
            this.btnBlue.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_36_blue;
            this.btnBlue.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_36_blue;
            this.btnBlue.FlatAppearance.BorderSize = 0;
            this.btnBlue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBlue.Location = new System.Drawing.Point(48, 4);
            this.btnBlue.Name = "btnBlue";
            this.btnBlue.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_36_blue;
            this.btnBlue.Size = new System.Drawing.Size(40, 40);
            this.btnBlue.TabIndex = 2;
            this.btnBlue.UseVisualStyleBackColor = false;
            this.btnBlue.Click += new System.EventHandler(this.btnBlue_Click);
            // 
            // btnRed
            // 
            this.btnRed.BackColor = System.Drawing.Color.White;
            this.btnRed.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_35_red;
            this.btnRed.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_35_red;
            this.btnRed.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_35_red;
            this.btnRed.FlatAppearance.BorderSize = 0;
            this.btnRed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRed.Location = new System.Drawing.Point(4, 4);
            this.btnRed.Name = "btnRed";
            this.btnRed.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_35_red;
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
        #endregion

        #region ---------- Event Handlers ----------
        public event EventHandler closedEvent;

        Dictionary<Color, Button> buttons = new Dictionary<Color, Button>();

        public ToolBoxColor()
        {
            InitializeComponent();

            this.buttons.Add(Color.Red, this.btnRed);
            this.buttons.Add(Color.Blue, this.btnBlue);
            this.buttons.Add(Color.Yellow, this.btnYellow);
            this.buttons.Add(Color.White, this.btnWhite);
            this.buttons.Add(Color.Black, this.btnBlack);
            this.buttons.Add(ZCanvasProperties.USERCOLOR, this.btnUserColor);
            this.btnUserColor.BackColor = ZCanvasProperties.USERCOLOR;

            setToolTip();
        }

        void setToolTip()
        {
            toolTip1.SetToolTip(this.btnRed, OpenSTAGE.Common.FormToolTip.GetMiddleMessage(OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_RED));
            toolTip1.SetToolTip(this.btnBlue, OpenSTAGE.Common.FormToolTip.GetMiddleMessage(OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_BLUE));
            toolTip1.SetToolTip(this.btnYellow, OpenSTAGE.Common.FormToolTip.GetMiddleMessage(OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_YELLOW));
            toolTip1.SetToolTip(this.btnWhite, OpenSTAGE.Common.FormToolTip.GetMiddleMessage(OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_WHITE));
            toolTip1.SetToolTip(this.btnBlack, OpenSTAGE.Common.FormToolTip.GetMiddleMessage(OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_BLACK));
            toolTip1.SetToolTip(this.btnUserColor, OpenSTAGE.Common.FormToolTip.GetMiddleMessage(OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_USERCOLOR));
            toolTip1.SetToolTip(this.btnCreateColor, OpenSTAGE.Common.FormToolTip.GetMiddleMessage(OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_CREATECOLOR));
        }

        public void setSelectBtn(Color c)
        {
            foreach (KeyValuePair<Color, Button> item in this.buttons)
            {
                if (c == item.Key)
                {
                    if (item.Value == this.btnUserColor)
                    {
                        btnUserColor.Image = global::calrivex.DesktopAdapter.Properties.Resources.user_color_on;
                    }
                    else
                    {
                        item.Value.BackColor = OpenSTAGE.Common.CommonProperties.btnBGColorSelect;
                    }
                    return;
                }
            }
            ZCanvasProperties.USERCOLOR = c;
            this.btnUserColor.BackColor = c;
            btnUserColor.Image = global::calrivex.DesktopAdapter.Properties.Resources.user_color_on;
        }

        #endregion

        #region ---------- 기본색상 클릭 이벤트 ----------
        public event EventHandler RedClick;

        private void btnRed_Click(object sender, EventArgs e)
        {
            if (RedClick != null)
            {
                RedClick(sender, e);
            }
        }

        public event EventHandler BlueClick;

        private void btnBlue_Click(object sender, EventArgs e)
        {
            if (BlueClick != null)
            {
                BlueClick(sender, e);
            }
        }

        public event EventHandler YellowClick;

        private void btnYellow_Click(object sender, EventArgs e)
        {
            if (YellowClick != null)
            {
                YellowClick(sender, e);
            }
        }

        public event EventHandler WhiteClick;

        private void btnWhite_Click(object sender, EventArgs e)
        {
            if (WhiteClick != null)
            {
                WhiteClick(sender, e);
            }
        }

        public event EventHandler BlackClick;

        private void btnBlack_Click(object sender, EventArgs e)
        {
            if (BlackClick != null)
            {
                BlackClick(sender, e);
            }
        }

        public event EventHandler UserColorClick;

        private void btnUserColor_Click(object sender, EventArgs e)
        {
            if (UserColorClick != null)
            {
                UserColorClick(sender, e);
            }
        }

        public event EventHandler CreateColorClick;

        private void btnCreateColor_Click(object sender, EventArgs e)
        {
            if (CreateColorClick != null)
            {
                CreateColorClick(sender, e);
            }
        }
        #endregion

        private void ToolBoxColor_Deactivate(object sender, EventArgs e)
        {
            if (!isShowSubDlg)
            {
                this.Close();
            }
        }

        private void ToolBoxColor_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closedEvent != null)
            {
                closedEvent(null, null);
            }
        }

        private void ToolBoxColor_Shown(object sender, EventArgs e)
        {
            this.Height = 48;
            
        }
    }
}
