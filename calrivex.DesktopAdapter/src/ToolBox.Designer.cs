namespace calrivex.DesktopAdapter
{
    partial class ToolBox
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBox));
            this.btnSave = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnOpen = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnDustBox = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnRedo = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnUndo = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnColor = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnPen = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnSelect = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnMarking = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnEraser = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnLineStyle = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnReduce = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnMagnify = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnThumbnail = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnFormTypeChange = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.flPanelNormal = new System.Windows.Forms.FlowLayoutPanel();
            this.btnHandTool = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.btnPrint = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.labelDummy = new System.Windows.Forms.Label();
            this.btnClose = new calrivex.OpenSTAGE.Common.ChangedIconButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.flPanelNormal.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.White;
            this.btnSave.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_54_save;
            this.btnSave.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_54_save;
            this.btnSave.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_54_save;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(48, 312);
            this.btnSave.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_54_save;
            this.btnSave.Size = new System.Drawing.Size(40, 40);
            this.btnSave.TabIndex = 20;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.White;
            this.btnOpen.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_53_open;
            this.btnOpen.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_53_open;
            this.btnOpen.Enabled = false;
            this.btnOpen.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_53_open;
            this.btnOpen.FlatAppearance.BorderSize = 0;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.ForeColor = System.Drawing.Color.White;
            this.btnOpen.Location = new System.Drawing.Point(4, 312);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_53_open;
            this.btnOpen.Size = new System.Drawing.Size(40, 40);
            this.btnOpen.TabIndex = 19;
            this.btnOpen.UseVisualStyleBackColor = false;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnDustBox
            // 
            this.btnDustBox.BackColor = System.Drawing.Color.White;
            this.btnDustBox.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_49_delete;
            this.btnDustBox.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDustBox.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_49_delete;
            this.btnDustBox.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_49_delete;
            this.btnDustBox.FlatAppearance.BorderSize = 0;
            this.btnDustBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDustBox.ForeColor = System.Drawing.Color.White;
            this.btnDustBox.Location = new System.Drawing.Point(4, 268);
            this.btnDustBox.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnDustBox.Name = "btnDustBox";
            this.btnDustBox.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_49_delete;
            this.btnDustBox.Size = new System.Drawing.Size(40, 40);
            this.btnDustBox.TabIndex = 17;
            this.btnDustBox.UseVisualStyleBackColor = false;
            this.btnDustBox.Click += new System.EventHandler(this.btnDustBox_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.BackColor = System.Drawing.Color.White;
            this.btnRedo.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_43_redo;
            this.btnRedo.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_43_redo;
            this.btnRedo.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_43_redo;
            this.btnRedo.FlatAppearance.BorderSize = 0;
            this.btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRedo.ForeColor = System.Drawing.Color.White;
            this.btnRedo.Location = new System.Drawing.Point(48, 136);
            this.btnRedo.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_43_redo;
            this.btnRedo.Size = new System.Drawing.Size(40, 40);
            this.btnRedo.TabIndex = 12;
            this.btnRedo.UseVisualStyleBackColor = false;
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BackColor = System.Drawing.Color.White;
            this.btnUndo.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_42_undo;
            this.btnUndo.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_42_undo;
            this.btnUndo.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_42_undo;
            this.btnUndo.FlatAppearance.BorderSize = 0;
            this.btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUndo.ForeColor = System.Drawing.Color.White;
            this.btnUndo.Location = new System.Drawing.Point(4, 136);
            this.btnUndo.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_42_undo;
            this.btnUndo.Size = new System.Drawing.Size(40, 40);
            this.btnUndo.TabIndex = 11;
            this.btnUndo.UseVisualStyleBackColor = false;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.White;
            this.btnColor.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_34_color;
            this.btnColor.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnColor.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_34_color;
            this.btnColor.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_34_color;
            this.btnColor.FlatAppearance.BorderSize = 0;
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor.ForeColor = System.Drawing.Color.White;
            this.btnColor.Location = new System.Drawing.Point(48, 92);
            this.btnColor.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnColor.Name = "btnColor";
            this.btnColor.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_34_color;
            this.btnColor.Size = new System.Drawing.Size(40, 40);
            this.btnColor.TabIndex = 10;
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnPen
            // 
            this.btnPen.BackColor = System.Drawing.Color.White;
            this.btnPen.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_12_pen;
            this.btnPen.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_12_pen;
            this.btnPen.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_12_pen;
            this.btnPen.FlatAppearance.BorderSize = 0;
            this.btnPen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPen.ForeColor = System.Drawing.Color.White;
            this.btnPen.Location = new System.Drawing.Point(4, 4);
            this.btnPen.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnPen.Name = "btnPen";
            this.btnPen.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_12_pen;
            this.btnPen.Size = new System.Drawing.Size(40, 40);
            this.btnPen.TabIndex = 5;
            this.btnPen.UseVisualStyleBackColor = false;
            this.btnPen.Click += new System.EventHandler(this.btnPen_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.BackColor = System.Drawing.Color.White;
            this.btnSelect.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_11_range;
            this.btnSelect.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_11_range;
            this.btnSelect.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_11_range;
            this.btnSelect.FlatAppearance.BorderSize = 0;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.ForeColor = System.Drawing.Color.White;
            this.btnSelect.Location = new System.Drawing.Point(48, 4);
            this.btnSelect.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_11_range;
            this.btnSelect.Size = new System.Drawing.Size(40, 40);
            this.btnSelect.TabIndex = 6;
            this.btnSelect.UseVisualStyleBackColor = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnMarking
            // 
            this.btnMarking.BackColor = System.Drawing.Color.White;
            this.btnMarking.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_13_marker;
            this.btnMarking.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_13_marker;
            this.btnMarking.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_13_marker;
            this.btnMarking.FlatAppearance.BorderSize = 0;
            this.btnMarking.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMarking.ForeColor = System.Drawing.Color.White;
            this.btnMarking.Location = new System.Drawing.Point(4, 48);
            this.btnMarking.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnMarking.Name = "btnMarking";
            this.btnMarking.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_13_marker;
            this.btnMarking.Size = new System.Drawing.Size(40, 40);
            this.btnMarking.TabIndex = 7;
            this.btnMarking.UseVisualStyleBackColor = false;
            this.btnMarking.Click += new System.EventHandler(this.btnMarking_Click);
            // 
            // btnEraser
            // 
            this.btnEraser.BackColor = System.Drawing.Color.White;
            this.btnEraser.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_14_eraser;
            this.btnEraser.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_14_eraser;
            this.btnEraser.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_14_eraser;
            this.btnEraser.FlatAppearance.BorderSize = 0;
            this.btnEraser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEraser.ForeColor = System.Drawing.Color.White;
            this.btnEraser.Location = new System.Drawing.Point(48, 48);
            this.btnEraser.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnEraser.Name = "btnEraser";
            this.btnEraser.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_14_eraser;
            this.btnEraser.Size = new System.Drawing.Size(40, 40);
            this.btnEraser.TabIndex = 8;
            this.btnEraser.UseVisualStyleBackColor = false;
            this.btnEraser.Click += new System.EventHandler(this.btnEraser_Click);
            // 
            // btnLineStyle
            // 
            this.btnLineStyle.BackColor = System.Drawing.Color.White;
            this.btnLineStyle.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_26_line;
            this.btnLineStyle.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_26_line;
            this.btnLineStyle.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_26_line;
            this.btnLineStyle.FlatAppearance.BorderSize = 0;
            this.btnLineStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLineStyle.ForeColor = System.Drawing.Color.White;
            this.btnLineStyle.Location = new System.Drawing.Point(4, 92);
            this.btnLineStyle.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnLineStyle.Name = "btnLineStyle";
            this.btnLineStyle.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_26_line;
            this.btnLineStyle.Size = new System.Drawing.Size(40, 40);
            this.btnLineStyle.TabIndex = 9;
            this.btnLineStyle.UseVisualStyleBackColor = false;
            this.btnLineStyle.Click += new System.EventHandler(this.btnLineStyle_Click);
            // 
            // btnReduce
            // 
            this.btnReduce.BackColor = System.Drawing.Color.White;
            this.btnReduce.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_44_small;
            this.btnReduce.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_44_small;
            this.btnReduce.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_44_small;
            this.btnReduce.FlatAppearance.BorderSize = 0;
            this.btnReduce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReduce.ForeColor = System.Drawing.Color.White;
            this.btnReduce.Location = new System.Drawing.Point(4, 180);
            this.btnReduce.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnReduce.Name = "btnReduce";
            this.btnReduce.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_44_small;
            this.btnReduce.Size = new System.Drawing.Size(40, 40);
            this.btnReduce.TabIndex = 13;
            this.btnReduce.UseVisualStyleBackColor = false;
            this.btnReduce.Click += new System.EventHandler(this.btnReduce_Click);
            // 
            // btnMagnify
            // 
            this.btnMagnify.BackColor = System.Drawing.Color.White;
            this.btnMagnify.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_45_big;
            this.btnMagnify.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_45_big;
            this.btnMagnify.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_45_big;
            this.btnMagnify.FlatAppearance.BorderSize = 0;
            this.btnMagnify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMagnify.ForeColor = System.Drawing.Color.White;
            this.btnMagnify.Location = new System.Drawing.Point(48, 180);
            this.btnMagnify.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnMagnify.Name = "btnMagnify";
            this.btnMagnify.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_45_big;
            this.btnMagnify.Size = new System.Drawing.Size(40, 40);
            this.btnMagnify.TabIndex = 14;
            this.btnMagnify.UseVisualStyleBackColor = false;
            this.btnMagnify.Click += new System.EventHandler(this.btnMagnify_Click);
            // 
            // btnThumbnail
            // 
            this.btnThumbnail.BackColor = System.Drawing.Color.White;
            this.btnThumbnail.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_63_thumbnail;
            this.btnThumbnail.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_63_thumbnail;
            this.btnThumbnail.Enabled = false;
            this.btnThumbnail.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_63_thumbnail;
            this.btnThumbnail.FlatAppearance.BorderSize = 0;
            this.btnThumbnail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnThumbnail.ForeColor = System.Drawing.Color.White;
            this.btnThumbnail.Location = new System.Drawing.Point(4, 224);
            this.btnThumbnail.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnThumbnail.Name = "btnThumbnail";
            this.btnThumbnail.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_63_thumbnail;
            this.btnThumbnail.Size = new System.Drawing.Size(40, 40);
            this.btnThumbnail.TabIndex = 15;
            this.btnThumbnail.UseVisualStyleBackColor = false;
            this.btnThumbnail.Click += new System.EventHandler(this.btnThumbnail_Click);
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.Color = System.Drawing.Color.Green;
            this.colorDialog1.FullOpen = true;
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.SteelBlue;
            this.splitContainer1.Panel1.Controls.Add(this.btnFormTypeChange);
            this.splitContainer1.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.splitContainer1_Panel1_MouseMove);
            this.splitContainer1.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitContainer1_Panel1_MouseDown);
            this.splitContainer1.Panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitContainer1_Panel1_MouseUp);
            this.splitContainer1.Panel1MinSize = 5;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.flPanelNormal);
            this.splitContainer1.Panel2MinSize = 5;
            this.splitContainer1.Size = new System.Drawing.Size(92, 406);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.TabIndex = 36;
            this.splitContainer1.TabStop = false;
            // 
            // btnFormTypeChange
            // 
            this.btnFormTypeChange.BackColor = System.Drawing.Color.White;
            this.btnFormTypeChange.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.FlatAppearance.BorderSize = 0;
            this.btnFormTypeChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFormTypeChange.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnFormTypeChange.ForeColor = System.Drawing.Color.White;
            this.btnFormTypeChange.Location = new System.Drawing.Point(67, 3);
            this.btnFormTypeChange.Name = "btnFormTypeChange";
            this.btnFormTypeChange.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_09_FormTypeChange;
            this.btnFormTypeChange.Size = new System.Drawing.Size(18, 18);
            this.btnFormTypeChange.TabIndex = 1;
            this.btnFormTypeChange.UseVisualStyleBackColor = false;
            this.btnFormTypeChange.Click += new System.EventHandler(this.btnFormTypeChange_Click);
            // 
            // flPanelNormal
            // 
            this.flPanelNormal.Controls.Add(this.btnPen);
            this.flPanelNormal.Controls.Add(this.btnSelect);
            this.flPanelNormal.Controls.Add(this.btnMarking);
            this.flPanelNormal.Controls.Add(this.btnEraser);
            this.flPanelNormal.Controls.Add(this.btnLineStyle);
            this.flPanelNormal.Controls.Add(this.btnColor);
            this.flPanelNormal.Controls.Add(this.btnUndo);
            this.flPanelNormal.Controls.Add(this.btnRedo);
            this.flPanelNormal.Controls.Add(this.btnReduce);
            this.flPanelNormal.Controls.Add(this.btnMagnify);
            this.flPanelNormal.Controls.Add(this.btnThumbnail);
            this.flPanelNormal.Controls.Add(this.btnHandTool);
            this.flPanelNormal.Controls.Add(this.btnDustBox);
            this.flPanelNormal.Controls.Add(this.btnPrint);
            this.flPanelNormal.Controls.Add(this.btnOpen);
            this.flPanelNormal.Controls.Add(this.btnSave);
            this.flPanelNormal.Controls.Add(this.labelDummy);
            this.flPanelNormal.Controls.Add(this.btnClose);
            this.flPanelNormal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flPanelNormal.Location = new System.Drawing.Point(0, 0);
            this.flPanelNormal.Name = "flPanelNormal";
            this.flPanelNormal.Size = new System.Drawing.Size(92, 377);
            this.flPanelNormal.TabIndex = 36;
            // 
            // btnHandTool
            // 
            this.btnHandTool.BackColor = System.Drawing.Color.White;
            this.btnHandTool.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_65_hand;
            this.btnHandTool.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_65_hand;
            this.btnHandTool.Enabled = false;
            this.btnHandTool.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_65_hand;
            this.btnHandTool.FlatAppearance.BorderSize = 0;
            this.btnHandTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHandTool.ForeColor = System.Drawing.Color.White;
            this.btnHandTool.Location = new System.Drawing.Point(48, 224);
            this.btnHandTool.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnHandTool.Name = "btnHandTool";
            this.btnHandTool.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_65_hand;
            this.btnHandTool.Size = new System.Drawing.Size(40, 40);
            this.btnHandTool.TabIndex = 16;
            this.btnHandTool.UseVisualStyleBackColor = false;
            this.btnHandTool.Click += new System.EventHandler(this.btnPreseMode_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.White;
            this.btnPrint.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.e_58_Print;
            this.btnPrint.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.d_58_Print;
            this.btnPrint.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.e_58_Print;
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.White;
            this.btnPrint.Location = new System.Drawing.Point(48, 268);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.s_58_Print;
            this.btnPrint.Size = new System.Drawing.Size(40, 40);
            this.btnPrint.TabIndex = 18;
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // labelDummy
            // 
            this.labelDummy.Location = new System.Drawing.Point(4, 356);
            this.labelDummy.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.labelDummy.Name = "labelDummy";
            this.labelDummy.Size = new System.Drawing.Size(62, 18);
            this.labelDummy.TabIndex = 21;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BackgroundImage = global::calrivex.DesktopAdapter.Properties.Resources.close;
            this.btnClose.DisabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.close;
            this.btnClose.EnabledIcon = global::calrivex.DesktopAdapter.Properties.Resources.close;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(70, 356);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.SelectedIcon = global::calrivex.DesktopAdapter.Properties.Resources.close;
            this.btnClose.Size = new System.Drawing.Size(18, 18);
            this.btnClose.TabIndex = 22;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ToolBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(92, 406);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ToolBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "OpenSTAGE";
            this.Load += new System.EventHandler(this.ToolBox_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ToolBox_MouseUp);
            this.Activated += new System.EventHandler(this.ToolBox_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ToolBox_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.flPanelNormal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private calrivex.OpenSTAGE.Common.ChangedIconButton btnDustBox;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnOpen;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnSave;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnRedo;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnUndo;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnColor;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnLineStyle;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnEraser;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnMarking;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnSelect;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnPen;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnThumbnail;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnFormTypeChange;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnReduce;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnMagnify;
        private System.Windows.Forms.FlowLayoutPanel flPanelNormal;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnClose;
        private System.Windows.Forms.Label labelDummy;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnPrint;
        private calrivex.OpenSTAGE.Common.ChangedIconButton btnHandTool;
    }
}
