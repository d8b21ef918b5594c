/*
 * Runs a small toolbar form that either turns pen input into OS mouse actions or hands pen events,
 * selection and close requests to a companion application picked with one of its buttons. At load
 * it reads layout settings, builds one button per numbered application folder and wires three pen
 * listeners; each pen serial is routed at pen-down to the projector or the presentation listener,
 * depending on its page. A button counts as selected when its BackColor is
 * CommonProperties.btnBGColorSelect and its Tag holds an AppXml, and getAppXml, getMode and
 * getCurrentTopMost all read that shared state. Switching and closing run on two BackgroundWorkers
 * that marshal UI work back through Invoke, and remote calls go through the two doRemoteEvents
 * overloads, which may first start the target process. A ToolBoxMinimize form stands in for the
 * toolbar whenever it is reduced to an icon.
 */
using calrivex.MouseControl;
using calrivex.OpenSTAGE.Common;
using calrivex.PenDataSDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Threading;
using calrivex.OpenSTAGE.Core.Properties;
using System.Diagnostics;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;

namespace calrivex.OpenSTAGE.Core
{
    /// <summary>
    /// タッチマウス制御アプリ
    /// </summary>
    public partial class MainCoreForm : Form
    {
        #region フィールド
        private ToolBoxMinimize _toolBoxMin;

        /// <summary>
        /// Anchor of a drag on the top strip, in Panel1 client coordinates; Point.Empty means no
        /// drag is in progress.
        /// </summary>
        private Point _mousePoint;
        /// <summary>
        /// Raw pen source; its handlers only pick one of the two listeners below for each pen and
        /// forward to it.
        /// </summary>
        private PenListener _penListener;
        /// <summary>
        /// Listener used for pens on a page listed in _adapterInfo.ProjectorSheet.
        /// </summary>
        private IPenListener _projePenListener;
        /// <summary>
        /// Listener used for pens on every other page.
        /// </summary>
        private IPenListener _presePenListener;
        /// <summary>
        /// Toolbox size read right after the toolbox is first shown; it is reapplied whenever a
        /// mode change resizes the toolbox back.
        /// </summary>
        private System.Drawing.Size _toolBoxMinSize = new Size();
        /// <summary>
        /// Default operate-settings file, looked up next to the help file at load.
        /// </summary>
        private const string DDEFAULTXML_FNAME = "SelectedButton.xml";

        /// <summary>
        /// Maps each pen serial to the listener chosen at that pen's latest pen-down; move and up
        /// events index it directly.
        /// </summary>
        private Dictionary<string, IPenListener> _penListeners = new Dictionary<string, IPenListener>();
        /// <summary>
        /// Performs OS mouse emulation for points that are not forwarded to an application.
        /// </summary>
        private Screens m_Screens = new Screens();
        /// <summary>
        /// Maps each pen serial to how its current projector stroke is handled (OS mouse inside or
        /// outside, or remote); an entry is created at pen-down and removed at pen-up.
        /// </summary>
        private Dictionary<string, PenMode> _penModes = new Dictionary<string, PenMode>();
        /// <summary>
        /// Checks user-area button actions before and after each presentation stroke and raises
        /// ActionToolBoxEvent.
        /// </summary>
        private Actions m_Actions = new Actions();

        /// <summary>
        /// Layout helper for the current orientation; it is built in checkAppFld once the button
        /// count is known, so no layout code can use it before then.
        /// </summary>
        private FormType _formType;

        /// <summary>
        /// Remoting client channel registered in initPenListener and unregistered in the finalizer.
        /// </summary>
        private System.Runtime.Remoting.Channels.Ipc.IpcClientChannel ipcClientChannel;

        /// <summary>
        /// This form's window handle, read at the end of Load and passed to the application with
        /// AppSelected.
        /// </summary>
        private IntPtr _coreHandle = IntPtr.Zero;
        private Point _preWindowStateMinimizedPos = new Point();
        /// <summary>
        /// Settings loaded by appSettiongsLoad and written back on close; most of the form reads
        /// them, so they have to be loaded before checkAppFld and the pen handlers run.
        /// </summary>
        private AdapterInfo_core _adapterInfo;

        /// <summary>
        /// Number of application buttons actually created; folders whose XML cannot be read are not
        /// counted.
        /// </summary>
        private int _addButtonCount;
        private VersionForm _versionForm;
        /// <summary>
        /// _isShowDialog is true while btnQuestion_Click shows its error box, and projector
        /// pen-downs then act as OS mouse; _dontCoreForeground, set by WM_BRING_TO_BACK, forces
        /// every later TopMost update to false until SC_RESTORE clears it.
        /// </summary>
        private bool _isShowDialog, _dontCoreForeground;
        /// <summary>
        /// Set when a window message disabled the form, so the start worker's completion leaves the
        /// form disabled.
        /// </summary>
        private bool isDisabledEvent;

        //終了処理済かを判定
        private bool _isDoneCloseWorker = false;
        /// <summary>
        /// Selected mode read on the UI thread by the close path and stored with int.Parse in
        /// FormClosing; "0" stands for mouse mode.
        /// </summary>
        private string _selectedMode;
        /// <summary>
        /// Cleared before an application is launched and set by WM_ADAPTER_LOAD, so
        /// sendAppStartProcess can stop waiting early.
        /// </summary>
        private bool _adapterLoad;
        /// <summary>
        /// One-shot flag that makes the next SizeChanged skip its AppShown notification;
        /// btnFormTypeChange_Click sets it before resizing.
        /// </summary>
        private bool _disableSizeChangedEventFlg;
        /// <summary>
        /// True from an application button click until the start worker completes; during that time
        /// pen-down skips the form and toolbox hit tests and the right-button hookups.
        /// </summary>
        private bool _isRunAppStartWorker;
        /// <summary>
        /// Opacity to restore after the transparent minimize emulated in WndProc.
        /// </summary>
        private double beforeOpacity;
        #endregion

        #region 定数
        /// <summary>
        /// Win32 system-command message; WndProc masks its wParam with 0xFFF0 before comparing the
        /// SC_ codes below, because the system uses the low four bits.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;
        /// <summary>
        /// Handled in WndProc by setting _dontCoreForeground and dropping TopMost.
        /// </summary>
        private const int WM_BRING_TO_BACK = 0x0401;
        /// <summary>
        /// Handled in WndProc by setting _adapterLoad, which ends the launch wait in
        /// sendAppStartProcess.
        /// </summary>
        private const int WM_ADAPTER_LOAD = 0x8001;
        private const int isDisabledMsg = -1;
        private const int isEnabledMsg = -1;
        private const int openstageCloseMsg = -1;
        private const int bringToBackMsg = -1;
        #endregion

        #region 列挙体
        /// <summary>
        /// リモートイベントの種類
        /// </summary>
        enum RemoteEventsType { NewCoordinate, NewStroke, PenUp, PenDown, Minimized, AppClosed, Iconified, AppSelected, AppNotSelected, AppSaved, IsMouseEmulation, AppShown, Hover };

        /// <summary>
        /// Records which window was showing when calibration started, so FinishCalibration restores
        /// the same one; Nomal is also the reset value.
        /// </summary>
        enum AppStateBeforeCalibration { Nomal, Icon, Minimized };
        private AppStateBeforeCalibration _isAppStateBeforeCalibration = AppStateBeforeCalibration.Nomal;
        #endregion

        #region デリゲート
        /// <summary>
        /// Signatures used with Invoke to run click handlers, guide updates and hit tests on the UI
        /// thread.
        /// </summary>
        private delegate void ClickAdapterDelegate(string strMode);
        private delegate void ClickDelegate(object sender, EventArgs e);
        private delegate void GuideMoveDelegate(int x, int y);
        private delegate void GuideVisibleDelegate();
        private delegate bool IsClientContainStateDelegate(Point point, Control ctrl);
        #endregion

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainCoreForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MainCoreForm()
        {
            // Runs on the finalizer thread and removes the channel registration made in
            // initPenListener, if one was made.
            if (ipcClientChannel != null && Array.IndexOf(ChannelServices.RegisteredChannels, ipcClientChannel) >= 0)
            {
                //チャンネル登録解除
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(ipcClientChannel);
            }
        }
        #endregion

        #region イベント

        private void MainCoreForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Layout stays suspended while buttons, sizes and locations are set and is resumed
                // at the end; any exception goes to the catch below.
                this.SuspendLayout();

                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, "==================== " + MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_LOGAPPSTART) + " ====================");

                // Keeps the designed opacity, so WndProc's SC_RESTORE has a value to restore even
                // before any SC_MINIMIZE.
                beforeOpacity = this.Opacity;

                addCalibMenu();

                // Order matters: appSettiongsLoad must run before checkAppFld, because button
                // creation reads Adaptermax and BtnFtypeChange from _adapterInfo.
                appSettiongsLoad();
                
                //運用マニュアルで行っていた初期設定を、プログラム内部で自動実行するように変更
                checkAppFld();

                this.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_OPENSTAGE);
                notifyIcon1.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_TASKTRAYICON);
                notifyIcon1.Visible = true;

                //ペンキャップデフォルト設定情報の読み込み
                if (!MouseControl.PowerPointInfo.PPInfoFileLoad(Path.GetDirectoryName(CommonProperties.Dir_MouseCtrl)))
                {
                    // Without the PowerPointInfo file the operate settings are not loaded at all,
                    // and only a log line is written.
                    MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PPFILE_READ) + "[" + MouseControl.PowerPointInfo.FilePath + "]");
                }
                else
                {
                    //マウスエミュレーターで使う設定読み込み
                    operateSettingsLoad();
                }

                //ツールボックス
                _toolBoxMin = new ToolBoxMinimize();
                // The toolbox raises toolBoxVisible to bring this toolbar back, and it shares this
                // form's FormClosing handler.
                _toolBoxMin.toolBoxVisible += MainCoreForm_VisibleChange;
                _toolBoxMin.FormClosing += MainCoreForm_FormClosing;

                // The toolbox is placed from its saved location through FormType.getFormLocation,
                // shown once with this form as owner and then hidden, so its real size can be
                // stored in _toolBoxMinSize.
                FormType _FLocation_ = new FormType(25, 1, 4);
                _toolBoxMin.Location = _FLocation_.getFormLocation(new System.Drawing.Rectangle(_adapterInfo.ToolboxMinLocation, _toolBoxMin.Size));
                _toolBoxMin.Show(this);
                _toolBoxMin.Visible = false;
                _toolBoxMinSize = _toolBoxMin.Size;

                //メニューチェック位置
                ((ToolStripMenuItem)contextMenuStrip1.Items["MenuAutoCalib"]).Checked = CalibrationInfoManager.isAutoCaribration();

                //マウス制御標準設定初期化
                string strDefaultXml = Path.Combine(Path.GetDirectoryName(CommonProperties.Path_Help), DDEFAULTXML_FNAME);
                // The default settings file is optional; when it loads, m_Actions gets its toolbox
                // event, default user area and default target, and otherwise only a log line is
                // written.
                if (File.Exists(strDefaultXml))
                {
                    if (MouseControl.AppConfig.DefaultOperateSettingFileLoad(strDefaultXml, _adapterInfo.DocCameraSheet) == true)
                    {
                        m_Actions.ActionToolBoxEvent += m_Actions_ActionToolBoxEvent;
                        m_Actions.DefaultUserAreaInfo = PADFileInfo.DeafultUserAreaInfo;
                        m_Actions.DefaultTarget = AppConfig.DefaultTargetApplication;
                    }
                    else
                    {
                        MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SETFILE_READ) + "[" + strDefaultXml + "]");
                    };
                }
                // m_Screens starts in DOWNUP mode on the primary screen; each right-button handler
                // is attached only if none is attached yet, so a repeated Load does not add it
                // twice.
                m_Screens.UserAreaInfo = PADFileInfo.UserAreaInfo;
                m_Screens.ScreenBounds = Screen.PrimaryScreen.Bounds;
                m_Screens.ButtonMode = MouseControl.MouseModes.DOWNUP;
                if (m_Screens.RButtonDown == null) { m_Screens.RButtonDown += new EventHandler(RButton_ButtonDown); }
                if (m_Screens.RButtonMove == null) { m_Screens.RButtonMove += new EventHandler(RButton_ButtonMove); }
                if (m_Screens.RButtonUp == null) { m_Screens.RButtonUp += new EventHandler(RButton_ButtonUp); }

                //ペン取得リスナ設定
                this.initPenListener();

                //ツールチップヘルプ
                this.setToolTip();

                // Read here, on the UI thread, so worker threads can later pass the handle to the
                // application without touching the control.
                _coreHandle = this.Handle;
                this.ResumeLayout(false);
            }
            catch (Exception ex)
            {
                // Any startup failure shows the message and then ends the application.
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_STARTUP) + Environment.NewLine + ex.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Creates one application button per numbered folder next to the help file, stops at
        /// Adaptermax, then sizes the form for the resulting button count and the saved layout
        /// type.
        /// </summary>
        private void checkAppFld()
        {
            try
            {
                // Only folders matching App_* are considered, in whatever order
                // Directory.GetDirectories returns them.
                string[] dirs = Directory.GetDirectories(Path.GetDirectoryName(CommonProperties.Path_Help), "App_*");

                ChangedIconButton btn = null;
                if (dirs != null && dirs.Length > 0)
                {
                    foreach (string dir in dirs)
                    {
                        // Removes ADAPTER_FLDKEY from the folder name and keeps only folders whose
                        // remainder parses as an integer; any other folder is skipped without a
                        // log line.
                        string value = Path.GetFileName(dir).Replace(CommonProperties.ADAPTER_FLDKEY, "");
                        int val_num = 0;
                        if (int.TryParse(value, out val_num))
                        {
                            ChangedIconButton createdBtn = addButton(dir);

                            if (createdBtn != null)
                            {
                                btn = createdBtn;
                            }

                            // A folder that fails to load does not use up a slot: with Adaptermax
                            // 3, the loop ends right after the third button that was actually
                            // created.
                            if (_addButtonCount >= _adapterInfo.Adaptermax)
                            {
                                break;
                            }
                        }
                    }
                }
                //改行
                if (_addButtonCount == 0)
                {
                    // The flow break goes after the last large button, which is the mouse-mode
                    // button when no application button exists, so the small buttons start a new
                    // row.
                    flPanelNormal.SetFlowBreak(btnMouseMode, true);
                }
                else if(btn != null)
                {
                    flPanelNormal.SetFlowBreak(btn, true);
                }

                // The button count passed to FormType includes the mouse-mode button.
                _formType = new FormType(splitContainer1.SplitterDistance, _addButtonCount + 1, 4);

                //フォームサイズ変更
                btnFormTypeChange_Click(_adapterInfo.BtnFtypeChange);
                // The saved layout is applied first and then recorded as current;
                // btnFormTypeChange_Click reads _formType, so _formType must be created before
                // that call.
                _formType.CurrentControlType = _adapterInfo.BtnFtypeChange;
            }
            catch (System.Exception ex)
            {
                //通知
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_CREATEDBUTTON) + "[" + ex.Message + "]");
            }
        }

        /// <summary>
        /// Places the four small buttons: in Vertical1_2pattern they move to Panel2 beside a
        /// left-docked button panel, and otherwise they flow inside the panel after the large
        /// buttons.
        /// </summary>
        private void setMinLocation(FormType.ControlType ct)
        {
            if (ct == FormType.ControlType.Vertical1_2pattern)
            {
                flPanelNormal.Dock = DockStyle.Left;

                this.btnQuestion.Parent = this.splitContainer1.Panel2;
                this.btnThisMinimizeBox.Parent = this.splitContainer1.Panel2;
                this.btnMinimizeBox.Parent = this.splitContainer1.Panel2;
                this.btnClose.Parent = this.splitContainer1.Panel2;

                //計算用
                flPanelNormal.Width = flPanelNormal.Controls.Count * 44;
                // The panel width above counts 44 pixels per remaining control (a 40-pixel button
                // plus its 4-pixel margin): with 3 large buttons it is 132, so the help button
                // sits at x 136.
                this.btnQuestion.Location = new Point(flPanelNormal.Width + 4, this.btnMouseMode.Location.Y);
                // The small buttons form a 2x2 grid of 18-pixel buttons with 4-pixel gaps: help
                // and icon-toolbox share one column, and minimize and close sit 22 pixels to their
                // right.
                this.btnThisMinimizeBox.Location = new Point(this.btnQuestion.Location.X, this.btnQuestion.Location.Y + 18 + 4);
                this.btnMinimizeBox.Location = new Point(this.btnQuestion.Location.X + 18 + 4, this.btnMouseMode.Location.Y);
                this.btnClose.Location = new Point(this.btnMinimizeBox.Location.X, this.btnThisMinimizeBox.Location.Y);
            }
            else
            {
                flPanelNormal.Dock = DockStyle.Fill;

                this.btnQuestion.Parent = this.flPanelNormal;
                this.btnThisMinimizeBox.Parent = this.flPanelNormal;
                this.btnMinimizeBox.Parent = this.flPanelNormal;
                this.btnClose.Parent = this.flPanelNormal;
            }
        }

        /// <summary>
        /// Builds an application button from the AppXml in the folder; returns null and adds
        /// nothing when the XML cannot be read.
        /// </summary>
        private ChangedIconButton addButton(string baseAppDir)
        {
            AppXml xmlData = new AppXml(baseAppDir);
            if (xmlData.readXML() == false)
            {
                return null;
            }
            ChangedIconButton btn = new ChangedIconButton();

            btn.BackColor = CommonProperties.btnBGColor;
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatStyle = FlatStyle.Flat;
            btn.ForeColor = Color.White;

            // 外枠も透過させるために、BackgroundImageとImageを設定すること
            if (!string.IsNullOrEmpty(xmlData.SelectedIcon) && File.Exists(xmlData.SelectedIcon))
            {
                // Each icon is loaded only when its path is set and the file exists, so a missing
                // image leaves that icon property unchanged.
                btn.SelectedIcon = new System.Drawing.Bitmap(xmlData.SelectedIcon);
            }
            if (!string.IsNullOrEmpty(xmlData.DisabledIcon) && File.Exists(xmlData.DisabledIcon))
            {
                btn.DisabledIcon = new System.Drawing.Bitmap(xmlData.DisabledIcon);
            }
            if (!string.IsNullOrEmpty(xmlData.EnabledIcon) && File.Exists(xmlData.EnabledIcon))
            {
                btn.EnabledIcon = new System.Drawing.Bitmap(xmlData.EnabledIcon);
            }

            // New buttons start with the enabled icon.
            btn.BackgroundImage = btn.EnabledIcon;

            // A missing executable still adds the button, disabled through BtnEnabled, and the
            // button still counts toward Adaptermax.
            if (string.IsNullOrEmpty(xmlData.Exe) || !File.Exists(xmlData.Exe))
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_APPFILE_READ) + "Can not find the application you want to run.[" + xmlData.AppDirName + "]");
                btn.BtnEnabled = false;
            }
            // The name comes from AppXml.AppDirName; getMode and doPerformClick compare it with
            // ADAPTER_FLDKEY removed.
            btn.Name = xmlData.AppDirName;
            btn.Size = new System.Drawing.Size(40, 40);
            btn.TabIndex = this.flPanelNormal.Controls.Count + 1;    //TabIndex指定しないとフォーカスがそれない為
            btn.UseVisualStyleBackColor = false;
            btn.Margin = btnMouseMode.Margin;
            // All application buttons share btnAdapter_Click; the Tag set below is what marks a
            // button as an application rather than mouse mode.
            btn.Click += new EventHandler(btnAdapter_Click);
            toolTip1.SetToolTip(btn, xmlData.Tooltip);

            flPanelNormal.Controls.Add(btn);
            // The AppXml Tag drives selection: getAppXml, getMode and getCurrentTopMost treat a
            // button as the selected application only when it has a Tag and the selected
            // BackColor.
            btn.Tag = xmlData;
            _addButtonCount++;
            return btn;
        }

        private System.Drawing.Point getAddButtonLocation()
        {
            System.Drawing.Point p = new System.Drawing.Point();
            p = this.btnMouseMode.Location;
            if ((this._addButtonCount + 1) % 2 == 1)
            {
                p.X = this.btnMouseMode.Location.X + this.btnMouseMode.Width + 4;
            }
            p.Y = this.btnMouseMode.Location.Y + (this.btnMouseMode.Height + 4) * ((this._addButtonCount + 1) / 2);
            return p;
        }

        /// <summary>
        /// Localizes the tray menu and adds one calibration entry per connected screen; each
        /// entry's text comes from Calibration.getScreenID and is what MenuCalib_Click passes on.
        /// </summary>
        private void addCalibMenu()
        {
            this.MenuCalib.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_CALIBRATION);
            this.MenuAutoCalib.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_AUTOCALIBRATION);
            this.MenuVersion.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_VERSIONINFO);
            this.MenuFinish.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_BTNCLOSE);


            for (int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; i++)
            {
                ToolStripMenuItem ti = new ToolStripMenuItem();
                // Names are 1-based, so the first screen's entry is subMenuCalib1.
                ti.Name = "subMenuCalib" + (i + 1).ToString();
                ti.Text = Calibration.getScreenID(i);

                ti.Click += new EventHandler(MenuCalib_Click);

                this.MenuCalib.DropDownItems.Add(ti);
            }

        }

        /// <summary>
        /// 親アプリケーション設定ファイルの読み込み
        /// </summary>
        /// <returns></returns>
        private void appSettiongsLoad()
        {
            try
            {
                // Form height in the horizontal layout sized for six buttons; it is used only to
                // work out the default vertical position.
                FormType _FLocation_ = new FormType(splitContainer1.SplitterDistance, 6, 4);
                int itemheight = _FLocation_.getFormSize(FormType.ControlType.Horizontal_1_2pattern).Height;

                //configで指定した場所か、指定されていなければ標準位置
                Point displayloc = Screen.GetWorkingArea(this).Location;
                Size displaySize = Screen.GetWorkingArea(this).Size;

                // The default position is at the right edge of the working area, centred
                // vertically and raised by the standard offset, that height and the margin.
                // Example: a working area at (0,0) of 1920x1040 with Width 90 gives X 1830; if the
                // offset, height and margin add up to 600, Y is -80 and is reset to the top of the
                // area.
                int X = displayloc.X + displaySize.Width - this.Width;

                int Y = displayloc.Y + displaySize.Height / 2 - CommonProperties.ADAPTER_APP_STANDARD_POS - itemheight - CommonProperties.ADAPTER_APP_MARGIN;
                if (Y < 0)
                {
                    Y = displayloc.Y;
                }

                // When the user's settings file is missing, a default copy is taken from the
                // directory of the assembly returned by GetCallingAssembly, but only if that copy
                // exists.
                string appsetting = Path.Combine(CommonProperties.Dir_AppInfo, CommonProperties.PARENT_APPSETTINGS_FNAME);

                if (!File.Exists(appsetting))
                {
                    if (!Directory.Exists(CommonProperties.Dir_AppInfo))
                    {
                        Directory.CreateDirectory(CommonProperties.Dir_AppInfo);
                    }
                    string cordypath = Assembly.GetCallingAssembly().Location;
                    string copysourcepath = Path.Combine(Path.GetDirectoryName(cordypath), CommonProperties.PARENT_APPSETTINGS_FNAME);
                    if (File.Exists(copysourcepath))
                    {
                        File.Copy(copysourcepath, appsetting);
                    }

                }

                // The computed point is the position AdapterInfo_core falls back to; the
                // right-click time and distance thresholds it reads go to m_Screens next, and
                // PenMode instances read the same values from _adapterInfo.
                _adapterInfo = new AdapterInfo_core(new Point(X, Y), appsetting);


                //ドラッグ判定用時間の取得
                this.m_Screens.RightClickInterVal = _adapterInfo.RightClickInterVal;


                //ドラッグ判定用位置の取得
                this.m_Screens.RightClickAcceptableLength = _adapterInfo.RightClickAcceptableLength;

                //フォーム初期化
                this.Size = new Size(90, this.Height);
                // The width is fixed at 90 until checkAppFld applies the real layout; the layout
                // toggle is shown only when the settings say so.
                this.btnFormTypeChange.Visible = _adapterInfo.BtnFtypeVisible;
            }
            catch (System.Exception ex)
            {
                // A failure is only logged; if it happened before the assignment above,
                // _adapterInfo stays null and later readers fail inside their own try blocks.
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_ASFILE_READ) + "[" + CommonProperties.PARENT_APPSETTINGS_FNAME + "]" + ex.Message);
                //実行結果
                return;
            }
        }

        /// <summary>
        /// 親アプリケーション設定ファイルの読み込み
        /// </summary>
        /// <returns></returns>
        private void operateSettingsLoad()
        {
            // When PowerPointInfo.getTargetPowerPoint returns an entry, only the settings file
            // named after it is loaded; otherwise every XML file in Dir_MouseCtrl is used, and the
            // directory is created if it is missing.
            try
            {
                string[] fPaths = null;
                PowerPointInfo.PowerPoint pp = PowerPointInfo.getTargetPowerPoint(OfficeInstallChecker.IsInstalled(OfficeInstallChecker.Microsoft.Office));

                if (pp == null)
                {
                    try
                    {
                        if (!Directory.Exists(CommonProperties.Dir_MouseCtrl))
                        {
                            Directory.CreateDirectory(CommonProperties.Dir_MouseCtrl);
                        }
                        fPaths = Directory.GetFiles(CommonProperties.Dir_MouseCtrl, "*.xml");
                    }
                    catch
                    {
                        //何もしない
                    }

                }
                else
                {
                    fPaths = new string[1];
                    //最初に見つけたPowerpointで設定読み込み
                    fPaths[0] = Path.Combine(CommonProperties.Dir_MouseCtrl, pp.fileName + ".xml");
                }
                // Having no candidate file is treated like a read failure, and only the log line
                // is written.
                if (fPaths == null || fPaths.Length == 0)
                {
                    throw new Exception(MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SETFILE_EXIST) + "[" + CommonProperties.Dir_MouseCtrl + "]");
                }

                // OperateSettingFileLoad's -1 and -2 results are turned into the settings-file and
                // PAD-file read errors, and both end up as log lines in the catch.
                int ret = AppConfig.OperateSettingFileLoad(fPaths, CommonProperties.Path_BasePADFile);
                if (ret == -1)
                {
                    throw new Exception(MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SETFILE_READ) + "[" + CommonProperties.Dir_MouseCtrl + "]");
                }
                if (ret == -2)
                {
                    throw new Exception(MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PADFILE_READ) + "[" + CommonProperties.Path_BasePADFile + "]");
                }

            }
            catch (System.Exception ex)
            {
                //エラーログ
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, ex.Message);
            }
        }

        /// <summary>
        /// ツールボックスイベント
        /// </summary>
        /// <param name="sender">アプリ標準dirKEY</param>
        /// <param name="e"></param>
        public void m_Actions_ActionToolBoxEvent(object sender, EventArgs e)
        {
            //クリックイベントを発生させる
            string result = sender as string;
            // sender is a lower-case key: a key starting with the lower-cased ADAPTER_FLDKEY
            // selects the application whose folder suffix follows it, and the other keys name
            // toolbar buttons.
            if (result.IndexOf(CommonProperties.ADAPTER_FLDKEY.ToLower()) == 0)
            {
                //アダプター
                string mode = result.Replace(CommonProperties.ADAPTER_FLDKEY.ToLower(), "");
                // Invoke runs the click on the UI thread and waits for it to finish.
                this.Invoke(new ClickAdapterDelegate(doPerformClick), new object[] { mode });
                return;
            }
            switch (result)
            {
                // The mouse-mode click passes the real button because btnMouseMode_Click reads its
                // BackColor; the other handlers ignore their arguments.
                case "mousemode":
                    //マウスモード
                    this.Invoke(new ClickDelegate(btnMouseMode_Click), new object[] { btnMouseMode, e });
                    break;
                case "question":
                    //ヘルプ
                    this.Invoke(new ClickDelegate(btnQuestion_Click), new object[] { null, null });
                    break;
                case "minimizebox_this":
                    //ツールボックス最小
                    this.Invoke(new ClickDelegate(btnThisMinimizeBox_Click), new object[] { null, null });
                    break;
                case "minimizebox":
                    //ウィンドウタスクト最小
                    this.Invoke(new ClickDelegate(btnMinimizeBox_Click), new object[] { null, null });
                    break;
                case "close":
                    //終了
                    this.Invoke(new ClickDelegate(btnClose_Click), new object[] { null, null });
                    break;
                default:
                    break;
            }
        }

        private void MainCoreForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close caused by an owner form closing is always refused; the toolbox's FormClosing
            // also arrives here.
            if (e.CloseReason == CloseReason.FormOwnerClosing)
            {
                e.Cancel = true;
                return;
            }

            if (e.CloseReason == CloseReason.UserClosing)
            {
                // On the first user close, the selected mode is stored, bgCloseWorker starts to
                // save and close the applications, and the close is cancelled; the worker's
                // completion sets _isDoneCloseWorker and calls Close again, which reaches the save
                // below.
                if (_isDoneCloseWorker == false)
                {
                    //モードの取得
                    _selectedMode = getMode();

                    bgCloseWorker.RunWorkerAsync();
                    e.Cancel = true;
                    return;
                }

                if (_adapterInfo != null)
                {
                    // Stores the toolbox location, the selected mode and the current layout type;
                    // the fallback values cover a load that failed before the toolbox or _formType
                    // existed.
                    Point toolBoxPoint = _toolBoxMin == null ? new Point() : _toolBoxMin.Location;
                    FormType.ControlType ct = _formType == null ? _adapterInfo.BtnFtypeChange : _formType.CurrentControlType;
                    _adapterInfo.updateXML(toolBoxPoint, int.Parse(_selectedMode), ct);
                }
                // The tray icon leaves now: Mono's NotifyIcon finalizer would remove it after the X
                // connection has closed, and that ends the process with an unhandled exception.
                notifyIcon1.Visible = false;
                e.Cancel = false;

            }
        }

        private void MainCoreForm_SizeChanged(object sender, EventArgs e)
        {
            // Swallows exactly one SizeChanged after a layout change; if a layout change raises
            // none, the flag stays set and swallows the next one.
            if (_disableSizeChangedEventFlg)
            {
                _disableSizeChangedEventFlg = false;
                return;
            }

            // Returning to the normal window state, for example after btnMinimizeBox_Click, tells
            // the selected application with AppShown.
            if (this.WindowState == FormWindowState.Normal)
            {
                doRemoteEvents(getAppXml(), RemoteEventsType.AppShown);
            }
        }


        /// <summary>
        /// Runs once from Shown: a pending file path opens through OpenFile, and otherwise the
        /// application saved as Mode is selected.
        /// </summary>
        private void doPerformClick()
        {
            if (_openFilePath != null)
            {
                this.OpenFile(_openFilePath);
                return;
            }
            // Mode is compared as a string with each button's folder suffix; with no match nothing
            // is clicked and the toolbar stays as designed.
            this.doPerformClick(_adapterInfo.Mode.ToString());
        }

        /// <summary>
        /// Clicks the first application button whose folder name without ADAPTER_FLDKEY equals
        /// strMode; for example "2" matches the folder whose suffix is 2.
        /// </summary>
        private void doPerformClick(string strMode)
        {
            foreach (Control control in flPanelNormal.Controls)
            {
                if (control.Tag != null)
                {
                    string btnMode = ((AppXml)control.Tag).AppDirName.Replace(CommonProperties.ADAPTER_FLDKEY, "");
                    if (btnMode.Equals(strMode))
                    {
                        btnAdapter_Click(control, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected application's folder suffix, or "0" when no application button is
        /// selected, which means mouse mode.
        /// </summary>
        private string getMode()
        {
            foreach (Control control in flPanelNormal.Controls)
            {
                if (control.BackColor == CommonProperties.btnBGColorSelect && control.Tag != null)
                {
                    return ((AppXml)control.Tag).AppDirName.Replace(CommonProperties.ADAPTER_FLDKEY, "");
                }
            }
            return "0";
        }

        /// <summary>
        /// TopMost wanted for the current selection: the selected application's Coretopmost flag,
        /// or true in mouse mode.
        /// </summary>
        private bool getCurrentTopMost()
        {
            foreach (Control control in flPanelNormal.Controls)
            {
                if (control.BackColor == CommonProperties.btnBGColorSelect && control.Tag != null)
                {
                    return ((AppXml)control.Tag).Coretopmost;
                }
            }
            return true;
        }
        /// <summary>
        /// Loads the tooltip texts from the ini file and assigns one to each fixed button.
        /// </summary>
        private void setToolTip()
        {
            FormToolTip.ReadIniFile(FormToolTip.TT_FNAME);
            toolTip1.SetToolTip(this.btnFormTypeChange, FormToolTip.GetTopMessage(FormToolTip.TT_KEY_FORMTYPECHANGE));
            toolTip1.SetToolTip(this.btnMouseMode, FormToolTip.GetMiddleMessage(FormToolTip.TT_KEY_MOUSEMODE));
            toolTip1.SetToolTip(this.btnQuestion, FormToolTip.GetBottomMessage(FormToolTip.TT_KEY_QUESTION));
            toolTip1.SetToolTip(this.btnThisMinimizeBox, FormToolTip.GetBottomMessage(FormToolTip.TT_KEY_ICON));
            toolTip1.SetToolTip(this.btnMinimizeBox, FormToolTip.GetBottomMessage(FormToolTip.TT_KEY_MINIMIZEBOX));
            toolTip1.SetToolTip(this.btnClose, FormToolTip.GetBottomMessage(FormToolTip.TT_KEY_CLOSE));

            //ペンカーソルガイド
            PenCursorGuide.GetInstance();
            // Initializes the pen cursor guide singleton with the localized right-click text; the
            // RButton handlers later show, move and hide it.
            PenCursorGuide.GetInstance().Initialize(MessageProperties.GetMessage(MessageProperties.MSG_KEYRC_RIGHTCLICK));

        }
        /// <summary>
        /// ペンからの情報受取リスナの生成設定
        /// </summary>
        private void initPenListener()
        {
            // The raw listener's down, move and up events go to the routing handlers; hover is
            // handled directly, without a per-pen listener.
            this._penListener = new PenListener();
            this._penListener.PenDownEvent += new PenDownEventHandler(penListener_PenDownEvent);
            this._penListener.PenMoveEvent += new PenMoveEventHandler(penListener_PenMoveEvent);
            this._penListener.PenUpEvent += new PenUpEventHandler(penListener_PenUpEvent);
            this._penListener.HoverEvent += new HoverEventHandler(penListener_HoverEvent);

            // The projector listener is given this form, and its events feed the projePenListener
            // handlers; the presentation listener feeds the presePenListener handlers.
            this._projePenListener = new ProjectorPenListener(this);
            this._projePenListener.PenDownEvent += new PenDownEventHandler(projePenListener_PenDownEvent);
            this._projePenListener.PenMoveEvent += new PenMoveEventHandler(projePenListener_PenMoveEvent);
            this._projePenListener.PenUpEvent += new PenUpEventHandler(projePenListener_PenUpEvent);

            this._presePenListener = new PresePenListener();
            this._presePenListener.PenDownEvent += new PenDownEventHandler(presePenListener_PenDownEvent);
            this._presePenListener.PenMoveEvent += new PenMoveEventHandler(presePenListener_PenMoveEvent);
            this._presePenListener.PenUpEvent += new PenUpEventHandler(presePenListener_PenUpEvent);

            //タッチオーバーレイのペンコネクトの起動
            // The channel has a name of its own: Mono names IPC server and client channels both
            // "unix", and the pen listener's server channel is already registered under it.
            ipcClientChannel = new IpcClientChannel(new System.Collections.Hashtable { { "name", CommonProperties.APPNAME + "_client" } }, null);
            // Registers PenDataMessage as a remoting client type at a fixed IPC URL, then
            // registers the client channel (ensureSecurity false: Mono's IPC channel is not
            // securable); the finalizer unregisters the channel.
            RemotingConfiguration.RegisterWellKnownClientType(typeof(PenDataMessage), "ipc://IXVONO::App_3");
            //チャンネル登録
            ChannelServices.RegisterChannel(ipcClientChannel, false);

        }

        /// <summary>
        /// Deselects everything by resetting every control in the panel, the mouse-mode button
        /// included, to the normal color.
        /// </summary>
        private void btnBGColorClear()
        {
            foreach (Control control in flPanelNormal.Controls)
            {
                control.BackColor = CommonProperties.btnBGColor;
            }
        }
        /// <summary>
        /// Enables or disables the whole form; while it is disabled, btnMouseMode.Enabled also
        /// reads false, which OpenFile and btnClose_Click check.
        /// </summary>
        private void setEnabled(bool value)
        {
            this.Enabled = value;
            foreach (Control control in flPanelNormal.Controls)
            {
                control.BackColor = control.BackColor;
            }
        }

        public void OpenFile(string filePath)
        {
            try
            {
                // A disabled mouse-mode button means the form is disabled by a switch, a close or
                // a window message, so the request is dropped.
                if (!btnMouseMode.Enabled)
                {
                    return;
                }

                // The path is kept until doRemoteEvents hands it over with AppSelected, or until
                // the start worker discards it after a failed deselection.
                _openFilePath = filePath;
                string extension = Path.GetExtension(_openFilePath);

                foreach (Control control in flPanelNormal.Controls)
                {
                    // Picks the first application whose Ext equals the extension as
                    // Path.GetExtension returns it, dot included (for example ".txt"); with no
                    // match the path stays stored and nothing opens.
                    if (control.Tag != null && !string.IsNullOrEmpty(((AppXml)control.Tag).Ext) && extension.Equals(((AppXml)control.Tag).Ext))
                    {
                        foreach (Control control2 in flPanelNormal.Controls)
                        {
                            control2.BackColor = CommonProperties.btnBGColor;
                        }
                        // Highlighting mouse mode makes the target button look unselected, so the
                        // start worker runs the full switch instead of the already-selected path.
                        btnMouseMode.BackColor = CommonProperties.btnBGColorSelect;
                        this.btnAdapter_Click(control, null);
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, "I could not open the file. [" + filePath + "] " + ex.Message);
            }
        }
        #endregion

        #region ペンリスナーイベント
        private void penListener_HoverEvent(string penSerial, string page, int x, int y)
        {
            // Hover on projector pages is ignored.
            if (_adapterInfo.ProjectorSheet.Contains(page))
            {
                return;
            }

            //起動アダプターのリモート処理
            AppXml xmlData = getAppXml();

            // With no selected application, or while the toolbar is minimized, hover drives the OS
            // cursor through m_Screens with the hover flag set; otherwise it is forwarded to the
            // application.
            if (xmlData == null || (this.WindowState == FormWindowState.Minimized))
            {
                this.m_Screens.DoScreenArea(AppConfig.ActiveOperateSettingFile, page, x, y, true);
            }
            else
            {
                doRemoteEvents(xmlData, RemoteEventsType.Hover, penSerial, page, x, y);
            }
        }

        /// <summary>
        /// Forwards to the listener picked at this serial's pen-down; an earlier pen-down is
        /// required, because the dictionary indexer throws for an unknown serial.
        /// </summary>
        private void penListener_PenUpEvent(string penSerial, string page, int x, int y)
        {
            _penListeners[penSerial].PenUp(penSerial, page, x, y);
        }

        /// <summary>
        /// Same routing and the same pen-down requirement as pen-up.
        /// </summary>
        private void penListener_PenMoveEvent(string penSerial, string page, int x, int y)
        {
            _penListeners[penSerial].PenMove(penSerial, page, x, y);
        }

        /// <summary>
        /// Chooses the listener for each stroke: a page in ProjectorSheet goes to the projector
        /// listener and any other page to the presentation listener, replacing any earlier choice
        /// for this serial.
        /// </summary>
        private void penListener_PenDownEvent(string penSerial, string page, int x, int y)
        {
            if (_adapterInfo.ProjectorSheet.Contains(page))
            {
                _penListeners[penSerial] = _projePenListener;
            }
            else
            {
                _penListeners[penSerial] = _presePenListener;
            }

            _penListeners[penSerial].PenDown(penSerial, page, x, y);
        }

        private void projePenListener_PenDownEvent(string penSerial, string page, int x, int y)
        {
            // While a forced calibration runs, projector strokes are dropped completely; the move
            // and up handlers check the same status.
            if (CalibrationInfoManager.forcingCalibSatus != CalibrationInfoManager.FocingCalibration.None)
            {
                return;
            }

            //起動アダプターのリモート処理
            AppXml xmlData = getAppXml();
            // Starts the selected application if it is not running, and a failed start drops the
            // stroke.
            if (xmlData != null && !sendAppStartProcess(xmlData.Exe))
            {
                return;
            }

            Point pt = new Point(x, y);
            // OS mouse outside mode applies when no application is selected, when the application
            // does not take projector input (SendProgector), or when the toolbar is minimized; at
            // pen-down the cursor is only moved to the point.
            if (xmlData == null || !(xmlData.SendProgector) || this.WindowState == FormWindowState.Minimized)
            {
                //ペンのモードをOSマウスモード
                this._penModes[penSerial] = new PenMode(PenMode.MODE.OSMOUSE_OUTSIDE, pt, _adapterInfo.RightClickInterVal, _adapterInfo.RightClickAcceptableLength);
                // The right-button handlers are attached only while the start worker is idle and
                // only if none are attached yet.
                if (!_isRunAppStartWorker)
                {
                    //マウスモードから引用したら以下の処理をすでに設定されているので処理しない
                    if (this._penModes[penSerial].RButtonDown == null) { this._penModes[penSerial].RButtonDown += new System.EventHandler(this.RButton_ButtonDown); }
                    if (this._penModes[penSerial].RButtonMove == null) { this._penModes[penSerial].RButtonMove += new System.EventHandler(this.RButton_ButtonMove); }
                    if (this._penModes[penSerial].RButtonUp == null) { this._penModes[penSerial].RButtonUp += new System.EventHandler(this.RButton_ButtonUp); }
                }

                //Mouce DOWN処理
                EmulationCtrl.MouseMove(x, y);
            }
            else
            {

                Boolean selfState = false;
                Boolean toolboxState = false;
                if (!_isRunAppStartWorker)
                {
                    // The hit tests run on the UI thread through Invoke, and the pen coordinates
                    // are treated as screen coordinates.
                    selfState = (Boolean)this.Invoke(new IsClientContainStateDelegate(IsClientContainState), pt, this); //自フォーム上のペンタッチ
                    toolboxState = (Boolean)this.Invoke(new IsClientContainStateDelegate(IsClientContainState), pt, _toolBoxMin); //ツールボックス上のペンタッチ
                    // A hidden toolbox can still contain the point, so a toolbox hit counts only
                    // while the toolbox is visible.
                    if (toolboxState == true && _toolBoxMin.Visible == false)
                    {
                        toolboxState = false;
                    }
                }

                // OS mouse inside mode applies when the pen lands on this toolbar or the visible
                // toolbox, while a dialog is open, or when the application answers
                // IsMouseEmulation with success; that query is sent only if the earlier tests are
                // false. Otherwise the stroke becomes remote and the application gets PenDown
                // followed by a first NewCoordinate.
                if (selfState || toolboxState
                    || this._isShowDialog || doRemoteEvents(xmlData, RemoteEventsType.IsMouseEmulation, penSerial, page, x, y) == CommonProperties.REMOTING_RET_SUCCESS)
                {
                    //ペンのモードをOSマウスモード
                    this._penModes[penSerial] = new PenMode(PenMode.MODE.OSMOUSE_INSIDE, pt, _adapterInfo.RightClickInterVal, _adapterInfo.RightClickAcceptableLength);
                    if (!_isRunAppStartWorker)
                    {
                        //マウスモードから引用したら以下の処理をすでに設定されているので処理しない
                        if (this._penModes[penSerial].RButtonDown == null) { this._penModes[penSerial].RButtonDown += new System.EventHandler(this.RButton_ButtonDown); }
                        if (this._penModes[penSerial].RButtonMove == null) { this._penModes[penSerial].RButtonMove += new System.EventHandler(this.RButton_ButtonMove); }
                        if (this._penModes[penSerial].RButtonUp == null) { this._penModes[penSerial].RButtonUp += new System.EventHandler(this.RButton_ButtonUp); }
                    }
                }
                else
                {
                    //ペンのモードをリモート用に
                    this._penModes[penSerial] = new PenMode(PenMode.MODE.REMOTE, pt, _adapterInfo.RightClickInterVal, _adapterInfo.RightClickAcceptableLength);

                    //リモートする。
                    doRemoteEvents(xmlData, RemoteEventsType.PenDown, penSerial, page, x, y);
                }
            }
        }

        private void projePenListener_PenMoveEvent(string penSerial, string page, int x, int y)
        {
            if (CalibrationInfoManager.forcingCalibSatus != CalibrationInfoManager.FocingCalibration.None)
            {
                return;
            }
            // A stroke whose pen-down was dropped (failed application start) has no mode entry.
            if (!this._penModes.ContainsKey(penSerial))
            {
                return;
            }
            AppXml xmlData = getAppXml();
            // The mode lookup runs only when the first three tests fail, so it is reached only for
            // strokes that may be remote; OS mouse strokes are passed to m_Screens and to the
            // right-click detection.
            if (xmlData == null || !(xmlData.SendProgector) || this.WindowState == FormWindowState.Minimized || this._penModes[penSerial].Mode == PenMode.MODE.OSMOUSE_INSIDE)
            {
                this.m_Screens.DoScreenArea(AppConfig.ActiveOperateSettingFile, page, x, y, false);
                this._penModes[penSerial].CheckRightDown(x, y);
                if (_isRunAppStartWorker)
                {
                    Trace.WriteLine("_isRunAppStartWorker");
                }
            }
            else
            {
                if (this._penModes[penSerial].Mode == PenMode.MODE.REMOTE)
                {
                    //Core-AP間のやり取り
                    if ((Boolean)this.Invoke(new IsClientContainStateDelegate(IsClientContainState), new Point(x, y), this)) //自フォーム上のペンタッチ
                    {
                        //フォームを邪魔しないように、一時的に透過する
                        if (this.Visible)
                        {
                            // Remote strokes over this toolbar hide it, so it does not sit over
                            // what is being drawn.
                            this.Invoke(new MethodInvoker(delegate
                            {
                                this.Visible = false;
                            }));
                        }
                    }
                    else if (!_toolBoxMin.Visible) //ツールボックス上のペンタッチ
                    {
                        // The toolbar comes back once the pen leaves it, unless the toolbox is
                        // showing in its place.
                        this.Invoke(new MethodInvoker(delegate
                        {
                            this.Visible = true;
                        }));
                    }
                }
                // Every move that is not OS mouse is forwarded, whether or not the toolbar was
                // hidden.
                doRemoteEvents(xmlData, RemoteEventsType.NewCoordinate, penSerial, page, x, y);
            }
        }

        private void projePenListener_PenUpEvent(string penSerial, string page, int x, int y)
        {
            if (CalibrationInfoManager.forcingCalibSatus != CalibrationInfoManager.FocingCalibration.None)
            {
                return;
            }
            // A stroke whose pen-down was dropped (failed application start) has no mode entry.
            if (!this._penModes.ContainsKey(penSerial))
            {
                return;
            }
            AppXml xmlData = getAppXml();
            if (xmlData == null || !(xmlData.SendProgector) || this.WindowState == FormWindowState.Minimized || this._penModes[penSerial].Mode == PenMode.MODE.OSMOUSE_INSIDE)
            {
                // OS mouse strokes end by passing the up point to the right-click detection.
                this._penModes[penSerial].CheckRightUp(x, y);
            }
            else
            {
                // Brings back a toolbar that was hidden during a remote stroke.
                if (this._penModes[penSerial].Mode == PenMode.MODE.REMOTE && !_toolBoxMin.Visible) //ツールボックス上のペンタッチ
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.Visible = true;
                    }));
                }

                doRemoteEvents(xmlData, RemoteEventsType.PenUp, penSerial, page, x, y);
            }

            // Skipped when the calibration check returned early, so an entry made before
            // calibration started stays until the next pen-down for that serial replaces it.
            if (_penModes.ContainsKey(penSerial))
            {
                _penModes.Remove(penSerial);
            }
        }
        /// <summary>
        /// Tests whether a screen point lies in ctrl's client area. Example: with the client origin
        /// at screen (100,200) and a size of 90x147, the point (150,250) maps to (50,50), which is
        /// inside.
        /// </summary>
        public static Boolean IsClientContainState(Point point, Control ctrl)
        {
            Rectangle rect = ctrl.ClientRectangle;
            return IsContainState(point, ctrl, rect);
        }

        private static Boolean IsContainState(Point point, Control ctrl, Rectangle rect)
        {
            Point screenPt = point;
            Point pt = ctrl.PointToClient(screenPt);

            Boolean result = rect.Contains(pt);

            return result;
        }

        /// <summary>
        /// m_Actions checks every presentation stroke first, whether or not an application is
        /// selected.
        /// </summary>
        private void presePenListener_PenDownEvent(string penSerial, string page, int x, int y)
        {
            //ユーザーエリア・ボタンアクションの確認
            this.m_Actions.CheckEventUserAreaBefore(AppConfig.DefaultTargetApplication, page, x, y);

            //起動アダプターのリモート処理
            AppXml xmlData = getAppXml();

            //未起動もしくは最小化は、screenコントロール
            if (xmlData == null || (this.WindowState == FormWindowState.Minimized))
            {
                // The button mode goes back to DOWNUP for every such stroke before the point is
                // passed on.
                this.m_Screens.ButtonMode = MouseModes.DOWNUP;
                this.m_Screens.DoScreenArea(AppConfig.ActiveOperateSettingFile, page, x, y, false);
                return;
            }

            //起動
            if (!sendAppStartProcess(xmlData.Exe))
            {
                return;
            }

            // Reached only with a selected application that is running or has just been started.
            doRemoteEvents(xmlData, RemoteEventsType.PenDown, penSerial, page, x, y);
        }

        private void presePenListener_PenMoveEvent(string penSerial, string page, int x, int y)
        {
            AppXml xmlData = getAppXml();


            // Routing is decided again on every move, so minimizing during a stroke sends the rest
            // of that stroke to m_Screens.
            if (xmlData == null || (this.WindowState == FormWindowState.Minimized))
            {
                this.m_Screens.DoScreenArea(AppConfig.ActiveOperateSettingFile, page, x, y, false);
                return;
            }

            doRemoteEvents(xmlData, RemoteEventsType.NewCoordinate, penSerial, page, x, y);
        }

        /// <summary>
        /// After the up is handled, m_Actions runs its after-check for every presentation stroke,
        /// and the finally block removes any _penModes entry for the serial even when forwarding
        /// throws.
        /// </summary>
        private void presePenListener_PenUpEvent(string penSerial, string page, int x, int y)
        {
            try
            {
                AppXml xmlData = getAppXml();

                //未起動もしくは最小化は、screenコントロール
                if (xmlData == null || (this.WindowState == FormWindowState.Minimized))
                {
                    // Releases the emulated button pressed through DoScreenArea during the stroke.
                    this.m_Screens.MouseUp();
                }
                else
                {
                    doRemoteEvents(xmlData, RemoteEventsType.PenUp, penSerial, page, x, y);
                }

                //ボタンアクションの確認
                this.m_Actions.CheckEventUserAreaAfter(AppConfig.DefaultTargetApplication, page, x, y);
            }
            finally
            {
                if (_penModes.ContainsKey(penSerial))
                {
                    _penModes.Remove(penSerial);
                }
            }
        }
        #endregion

        #region 右クリックイベント
        //ドラッグ開始の合図
        private void RButton_ButtonDown(object sender, EventArgs e)
        {
            //ドラッグ開始以外もイベントを呼んでいるかも
            if (sender == null)
            {
                return;
            }
            // sender carries the boxed screen Point, and the guide is moved on the UI thread.
            Point pt = (Point)sender;
            GuideMoveDelegate guidDelegate = new GuideMoveDelegate(PenCursorGuide.GetInstance().ActiveGuide);
            this.Invoke(guidDelegate, pt.X, pt.Y);
        }

        //ドラッグ中の合図
        private void RButton_ButtonMove(object sender, EventArgs e)
        {
            // Moves without a point are ignored.
            if (sender == null)
            {
                return;
            }
            Point pt = (Point)sender;
            GuideMoveDelegate guidDelegate = new GuideMoveDelegate(PenCursorGuide.GetInstance().MoveGuide);
            this.Invoke(guidDelegate, pt.X, pt.Y);
        }

        //右クリック終了の合図
        private void RButton_ButtonUp(object sender, EventArgs e)
        {
            // Hiding needs no point, so this handler also works with a null sender.
            GuideVisibleDelegate guidDelegate = new GuideVisibleDelegate(PenCursorGuide.GetInstance().HideGuide);
            this.Invoke(guidDelegate);
        }


        #endregion

        #region ボタンアクション

        #region ドラッグ・ドロップ

        /// <summary>
        /// フォームのドラッグ用マウスダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void splitContainer1_Panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                //クリックされた点を覚える
                _mousePoint = new Point(e.X, e.Y);
            }
        }

        private void splitContainer1_Panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the press was not recorded, the first move only sets the anchor.
                if (_mousePoint.IsEmpty)
                {
                    _mousePoint = e.Location;
                    return;
                }
                // マウスが動いた時、フォームも一緒に動かす
                if (e.X != _mousePoint.X || e.Y != _mousePoint.Y)
                {
                    // The anchor stays fixed in client coordinates, so the offset moves the form
                    // under the cursor: pressing at (10,5) and moving to (14,9) shifts the form by
                    // 4 pixels right and 4 down.
                    this.Left += e.X - _mousePoint.X;
                    this.Top += e.Y - _mousePoint.Y;
                }
            }
        }

        private void splitContainer1_Panel1_MouseUp(object sender, MouseEventArgs e)
        {
            _mousePoint = Point.Empty;
            // Vertical layouts store the position in FormHLocation and the others in
            // FormVLocation, the same pairing btnFormTypeChange_Click reads, so each orientation
            // keeps its own position; any release stores it, even without a drag.
            if (_formType.CurrentControlType == FormType.ControlType.Vertical1_2pattern || _formType.CurrentControlType == FormType.ControlType.Vertical2_3pattern)
            {
                _adapterInfo.FormHLocation = this.Location;
            }
            else
            {
                _adapterInfo.FormVLocation = this.Location;
            }
        }

        #endregion

        #region ボタン制御

        /// <summary>
        /// マウスモード ボタンクリックイベント
        /// </summary>
        private void btnAdapter_Click(object sender, EventArgs e)
        {
            // The mouse-mode button has no Tag and is ignored here.
            if (((ChangedIconButton)sender).Tag == null)
            {
                return;
            }

            // Brings the toolbar to the foreground and on top before switching.
            calrivex.MouseControl.EmulationCtrl.SetWindowForceActive(this.Handle);
            this.Focus();

            TopMost = true;

            ChangedIconButton btn = (ChangedIconButton)sender;
            // Clicking the already-selected application again keeps the form enabled, because the
            // worker then only re-sends AppSelected.
            if (btn.BackColor != CommonProperties.btnBGColorSelect)
            {
                setEnabled(false);
            }

            // Set before the worker starts, so pen-downs stop touching the UI until
            // bgAppStartWorker_RunWorkerCompleted clears it; a click while the worker is busy sets
            // the flag but starts nothing.
            _isRunAppStartWorker = true;

            if (!bgAppStartWorker.IsBusy)
            {
                bgAppStartWorker.RunWorkerAsync(sender);
            }
        }

        /// <summary>
        /// マウスモード ボタンクリックイベント
        /// </summary>
        public void btnMouseMode_Click(object sender, EventArgs e)
        {
            // Nothing happens in mouse mode already; otherwise the worker runs with this button,
            // sends AppNotSelected to every application button and completes with btnMouseMode as
            // the selection.
            ChangedIconButton btn = (ChangedIconButton)sender;
            if (btn.BackColor == CommonProperties.btnBGColorSelect)
            {
                return;
            }

            setEnabled(false);

            if (!bgAppStartWorker.IsBusy)
            {
                bgAppStartWorker.RunWorkerAsync(sender);
            }
        }

        /// <summary>
        /// Selects mouse mode on the UI thread without contacting any application; TopMost follows
        /// _dontCoreForeground.
        /// </summary>
        private void setMouseMode()
        {
            this.btnBGColorClear();
            //マウスモード
            this.btnMouseMode.BackColor = CommonProperties.btnBGColorSelect;

            this._toolBoxMin.Size = _toolBoxMinSize;
            this._toolBoxMin.ShowInTaskbar = true;
            if (_dontCoreForeground)
            {
                TopMost = false;
            }
            else
            {
                TopMost = true;
            }
        }

        /// <summary>
        /// フォームタイプ変更ボタンクリックイベント
        /// </summary>
        private void btnFormTypeChange_Click(object sender, EventArgs e)
        {
            // Toggles to the next of the two layouts that FormType offers.
            btnFormTypeChange_Click(_formType.getNextformType_2pattern());
        }

        private void btnFormTypeChange_Click(FormType.ControlType ct)
        {
            // Setting this.Size below raises SizeChanged, which must not send AppShown.
            _disableSizeChangedEventFlg = true;
            _formType.CurrentControlType = ct;

            //フォームの大きさ
            this.Size = _formType.getFormSize(ct);
            Point newLoc = new Point();

            //フォームタイプによってボタンの場所のアレンジ
            if (ct == FormType.ControlType.Vertical1_2pattern || ct == FormType.ControlType.Vertical2_3pattern)
            {
                // Vertical layouts put the toggle in the top-left corner and split side by side,
                // using the position saved for them in FormHLocation.
                btnFormTypeChange.Location = new Point(4, 4);

                //フォームの向きを入れ替える
                this.splitContainer1.Orientation = Orientation.Vertical;
                //フォームの配置
                newLoc = _adapterInfo.FormHLocation;
            }
            else
            {
                // The other layouts put the toggle 22 pixels (18 plus 4) from the right edge, at x
                // 68 on a 90-pixel form, and use FormVLocation.
                btnFormTypeChange.Location = new Point(this.Width - 4 - 18, 4);

                //フォームの向きを入れ替える
                this.splitContainer1.Orientation = Orientation.Horizontal;
                //フォームの配置
                newLoc = _adapterInfo.FormVLocation;
            }

            // Buttons flow top-down only in Vertical2_3pattern.
            flPanelNormal.FlowDirection = (ct == FormType.ControlType.Vertical2_3pattern ? FlowDirection.TopDown : FlowDirection.LeftToRight);
            setMinLocation(ct);
            splitContainer1.SplitterDistance = _formType.SplitterDistance;
            // getFormLocation works out the final position from the saved location and the new
            // size.
            this.Location = _formType.getFormLocation(new System.Drawing.Rectangle(newLoc, this.Size));
        }

        /// <summary>
        /// はてなボタンクリックイベント
        /// </summary>
        private void btnQuestion_Click(object sender, EventArgs e)
        {
            if (File.Exists(CommonProperties.Path_Help))
            {
                Help.ShowHelp(new Control(), CommonProperties.Path_Help, HelpNavigator.TableOfContents);
            }
            else
            {
                // While the error box is open, _isShowDialog makes projector pen-downs act as OS
                // mouse, so the box can be answered with the pen.
                _isShowDialog = true;
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_HELPFILE_EXIST) + Environment.NewLine + CommonProperties.Path_Help);
                _isShowDialog = false;
            }
        }

        /// <summary>
        /// 終了ボタンクリックイベント
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Ignored while the form is disabled, since btnMouseMode.Enabled follows the form's
            // Enabled; the worker saves and closes the applications and then closes this form.
            if (btnMouseMode.Enabled)
            {
                bgCloseWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Sends AppClosed; returns false when the application cancels or a confirmation shown here
        /// is not answered OK, and true otherwise.
        /// </summary>
        private bool doRemoteEventsClose(AppXml appXml, ref bool shownMsg)
        {
            int remoY = doRemoteEvents(appXml, RemoteEventsType.AppClosed);

            if (remoY == CommonProperties.REMOTING_RET_CANCEL) return false;

            if (!shownMsg && remoY != CommonProperties.REMOTING_RET_SUCCESS)
            {
                if (MessageProperties.ShowQuestMessage(System.IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + Environment.NewLine + MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_CLOSE), MessageBoxButtons.OKCancel) != DialogResult.OK) return false;
                shownMsg = true;
            }
            return true;
        }

        /// <summary>
        /// 下線ボタンクリックイベント
        /// </summary>
        public void btnThisMinimizeBox_Click(object sender, EventArgs e)
        {
            // The toolbar turns into the icon toolbox only if the application accepts Iconified;
            // with no selected application doRemoteEvents reports success at once, so mouse mode
            // always can.
            if (doRemoteEvents(getAppXml(), RemoteEventsType.Iconified) == CommonProperties.REMOTING_RET_SUCCESS)
            {
                AppXml xmlData = getAppXml();
                if (xmlData != null)
                {
                    // The toolbox shows the selected application's icon, or the mouse icon in
                    // mouse mode.
                    _toolBoxMin.setImage(xmlData.EnabledIcon);
                }
                else
                {
                    _toolBoxMin.setImage(btnMouseMode.EnabledIcon);
                }

                this.Visible = false;
                _toolBoxMin.ShowInTaskbar = true;
                _toolBoxMin.Size = _toolBoxMinSize;
                _toolBoxMin.Visible = true;
                _toolBoxMin.BringToFront();
                EmulationCtrl.SetWindowForceActive(_toolBoxMin.Handle);
                // Mono sends "keep above" to the window manager only on a change of TopMost.
                _toolBoxMin.TopMost = false;
                _toolBoxMin.TopMost = true;
                // The application's window is then brought to the front when its Coretopmost is
                // set.
                SetAdapterWindowActivate(xmlData);
            }
        }

        /// <summary>
        /// 最小化ボタンクリックイベント
        /// </summary>
        private void btnMinimizeBox_Click(object sender, EventArgs e)
        {
            // Minimizes only when the application accepts Minimized; the position before
            // minimizing is stored.
            if (doRemoteEvents(getAppXml(), RemoteEventsType.Minimized) == CommonProperties.REMOTING_RET_SUCCESS)
            {
                _preWindowStateMinimizedPos = this.Location;
                this.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Raised by the toolbox to come back: shows this toolbar on top, tells the application
        /// AppShown and brings the application's window forward if Coretopmost is set.
        /// </summary>
        private void MainCoreForm_VisibleChange(object sender, EventArgs e)
        {
            this.Visible = true;
            // The window manager forgets "keep above" while the window is hidden, and Mono sends it
            // again only on a change of TopMost.
            TopMost = false;
            TopMost = true;
            this.Focus();
            doRemoteEvents(getAppXml(), RemoteEventsType.AppShown);
            SetAdapterWindowActivate(getAppXml());
            Trace.WriteLine("Core state = " + this.WindowState);
        }
        #endregion
        #endregion

        #region リモートイベント

        private void MainCoreForm_Shown(object sender, EventArgs e)
        {
            // Runs after Load: opens the start-up file or reselects the saved application.
            doPerformClick();

            bool IsToolBoxType = _adapterInfo.Toolboxtype == 1;
            bool isModeNoSelect = _adapterInfo.Mode == 0;
            bool isOpenFile = !string.IsNullOrEmpty(_openFilePath);

            // With toolbox type 1, no saved application and no file, the toolbar starts as an
            // icon.
            if (IsToolBoxType)
            {
                if (isModeNoSelect && !isOpenFile)
                {
                    btnThisMinimizeBox.PerformClick();
                }
            }
        }

        private int doRemoteEvents(AppXml appXML, RemoteEventsType reType, string penSerial, string page, int x, int y)
        {
            try
            {
                // No selected application counts as success with nothing sent; the pen routing
                // relies on this.
                if (appXML == null)
                {
                    return CommonProperties.REMOTING_RET_SUCCESS;
                }
                // Unlike the other overload, pen events never start the process, and a stopped
                // application yields REMOTING_RET_ERROR.
                if (!CheckAppStartProcess(appXML.Exe))
                {
                    return CommonProperties.REMOTING_RET_ERROR;
                }

                int remoY = CommonProperties.REMOTING_RET_SUCCESS;
                // The remote endpoint is named from COMPANYNAME and the application's folder name.
                RemoteEvents remoEvents = new RemoteEvents(CommonProperties.COMPANYNAME + "::" + appXML.AppDirName);
                try
                {
                    if (reType.Equals(RemoteEventsType.Hover))
                    {
                        remoEvents.remoting_Hover(penSerial, 0, GetLongTM(), page, x, y, 0, 0);
                    }

                    else if (reType.Equals(RemoteEventsType.PenDown))
                    {
                        // PenDown is followed by a NewCoordinate and PenUp is preceded by one, so
                        // the application always gets a stroke's end points as coordinates; the
                        // timestamps come from GetLongTM.
                        remoEvents.remoting_PenDown(penSerial, 0, GetLongTM(), page, x, y, 0, 0);
                        remoEvents.remoting_NewCoordinate(penSerial, 0, GetLongTM(), page, x, y, 0, 0);
                    }
                    else if (reType.Equals(RemoteEventsType.PenUp))
                    {
                        remoEvents.remoting_NewCoordinate(penSerial, 0, GetLongTM(), page, x, y, 0, 0);
                        remoEvents.remoting_PenUp(penSerial, 0, GetLongTM(), page, x, y, 0, 0);
                    }
                    else if (reType.Equals(RemoteEventsType.NewCoordinate))
                    {
                        remoEvents.remoting_NewCoordinate(penSerial, 0, GetLongTM(), page, x, y, 0, 0);
                    }
                    else if (reType.Equals(RemoteEventsType.IsMouseEmulation))
                    {
                        // Only IsMouseEmulation returns the application's answer; every other
                        // event reports success unless it throws.
                        remoY = remoEvents.remoting_IsMouseEmulation(penSerial, 0, GetLongTM(), page, x, y, 0, 0);
                    }
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine("RemoteEvents : " + ex.Message);
                    MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + "[" + reType + "]" + Environment.NewLine + ex.Message);
                    // Remoting exceptions are logged and reported as REMOTING_RET_ERROR instead of
                    // being thrown on.
                    remoY = CommonProperties.REMOTING_RET_ERROR;
                }
                GC.ReRegisterForFinalize(remoEvents);
                return remoY;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("doRemoteEvents : " + ex.Message);
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + "[" + reType + "]" + Environment.NewLine + ex.Message);
                return CommonProperties.REMOTING_RET_ERROR;
            }
        }

        private int doRemoteEvents(AppXml appXml, RemoteEventsType reType)
        {

            try
            {
                {
                    if (appXml == null)
                    {
                        return CommonProperties.REMOTING_RET_SUCCESS;
                    }
                    // Events other than AppClosed, AppNotSelected and AppSaved start the
                    // application if needed; a failed start shows an error and returns
                    // REMOTING_RET_STARTUPERROR.
                    if (!reType.Equals(RemoteEventsType.AppClosed) && !reType.Equals(RemoteEventsType.AppNotSelected) && !reType.Equals(RemoteEventsType.AppSaved) && !sendAppStartProcess(appXml.Exe))
                    {
                        MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_APPSTARTPROCESS) + Environment.NewLine + appXml.Exe);
                        return CommonProperties.REMOTING_RET_STARTUPERROR;
                    }

                    // A stopped application needs nothing for AppNotSelected or AppSaved and
                    // counts as success, while any other event for it is an error.
                    if (!CheckAppStartProcess(appXml.Exe))
                    {
                        if (reType.Equals(RemoteEventsType.AppNotSelected) || reType.Equals(RemoteEventsType.AppSaved))
                        {
                            return CommonProperties.REMOTING_RET_SUCCESS;
                        }
                        return CommonProperties.REMOTING_RET_ERROR;
                    }

                    int remoY = CommonProperties.REMOTING_RET_SUCCESS;
                    RemoteEvents remoEvents = new RemoteEvents(CommonProperties.COMPANYNAME + "::" + appXml.AppDirName);
                    // TopMost is saved here and restored in the finally block, or forced to false
                    // under _dontCoreForeground; every change goes through Invoke because this
                    // also runs on worker threads.
                    bool beforeTopMost = TopMost;
                    try
                    {
                        if (reType.Equals(RemoteEventsType.Minimized))
                        {
                            remoEvents.remoting_Minimized();
                        }
                        else if (reType.Equals(RemoteEventsType.Iconified))
                        {
                            remoEvents.remoting_Iconified();
                        }
                        else if (reType.Equals(RemoteEventsType.AppClosed))
                        {
                            remoEvents.remoting_AppClosed();
                        }
                        else if (reType.Equals(RemoteEventsType.AppSelected))
                        {
                            this.Invoke(new MethodInvoker(delegate
                            {
                                TopMost = false;
                            }));

                            // The start-up file is handed over only when its extension matches the
                            // application's Ext; with no file, isCallFile stays true and
                            // AppSelected gets _openFilePath as it is. The path is cleared in both
                            // cases, so it is used only once.
                            bool isCallFile = true;

                            if (!string.IsNullOrEmpty(_openFilePath))
                            {
                                isCallFile = appXml.Ext.Equals(Path.GetExtension(_openFilePath));
                            }

                            if (isCallFile)
                            {
                                remoEvents.remoting_AppSelected(_openFilePath, this._coreHandle);
                            }
                            _openFilePath = null;
                        }
                        else if (reType.Equals(RemoteEventsType.AppNotSelected))
                        {
                            this.Invoke(new MethodInvoker(delegate
                            {
                                TopMost = false;
                            }));
                            // AppNotSelected and AppSaved return the application's answer, which
                            // lets the application cancel a switch or a close.
                            remoY = remoEvents.remoting_AppNotSelected();
                        }
                        else if (reType.Equals(RemoteEventsType.AppSaved))
                        {
                            remoY = remoEvents.remoting_AppSaved();
                        }
                        else if (reType.Equals(RemoteEventsType.AppShown))
                        {
                            remoEvents.remoting_AppShown();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + "[" + reType + "]" + Environment.NewLine + ex.Message);
                        remoY = CommonProperties.REMOTING_RET_ERROR;
                    }
                    finally
                    {
                        //OSTでフォーム前面が他のアプリを前面にした場合は非表示
                        this.Invoke(new MethodInvoker(delegate
                        {
                            if (_dontCoreForeground)
                            {
                                TopMost = false;
                            }
                            else
                            {
                                TopMost = beforeTopMost;
                            }
                        }));
                    }
                    GC.ReRegisterForFinalize(remoEvents);
                    return remoY;
                }
            }
            catch (System.Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + "[" + reType + "]" + Environment.NewLine + ex.Message);
                return CommonProperties.REMOTING_RET_ERROR;
            }
        }


        private bool sendAppStartProcess(string appPath)
        {
            ProcessUtil procUtil = new ProcessUtil(appPath);
            // Returns true without doing anything when the process is already running.
            if (procUtil.IsProcess() == false)
            {
                // The progress dialog runs modally on its own thread while this thread launches
                // the application and waits.
                ProcessingForm progressForm = new ProcessingForm();
                ManualResetEvent progressShown = new ManualResetEvent(false);
                progressForm.Shown += delegate { progressShown.Set(); };
                Thread thr = new Thread(new ThreadStart(delegate { progressForm.ShowDialog(); }));
                thr.Start();
                List<string> args = new List<string>();
                // The application gets STARTUPKEY and, when one is pending, the file path as
                // arguments.
                args.Add(CommonProperties.STARTUPKEY);

                if (!string.IsNullOrEmpty(_openFilePath))
                {
                    args.Add(_openFilePath);
                }

                this._adapterLoad = false;
                bool retBool = procUtil.startProcess(args);
                if (retBool)
                {
                    // Waits up to StartupInterval seconds in 500 ms steps and ends early once
                    // WM_ADAPTER_LOAD sets _adapterLoad; with StartupInterval 10 that is at most
                    // 20 polls. The return value is the launch result, not whether the application
                    // reported that it loaded.
                    for (int i = 0; i < this._adapterInfo.StartupInterval * 2; i++)
                    {
                        if (this._adapterLoad)
                        {
                            Trace.WriteLine("_adapterLoad");
                            break;
                        }
                        Thread.Sleep(500);
                        Trace.WriteLine("Sleep(500)");
                    }
                }
                // The progress form is closed through its own Invoke, on the thread that shows it.
                progressShown.WaitOne();
                progressShown.Close();
                progressForm.Invoke(new MethodInvoker(delegate
                {
                    progressForm.Close();
                }));
                return retBool;
            }
            return true;
        }

        /// <summary>
        /// True when ProcessUtil finds a running process for the executable path.
        /// </summary>
        private bool CheckAppStartProcess(string appPath)
        {
            ProcessUtil procUtil = new ProcessUtil(appPath);
            return procUtil.IsProcess();
        }


        /// <summary>
        /// Returns the AppXml of the first highlighted application button, or null in mouse mode;
        /// the Tag test skips the mouse-mode button.
        /// </summary>
        private AppXml getAppXml()
        {
            foreach (Control control in flPanelNormal.Controls)
            {
                if (control.BackColor == CommonProperties.btnBGColorSelect && control.Tag != null)
                {
                    return (AppXml)control.Tag;
                }
            }
            return null;
        }


        /// <summary>
        /// Milliseconds between the epoch built below and the local DateTime.Now, truncated by the
        /// cast; 2.5 seconds after that epoch gives 2500.
        /// </summary>
        private ulong GetLongTM()
        {
            DateTime now = DateTime.Now;
            DateTime epoch = new DateTime(1970, 1, 1);
            TimeSpan elapsed = now - epoch;
            ulong time = (ulong)elapsed.TotalMilliseconds;

            return time;
        }

        /// <summary>
        /// キャリブレーション開始イベント
        /// </summary>
        public void StartCalibration()
        {
            // A minimized toolbar stays as it is and is remembered as Minimized, so
            // FinishCalibration leaves it alone.
            if (this.WindowState == FormWindowState.Minimized)
            {
                _isAppStateBeforeCalibration = AppStateBeforeCalibration.Minimized;
                return;
            }

            // A showing toolbar goes through btnMinimizeBox_Click, which minimizes only if the
            // application accepts; at finish it is set back to Normal in either case.
            if (this.Visible && !_toolBoxMin.Visible)
            {
                //最小化
                btnMinimizeBox_Click(null, null);
                _isAppStateBeforeCalibration = AppStateBeforeCalibration.Nomal;
                return;
            }
            // In icon mode the toolbox is minimized and restored at finish; in any other state the
            // remembered value keeps its reset value Nomal, so finishing sets the toolbar's window
            // state to Normal.
            if (!this.Visible && _toolBoxMin.Visible)
            {
                _toolBoxMin.WindowState = FormWindowState.Minimized;
                _isAppStateBeforeCalibration = AppStateBeforeCalibration.Icon;
            }
        }

        /// <summary>
        /// キャリブレーション終了イベント
        /// </summary>
        public void FinishCalibration()
        {
            switch (_isAppStateBeforeCalibration)
            {
                case AppStateBeforeCalibration.Nomal:
                    Size minimizedSize = this.Size;
                    this.WindowState = FormWindowState.Normal;
                    // Mono keeps the size while minimized, so the restore raises no SizeChanged,
                    // which tells the application AppShown.
                    if (this.Size == minimizedSize)
                        MainCoreForm_SizeChanged(this, EventArgs.Empty);
                    break;
                case AppStateBeforeCalibration.Icon:
                    _toolBoxMin.WindowState = FormWindowState.Normal;
                    break;
                case AppStateBeforeCalibration.Minimized:
                default:
                    break;
            }

            // Reset, so a calibration that starts in none of the states above is treated as Nomal.
            _isAppStateBeforeCalibration = AppStateBeforeCalibration.Nomal;
        }

        #endregion

        #region メニューバー

        private void notifyIcon1_MouseUp(object sender, MouseEventArgs e)
        {
            // Opens the tray menu for left clicks as well, by calling NotifyIcon's non-public
            // ShowContextMenu through reflection. Mono's NotifyIcon has no such method and opens
            // the menu itself for right clicks only, so there a left click shows it at the pointer.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                System.Reflection.MethodInfo mi = typeof(NotifyIcon).GetMethod("ShowContextMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (mi != null)
                    mi.Invoke(notifyIcon1, null);
                else if (e.Button == MouseButtons.Left)
                    notifyIcon1.ContextMenuStrip.Show(Control.MousePosition);
            }
        }

        private void MenuVersion_Click(object sender, EventArgs e)
        {
            // A new version form, owned by this form, is created on every click.
            this._versionForm = new VersionForm();
            this._versionForm.Show(this);
            this._versionForm.Activate();
        }
        private void MenuCalib_Click(object sender, EventArgs e)
        {
            // Sets the forcing status to Start, which makes the projector pen handlers drop
            // strokes, then starts the guide for the screen named by the clicked item, whose
            // ToString returns its Text.
            if (this._projePenListener != null && this._projePenListener is ProjectorPenListener)
            {
                CalibrationInfoManager.forcingCalibSatus = CalibrationInfoManager.FocingCalibration.Start;
                (this._projePenListener as ProjectorPenListener).m_Cali.CalibrationGude(sender.ToString());
                (this._projePenListener as ProjectorPenListener).m_DisplayNo = sender.ToString();
            }
        }

        private void MenuAutoCalib_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled Checked when Click fires, so the new state is
            // stored; turning it on also clears a forced calibration.
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            CalibrationInfoManager.setAutoCaribraiton(mi.Checked);
            if (mi.Checked)
            {
                CalibrationInfoManager.forcingCalibSatus = CalibrationInfoManager.FocingCalibration.None;
            }
        }

        private void MenuFinish_Click(object sender, EventArgs e)
        {
            btnClose_Click(null, null);
        }

        #endregion

        #region プロセス間連携

        /// <summary>
        /// WndProc
        /// </summary>
        /// <param name="m">メッセージ</param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Messages 1 and 2 are window create and destroy; a named window property marks
                // the window for as long as it exists.
                case 1:
                    Trace.WriteLine("WndProc WM_CREATE");
                    User32.SetProp(m.HWnd, "OpenSTAGE_CORE_STARTED_WINDOW_PROPERTY", (IntPtr)1);
                    break;
                case 2:
                    Trace.WriteLine("WndProc WM_DESTROY");
                    User32.RemoveProp(m.HWnd, "OpenSTAGE_CORE_STARTED_WINDOW_PROPERTY");
                    break;
                case WM_SYSCOMMAND:
                    // The system uses the low four bits of wParam, so they are masked off before
                    // the command is compared.
                    switch (m.WParam.ToInt32() & 0xFFF0)
                    {
                        case SC_MINIMIZE:
                            // An lParam equal to isDisabledMsg disables the form instead and sets
                            // isDisabledEvent, so the start worker's completion does not re-enable
                            // it.
                            if (m.LParam.ToInt32() == isDisabledMsg)
                            {
                                Trace.WriteLine("WndProc Diabled");
                                setEnabled(false);
                                isDisabledEvent = true;
                                return;
                            }
                            Trace.WriteLine("WndProc SC_MINIMIZE");
                            // Minimizing is emulated by making this form and the toolbox fully
                            // transparent and turning tooltips off; returning without calling base
                            // leaves the real window state unchanged.
                            beforeOpacity = this.Opacity;
                            this.Opacity = 0.00f;

                            this.toolTip1.UseAnimation = false;
                            this.toolTip1.UseFading = false;
                            this.toolTip1.Active = false;

                            if (_toolBoxMin != null && !_toolBoxMin.IsDisposed)
                            {
                                _toolBoxMin.Opacity = 0.00f;
                            }

                            Application.DoEvents();
                            return;
                        case SC_RESTORE:
                            // An lParam equal to isEnabledMsg re-enables the form and clears
                            // isDisabledEvent.
                            if (m.LParam.ToInt32() == isEnabledMsg)
                            {
                                Trace.WriteLine("WndProc Enabled");
                                setEnabled(true);
                                isDisabledEvent = false;
                                return;
                            }
                            Trace.WriteLine("WndProc SC_RESTORE");
                            // Restores the opacity stored at the transparent minimize.
                            Opacity = beforeOpacity;

                            toolTip1.UseAnimation = true;
                            toolTip1.UseFading = true;
                            toolTip1.Active = true;

                            if (_toolBoxMin != null && !_toolBoxMin.IsDisposed)
                            {
                                _toolBoxMin.Opacity = beforeOpacity;
                            }

                            // When the toolbar itself is showing, the restore goes to base,
                            // _dontCoreForeground is cleared and TopMost follows the selected
                            // application; in icon mode only the toolbox is put on top.
                            if (!_toolBoxMin.Visible)
                            {
                                if (this.Visible)
                                {
                                    base.WndProc(ref m);
                                    _dontCoreForeground = false;
                                    // Mono's Opacity setter above drops "keep above" from the X window, and
                                    // TopMost sends it again only on a change.
                                    TopMost = false;
                                    TopMost = getCurrentTopMost();
                                    Trace.WriteLine("WndProc SC_RESTORE TopMost:" + TopMost);
                                }
                            }
                            else
                            {
                                _toolBoxMin.TopMost = false;
                                _toolBoxMin.TopMost = true;
                            }

                            Application.DoEvents();
                            return;
                        case 0x0010:
                            if (m.LParam.ToInt32() == openstageCloseMsg)
                            {
                                if (!bgCloseWorker.IsBusy)
                                {
                                    setMouseMode();
                                }
                            }
                            else
                            {
                                base.WndProc(ref m);
                            }
                            Trace.WriteLine("WndProc WM_CLOSE " + m.LParam);
                            return;
                        default:
                            break;
                    }
                    break;
                case WM_BRING_TO_BACK:
                    // Mono posts its own pointer-enter message under this number, with the wParam and
                    // lParam of the message dispatched before it; the adapters' message carries wParam 0
                    // and bringToBackMsg (the other marked messages carry a system command in wParam).
                    if (m.WParam != IntPtr.Zero || m.LParam.ToInt32() != bringToBackMsg)
                        break;
                    Trace.WriteLine("WndProc WM_USER_BRING_TO_BACK");
                    // From now on, TopMost updates elsewhere stay false until the next SC_RESTORE.
                    _dontCoreForeground = true;
                    this.TopMost = false;
                    break;
                case WM_ADAPTER_LOAD:
                    // Lets the launch wait in sendAppStartProcess end early.
                    this._adapterLoad = true;
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion

        #region ワーカー

        private void bgAppStartWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // 非同期処理
            ChangedIconButton btn = e.Argument == null ? btnMouseMode : (ChangedIconButton)e.Argument;
            // The mouse-mode button has no Tag, so xmlData is null in mouse mode.
            AppXml xmlData = btn.Tag == null ? null : (AppXml)btn.Tag;

            int remoY = CommonProperties.REMOTING_RET_SUCCESS;
            // With no argument, the selected application gets AppClosed, and the worker continues
            // with btnMouseMode as its target.
            if (e.Argument == null)
            {
                bool shownMsg = false;
                doRemoteEventsClose(getAppXml(), ref shownMsg);
            }
            else
            {
                // For an already-selected button, the toolbox is hidden, AppSelected is sent again
                // and the toolbar is shown; the null Result leaves the highlight as it is at
                // completion.
                if (btn.BackColor == CommonProperties.btnBGColorSelect)
                {
                    //選択済は処理不要
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this._toolBoxMin.Visible = false;
                    }));

                    doRemoteEvents(xmlData, RemoteEventsType.AppSelected);

                    this.Invoke(new MethodInvoker(delegate
                    {
                        this.Visible = true;
                    }));

                    //起動後は別処理する為何もせずに終了
                    e.Result = null;
                    return;
                }

                //ほかのボタンは選択状態を解除
                foreach (Control control in flPanelNormal.Controls)
                {
                    // Every other application button gets AppNotSelected; the first answer that is
                    // not success stops the loop and discards a pending file path.
                    if (control.Tag != null && xmlData != (AppXml)control.Tag)
                    {
                        remoY = doRemoteEvents((AppXml)control.Tag, RemoteEventsType.AppNotSelected);

                        //処理失敗したら終了
                        if (remoY != CommonProperties.REMOTING_RET_SUCCESS)
                        {
                            _openFilePath = null;
                            break;
                        }
                    }
                }
            }

            if (remoY == CommonProperties.REMOTING_RET_STARTUPERROR)
            {
                if (xmlData != null)
                {
                    string dicon = xmlData.DisabledIcon;
                    if (!string.IsNullOrEmpty(dicon) && File.Exists(dicon))
                    {
                        btn.BackgroundImage = new System.Drawing.Bitmap(dicon);
                    }
                }
                btn.Enabled = false;
                return;
            }

            // Any other failure leaves Result null, so the old highlight stays and completion only
            // re-enables the form.
            if (remoY != CommonProperties.REMOTING_RET_SUCCESS)
            {
                return;
            }

            if (xmlData != null)
            {
                //progress
                bgAppStartWorker.ReportProgress(50, btn);
                // The ReportProgress call just before this highlights the target on the UI thread,
                // so the button already looks selected while its application starts.
                remoY = doRemoteEvents(xmlData, RemoteEventsType.AppSelected);
                // If selecting fails, Result falls back to mouse mode and an error box is shown.
                if (remoY != CommonProperties.REMOTING_RET_SUCCESS)
                {
                    //マウスモードで処理するため
                    e.Result = btnMouseMode;
                    MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PERFORMANCE));
                    return;
                }
            }
            else
            {
                // Mouse mode needs no remote call; this Result makes completion highlight
                // btnMouseMode.
                e.Result = btnMouseMode;
            }
        }

        private void bgAppStartWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Highlights the reported button, resizes the toolbox and sets TopMost from its
            // Coretopmost (true in mouse mode, false under _dontCoreForeground); if the toolbox
            // was showing, the toolbar takes its place.
            if (e.UserState != null)
            {
                Button btn = (Button)e.UserState;
                btnBGColorClear();
                btn.BackColor = CommonProperties.btnBGColorSelect;

                //選択状態の色
                this._toolBoxMin.Size = _toolBoxMinSize;
                if (btn.Tag == null)
                {
                    //マウスモード標準サイズ
                    this._toolBoxMin.ShowInTaskbar = true;
                    TopMost = true;
                }
                else
                {
                    //マウスモード標準サイズではない
                    this._toolBoxMin.ShowInTaskbar = false;
                    TopMost = ((AppXml)btn.Tag).Coretopmost;
                    if (_dontCoreForeground)
                    {
                        TopMost = false;
                    }
                    else
                    {
                        TopMost = ((AppXml)btn.Tag).Coretopmost;
                    }
                }

                if (this._toolBoxMin.Visible)
                {
                    this._toolBoxMin.Visible = false;
                    this.Visible = true;
                }
            }
        }

        private void bgAppStartWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result is the button to highlight, handled the same way as in ProgressChanged; a
            // null Result keeps the current highlight.
            if (e.Result != null)
            {
                Button btn = (Button)e.Result;
                btnBGColorClear();
                btn.BackColor = CommonProperties.btnBGColorSelect;

                //選択状態の色
                this._toolBoxMin.Size = _toolBoxMinSize;
                if (btn.Tag == null)
                {
                    //マウスモード標準サイズ
                    this._toolBoxMin.ShowInTaskbar = true;
                    TopMost = true;
                }
                else
                {
                    //マウスモード標準サイズではない
                    this._toolBoxMin.ShowInTaskbar = false;
                    TopMost = ((AppXml)btn.Tag).Coretopmost;
                    if (_dontCoreForeground)
                    {
                        TopMost = false;
                    }
                    else
                    {
                        TopMost = ((AppXml)btn.Tag).Coretopmost;
                    }
                }

                Trace.WriteLine("toolboxVisible：" + _toolBoxMin.Visible);

                if (this._toolBoxMin.Visible)
                {
                    Trace.WriteLine("toolboxVisibleChange");
                    this._toolBoxMin.Visible = false;
                    this.Visible = true;
                }
            }
            // Clears the flag set in btnAdapter_Click, so pen-downs run their hit tests again.
            _isRunAppStartWorker = false;

            // A form disabled by a window message stays disabled.
            if (!this.isDisabledEvent)
            {
                setEnabled(true);
            }
        }

        private void bgCloseWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //UIスレッドしか触れないコントロールの保存
            this.Invoke(new MethodInvoker(delegate
            {
                // On the UI thread: disables the form and reads the selected mode again for the
                // save in FormClosing.
                setEnabled(false);
                _selectedMode = getMode();
            }));

            try
            {
                bool shownMsg = false;
                // 非同期処理
                AppXml xmlData = getAppXml();
                // The selected application is handled first: the toolbar is restored in front,
                // AppSaved is sent, and AppClosed follows.
                if (xmlData != null)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        this._toolBoxMin.WindowState = FormWindowState.Normal;
                        this._toolBoxMin.Visible = false;
                        this.WindowState = FormWindowState.Normal;
                        this.Visible = true;
                        TopMost = getCurrentTopMost();
                    }));
                    int remoY = doRemoteEvents(xmlData, RemoteEventsType.AppSaved);
                    // A cancel from the application stops the shutdown; any other failure asks the
                    // user, and Cancel stops it as well.
                    if (remoY == CommonProperties.REMOTING_RET_CANCEL)
                    {
                        e.Result = false;
                        return;
                    }
                    if (remoY != CommonProperties.REMOTING_RET_SUCCESS)
                    {
                        if (MessageProperties.ShowQuestMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + Environment.NewLine + MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_CLOSE), MessageBoxButtons.OKCancel) != DialogResult.OK)
                        {
                            e.Result = false;
                            return;
                        }
                        shownMsg = true;
                    }

                    // shownMsg tells doRemoteEventsClose whether the user has already been asked.
                    if (!doRemoteEventsClose(xmlData, ref shownMsg))
                    {
                        e.Result = false;
                        return;
                    }
                }

                // From here, each other running application is highlighted in turn, so
                // getCurrentTopMost uses its Coretopmost while it is saved and closed.
                this.btnBGColorClear();
                this.btnMouseMode.BackColor = CommonProperties.btnBGColor;

                foreach (Control control in flPanelNormal.Controls)
                {
                    // Only application buttons whose process is running, other than the one
                    // already closed above.
                    if (control.Tag != null && CheckAppStartProcess(((AppXml)control.Tag).Exe) && (xmlData != (AppXml)control.Tag))
                    {
                        control.BackColor = CommonProperties.btnBGColorSelect;
                        Trace.WriteLine("select :" + this.btnMouseMode.BackColor.Name);

                        this.Invoke(new MethodInvoker(delegate
                        {
                            this._toolBoxMin.WindowState = FormWindowState.Normal;
                            this._toolBoxMin.Visible = false;
                            this.WindowState = FormWindowState.Normal;
                            this.Visible = true;
                            TopMost = getCurrentTopMost();
                        }));

                        //OST側のメッセージは抑制する
                        int remoY = doRemoteEvents((AppXml)control.Tag, RemoteEventsType.AppSaved);
                        if (remoY == CommonProperties.REMOTING_RET_CANCEL)
                        {
                            e.Result = false;
                            return;
                        }
                        if (remoY != CommonProperties.REMOTING_RET_SUCCESS)
                        {
                            if (MessageProperties.ShowQuestMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + Environment.NewLine + MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_CLOSE), MessageBoxButtons.OKCancel) != DialogResult.OK)
                            {
                                e.Result = false;
                                return;
                            }
                            shownMsg = true;
                        }

                        if (!doRemoteEventsClose((AppXml)control.Tag, ref shownMsg))
                        {
                            e.Result = false;
                            return;
                        }

                        // The highlight is removed once that application has closed.
                        control.BackColor = CommonProperties.btnBGColor;
                        Trace.WriteLine("not select :" + this.btnMouseMode.BackColor.Name);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are only logged and the shutdown goes on, because Result is set to
                // true below.
                MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_APPCLOSE) + Environment.NewLine + ex.Message);
            }
            e.Result = true;
        }

        private void bgCloseWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // true marks the close work as done and closes again, which FormClosing now allows
            // after saving the settings; false re-enables the form and keeps it open.
            if ((bool)e.Result)
            {
                _isDoneCloseWorker = true;
                // Close() is ignored on a disabled form (Mono), and the worker disabled it.
                this.Enabled = true;
                //アプリケーション終了
                this.Close();
            }
            else
            {
                setEnabled(true);
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Brings the application's main window to the foreground only when its AppXml sets
        /// Coretopmost and ProcessUtil finds the process; the Process object is disposed
        /// afterwards.
        /// </summary>
        private void SetAdapterWindowActivate(AppXml appXml)
        {
            if (appXml == null)
            {
                return;
            }
            if (appXml.Coretopmost)
            {
                ProcessUtil procUtil = new ProcessUtil(appXml.Exe);
                using (Process proc = procUtil.GetProcess())
                {
                    if (proc != null)
                    {
                        SetForegroundWindow(proc.MainWindowHandle);
                    }
                }
            }
        }
        #endregion

        #region アプリ状態
        private enum AppWindowStatus { Normal, Icon, NormalMinimized, IconMinimized }

        private AppWindowStatus getAppWindowStatus()
        {
            AppWindowStatus appWindowStatus = AppWindowStatus.Normal;

            if (this.Visible == true && this._toolBoxMin.Visible == false && this.WindowState != FormWindowState.Minimized)
            {
                appWindowStatus = AppWindowStatus.Normal;
            }
            else if (this.Visible == false && this._toolBoxMin.Visible == true && this._toolBoxMin.WindowState != FormWindowState.Minimized)
            {
                appWindowStatus = AppWindowStatus.Icon;
            }
            else if (this.WindowState == FormWindowState.Minimized)
            {
                appWindowStatus = AppWindowStatus.NormalMinimized;
            }
            else if (this._toolBoxMin.WindowState == FormWindowState.Minimized)
            {
                appWindowStatus = AppWindowStatus.IconMinimized;
            }

            return appWindowStatus;
        }

        #endregion

        #region DLLエントリ

        /// <summary>
        /// Used by SetAdapterWindowActivate.
        /// </summary>
        [DllImport("user32.dll")]
        extern static bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// SetProp and RemoveProp add and remove the window property during create and destroy in
        /// WndProc.
        /// </summary>
        internal static class User32
        {
            [DllImport("user32.dll")]
            internal static extern int SetProp(IntPtr hWnd, string lpString, IntPtr hData);

            [DllImport("user32.dll")]
            internal static extern int RemoveProp(IntPtr hWnd, string lpString);
        }

        #endregion
    }
}
