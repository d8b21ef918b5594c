using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    using System;

    public class ThumbnailPanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pctThumbnail;
        private Label lblCreateDate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pctThumbnail = new System.Windows.Forms.PictureBox();
            this.lblCreateDate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pctThumbnail)).BeginInit();
            this.SuspendLayout();
            this.pctThumbnail.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                                                       | AnchorStyles.Right));
            this.pctThumbnail.Location = new System.Drawing.Point(3, 3);
            this.pctThumbnail.Name = "pctThumbnail";
            this.pctThumbnail.Size = new System.Drawing.Size(144, 68);
            this.pctThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pctThumbnail.TabIndex = 0;
            this.pctThumbnail.TabStop = false;
            this.pctThumbnail.Click += new System.EventHandler(this.pctThumbnail_Click);
            this.pctThumbnail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pctThumbnail_MouseUp);
            this.lblCreateDate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)
                                                        | AnchorStyles.Right));
            this.lblCreateDate.Location = new System.Drawing.Point(3, 74);
            this.lblCreateDate.Name = "lblCreateDate";
            this.lblCreateDate.Size = new System.Drawing.Size(144, 12);
            this.lblCreateDate.TabIndex = 1;
            this.lblCreateDate.Text = "label1";
            this.lblCreateDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.Controls.Add(this.lblCreateDate);
            this.Controls.Add(this.pctThumbnail);
            this.DoubleBuffered = true;
            this.Name = "ThumbnailPanel";
            this.Size = new System.Drawing.Size(150, 87);
            ((System.ComponentModel.ISupportInitialize)(this.pctThumbnail)).EndInit();
            this.ResumeLayout(false);
        }

        public ThumbnailPanel() : base()
        {
            this.InitializeComponent();
            this.lblCreateDate.Text = "";
        }

        public string ImageName
        {
            set { this.pctThumbnail.Name = value; }
        }

        public string ImageLocationPath
        {
            get { return this.pctThumbnail.ImageLocation; }
            set { this.pctThumbnail.ImageLocation = value; }
        }

        public string ImageDate
        {
            set { this.lblCreateDate.Text = value; }
        }

        public System.Drawing.Color SelectedBackColor
        {
            set
            {
                this.lblCreateDate.BackColor = value;
                this.lblCreateDate.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void pctThumbnail_Click(object sender, EventArgs e)
        {
        }

        private void pctThumbnail_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }
    }
}
