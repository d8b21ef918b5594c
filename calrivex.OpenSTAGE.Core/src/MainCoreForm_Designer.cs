/*
 * Declares the toolbar's designer-built controls and their starting state: a fixed split container
 * whose top strip holds the layout toggle and can be dragged, a lower panel with the mouse-mode
 * button and four small buttons, a tray icon with its menu, a tooltip and two BackgroundWorkers,
 * each wired to its handler in MainCoreForm. It also holds the start-up file path that callers set
 * before the form is shown.
 */
namespace calrivex.OpenSTAGE.Core
{
    partial class MainCoreForm
    {
        /// <summary>
        /// Owns the tray icon, the menu and the tooltip, which Dispose releases.
        /// </summary>
        private global::System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager global__System_ComponentModel_ComponentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(global::calrivex.OpenSTAGE.Core.MainCoreForm));
            this.splitContainer1 = new global::System.Windows.Forms.SplitContainer();
            this.btnFormTypeChange = new global::calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnQuestion = new global::calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnThisMinimizeBox = new global::calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnMinimizeBox = new global::calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnClose = new global::calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.flPanelNormal = new global::System.Windows.Forms.FlowLayoutPanel();
            this.btnMouseMode = new global::calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.notifyIcon1 = new global::System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuCalib = new global::System.Windows.Forms.ToolStripMenuItem();
            this.MenuAutoCalib = new global::System.Windows.Forms.ToolStripMenuItem();
            this.MenuVersion = new global::System.Windows.Forms.ToolStripMenuItem();
            this.MenuFinish = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
            this.bgAppStartWorker = new global::System.ComponentModel.BackgroundWorker();
            this.bgCloseWorker = new global::System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.flPanelNormal.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = global::System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new global::System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = global::System.Drawing.Color.SteelBlue;
            this.splitContainer1.Panel1.Controls.Add(this.btnFormTypeChange);
            this.splitContainer1.Panel1.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.splitContainer1_Panel1_MouseMove);
            this.splitContainer1.Panel1.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.splitContainer1_Panel1_MouseDown);
            this.splitContainer1.Panel1.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.splitContainer1_Panel1_MouseUp);
            this.splitContainer1.Panel1MinSize = 5;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnQuestion);
            this.splitContainer1.Panel2.Controls.Add(this.btnThisMinimizeBox);
            this.splitContainer1.Panel2.Controls.Add(this.btnMinimizeBox);
            this.splitContainer1.Panel2.Controls.Add(this.btnClose);
            this.splitContainer1.Panel2.Controls.Add(this.flPanelNormal);
            this.splitContainer1.Panel2MinSize = 5;
            this.splitContainer1.Size = new global::System.Drawing.Size(90, 147);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.TabIndex = 10;
            this.splitContainer1.TabStop = false;
            // 
            // btnFormTypeChange
            // 
            this.btnFormTypeChange.BackColor = global::System.Drawing.Color.White;
            this.btnFormTypeChange.BackgroundImage = global::calrivex.OpenSTAGE.Core.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.DisabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.EnabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.FlatAppearance.BorderSize = 0;
            this.btnFormTypeChange.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnFormTypeChange.Font = new global::System.Drawing.Font("MS UI Gothic", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnFormTypeChange.ForeColor = global::System.Drawing.Color.White;
            this.btnFormTypeChange.Location = new global::System.Drawing.Point(67, 3);
            this.btnFormTypeChange.Name = "btnFormTypeChange";
            this.btnFormTypeChange.SelectedIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.Size = new global::System.Drawing.Size(18, 18);
            this.btnFormTypeChange.TabIndex = 9;
            this.btnFormTypeChange.UseVisualStyleBackColor = false;
            this.btnFormTypeChange.Click += new global::System.EventHandler(this.btnFormTypeChange_Click);
            // 
            // btnQuestion
            // 
            this.btnQuestion.BackColor = global::System.Drawing.Color.White;
            this.btnQuestion.BackgroundImage = global::calrivex.OpenSTAGE.Core.Properties.Resources.help;
            this.btnQuestion.DisabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.help;
            this.btnQuestion.EnabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.help;
            this.btnQuestion.FlatAppearance.BorderSize = 0;
            this.btnQuestion.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnQuestion.Font = new global::System.Drawing.Font("MS UI Gothic", 9F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnQuestion.ForeColor = global::System.Drawing.Color.White;
            this.btnQuestion.Location = new global::System.Drawing.Point(3, 95);
            this.btnQuestion.Margin = new global::System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnQuestion.Name = "btnQuestion";
            this.btnQuestion.SelectedIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.help;
            this.btnQuestion.Size = new global::System.Drawing.Size(18, 18);
            this.btnQuestion.TabIndex = 5;
            this.btnQuestion.UseVisualStyleBackColor = false;
            this.btnQuestion.Click += new global::System.EventHandler(this.btnQuestion_Click);
            // 
            // btnThisMinimizeBox
            // 
            this.btnThisMinimizeBox.BackColor = global::System.Drawing.Color.White;
            this.btnThisMinimizeBox.BackgroundImage = global::calrivex.OpenSTAGE.Core.Properties.Resources.hide_toolbar;
            this.btnThisMinimizeBox.DisabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.hide_toolbar;
            this.btnThisMinimizeBox.EnabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.hide_toolbar;
            this.btnThisMinimizeBox.FlatAppearance.BorderSize = 0;
            this.btnThisMinimizeBox.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnThisMinimizeBox.Font = new global::System.Drawing.Font("MS UI Gothic", 9F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnThisMinimizeBox.ForeColor = global::System.Drawing.Color.White;
            this.btnThisMinimizeBox.Location = new global::System.Drawing.Point(24, 95);
            this.btnThisMinimizeBox.Margin = new global::System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnThisMinimizeBox.Name = "btnThisMinimizeBox";
            this.btnThisMinimizeBox.SelectedIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.hide_toolbar;
            this.btnThisMinimizeBox.Size = new global::System.Drawing.Size(18, 18);
            this.btnThisMinimizeBox.TabIndex = 6;
            this.btnThisMinimizeBox.UseVisualStyleBackColor = false;
            this.btnThisMinimizeBox.Click += new global::System.EventHandler(this.btnThisMinimizeBox_Click);
            // 
            // btnMinimizeBox
            // 
            this.btnMinimizeBox.BackColor = global::System.Drawing.Color.White;
            this.btnMinimizeBox.BackgroundImage = global::calrivex.OpenSTAGE.Core.Properties.Resources.minimum;
            this.btnMinimizeBox.DisabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.minimum;
            this.btnMinimizeBox.EnabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.minimum;
            this.btnMinimizeBox.FlatAppearance.BorderSize = 0;
            this.btnMinimizeBox.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimizeBox.Font = new global::System.Drawing.Font("MS UI Gothic", 9F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnMinimizeBox.ForeColor = global::System.Drawing.Color.White;
            this.btnMinimizeBox.Location = new global::System.Drawing.Point(45, 95);
            this.btnMinimizeBox.Margin = new global::System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnMinimizeBox.Name = "btnMinimizeBox";
            this.btnMinimizeBox.SelectedIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.minimum;
            this.btnMinimizeBox.Size = new global::System.Drawing.Size(18, 18);
            this.btnMinimizeBox.TabIndex = 7;
            this.btnMinimizeBox.UseVisualStyleBackColor = false;
            this.btnMinimizeBox.Click += new global::System.EventHandler(this.btnMinimizeBox_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = global::System.Drawing.Color.White;
            this.btnClose.BackgroundImage = global::calrivex.OpenSTAGE.Core.Properties.Resources.close;
            this.btnClose.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.DisabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.close;
            this.btnClose.EnabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.close;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new global::System.Drawing.Font("MS UI Gothic", 9F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.ForeColor = global::System.Drawing.Color.White;
            this.btnClose.Location = new global::System.Drawing.Point(66, 95);
            this.btnClose.Margin = new global::System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.SelectedIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.close;
            this.btnClose.Size = new global::System.Drawing.Size(18, 18);
            this.btnClose.TabIndex = 8;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new global::System.EventHandler(this.btnClose_Click);
            // 
            // flPanelNormal
            // 
            this.flPanelNormal.Controls.Add(this.btnMouseMode);
            this.flPanelNormal.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.flPanelNormal.Location = new global::System.Drawing.Point(0, 0);
            this.flPanelNormal.Margin = new global::System.Windows.Forms.Padding(0);
            this.flPanelNormal.Name = "flPanelNormal";
            this.flPanelNormal.Size = new global::System.Drawing.Size(90, 118);
            this.flPanelNormal.TabIndex = 9;
            // 
            // btnMouseMode
            // 
            this.btnMouseMode.BackColor = global::System.Drawing.Color.DarkOrange;
            this.btnMouseMode.BackgroundImage = global::calrivex.OpenSTAGE.Core.Properties.Resources.s_01_mouse;
            this.btnMouseMode.DisabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.d_01_mouse;
            this.btnMouseMode.EnabledIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.e_01_mouse;
            this.btnMouseMode.FlatAppearance.BorderSize = 0;
            this.btnMouseMode.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnMouseMode.ForeColor = global::System.Drawing.Color.White;
            this.btnMouseMode.Location = new global::System.Drawing.Point(4, 4);
            this.btnMouseMode.Margin = new global::System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnMouseMode.Name = "btnMouseMode";
            this.btnMouseMode.SelectedIcon = global::calrivex.OpenSTAGE.Core.Properties.Resources.s_01_mouse;
            this.btnMouseMode.Size = new global::System.Drawing.Size(40, 40);
            this.btnMouseMode.TabIndex = 1;
            this.btnMouseMode.UseVisualStyleBackColor = false;
            this.btnMouseMode.Click += new global::System.EventHandler(this.btnMouseMode_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((global::System.Drawing.Icon)(global__System_ComponentModel_ComponentResourceManager.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "マウスエミュレータ";
            this.notifyIcon1.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.MenuCalib,
            this.MenuAutoCalib,
            this.MenuVersion,
            this.MenuFinish});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new global::System.Drawing.Size(245, 92);
            // 
            // MenuCalib
            // 
            this.MenuCalib.Name = "MenuCalib";
            this.MenuCalib.Size = new global::System.Drawing.Size(244, 22);
            this.MenuCalib.Text = "キャリブレーション";
            // 
            // MenuAutoCalib
            // 
            this.MenuAutoCalib.CheckOnClick = true;
            this.MenuAutoCalib.Name = "MenuAutoCalib";
            this.MenuAutoCalib.Size = new global::System.Drawing.Size(244, 22);
            this.MenuAutoCalib.Text = "毎回キャリブレーションを行う";
            this.MenuAutoCalib.Click += new global::System.EventHandler(this.MenuAutoCalib_Click);
            // 
            // MenuVersion
            // 
            this.MenuVersion.Name = "MenuVersion";
            this.MenuVersion.Size = new global::System.Drawing.Size(244, 22);
            this.MenuVersion.Text = "バージョン情報";
            this.MenuVersion.Click += new global::System.EventHandler(this.MenuVersion_Click);
            // 
            // MenuFinish
            // 
            this.MenuFinish.Name = "MenuFinish";
            this.MenuFinish.Size = new global::System.Drawing.Size(244, 22);
            this.MenuFinish.Text = "終了";
            this.MenuFinish.Click += new global::System.EventHandler(this.MenuFinish_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // bgAppStartWorker
            // 
            this.bgAppStartWorker.WorkerReportsProgress = true;
            this.bgAppStartWorker.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.bgAppStartWorker_DoWork);
            this.bgAppStartWorker.RunWorkerCompleted += new global::System.ComponentModel.RunWorkerCompletedEventHandler(this.bgAppStartWorker_RunWorkerCompleted);
            this.bgAppStartWorker.ProgressChanged += new global::System.ComponentModel.ProgressChangedEventHandler(this.bgAppStartWorker_ProgressChanged);
            // 
            // bgCloseWorker
            // 
            this.bgCloseWorker.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.bgCloseWorker_DoWork);
            this.bgCloseWorker.RunWorkerCompleted += new global::System.ComponentModel.RunWorkerCompletedEventHandler(this.bgCloseWorker_RunWorkerCompleted);
            // 
            // MainCoreForm
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new global::System.Drawing.Size(90, 147);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((global::System.Drawing.Icon)(global__System_ComponentModel_ComponentResourceManager.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new global::System.Drawing.Size(90, 0);
            this.Name = "MainCoreForm";
            this.Text = "OpenSTAGE";
            this.TopMost = true;
            this.Load += new global::System.EventHandler(this.MainCoreForm_Load);
            this.SizeChanged += new global::System.EventHandler(this.MainCoreForm_SizeChanged);
            this.Shown += new global::System.EventHandler(this.MainCoreForm_Shown);
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.MainCoreForm_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.flPanelNormal.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private global::calrivex.OpenSTAGE.Common.ChangedIconButton btnQuestion;
        private global::calrivex.OpenSTAGE.Common.ChangedIconButton btnThisMinimizeBox;
        private global::calrivex.OpenSTAGE.Common.ChangedIconButton btnMinimizeBox;
        private global::calrivex.OpenSTAGE.Common.ChangedIconButton btnClose;
        private global::System.Windows.Forms.SplitContainer splitContainer1;
        //フォームタイプ変更
        private global::calrivex.OpenSTAGE.Common.ChangedIconButton btnFormTypeChange;

        #region デザイン

        private global::System.Windows.Forms.NotifyIcon notifyIcon1;
        private global::System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private global::System.Windows.Forms.ToolStripMenuItem MenuCalib;
        private global::System.Windows.Forms.ToolStripMenuItem MenuAutoCalib;
        private global::System.Windows.Forms.ToolStripMenuItem MenuFinish;

        private global::System.Windows.Forms.ToolTip toolTip1;

        #endregion

        /// <summary>
        /// Holds btnMouseMode and the application buttons added at load; its child order decides
        /// which button the selection lookups find first.
        /// </summary>
        private global::System.Windows.Forms.FlowLayoutPanel flPanelNormal;

        /// <summary>
        /// Reports progress, so the target button can be highlighted before its application is
        /// selected.
        /// </summary>
        private global::System.ComponentModel.BackgroundWorker bgAppStartWorker;
        private global::System.Windows.Forms.ToolStripMenuItem MenuVersion;
        private global::System.ComponentModel.BackgroundWorker bgCloseWorker;

        #region 引数

        //起動ファイル
        private string _openFilePath;

        /// <summary>
        /// Write-only; set before the form is shown, so Shown opens the file through OpenFile.
        /// </summary>
        public string OpenFilePath
        {
            set
            {
                _openFilePath = value;
            }
        }

        #endregion

        /// <summary>
        /// Mouse-mode button; it has no Tag, which is how the code tells it apart from application
        /// buttons.
        /// </summary>
        private global::calrivex.OpenSTAGE.Common.ChangedIconButton btnMouseMode;
    }
}
