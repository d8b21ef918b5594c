using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
	partial class ToolBoxLineStyles : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panelWidth = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnDash = new calrivex.OpenSTAGE.Common.ChangedIconButton();
			this.btnSolid = new calrivex.OpenSTAGE.Common.ChangedIconButton();
			this.btnWidthSS = new calrivex.OpenSTAGE.Common.ChangedIconButton();
			this.btnWidthS = new calrivex.OpenSTAGE.Common.ChangedIconButton();
			this.btnWidthM = new calrivex.OpenSTAGE.Common.ChangedIconButton();
			this.btnWidthL = new calrivex.OpenSTAGE.Common.ChangedIconButton();
			this.btnWidthLL = new calrivex.OpenSTAGE.Common.ChangedIconButton();
			this.panelWidth.SuspendLayout();
			this.SuspendLayout();
            
			//BEGIN:panelWidth
			this.panelWidth.Controls.Add(this.btnWidthSS);
			this.panelWidth.Controls.Add(this.btnWidthS);
			this.panelWidth.Controls.Add(this.btnWidthM);
			this.panelWidth.Controls.Add(this.btnWidthL);
			this.panelWidth.Controls.Add(this.btnWidthLL);
			this.panelWidth.Location = new System.Drawing.Point(0, 48);
			this.panelWidth.Name = "panelWidth";
			this.panelWidth.Size = new System.Drawing.Size(216, 42);
			this.panelWidth.TabIndex = 10;
			//END:panelWidth            
            //
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;           
            //BEGIN:btnDash
			this.btnDash.BackColor = System.Drawing.Color.White;
			this.btnDash.BackgroundImage = Properties.Resources.e_28_dotted_line;
			this.btnDash.DisabledIcon = Properties.Resources.d_28_dotted_line;
			this.btnDash.EnabledIcon = Properties.Resources.e_28_dotted_line;
			this.btnDash.FlatAppearance.BorderSize = 0;
			this.btnDash.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDash.Location = new System.Drawing.Point(46, 4);
			this.btnDash.Name = "btnDash";
			this.btnDash.SelectedIcon = Properties.Resources.s_28_dotted_line;
			this.btnDash.Size = new System.Drawing.Size(40, 40);
			this.btnDash.TabIndex = 1;
			this.btnDash.UseVisualStyleBackColor = false;
			this.btnDash.Click += new System.EventHandler(this.btnDash_Click);			
			//END:btnDash
            //BEGIN:btnSolid
			this.btnSolid.BackColor = System.Drawing.Color.White;
			this.btnSolid.BackgroundImage = Properties.Resources.e_27_solid_line;
			this.btnSolid.DisabledIcon = Properties.Resources.d_27_solid_line;
			this.btnSolid.EnabledIcon = Properties.Resources.e_27_solid_line;
			this.btnSolid.FlatAppearance.BorderSize = 0;
			this.btnSolid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSolid.Location = new System.Drawing.Point(4, 4);
			this.btnSolid.Name = "btnSolid";
			this.btnSolid.SelectedIcon = Properties.Resources.s_27_solid_line;
			this.btnSolid.Size = new System.Drawing.Size(40, 40);
			this.btnSolid.TabIndex = 0;
			this.btnSolid.UseVisualStyleBackColor = false;
			this.btnSolid.Click += new System.EventHandler(this.btnSolid_Click);			
			//END:btnSolid
            //BEGIN:btnWidthSS
			this.btnWidthSS.BackColor = System.Drawing.Color.White;
			this.btnWidthSS.BackgroundImage = Properties.Resources.e_29_size_1;
			this.btnWidthSS.DisabledIcon = Properties.Resources.d_29_size_1;
			this.btnWidthSS.EnabledIcon = Properties.Resources.e_29_size_1;
			this.btnWidthSS.FlatAppearance.BorderSize = 0;
			this.btnWidthSS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWidthSS.Location = new System.Drawing.Point(4, 0);
			this.btnWidthSS.Name = "btnWidthSS";
			this.btnWidthSS.SelectedIcon = Properties.Resources.s_29_size_1;
			this.btnWidthSS.Size = new System.Drawing.Size(40, 40);
			this.btnWidthSS.TabIndex = 5;
			this.btnWidthSS.UseVisualStyleBackColor = false;
			this.btnWidthSS.Click += new System.EventHandler(this.btnWidthSS_Click);			
			//END:btnWidthSS
            //BEGIN:btnWidthS
			this.btnWidthS.BackColor = System.Drawing.Color.White;
			this.btnWidthS.BackgroundImage = Properties.Resources.e_30_size_2;
			this.btnWidthS.DisabledIcon = Properties.Resources.d_30_size_2;
			this.btnWidthS.EnabledIcon = Properties.Resources.e_30_size_2;
			this.btnWidthS.FlatAppearance.BorderSize = 0;
			this.btnWidthS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWidthS.Location = new System.Drawing.Point(46, 0);
			this.btnWidthS.Name = "btnWidthS";
			this.btnWidthS.SelectedIcon = Properties.Resources.s_30_size_2;
			this.btnWidthS.Size = new System.Drawing.Size(40, 40);
			this.btnWidthS.TabIndex = 6;
			this.btnWidthS.UseVisualStyleBackColor = false;
			this.btnWidthS.Click += new System.EventHandler(this.btnWidthS_Click);			
			//END:btnWidthS
            //BEGIN:btnWidthM
			this.btnWidthM.BackColor = System.Drawing.Color.White;
			this.btnWidthM.BackgroundImage = Properties.Resources.e_31_size_3;
			this.btnWidthM.DisabledIcon = Properties.Resources.d_31_size_3;
			this.btnWidthM.EnabledIcon = Properties.Resources.e_31_size_3;
			this.btnWidthM.FlatAppearance.BorderSize = 0;
			this.btnWidthM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWidthM.Location = new System.Drawing.Point(88, 0);
			this.btnWidthM.Name = "btnWidthM";
			this.btnWidthM.SelectedIcon = Properties.Resources.s_31_size_3;
			this.btnWidthM.Size = new System.Drawing.Size(40, 40);
			this.btnWidthM.TabIndex = 7;
			this.btnWidthM.UseVisualStyleBackColor = false;
			this.btnWidthM.Click += new System.EventHandler(this.btnWidthM_Click);			
			//END:btnWidthM
            //BEGIN:btnWidthL
			this.btnWidthL.BackColor = System.Drawing.Color.White;
			this.btnWidthL.BackgroundImage = Properties.Resources.e_32_size_4;
			this.btnWidthL.DisabledIcon = Properties.Resources.d_32_size_4;
			this.btnWidthL.EnabledIcon = Properties.Resources.e_32_size_4;
			this.btnWidthL.FlatAppearance.BorderSize = 0;
			this.btnWidthL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWidthL.Location = new System.Drawing.Point(130, 0);
			this.btnWidthL.Name = "btnWidthL";
			this.btnWidthL.SelectedIcon = Properties.Resources.s_32_size_4;
			this.btnWidthL.Size = new System.Drawing.Size(40, 40);
			this.btnWidthL.TabIndex = 8;
			this.btnWidthL.UseVisualStyleBackColor = false;
			this.btnWidthL.Click += new System.EventHandler(this.btnWidthL_Click);			
			//END:btnWidthL
            //BEGIN:btnWidthLL
			this.btnWidthLL.BackColor = System.Drawing.Color.White;
			this.btnWidthLL.BackgroundImage = Properties.Resources.e_33_size_5;
			this.btnWidthLL.DisabledIcon = Properties.Resources.d_33_size_5;
			this.btnWidthLL.EnabledIcon = Properties.Resources.e_33_size_5;
			this.btnWidthLL.FlatAppearance.BorderSize = 0;
			this.btnWidthLL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWidthLL.Location = new System.Drawing.Point(172, 0);
			this.btnWidthLL.Name = "btnWidthLL";
			this.btnWidthLL.SelectedIcon = Properties.Resources.s_33_size_5;
			this.btnWidthLL.Size = new System.Drawing.Size(40, 40);
			this.btnWidthLL.TabIndex = 9;
			this.btnWidthLL.UseVisualStyleBackColor = false;
			this.btnWidthLL.Click += new System.EventHandler(this.btnWidthLL_Click);			
			//END:btnWidthLL
			// 
			// ToolBoxLineStyles
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.ClientSize = new System.Drawing.Size(216, 92);
			this.Controls.Add(this.btnDash);
			this.Controls.Add(this.btnSolid);
			this.Controls.Add(this.panelWidth);
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ToolBoxLineStyles";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ToolBoxLineStyles";
			this.Deactivate += new System.EventHandler(this.ToolBoxLineStyles_Deactave);
			this.panelWidth.ResumeLayout(false);
			this.ResumeLayout(false);
			
		}

		ChangedIconButton btnSolid;
		ChangedIconButton btnDash;
		ChangedIconButton btnWidthLL;
		ChangedIconButton btnWidthL;
		ChangedIconButton btnWidthM;
		ChangedIconButton btnWidthS;
		ChangedIconButton btnWidthSS;
		Panel panelWidth;
		ToolTip toolTip1;
	}
}
