/*
 * Shows a borderless eraser pop-up that forwards its three button clicks to subscribers through
 * its own events. The constructor sets button states and tooltips and hides the form with zero
 * opacity. On Shown it resizes to enclose its buttons and only then becomes visible, so the
 * designer size is never seen. Losing focus closes it unless isShowSubDlg is set, and closing
 * raises closedEvent.
 */
using System;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;

namespace calrivex.DesktopAdapter
{
    // 지우개 DLG
    public partial class ToolBoxDust : Form
    {
        public ToolBoxDust(bool btnDelPageEnabled)
        {
            InitializeComponent();

            // The delete-page button state is set only here; unlike the two clear buttons, no
            // property changes it later.
            btnDeletePage.BtnEnabled = btnDelPageEnabled;

            setToolTip();

            //Hide Dlg
            Opacity = 0;
        }

        private void setToolTip()
        {
            toolTip1.SetToolTip(btnClearAll, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_CLEARALL));
            toolTip1.SetToolTip(btnClearPage, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_CLEARPAGE));
            toolTip1.SetToolTip(btnDeletePage, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_DELETEPAGE));
        }

        public bool btnClearPageEnabled
        {
            get { return btnClearPage.Enabled; }
            set
            {
                btnClearPage.BtnEnabled = value;
            }
        }

        // 모두지우기 버튼
        public bool btnClearAllEnabled
        {
            get { return btnClearAll.Enabled; }
            set
            {
                btnClearAll.BtnEnabled = value;
            }
        }

        // 지우개 DLG 떠있을때 배경 클릭시 종료
        public bool isShowSubDlg = false;

        private void ToolBoxDust_Deactivate(object sender, EventArgs e)
        {
            // While isShowSubDlg is true, losing focus leaves the pop-up open; otherwise any focus
            // change closes it.
            if (!isShowSubDlg)
                Close();
        }

        // 지우개 DLG
        public event EventHandler ClearPageClick;
        private void btnClearPage_Click(object sender, EventArgs e)
        {
            if (ClearPageClick != null)
                ClearPageClick(sender, e);
        }

        // 모두 지우기
        public event EventHandler ClearAllClick;
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            if (ClearAllClick != null)
                ClearAllClick(sender, e);
        }

        public event EventHandler DeletePageClick;
        private void btnDeletePage_Click(object sender, EventArgs e)
        {
            if (DeletePageClick != null)
                DeletePageClick(sender, e);
        }

        // DLG가 닫혔을때
        public event EventHandler closedEvent;
        private void ToolBoxDust_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Subscribers get a null sender and null args, so neither can tell them which pop-up
            // closed.
            if(closedEvent!=null)
                closedEvent(null, null);
        }

        // 지우기 DLG
        /// <summary>
        /// Fit Dlg and Show this Dlg
        /// </summary>
        private void ToolBoxDust_Shown(object sender, EventArgs e)
        {
            int right=0, bottom=0;
            // With the designer layout the buttons end at right 128 and bottom 44, giving Width
            // 132 and Height 48, a 4-pixel margin matching the buttons' offset.
            foreach (Control c in Controls)
            {
                if (right < c.Right) right = c.Right;
                if (bottom < c.Bottom) bottom = c.Bottom;
            }
            Width = right+4;
            Height = bottom+4;

            Opacity = 1;
        }

    }
}
