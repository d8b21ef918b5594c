/*
 * A borderless pop-up form, kept out of the taskbar, that offers nine shape buttons and passes
 * each click on to the host. The constructor reads the shared static canvas state in
 * ZCanvasProperties to highlight the button of the tool now in use, then attaches the tooltips.
 * Each button handler only forwards its click to a matching public event, so the host decides what
 * the choice does; the form changes no drawing state itself. Losing activation closes the form
 * unless isShowSubDlg is set, and closing raises closedEvent.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public partial class ToolBoxShapes : Form
    {
        //初期化
        public ToolBoxShapes()
        {
            // The buttons are created here, so this call must come before any BackColor assignment
            // below, or those lines would dereference null fields.
            InitializeComponent();

            //ボタンの色をシステム状態に合わせる
            if (ZCanvasProperties.CanvasState != null)
            {
                // At most one button gets the select color; the rest keep the white set in
                // InitializeComponent. A null state, or a state type not tested here, leaves every
                // button white.
                if (ZCanvasProperties.CanvasState is ZCanvasStateRectangle)
                {
                    // FillType 0 picks the outline button and any other value picks the filled
                    // one; for example, a rectangle state with FillType 1 highlights btnFillRect.
                    if (ZCanvasProperties.FillType == 0)
                    {
                        this.btnRect.BackColor = CommonProperties.btnBGColorSelect;
                    }
                    else
                    {
                        this.btnFillRect.BackColor = CommonProperties.btnBGColorSelect;
                    }
                }
                else if (ZCanvasProperties.CanvasState is ZCanvasStateCircle)
                {
                    if (ZCanvasProperties.FillType == 0)
                    {
                        this.btnCircle.BackColor = CommonProperties.btnBGColorSelect;
                    }
                    else
                    {
                        this.btnFillCircle.BackColor = CommonProperties.btnBGColorSelect;
                    }
                }
                else if (ZCanvasProperties.CanvasState is ZCanvasStateTriangle)
                {
                    if (ZCanvasProperties.FillType == 0)
                    {
                        this.btnTriangle.BackColor = CommonProperties.btnBGColorSelect;
                    }
                    else
                    {
                        this.btnFillTriangle.BackColor = CommonProperties.btnBGColorSelect;
                    }
                }
                else if (ZCanvasProperties.CanvasState is ZCanvasStateLine)
                {
                    // Lines have no filled form, so FillType is not checked here.
                    this.btnLine.BackColor = CommonProperties.btnBGColorSelect;
                }
                else if (ZCanvasProperties.CanvasState is ZCanvasStateArrowLine)
                {
                    // Both arrow buttons share one state type and are told apart by the start cap.
                    // An ArrowAnchor at the start means arrows at both ends, so btnArrowLineD is
                    // highlighted; any other start cap highlights the single arrow button.
                    if (ZCanvasProperties.starCap == LineCap.ArrowAnchor)
                    {
                        this.btnArrowLineD.BackColor = CommonProperties.btnBGColorSelect;
                    }
                    else
                    {
                        this.btnArrowLine.BackColor = CommonProperties.btnBGColorSelect;
                    }
                }
            }

            //ツールチップの追加
            setToolTip();
        }

        //ツールチップ追加
        private void setToolTip()
        {
            //ボタン
            toolTip1.SetToolTip(this.btnLine, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_LINE));
            // The text comes from a key lookup through FormToolTip.GetMiddleMessage. ShowAlways,
            // set in InitializeComponent, lets tips appear even while this form is not the active
            // window.
            toolTip1.SetToolTip(this.btnArrowLine, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_ARROWLINE));
            toolTip1.SetToolTip(this.btnArrowLineD, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_ARROWLINED));
            toolTip1.SetToolTip(this.btnRect, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_RECT));
            toolTip1.SetToolTip(this.btnFillRect, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_FILLRECT));
            toolTip1.SetToolTip(this.btnCircle, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_CIRCLE));
            toolTip1.SetToolTip(this.btnFillCircle, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_FILLCIRCLE));
            toolTip1.SetToolTip(this.btnTriangle, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_TRIANGLE));
            toolTip1.SetToolTip(this.btnFillTriangle, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_FILLTRIANGLE));
        }

        /// <summary>
        /// Clicking outside the pop-up deactivates it, so the palette closes itself and FormClosed
        /// then raises closedEvent.
        /// </summary>
        private void ToolBoxShapes_Deactivate(object sender, EventArgs e)
        {
            // While isShowSubDlg is true, deactivation leaves the form open.
            if (!isShowSubDlg)
            {
                this.Close();
            }
        }

        public event EventHandler lineClick;
        /// <summary>
        /// Every click handler below follows one pattern: it raises its event only if something has
        /// subscribed, and passes the button as sender. With no subscriber the click does nothing.
        /// The form neither moves the highlight nor closes after a click.
        /// </summary>
        private void btnline_Click(object sender, EventArgs e)
        {
            if (this.lineClick != null)
            {
                this.lineClick(sender, e);
            }
        }

        public event EventHandler square1Click;
        private void btnsquare1_Click(object sender, EventArgs e)
        {
            if (this.square1Click != null)
            {
                this.square1Click(sender, e);
            }
        }

        public event EventHandler square2Click;
        private void btnsquare2_Click(object sender, EventArgs e)
        {
            if (this.square2Click != null)
            {
                this.square2Click(sender, e);
            }
        }

        public event EventHandler circle1Click;
        private void btncircle1_Click(object sender, EventArgs e)
        {
            if (this.circle1Click != null)
            {
                this.circle1Click(sender, e);
            }
        }

        public event EventHandler circle2Click;
        private void btncircle2_Click(object sender, EventArgs e)
        {
            if (this.circle2Click != null)
            {
                this.circle2Click(sender, e);
            }
        }

        public event EventHandler triangle1Click;
        private void btntriangle1_Click(object sender, EventArgs e)
        {
            if (this.triangle1Click != null)
            {
                this.triangle1Click(sender, e);
            }
        }

        public event EventHandler triangle2Click;
        private void btntriangle2_Click(object sender, EventArgs e)
        {
            if (this.triangle2Click != null)
            {
                this.triangle2Click(sender, e);
            }
        }

        /// <summary>
        /// Raised by btnArrowLine, the single arrow button.
        /// </summary>
        public event EventHandler katayajirusiClick;
        private void btnkatayajirusi_Click(object sender, EventArgs e)
        {
            if (this.katayajirusiClick != null)
            {
                this.katayajirusiClick(sender, e);
            }
        }

        /// <summary>
        /// Raised by btnArrowLineD, the double-headed arrow button.
        /// </summary>
        public event EventHandler ryouyajirusiClick;
        private void btnryouyajirusi_Click(object sender, EventArgs e)
        {
            if (this.ryouyajirusiClick != null)
            {
                this.ryouyajirusiClick(sender, e);
            }
        }

        private void ToolBoxShapes_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closedEvent != null)
            {
                // Sender and args are both null, so subscribers cannot use the sender to tell
                // which form closed.
                closedEvent(null, null);
            }
        }
    }
}
