namespace calrivex.OpenSTAGEAppPreseControl
{
  partial class ToolBox
  {
    /// <summary>
    /// 必要なデザイナ変数です。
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

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBox));
      this.colorDialog1 = new System.Windows.Forms.ColorDialog();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.btnFormTypeChange = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.btnPen = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnSelect = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnMarking = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnEraser = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnShapes = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnImage = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnLineStyle = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnColor = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnUndo = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnRedo = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnReduce = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnMagnify = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnPageSynchro = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnHandTool = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnPrevPage = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnNextPage = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnNewPage = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnPenVisible = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.labelDummy3 = new System.Windows.Forms.Label();
      this.btnDustBox = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnPrint = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnOpen = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnSave = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.labelDummy1 = new System.Windows.Forms.Label();
      this.labelDummy2 = new System.Windows.Forms.Label();
      this.btnAppSetting = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.btnClose = new calrivex.OpenSTAGE.Common.ChangedIconButton();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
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
      this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
      this.splitContainer1.Panel2MinSize = 5;
      this.splitContainer1.Size = new System.Drawing.Size(92, 545);
      this.splitContainer1.SplitterDistance = 26;
      this.splitContainer1.TabIndex = 36;
      this.splitContainer1.TabStop = false;
      // 
      // btnFormTypeChange
      // 
      this.btnFormTypeChange.BackColor = System.Drawing.Color.White;
      this.btnFormTypeChange.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_09_FormTypeChange;
      this.btnFormTypeChange.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_09_FormTypeChange;
      this.btnFormTypeChange.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_09_FormTypeChange;
      this.btnFormTypeChange.FlatAppearance.BorderSize = 0;
      this.btnFormTypeChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnFormTypeChange.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnFormTypeChange.ForeColor = System.Drawing.Color.White;
      this.btnFormTypeChange.Location = new System.Drawing.Point(67, 3);
      this.btnFormTypeChange.Name = "btnFormTypeChange";
      this.btnFormTypeChange.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_09_FormTypeChange;
      this.btnFormTypeChange.Size = new System.Drawing.Size(18, 18);
      this.btnFormTypeChange.TabIndex = 1;
      this.btnFormTypeChange.UseVisualStyleBackColor = false;
      this.btnFormTypeChange.Click += new System.EventHandler(this.btnFormTypeChange_Click);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Controls.Add(this.btnPen);
      this.flowLayoutPanel1.Controls.Add(this.btnSelect);
      this.flowLayoutPanel1.Controls.Add(this.btnMarking);
      this.flowLayoutPanel1.Controls.Add(this.btnEraser);
      this.flowLayoutPanel1.Controls.Add(this.btnShapes);
      this.flowLayoutPanel1.Controls.Add(this.btnImage);
      this.flowLayoutPanel1.Controls.Add(this.btnLineStyle);
      this.flowLayoutPanel1.Controls.Add(this.btnColor);
      this.flowLayoutPanel1.Controls.Add(this.btnUndo);
      this.flowLayoutPanel1.Controls.Add(this.btnRedo);
      this.flowLayoutPanel1.Controls.Add(this.btnReduce);
      this.flowLayoutPanel1.Controls.Add(this.btnMagnify);
      this.flowLayoutPanel1.Controls.Add(this.btnPageSynchro);
      this.flowLayoutPanel1.Controls.Add(this.btnHandTool);
      this.flowLayoutPanel1.Controls.Add(this.btnPrevPage);
      this.flowLayoutPanel1.Controls.Add(this.btnNextPage);
      this.flowLayoutPanel1.Controls.Add(this.btnNewPage);
      this.flowLayoutPanel1.Controls.Add(this.btnPenVisible);
      this.flowLayoutPanel1.Controls.Add(this.labelDummy3);
      this.flowLayoutPanel1.Controls.Add(this.btnDustBox);
      this.flowLayoutPanel1.Controls.Add(this.btnPrint);
      this.flowLayoutPanel1.Controls.Add(this.btnOpen);
      this.flowLayoutPanel1.Controls.Add(this.btnSave);
      this.flowLayoutPanel1.Controls.Add(this.labelDummy1);
      this.flowLayoutPanel1.Controls.Add(this.labelDummy2);
      this.flowLayoutPanel1.Controls.Add(this.btnAppSetting);
      this.flowLayoutPanel1.Controls.Add(this.btnClose);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(92, 515);
      this.flowLayoutPanel1.TabIndex = 39;
      // 
      // btnPen
      // 
      this.btnPen.BackColor = System.Drawing.Color.White;
      this.btnPen.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_12_pen;
      this.btnPen.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_12_pen;
      this.btnPen.Enabled = false;
      this.btnPen.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_12_pen;
      this.btnPen.FlatAppearance.BorderSize = 0;
      this.btnPen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnPen.ForeColor = System.Drawing.Color.White;
      this.btnPen.Location = new System.Drawing.Point(4, 4);
      this.btnPen.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnPen.Name = "btnPen";
      this.btnPen.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_12_pen;
      this.btnPen.Size = new System.Drawing.Size(40, 40);
      this.btnPen.TabIndex = 5;
      this.btnPen.UseVisualStyleBackColor = false;
      this.btnPen.Click += new System.EventHandler(this.btnPen_Click);
      // 
      // btnSelect
      // 
      this.btnSelect.BackColor = System.Drawing.Color.White;
      this.btnSelect.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_11_range;
      this.btnSelect.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_11_range;
      this.btnSelect.Enabled = false;
      this.btnSelect.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_11_range;
      this.btnSelect.FlatAppearance.BorderSize = 0;
      this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnSelect.ForeColor = System.Drawing.Color.White;
      this.btnSelect.Location = new System.Drawing.Point(48, 4);
      this.btnSelect.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnSelect.Name = "btnSelect";
      this.btnSelect.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_11_range;
      this.btnSelect.Size = new System.Drawing.Size(40, 40);
      this.btnSelect.TabIndex = 6;
      this.btnSelect.UseVisualStyleBackColor = false;
      this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
      // 
      // btnMarking
      // 
      this.btnMarking.BackColor = System.Drawing.Color.White;
      this.btnMarking.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_13_marker;
      this.btnMarking.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_13_marker;
      this.btnMarking.Enabled = false;
      this.btnMarking.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_13_marker;
      this.btnMarking.FlatAppearance.BorderSize = 0;
      this.btnMarking.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnMarking.ForeColor = System.Drawing.Color.White;
      this.btnMarking.Location = new System.Drawing.Point(4, 48);
      this.btnMarking.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnMarking.Name = "btnMarking";
      this.btnMarking.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_13_marker;
      this.btnMarking.Size = new System.Drawing.Size(40, 40);
      this.btnMarking.TabIndex = 7;
      this.btnMarking.UseVisualStyleBackColor = false;
      this.btnMarking.Click += new System.EventHandler(this.btnMarking_Click);
      // 
      // btnEraser
      // 
      this.btnEraser.BackColor = System.Drawing.Color.White;
      this.btnEraser.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_14_eraser;
      this.btnEraser.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_14_eraser;
      this.btnEraser.Enabled = false;
      this.btnEraser.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_14_eraser;
      this.btnEraser.FlatAppearance.BorderSize = 0;
      this.btnEraser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnEraser.ForeColor = System.Drawing.Color.White;
      this.btnEraser.Location = new System.Drawing.Point(48, 48);
      this.btnEraser.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnEraser.Name = "btnEraser";
      this.btnEraser.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_14_eraser;
      this.btnEraser.Size = new System.Drawing.Size(40, 40);
      this.btnEraser.TabIndex = 8;
      this.btnEraser.UseVisualStyleBackColor = false;
      this.btnEraser.Click += new System.EventHandler(this.btnEraser_Click);
      // 
      // btnShapes
      // 
      this.btnShapes.BackColor = System.Drawing.Color.White;
      this.btnShapes.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_15_figure;
      this.btnShapes.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_15_figure;
      this.btnShapes.Enabled = false;
      this.btnShapes.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_15_figure;
      this.btnShapes.FlatAppearance.BorderSize = 0;
      this.btnShapes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnShapes.ForeColor = System.Drawing.Color.White;
      this.btnShapes.Location = new System.Drawing.Point(4, 92);
      this.btnShapes.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnShapes.Name = "btnShapes";
      this.btnShapes.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_15_figure;
      this.btnShapes.Size = new System.Drawing.Size(40, 40);
      this.btnShapes.TabIndex = 9;
      this.btnShapes.UseVisualStyleBackColor = false;
      this.btnShapes.Click += new System.EventHandler(this.btnShapes_Click);
      // 
      // btnImage
      // 
      this.btnImage.BackColor = System.Drawing.Color.White;
      this.btnImage.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_25_picture;
      this.btnImage.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_25_picture;
      this.btnImage.Enabled = false;
      this.btnImage.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_25_picture;
      this.btnImage.FlatAppearance.BorderSize = 0;
      this.btnImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnImage.ForeColor = System.Drawing.Color.White;
      this.btnImage.Location = new System.Drawing.Point(48, 92);
      this.btnImage.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnImage.Name = "btnImage";
      this.btnImage.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_25_picture;
      this.btnImage.Size = new System.Drawing.Size(40, 40);
      this.btnImage.TabIndex = 10;
      this.btnImage.UseVisualStyleBackColor = false;
      this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
      // 
      // btnLineStyle
      // 
      this.btnLineStyle.BackColor = System.Drawing.Color.White;
      this.btnLineStyle.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_26_line;
      this.btnLineStyle.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_26_line;
      this.btnLineStyle.Enabled = false;
      this.btnLineStyle.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_26_line;
      this.btnLineStyle.FlatAppearance.BorderSize = 0;
      this.btnLineStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnLineStyle.ForeColor = System.Drawing.Color.White;
      this.btnLineStyle.Location = new System.Drawing.Point(4, 136);
      this.btnLineStyle.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnLineStyle.Name = "btnLineStyle";
      this.btnLineStyle.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_26_line;
      this.btnLineStyle.Size = new System.Drawing.Size(40, 40);
      this.btnLineStyle.TabIndex = 11;
      this.btnLineStyle.UseVisualStyleBackColor = false;
      this.btnLineStyle.Click += new System.EventHandler(this.btnLineStyle_Click);
      // 
      // btnColor
      // 
      this.btnColor.BackColor = System.Drawing.Color.White;
      this.btnColor.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_34_color;
      this.btnColor.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnColor.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_34_color;
      this.btnColor.Enabled = false;
      this.btnColor.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_34_color;
      this.btnColor.FlatAppearance.BorderSize = 0;
      this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnColor.ForeColor = System.Drawing.Color.White;
      this.btnColor.Location = new System.Drawing.Point(48, 136);
      this.btnColor.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnColor.Name = "btnColor";
      this.btnColor.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_34_color;
      this.btnColor.Size = new System.Drawing.Size(40, 40);
      this.btnColor.TabIndex = 12;
      this.btnColor.UseVisualStyleBackColor = false;
      this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
      // 
      // btnUndo
      // 
      this.btnUndo.BackColor = System.Drawing.Color.White;
      this.btnUndo.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_42_undo;
      this.btnUndo.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_42_undo;
      this.btnUndo.Enabled = false;
      this.btnUndo.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_42_undo;
      this.btnUndo.FlatAppearance.BorderSize = 0;
      this.btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnUndo.ForeColor = System.Drawing.Color.White;
      this.btnUndo.Location = new System.Drawing.Point(4, 180);
      this.btnUndo.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnUndo.Name = "btnUndo";
      this.btnUndo.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_42_undo;
      this.btnUndo.Size = new System.Drawing.Size(40, 40);
      this.btnUndo.TabIndex = 13;
      this.btnUndo.UseVisualStyleBackColor = false;
      this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
      // 
      // btnRedo
      // 
      this.btnRedo.BackColor = System.Drawing.Color.White;
      this.btnRedo.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_43_redo;
      this.btnRedo.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_43_redo;
      this.btnRedo.Enabled = false;
      this.btnRedo.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_43_redo;
      this.btnRedo.FlatAppearance.BorderSize = 0;
      this.btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnRedo.ForeColor = System.Drawing.Color.White;
      this.btnRedo.Location = new System.Drawing.Point(48, 180);
      this.btnRedo.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnRedo.Name = "btnRedo";
      this.btnRedo.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_43_redo;
      this.btnRedo.Size = new System.Drawing.Size(40, 40);
      this.btnRedo.TabIndex = 14;
      this.btnRedo.UseVisualStyleBackColor = false;
      this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
      // 
      // btnReduce
      // 
      this.btnReduce.BackColor = System.Drawing.Color.White;
      this.btnReduce.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_44_small;
      this.btnReduce.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_44_small;
      this.btnReduce.Enabled = false;
      this.btnReduce.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_44_small;
      this.btnReduce.FlatAppearance.BorderSize = 0;
      this.btnReduce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnReduce.ForeColor = System.Drawing.Color.White;
      this.btnReduce.Location = new System.Drawing.Point(4, 224);
      this.btnReduce.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnReduce.Name = "btnReduce";
      this.btnReduce.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_44_small;
      this.btnReduce.Size = new System.Drawing.Size(40, 40);
      this.btnReduce.TabIndex = 15;
      this.btnReduce.UseVisualStyleBackColor = false;
      this.btnReduce.Click += new System.EventHandler(this.btnReduce_Click);
      // 
      // btnMagnify
      // 
      this.btnMagnify.BackColor = System.Drawing.Color.White;
      this.btnMagnify.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_45_big;
      this.btnMagnify.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_45_big;
      this.btnMagnify.Enabled = false;
      this.btnMagnify.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_45_big;
      this.btnMagnify.FlatAppearance.BorderSize = 0;
      this.btnMagnify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnMagnify.ForeColor = System.Drawing.Color.White;
      this.btnMagnify.Location = new System.Drawing.Point(48, 224);
      this.btnMagnify.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnMagnify.Name = "btnMagnify";
      this.btnMagnify.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_45_big;
      this.btnMagnify.Size = new System.Drawing.Size(40, 40);
      this.btnMagnify.TabIndex = 16;
      this.btnMagnify.UseVisualStyleBackColor = false;
      this.btnMagnify.Click += new System.EventHandler(this.btnMagnify_Click);
      // 
      // btnPageSynchro
      // 
      this.btnPageSynchro.BackColor = System.Drawing.Color.White;
      this.btnPageSynchro.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_60_stop_page;
      this.btnPageSynchro.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_60_stop_page;
      this.btnPageSynchro.Enabled = false;
      this.btnPageSynchro.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_60_stop_page;
      this.btnPageSynchro.FlatAppearance.BorderSize = 0;
      this.btnPageSynchro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnPageSynchro.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnPageSynchro.ForeColor = System.Drawing.Color.White;
      this.btnPageSynchro.Location = new System.Drawing.Point(4, 268);
      this.btnPageSynchro.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnPageSynchro.Name = "btnPageSynchro";
      this.btnPageSynchro.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_60_stop_page;
      this.btnPageSynchro.Size = new System.Drawing.Size(40, 40);
      this.btnPageSynchro.TabIndex = 17;
      this.btnPageSynchro.UseVisualStyleBackColor = false;
      this.btnPageSynchro.Click += new System.EventHandler(this.ToolBoxPro_PageSynchroClick);
      // 
      // btnHandTool
      // 
      this.btnHandTool.BackColor = System.Drawing.Color.White;
      this.btnHandTool.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_65_hand;
      this.btnHandTool.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_65_hand;
      this.btnHandTool.Enabled = false;
      this.btnHandTool.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_65_hand;
      this.btnHandTool.FlatAppearance.BorderSize = 0;
      this.btnHandTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnHandTool.ForeColor = System.Drawing.Color.White;
      this.btnHandTool.Location = new System.Drawing.Point(48, 268);
      this.btnHandTool.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnHandTool.Name = "btnHandTool";
      this.btnHandTool.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_65_hand;
      this.btnHandTool.Size = new System.Drawing.Size(40, 40);
      this.btnHandTool.TabIndex = 18;
      this.btnHandTool.UseVisualStyleBackColor = false;
      this.btnHandTool.Click += new System.EventHandler(this.btnPreseMode_Click);
      // 
      // btnPrevPage
      // 
      this.btnPrevPage.BackColor = System.Drawing.Color.White;
      this.btnPrevPage.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_46_buck_page;
      this.btnPrevPage.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_46_buck_page;
      this.btnPrevPage.Enabled = false;
      this.btnPrevPage.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_46_buck_page;
      this.btnPrevPage.FlatAppearance.BorderSize = 0;
      this.btnPrevPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnPrevPage.ForeColor = System.Drawing.Color.White;
      this.btnPrevPage.Location = new System.Drawing.Point(4, 312);
      this.btnPrevPage.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnPrevPage.Name = "btnPrevPage";
      this.btnPrevPage.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_46_buck_page;
      this.btnPrevPage.Size = new System.Drawing.Size(40, 40);
      this.btnPrevPage.TabIndex = 19;
      this.btnPrevPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnPrevPage.UseVisualStyleBackColor = false;
      this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
      // 
      // btnNextPage
      // 
      this.btnNextPage.BackColor = System.Drawing.Color.White;
      this.btnNextPage.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_47_next_page;
      this.btnNextPage.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_47_next_page;
      this.btnNextPage.Enabled = false;
      this.btnNextPage.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_47_next_page;
      this.btnNextPage.FlatAppearance.BorderSize = 0;
      this.btnNextPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnNextPage.ForeColor = System.Drawing.Color.White;
      this.btnNextPage.Location = new System.Drawing.Point(48, 312);
      this.btnNextPage.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnNextPage.Name = "btnNextPage";
      this.btnNextPage.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_47_next_page;
      this.btnNextPage.Size = new System.Drawing.Size(40, 40);
      this.btnNextPage.TabIndex = 20;
      this.btnNextPage.UseVisualStyleBackColor = false;
      this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
      // 
      // btnNewPage
      // 
      this.btnNewPage.BackColor = System.Drawing.Color.White;
      this.btnNewPage.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_48_add_new_page;
      this.btnNewPage.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_48_add_new_page;
      this.btnNewPage.Enabled = false;
      this.btnNewPage.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_48_add_new_page;
      this.btnNewPage.FlatAppearance.BorderSize = 0;
      this.btnNewPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnNewPage.ForeColor = System.Drawing.Color.White;
      this.btnNewPage.Location = new System.Drawing.Point(4, 356);
      this.btnNewPage.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnNewPage.Name = "btnNewPage";
      this.btnNewPage.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_48_add_new_page;
      this.btnNewPage.Size = new System.Drawing.Size(40, 40);
      this.btnNewPage.TabIndex = 21;
      this.btnNewPage.UseVisualStyleBackColor = false;
      this.btnNewPage.Click += new System.EventHandler(this.btnNewPage_Click);
      // 
      // btnPenVisible
      // 
      this.btnPenVisible.BackColor = System.Drawing.Color.White;
      this.btnPenVisible.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_59_hide_stroke;
      this.btnPenVisible.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_59_hide_stroke;
      this.btnPenVisible.Enabled = false;
      this.btnPenVisible.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_59_hide_stroke;
      this.btnPenVisible.FlatAppearance.BorderSize = 0;
      this.btnPenVisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnPenVisible.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnPenVisible.ForeColor = System.Drawing.Color.White;
      this.btnPenVisible.Location = new System.Drawing.Point(48, 356);
      this.btnPenVisible.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnPenVisible.Name = "btnPenVisible";
      this.btnPenVisible.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_59_hide_stroke;
      this.btnPenVisible.Size = new System.Drawing.Size(40, 40);
      this.btnPenVisible.TabIndex = 22;
      this.btnPenVisible.UseVisualStyleBackColor = false;
      this.btnPenVisible.Visible = false;
      this.btnPenVisible.Click += new System.EventHandler(this.ToolBoxPro_PenVisibleClick);
      // 
      // labelDummy3
      // 
      this.labelDummy3.Location = new System.Drawing.Point(4, 400);
      this.labelDummy3.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.labelDummy3.Name = "labelDummy3";
      this.labelDummy3.Size = new System.Drawing.Size(40, 40);
      this.labelDummy3.TabIndex = 29;
      // 
      // btnDustBox
      // 
      this.btnDustBox.BackColor = System.Drawing.Color.White;
      this.btnDustBox.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_49_delete;
      this.btnDustBox.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnDustBox.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_49_delete;
      this.btnDustBox.Enabled = false;
      this.btnDustBox.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_49_delete;
      this.btnDustBox.FlatAppearance.BorderSize = 0;
      this.btnDustBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnDustBox.ForeColor = System.Drawing.Color.White;
      this.btnDustBox.Location = new System.Drawing.Point(48, 400);
      this.btnDustBox.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnDustBox.Name = "btnDustBox";
      this.btnDustBox.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_49_delete;
      this.btnDustBox.Size = new System.Drawing.Size(40, 40);
      this.btnDustBox.TabIndex = 23;
      this.btnDustBox.UseVisualStyleBackColor = false;
      this.btnDustBox.Click += new System.EventHandler(this.btnDustBox_Click);
      // 
      // btnPrint
      // 
      this.btnPrint.BackColor = System.Drawing.Color.White;
      this.btnPrint.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_58_Print;
      this.btnPrint.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_58_Print;
      this.btnPrint.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_58_Print;
      this.btnPrint.FlatAppearance.BorderSize = 0;
      this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnPrint.ForeColor = System.Drawing.Color.White;
      this.btnPrint.Location = new System.Drawing.Point(4, 444);
      this.btnPrint.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_58_Print;
      this.btnPrint.Size = new System.Drawing.Size(40, 40);
      this.btnPrint.TabIndex = 24;
      this.btnPrint.UseVisualStyleBackColor = false;
      this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
      // 
      // btnOpen
      // 
      this.btnOpen.BackColor = System.Drawing.Color.White;
      this.btnOpen.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_53_open;
      this.btnOpen.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_53_open;
      this.btnOpen.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_53_open;
      this.btnOpen.FlatAppearance.BorderSize = 0;
      this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnOpen.ForeColor = System.Drawing.Color.White;
      this.btnOpen.Location = new System.Drawing.Point(48, 444);
      this.btnOpen.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnOpen.Name = "btnOpen";
      this.btnOpen.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_53_open;
      this.btnOpen.Size = new System.Drawing.Size(40, 40);
      this.btnOpen.TabIndex = 25;
      this.btnOpen.UseVisualStyleBackColor = false;
      this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
      // 
      // btnSave
      // 
      this.btnSave.BackColor = System.Drawing.Color.White;
      this.btnSave.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_54_save;
      this.btnSave.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.d_54_save;
      this.btnSave.Enabled = false;
      this.btnSave.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_54_save;
      this.btnSave.FlatAppearance.BorderSize = 0;
      this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnSave.ForeColor = System.Drawing.Color.White;
      this.btnSave.Location = new System.Drawing.Point(4, 488);
      this.btnSave.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnSave.Name = "btnSave";
      this.btnSave.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.s_54_save;
      this.btnSave.Size = new System.Drawing.Size(40, 40);
      this.btnSave.TabIndex = 26;
      this.btnSave.UseVisualStyleBackColor = false;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // labelDummy1
      // 
      this.labelDummy1.Location = new System.Drawing.Point(48, 488);
      this.labelDummy1.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.labelDummy1.Name = "labelDummy1";
      this.labelDummy1.Size = new System.Drawing.Size(18, 18);
      this.labelDummy1.TabIndex = 25;
      // 
      // labelDummy2
      // 
      this.labelDummy2.Location = new System.Drawing.Point(70, 488);
      this.labelDummy2.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.labelDummy2.Name = "labelDummy2";
      this.labelDummy2.Size = new System.Drawing.Size(18, 18);
      this.labelDummy2.TabIndex = 26;
      // 
      // btnAppSetting
      // 
      this.btnAppSetting.BackColor = System.Drawing.Color.White;
      this.btnAppSetting.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_62_AppSetting;
      this.btnAppSetting.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_62_AppSetting;
      this.btnAppSetting.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_62_AppSetting;
      this.btnAppSetting.FlatAppearance.BorderSize = 0;
      this.btnAppSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnAppSetting.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnAppSetting.ForeColor = System.Drawing.Color.White;
      this.btnAppSetting.Location = new System.Drawing.Point(4, 532);
      this.btnAppSetting.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnAppSetting.Name = "btnAppSetting";
      this.btnAppSetting.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.e_62_AppSetting;
      this.btnAppSetting.Size = new System.Drawing.Size(18, 18);
      this.btnAppSetting.TabIndex = 27;
      this.btnAppSetting.UseVisualStyleBackColor = false;
      this.btnAppSetting.Click += new System.EventHandler(this.btnAppSetting_Click);
      // 
      // btnClose
      // 
      this.btnClose.BackColor = System.Drawing.Color.White;
      this.btnClose.BackgroundImage = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.close;
      this.btnClose.DisabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.close;
      this.btnClose.EnabledIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.close;
      this.btnClose.FlatAppearance.BorderSize = 0;
      this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnClose.ForeColor = System.Drawing.Color.White;
      this.btnClose.Location = new System.Drawing.Point(26, 532);
      this.btnClose.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
      this.btnClose.Name = "btnClose";
      this.btnClose.SelectedIcon = global::calrivex.OpenSTAGEAppPreseControl.Properties.Resources.close;
      this.btnClose.Size = new System.Drawing.Size(18, 18);
      this.btnClose.TabIndex = 28;
      this.btnClose.UseVisualStyleBackColor = false;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // ToolBox
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.ClientSize = new System.Drawing.Size(92, 545);
      this.Controls.Add(this.splitContainer1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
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
      this.flowLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnDustBox;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnOpen;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnSave;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnNewPage;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnNextPage;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnPrevPage;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnReduce;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnMagnify;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnRedo;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnUndo;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnColor;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnLineStyle;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnImage;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnShapes;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnEraser;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnMarking;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnSelect;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnPen;
    private System.Windows.Forms.ColorDialog colorDialog1;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnFormTypeChange;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnAppSetting;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnPenVisible;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnPageSynchro;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnClose;
    /// <summary>
    /// 場所ダミーボタン
    /// </summary>
    private System.Windows.Forms.Label labelDummy1;
    /// <summary>
    /// 場所ダミーボタン
    /// </summary>
    private System.Windows.Forms.Label labelDummy2;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnPrint;
    private calrivex.OpenSTAGE.Common.ChangedIconButton btnHandTool;
    private System.Windows.Forms.Label labelDummy3;
  }
}
