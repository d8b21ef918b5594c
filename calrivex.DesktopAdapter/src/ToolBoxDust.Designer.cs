using calrivex.OpenSTAGE.Common;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    partial class ToolBoxDust
    {
        private System.ComponentModel.IContainer components;
        private ChangedIconButton btnClearPage;
        private ChangedIconButton btnClearAll;
        private ChangedIconButton btnDeletePage;
        private ToolTip toolTip1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(components);
            this.btnDeletePage = new ChangedIconButton();
            this.btnClearAll = new ChangedIconButton();
            this.btnClearPage = new ChangedIconButton();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            toolTip1.ShowAlways = true;
            //
            // btnDeletePage
            //
            this.btnDeletePage.BackColor = System.Drawing.Color.White;
            this.btnDeletePage.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_52_delete_add_page;
            this.btnDeletePage.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_52_delete_add_page;
            this.btnDeletePage.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_52_delete_add_page;
            this.btnDeletePage.FlatAppearance.BorderSize = 0;
            this.btnDeletePage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeletePage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDeletePage.Location = new System.Drawing.Point(88, 4);
            this.btnDeletePage.Name = "btnDeletePage";
            this.btnDeletePage.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_52_delete_add_page;
            this.btnDeletePage.Size = new System.Drawing.Size(40, 40);
            this.btnDeletePage.TabIndex = 2;
            this.btnDeletePage.UseVisualStyleBackColor = false;
            this.btnDeletePage.Click += new System.EventHandler(this.btnDeletePage_Click);
            //
            // btnClearAll
            //
            this.btnClearAll.BackColor = System.Drawing.Color.White;
            this.btnClearAll.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_51_all_clear;
            this.btnClearAll.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_51_all_clear;
            this.btnClearAll.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_51_all_clear;
            this.btnClearAll.FlatAppearance.BorderSize = 0;
            this.btnClearAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearAll.Location = new System.Drawing.Point(46, 4);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_51_all_clear;
            this.btnClearAll.Size = new System.Drawing.Size(40, 40);
            this.btnClearAll.TabIndex = 1;
            this.btnClearAll.UseVisualStyleBackColor = false;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            //
            // btnClearPage
            //
            this.btnClearPage.BackColor = System.Drawing.Color.White;
            this.btnClearPage.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_50_clear;
            this.btnClearPage.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_50_clear;
            this.btnClearPage.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_50_clear;
            this.btnClearPage.FlatAppearance.BorderSize = 0;
            this.btnClearPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearPage.Location = new System.Drawing.Point(4, 4);
            this.btnClearPage.Name = "btnClearPage";
            this.btnClearPage.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_50_clear;
            this.btnClearPage.Size = new System.Drawing.Size(40, 40);
            this.btnClearPage.TabIndex = 0;
            this.btnClearPage.UseVisualStyleBackColor = false;
            this.btnClearPage.Click += new System.EventHandler(this.btnClearPage_Click);
            // 
            // ToolBoxDust
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new System.Drawing.Size(132, 49);
            this.Controls.Add(this.btnDeletePage);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnClearPage);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ToolBoxDust";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ToolBoxDust";
            this.Deactivate += new System.EventHandler(this.ToolBoxDust_Deactivate);
            this.Shown += new System.EventHandler(this.ToolBoxDust_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ToolBoxDust_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
