/*
 * Shows a row of colour buttons whose clicks are only forwarded to subscribers as events, so the
 * caller decides what each colour does. Before showing, the caller marks the current colour with
 * setSelectBtn. The form closes itself when it loses focus, unless the caller has set
 * isShowSubDlg, and then reports the close through closedEvent.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Drawing;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public partial class ToolBoxColor : Form
    {
        /// <summary>
        /// The caller sets this to true while it shows a dialog from this palette, so the focus
        /// loss that dialog causes does not close the palette.
        /// </summary>
        public bool isShowSubDlg = false;

        /// <summary>
        /// Raised with a null sender and null arguments, so handlers must not read either.
        /// </summary>
        public event EventHandler closedEvent;

        /// <summary>
        /// Maps each colour to its button so that setSelectBtn can find the button to highlight.
        /// </summary>
        Dictionary<Color, Button> buttons = new Dictionary<Color, Button>();

        public ToolBoxColor()
        {
            InitializeComponent();

            buttons.Add(Color.Red, btnRed);
            buttons.Add(Color.Blue, btnBlue);
            buttons.Add(Color.Yellow, btnYellow);
            buttons.Add(Color.White, btnWhite);
            buttons.Add(Color.Black, btnBlack);
            // If the user colour equals one of the five preset colours, Add throws
            // ArgumentException and the form is not built.
            buttons.Add(ZCanvasProperties.USERCOLOR, btnUserColor);

            btnUserColor.BackColor = ZCanvasProperties.USERCOLOR;

            setToolTip();
        }

        private void setToolTip()
        {
            this.toolTip1.SetToolTip(this.btnRed, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_RED));
            this.toolTip1.SetToolTip(this.btnBlue, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_BLUE));
            this.toolTip1.SetToolTip(this.btnYellow, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_YELLOW));
            this.toolTip1.SetToolTip(this.btnWhite, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_WHITE));
            this.toolTip1.SetToolTip(this.btnBlack, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_BLACK));
            this.toolTip1.SetToolTip(this.btnUserColor, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_USERCOLOR));
            this.toolTip1.SetToolTip(this.btnCreateColor, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_CREATECOLOR));
        }

        /// <summary>
        /// The user colour button shows selection by its image; the others show it by their
        /// background colour.
        /// </summary>
        public void setSelectBtn(Color c)
        {
            foreach (KeyValuePair<Color, Button> pair in buttons)
            {
                // Color equality also compares the known-colour name. So Color.FromArgb(255, 0, 0)
                // does not match Color.Red and falls through to become the user colour.
                if (c == pair.Key)
                {
                    if (pair.Value == btnUserColor)
                    {
                        this.btnUserColor.Image = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.user_color_on;

                    }
                    else
                    {
                        pair.Value.BackColor = CommonProperties.btnBGColorSelect;
                    }

                    return;
                }
            }

            // No button matched, so c replaces the shared user colour and that button shows it as
            // selected.
            ZCanvasProperties.USERCOLOR = c;
            this.btnUserColor.BackColor = c;
            this.btnUserColor.Image = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.user_color_on;
            
        }

        public event EventHandler RedClick;
        private void btnRed_Click(object sender, EventArgs e)
        {
            if (RedClick != null)
                RedClick(sender, e);
        }

        public event EventHandler BlueClick;
        private void btnBlue_Click(object sender, EventArgs e)
        {
            if (BlueClick != null)
                BlueClick(sender, e);
        }

        public event EventHandler YellowClick;
        private void btnYellow_Click(object sender, EventArgs e)
        {
            if (YellowClick != null)
                YellowClick(sender, e);
        }

        public event EventHandler WhiteClick;
        private void btnWhite_Click(object sender, EventArgs e)
        {
            if (WhiteClick != null)
                WhiteClick(sender, e);
        }

        public event EventHandler BlackClick;
        private void btnBlack_Click(object sender, EventArgs e)
        {
            if (BlackClick != null)
                BlackClick(sender, e);
        }

        public event EventHandler UserColorClick;
        private void btnUserColor_Click(object sender, EventArgs e)
        {
            if (UserColorClick != null)
                UserColorClick(sender, e);
        }

        public event EventHandler CreateColorClick;
        private void btnCreateColor_Click(object sender, EventArgs e)
        {
            if (CreateColorClick != null)
                CreateColorClick(sender, e);
        }
        
        /// <summary>
        /// Fires when focus leaves the palette, for example after a click elsewhere on the slide.
        /// </summary>
        private void ToolBoxColor_Deactivate(object sender, EventArgs e)
        {
            if (isShowSubDlg == false)
                this.Close();
        }

        private void ToolBoxColor_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closedEvent != null)
                closedEvent(null, null);
        }

        private void ToolBoxColor_Shown(object sender, EventArgs e)
        {
            // Matches the designed client height of 48. With no border, the form height and client
            // height are the same.
            this.Height = 48;
        }
    }
}
