/*
 * Shows the product name and the version of the pen driver program.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GALBETEC.Presentation
{
    public class VersionForm : FormEX
    {
        private Label lblVersion;
        private Button btnOK;

        public VersionForm()
        {
            this.lblVersion = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(16, 20);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product
                + "  Version " + assembly.GetName().Version.ToString();
            this.btnOK.Location = new System.Drawing.Point(196, 56);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(288, 92);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionForm";
            this.Text = "GALBETEC::バージョン情報";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
