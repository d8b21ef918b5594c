/*
 * Borderless pop-up palette that passes its three button clicks to subscribers and reports its own
 * closing. It starts transparent, then sizes itself to its buttons and shows once displayed.
 * Losing focus closes it unless isShowSubDlg is true, so a caller opening a sub-dialog must set
 * the flag first and clear it afterwards.
 */
using System;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    public partial class ToolBoxSave : Form
    {
        /// <summary>
        /// Never assigned in this class; while true, Deactivate leaves the form open.
        /// </summary>
        public bool isShowSubDlg;
        public event EventHandler closedEvent;

        public ToolBoxSave()
        {
            InitializeComponent();
            setToolTip();
            // Stays hidden until Shown has resized it.
            Opacity = 0;
        }

        private void setToolTip()
        {
            toolTip1.SetToolTip(btnSaveAll, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_SAVEALL));
            toolTip1.SetToolTip(btnSaveAllImage, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_SAVEALLIMAGE));
            toolTip1.SetToolTip(btnSaveImage, calrivex.OpenSTAGE.Common.FormToolTip.GetMiddleMessage(calrivex.OpenSTAGE.Common.FormToolTip_dd.TT_DD_KEY_SAVEIMAGE));
        }

        private void ToolBoxSave_Deactivate(object sender, EventArgs e)
        {
            if (!isShowSubDlg)
            {
                Close();
            }
        }

        public event EventHandler SaveAllClick;

        private void btnSaveAll_Click(object sender, EventArgs e)
        {
            if (SaveAllClick != null) SaveAllClick(sender, e);
        }

        public event EventHandler SaveImageClick;

        private void btnSaveImage_Click(object sender, EventArgs e)
        {
            if (SaveImageClick != null) SaveImageClick(sender, e);
        }

        public event EventHandler SaveAllImageClick;

        private void btnSaveAllImage_Click(object sender, EventArgs e)
        {
            if (SaveAllImageClick != null) SaveAllImageClick(sender, e);
        }

        private void ToolBoxSave_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Subscribers get null sender and args, not this form.
            if (closedEvent != null) closedEvent(null, null);
        }

        private void ToolBoxSave_Shown(object sender, EventArgs e)
        {
            int w = 0;
            int h = 0;
            foreach(Control ctl in Controls)
            {
                if (w < ctl.Right) w = ctl.Right;
                if (h < ctl.Bottom) h = ctl.Bottom;
            }
            // Adds 4 pixels past the farthest control edges: buttons ending at 128 and 44 give 132
            // by 48.
            Width = w + 4;
            Height = h + 4;
            Opacity = 1;
        }
    }
}
