/*
 * Shows a small crosshair in a borderless, topmost window with no taskbar entry, whose white
 * background is made see-through by the transparency key. Callers move it with setLocation and
 * call setVisible(true) on each hover event. Every such call restarts the timer, and a tick with
 * no newer call hides the window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace calrivex.DesktopAdapter
{
    public class HoverCursor : Form
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox1;
        private Timer timer1;

        private Color cursorColor = Color.Red;
        private string penSerial = "";

        public HoverCursor(int hoverInterval, string penSerialID)
        {
            InitializeComponent();
            // Every white pixel, including the picture box background, becomes see-through, so a
            // white cursor colour would draw nothing visible.
            this.TransparencyKey = Color.White;
            timer1.Interval = hoverInterval;
            penSerial = penSerialID;
        }

        public void setCursorColor(Color setColor)
        {
            if(cursorColor != setColor)
            {
                cursorColor = setColor;
                this.Refresh();
            }            
        }

        public void setVisible(bool isVisible)
        {
            // Stopping first resets the countdown, so repeated calls keep the cursor shown.
            timer1.Stop();

            this.Visible = isVisible;
            timer1.Enabled = isVisible;

            if (isVisible)
            {
                timer1.Start();
            }
            
        }

        public void setLocation(int x, int y)
        {
            // Coordinates set the top-left corner; the crosshair centre lies half of
            // getCursorWidth and getCursorHeight further in.
            this.Left = x;
            this.Top = y;
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen1 = new Pen(cursorColor, 2))
            {
                // On the default 20x20 box both lines cross at (10, 10).
                e.Graphics.DrawLine(pen1, 0, pictureBox1.Height / 2, pictureBox1.Width, pictureBox1.Height / 2);
                e.Graphics.DrawLine(pen1, pictureBox1.Width / 2, 0, pictureBox1.Width / 2, pictureBox1.Height);
            }

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.setVisible(false);
        }

        public int getCursorWidth()
        {
            return this.pictureBox1.Width;
        }

        public int getCursorHeight()
        {
            return this.pictureBox1.Height;
        }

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
            this.pictureBox1 = new PictureBox();
            this.timer1 = new Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(20, 20);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 3000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // HoverCursor
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(20, 20);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HoverCursor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
