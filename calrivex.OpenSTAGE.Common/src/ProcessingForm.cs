/*
 * The small "processing" box shown modally on its own thread while a program starts or a file is
 * opened or saved. The caller closes it through Invoke.
 */
using System.Drawing;
using System.Windows.Forms;

namespace calrivex.OpenSTAGE.Common
{
    public class ProcessingForm : Form
    {
        private Label labelMessage;

        public ProcessingForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = DockStyle.Fill;
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Text = "Processing...";
            this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ProcessingForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(200, 60);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "ProcessingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = CommonProperties.APPNAME;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
