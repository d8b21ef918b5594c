/*
 * A borderless popup that lets the user pick a line style and a pen width. The constructor links
 * each of the five width values in ZCanvasProperties.widthList to a button, and setSelectBtn uses
 * that map to highlight the current choice. Each button click is passed on through its own public
 * event. When the form loses focus it closes itself and raises closedEvent, unless isShowSubDlg is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public partial class ToolBoxLineStyles : Form {
        /// <summary>
        /// While this is true, losing focus leaves the popup open.
        /// </summary>
        private bool isShowSubDlg = false;
        public event EventHandler closedEvent;

        /// <summary>
        /// Keyed by pen width. Dictionary.Add throws if two widthList entries are equal.
        /// </summary>
        public Dictionary<float, Button> widthButtons = new Dictionary<float, Button>();

        /// <summary>
        /// Constructor
        /// </summary>
        public ToolBoxLineStyles() {
            InitializeComponent();

            // Index 0 to 4 maps to the SS, S, M, L and LL buttons in that order, so widthList
            // needs at least five entries.
            widthButtons.Add(ZCanvasProperties.widthList[0], btnWidthSS);
            widthButtons.Add(ZCanvasProperties.widthList[1], btnWidthS);
            widthButtons.Add(ZCanvasProperties.widthList[2], btnWidthM);
            widthButtons.Add(ZCanvasProperties.widthList[3], btnWidthL);
            widthButtons.Add(ZCanvasProperties.widthList[4], btnWidthLL);

            setToolTip();
        }

        private void setToolTip() {
            toolTip1.SetToolTip(btnSolid, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_SOLID));
            toolTip1.SetToolTip(btnDash, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_DASH));
            toolTip1.SetToolTip(btnWidthSS, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_WIDTHSS));
            toolTip1.SetToolTip(btnWidthS, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_WIDTHS));
            toolTip1.SetToolTip(btnWidthM, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_WIDTHM));
            toolTip1.SetToolTip(btnWidthL, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_WIDTHL));
            toolTip1.SetToolTip(btnWidthLL, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_WIDTHLL));
        }

        /// <summary>
        /// Only sets the select color and never restores other buttons to white. Any style other
        /// than DashStyle.Dash highlights the solid button.
        /// </summary>
        public void setSelectBtn(DashStyle ds, float penWidth) {
            if(ds == DashStyle.Dash) {
                btnDash.BackColor = calrivex.OpenSTAGE.Common.CommonProperties.btnBGColorSelect;
            }
            else {
                btnSolid.BackColor = calrivex.OpenSTAGE.Common.CommonProperties.btnBGColorSelect;
            }

            foreach (var btn in widthButtons) {
                // Exact float comparison: a width of 3f matches a key of 3f, but 2.9999f matches
                // nothing, and then no width button is highlighted.
                if (penWidth == btn.Key) {
                    btn.Value.BackColor = calrivex.OpenSTAGE.Common.CommonProperties.btnBGColorSelect;
                    break;
                }
            }
        }

        public event EventHandler SolidClick;
        /// <summary>
        /// Each handler passes on the clicked button as sender. A click with no subscriber does
        /// nothing.
        /// </summary>
        private void btnSolid_Click(object sender, EventArgs e) {
            if (SolidClick != null) SolidClick(sender, e);
        }

        public event EventHandler DashClick;
        private void btnDash_Click(object sender, EventArgs e) {
            if (DashClick != null) DashClick(sender, e);
        }

        public event EventHandler WidthSSClick;
        private void btnWidthSS_Click(object sender, EventArgs e) {
            if (WidthSSClick != null) WidthSSClick(sender, e);
        }

        public event EventHandler WidthSClick;
        private void btnWidthS_Click(object sender, EventArgs e) {
            if (WidthSClick != null) WidthSClick(sender, e);
        }

        public event EventHandler WidthMClick;
        private void btnWidthM_Click(object sender, EventArgs e) {
            if (WidthMClick != null) WidthMClick(sender, e);
        }

        public event EventHandler WidthLClick;
        private void btnWidthL_Click(object sender, EventArgs e) {
            if (WidthLClick != null) WidthLClick(sender, e);
        }

        public event EventHandler WidthLLClick;
        private void btnWidthLL_Click(object sender, EventArgs e) {
            if (WidthLLClick != null) WidthLLClick(sender, e);
        }

        /// <summary>
        /// Close runs before closedEvent, and both arguments are null, so subscribers must not read
        /// sender or e.
        /// </summary>
        private void ToolBoxLineStyles_Deactave(object sender, EventArgs e) {
            if (!isShowSubDlg) {
                this.Close();
                if (closedEvent != null) {
                    closedEvent(null, null);
                }
            }
        }
    }
}
