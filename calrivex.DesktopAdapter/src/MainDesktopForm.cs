using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel; 
using System.Drawing; 
using System.Text;
using System.Threading;
using System.Windows.Forms; 
using System.Drawing.Printing;
using System.IO;
using System.Diagnostics;
using calrivex.MouseControl;
using calrivex.OpenSTAGE.Common;
using calrivex.PaperInfo;


namespace calrivex.DesktopAdapter
{
    public class MainDesktopForm : Form
    {
        /// <summary>
        /// Folder under the system temp path that holds one working folder per opened or newly
        /// captured document; GetWorkDirPath builds those paths from it.
        /// </summary>
        private const String DESKTOPDRAWING_TOP_WORKDIR = "DSTWork";
        /// <summary>
        /// File name of the automatic backup that DSTSaveEvent writes to the temp folder; SaveDST
        /// compares the target file name with it, so a backup neither changes the window title nor
        /// shows an error dialog.
        /// </summary>
        private const String DSTBackUpName = "OpenSTAGEBackUp.dst";
        private IContainer components;
        private CanvasView canvasView;
        private PrintDocument printDocument1;
        /// <summary>
        /// Last folder used by the open and save dialogs. It is seeded from the settings file,
        /// updated after each confirmed dialog, and written back through updateXML when the form
        /// closes.
        /// </summary>
        private string _dstDir;
        /// <summary>
        /// Per pen serial, the listener chosen at that pen's last pen-down. Move and up events are
        /// forwarded to the same entry, so a stroke that began on a projector sheet stays with the
        /// projector handlers until the pen lifts.
        /// </summary>
        private Dictionary<string, IPenListener> _penListeners = new Dictionary<string, IPenListener>();
        /// <summary>
        /// Single source of pen and host-application events. Its isPenReceive flag is switched off
        /// around dialogs, saves, loads, captures and printing, and switched back on afterwards.
        /// </summary>
        private PenListener _penListener;
        /// <summary>
        /// The projector and presentation listeners are both PresePenListener instances; they
        /// differ only in the handlers that initPenListener attaches to them.
        /// </summary>
        private IPenListener _projePenListener;
        private IPenListener _presePenListener;

        /// <summary>
        /// Settings read from AppSettings_DD.xml: toolbox position and type, zoom and size
        /// defaults, the start folder and the list of projector sheets used for pen routing.
        /// </summary>
        private AdapterInfo_dd _adapterInfo;
        /// <summary>
        /// Set while an open, save, print or confirmation dialog is shown. Pen-down, pen-emulation
        /// and host selection handlers check it and skip their normal behaviour while it is true.
        /// </summary>
        private bool _isShowDialog;
        private string fileFilter = "dst file (*.dst)|*.dst";
        /// <summary>
        /// Active stroke controller per pen serial. A projector pen-down creates it, projector
        /// moves and ups use it, and penListener_PenUpEvent removes it after the stroke ends.
        /// </summary>
        private Dictionary<string, PenCanvasController> penCanvasControllers = new Dictionary<string, PenCanvasController>();
        /// <summary>
        /// Evaluates user-area rules for pen-down and pen-up points and raises ActionToolBoxEvent,
        /// which CreateToolBox connects to the toolbox.
        /// </summary>
        private Actions m_Actions = new Actions();
        private Dictionary<string, bool> m_presePenStates = new Dictionary<string, bool>();
        /// <summary>
        /// Flipped on each projector move while the stroke is on the canvas, so only every other
        /// such move reaches the controller; projector pen-up resets it to true.
        /// </summary>
        private bool reportflg = true;
        public ToolBox toolBox;
        /// <summary>
        /// 1-based page cursor for pd_PrintPage. It is kept between the PrintPage calls of one job
        /// and set back to 1 when the job's last page has been printed.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// ShowProgress replaces this form with a new instance on its own thread each time. Callers
        /// poll this field's Visible property and close the form through Invoke.
        /// </summary>
        private ProcessingForm loadingForm = new ProcessingForm();

        // true(復元時に復元する) - false(ｱｸﾃｨﾌﾞｳｨﾝﾄﾞｳが変わったら復元する)
        private bool _isIconified = false;
        /// <summary>
        /// Whether the drawing window should come back when the host is shown again. It is set
        /// after a file open, and it is copied from Visible when the host is iconified or
        /// minimized.
        /// </summary>
        private bool _isFileOpened = false;
        /// <summary>
        /// Remembers that a close with reason FormOwnerClosing was cancelled, so the next confirmed
        /// user close also sends a close message to the host.
        /// </summary>
        private bool _isFormOwnerClosing = false;
        /// <summary>
        /// True while a new screen capture is running. toolBox_Activated checks it so that
        /// activating the toolbox does not restore the host window that the capture has just
        /// minimized.
        /// </summary>
        private bool _isNewCapture = false;
        /// <summary>
        /// Paper layout read from paperinfo.xml when an opened document contains one.
        /// </summary>
        private paperInfo m_pInfo;

        /// <summary>
        /// Because CaptureInfo is a struct, bk_DoWork unboxes its own copy of the argument. The
        /// filled-in copy must be returned through e.Result for bk_RunWorkerCompleted to see the
        /// image size or the error.
        /// </summary>
        struct CaptureInfo
        {
            public Size imgSize;
            public string pageAddress;
            public string pngPath;
            public bool hasError;
            public string errorMessage;
        }

        [DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, out int ProcessId);

        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool BringWindowToTop(IntPtr hWnd);

        /// <summary>
        /// Called only through SetWindowPosition, which passes zero position and size that the
        /// SWP_NOMOVE and SWP_NOSIZE flags make it ignore.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(
            IntPtr hWnd,
            Int32 hWndInsertAfter,
            Int32 X,
            Int32 Y,
            Int32 cx,
            Int32 cy,
            UInt32 uFlags);

        public MainDesktopForm()
        {
            // Event wiring, including Load and Shown, happens in InitializeComponent; the rest of
            // the setup waits for MainDesktopForm_Load.
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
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

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainDesktopForm));
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.canvasView = new calrivex.DesktopAdapter.CanvasView();
            this.SuspendLayout();
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.pd_PrintPage);
            // 
            // canvasView
            // 
            this.canvasView.AutoScroll = true;
            this.canvasView.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.canvasView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.canvasView.JustBeforeCanvasName = "";
            this.canvasView.Location = new System.Drawing.Point(0, 0);
            this.canvasView.Name = "canvasView";
            this.canvasView.SelectedCanvasIndex = 0;
            this.canvasView.Size = new System.Drawing.Size(992, 773);
            this.canvasView.TabIndex = 1;
            this.canvasView.Zoom = 1F;
            // 
            // MainDesktopForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(992, 773);
            this.Controls.Add(this.canvasView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainDesktopForm";
            this.Opacity = 0;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OpenSTAGE";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(MainDesktopForm_Shown);
            this.Load += new System.EventHandler(this.MainDesktopForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainDesktopForm_SizeChanged);
            this.FormClosed += new FormClosedEventHandler(this.MainDesktopForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainDesktopForm_FormClosing);
            this.ResumeLayout(false);
        }

        #region PenListenerイベント

        /// <summary>
        /// While the toolbox reports itself open, presentation pen-downs are ignored. Otherwise
        /// m_Actions checks the point against the user areas of the active operation settings file
        /// before the stroke starts.
        /// </summary>
        private void presePenListener_PenDownEvent(string penSerial, string page, int x, int y)
        {
            if (toolBox.isOpened) return;
            m_Actions.CheckPreseEventUserAreaBefore(calrivex.MouseControl.AppConfig.ActiveOperateSettingFile, page, x, y);
        }

        private void presePenListener_PenMoveEvent(string penSerial, string page, int x, int y)
        {
        }

        /// <summary>
        /// Mirrors the pen-down check. With the toolbox open nothing happens; otherwise the
        /// after-stroke user-area check runs with the point where the pen lifted.
        /// </summary>
        private void presePenListener_PenUpEvent(string penSerial, string page, int x, int y)
        {
            if (toolBox.isOpened) return;
            m_Actions.CheckPreseEventUserAreaAfter(calrivex.MouseControl.AppConfig.ActiveOperateSettingFile, page, x, y);
        }

        private void projePenListener_PenDownEvent(string penSerial, string page, int x, int y)
        {
            // Every projector pen-down switches the view to projector mode and replaces any
            // earlier controller for this pen with a new one bound to the selected canvas and the
            // current canvas state.
            canvasView.Mode = CanvasView.MODE.Projector;
            penCanvasControllers[penSerial] = new ProjectorPenCanvasController(penSerial, canvasView.GetSelectedCanvas(), ZCanvasProperties.CanvasState);
            // Hit testing only applies while the drawing window is on screen. When the window is
            // hidden or minimized, the else branch makes the pen act as the left mouse button.
            if (this.Visible && this.WindowState != FormWindowState.Minimized)
            {
                // Without a canvas state there is nothing to draw into. The new controller is
                // dropped and PenDown is not called, so this pen's later moves find no controller
                // and return early.
                if (ZCanvasProperties.CanvasState == null)
                {
                    this.penCanvasControllers.Remove(penSerial);
                    return;
                }

                // IsClientContainState maps the pen's screen point into the selected canvas's
                // client coordinates. Invoke runs it on the UI thread and returns the result
                // boxed, hence the cast to bool.
                bool isOnCanvas = (bool)this.Invoke(new IsClientContainStateDelegate(IsClientContainState), new object[] { new Point(x, y), canvasView.GetSelectedCanvas() });
                // The canvas takes the stroke only when no dialog of this form or the toolbox is
                // up.
                if (!this._isShowDialog && !toolBox.IsShowDialog)
                {
                    if (isOnCanvas)
                    {
                        this.penCanvasControllers[penSerial].Mode = PenCanvasController.MODE.OnCanvas;
                    }
                }
               
                //set mode
                bool isOnToolBox = (bool)this.toolBox.Invoke(new IsClientContainStateDelegate(IsClientContainState), new object[] { new Point(x, y), this.toolBox });
                // Order matters here. An open dialog with the toolbox visible gives OnSubMenu;
                // otherwise a hit on the visible toolbox or on a scroll bar overrides the OnCanvas
                // mode set above. A point matching none of these keeps the controller's initial
                // mode.
                if ((this._isShowDialog || toolBox.IsShowDialog) && this.toolBox.Visible)
                {
                    this.penCanvasControllers[penSerial].Mode = PenCanvasController.MODE.OnSubMenu;
                }
                else if (isOnToolBox && this.toolBox.Visible || isOnScrollBar(x, y))
                {
                    this.penCanvasControllers[penSerial].Mode = PenCanvasController.MODE.OnToolBox;
                }
            }
            else
            {
                this.penCanvasControllers[penSerial].Mode = PenCanvasController.MODE.MouseLeft;
            }
            // PenDown runs on every path that reaches this line, the MouseLeft case included.
            this.penCanvasControllers[penSerial].PenDown(x, y);
        }

        /// <summary>
        /// At zoom 1 or below the view is treated as having no scroll bars, so the method returns
        /// false without asking canvasView. At a zoom of, for example, 1.5 the check is passed on
        /// to canvasView.isOnScrollBar.
        /// </summary>
        private bool isOnScrollBar(int x, int y)
        {
            if (this.canvasView.Zoom <= 1)
            {
                return false;
            }

            return this.canvasView.isOnScrollBar(x, y);
        }

        private void projePenListener_PenMoveEvent(string penSerial, string page, int x, int y)
        {
            // Moves for a pen with no controller are ignored, for example after a dropped pen-down
            // or after the stroke's controller has been removed.
            if (!this.penCanvasControllers.ContainsKey(penSerial)) return;
            if (this.penCanvasControllers[penSerial].Mode == PenCanvasController.MODE.OnCanvas)
            {
                // When a canvas stroke drags over the visible toolbox, this form is activated and
                // the toolbox is hidden so it is not in the pen's way; projePenListener_PenUpEvent
                // shows it again.
                bool isOnToolBox = (bool)this.Invoke(new IsClientContainStateDelegate(IsClientContainState), new object[] { new Point(x, y), this.toolBox });
                if (isOnToolBox && this.toolBox.Visible)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        this.Activate();
                    });

                    this.toolBox.Invoke((MethodInvoker)delegate()
                    {
                        this.toolBox.Visible = false;
                    });
                }

                // Toggles on each on-canvas move. Starting from true, the first move sets false
                // and returns, the second sets true and is forwarded, so moves 2, 4, 6 reach
                // PenMove. Moves in other modes are always forwarded.
                this.reportflg = !this.reportflg;
                if (this.reportflg == false)
                {
                    return;
                }
            }

            this.penCanvasControllers[penSerial].PenMove(x, y);
        }

        private void projePenListener_PenUpEvent(string penSerial, string page, int x, int y)
        {
            // Brings back the toolbox hidden during a stroke and resets the move toggle, but only
            // while the drawing window is shown, not minimized, and the host is not iconified.
            if (this.Visible && this.WindowState != FormWindowState.Minimized && _isIconified == false)
            {
                this.toolBox.Invoke((MethodInvoker)delegate()
                {
                    this.toolBox.Visible = true;
                });

                this.reportflg = true;
            }
            // The controller stays in the dictionary here; penListener_PenUpEvent removes it after
            // this handler returns.
            if (this.penCanvasControllers.ContainsKey(penSerial))
                this.penCanvasControllers[penSerial].PenUp(x, y);
            // The after-stroke user-area check runs for every projector pen-up, whether or not a
            // controller existed.
            m_Actions.CheckEventUserAreaAfter(calrivex.MouseControl.AppConfig.ActiveOperateSettingFile, page, x, y);
        }

        /// <summary>
        /// Treats point as screen coordinates: the point is mapped into ctrl's client space and
        /// tested against ClientRectangle. For example, a 200 by 100 control whose client origin is
        /// at screen (100, 50) contains screen point (250, 60), which maps to client (150, 10). The
        /// mapping uses ctrl's handle, which is why callers run this through Invoke.
        /// </summary>
        public static bool IsClientContainState(Point point, Control ctrl)
        {
            Rectangle rect = ctrl.ClientRectangle;
            return IsContainState(point, ctrl, rect);
        }

        private static bool IsContainState(Point point, Control ctrl, Rectangle rect)
        {
            Point clpoint = point;
            Point clpoint2 = ctrl.PointToClient(clpoint);

            bool isContain = rect.Contains(clpoint2);
            string s = string.Format("{0}\n{1} － {2}", rect, isContain ? "内部" : "外部", clpoint2);
            return isContain;
        }

        /// <summary>
        ///　横取アプリケーションがスリープになった場合、シャットダウンされた場合に呼び出すイベント
        /// </summary>
        private void penListener_AppClosedEvent()
        {
            // Stops the listener before closing so that no further pen events are handled during
            // shutdown; both steps run on the UI thread through Invoke, and any exception is only
            // logged.
            try
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    this._penListener.PenListenerStop();
                    this.Close();
                });
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "penListener_AppClosedEvent : " + e.Message);
            }
        }

        /// <summary>
        ///　横取アプリケーションが終了した場合に呼び出すイベント
        /// </summary>
        private int penListener_AppNotSelectedEvent()
        {
            // While any dialog is up, the request is refused with CANCEL and both windows stay as
            // they are.
            try
            {
                if (this._isShowDialog || toolBox.IsShowDialog)
                {
                    return CommonProperties.REMOTING_RET_CANCEL;
                }

                // Hides the drawing window, then on the toolbox's thread closes an open thumbnail
                // form and hides the toolbox. SUCCESS reports that this was done; ERROR means an
                // exception was logged.
                this.Invoke((MethodInvoker)delegate()
                {
                    this.Visible = false;
                });

                this.toolBox.Invoke((MethodInvoker)delegate()
                {
                    if (this.toolBox.thumbnail != null && !this.toolBox.thumbnail.IsDisposed)
                    {
                        this.toolBox.thumbnail.Close();
                    }
                    this.toolBox.Visible = false;
                });

                return CommonProperties.REMOTING_RET_SUCCESS;
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "penListener_AppNotSelectedEvent : " + e.Message);
                return CommonProperties.REMOTING_RET_ERROR;
            }
        }

        /// <summary>
        ///　横取アプリケーションの保存トリガーが発生した場合に呼び出すイベント
        /// </summary>
        /// <returns></returns>
        private int penListener_AppSavedEvent()
        {
            // ret is captured by the delegate, and Invoke waits for the UI thread to run it, so
            // the value is set before it is returned.
            int ret = 0;
            this.Invoke((MethodInvoker)delegate()
            {
                ret = AppSavedEvent();
            });
            return ret;
        }

        private int AppSavedEvent()
        {
            try
            {
                #region General Settings

                // The first block makes the toolbox and, when pages exist, the drawing window
                // visible so the save prompt in DataSaved has something to show.
                try
                {
                    // The activation handler is detached while the windows are rearranged, so
                    // activating the toolbox here sends no restore message to the host; the
                    // finally block attaches it again even if a step fails.
                    this.toolBox.ToolBoxActivated -= new EventHandler(toolBox_Activated);
                    this.toolBox.AppSelectedEvent();
                    this.toolBox.Visible = true;

                    if (this.toolBox.Visible)
                    {
                        this.toolBox.TopMost = true;
                    }

                    this.Activate();

                    // With no pages there is nothing to save or show, so the thumbnail view is
                    // opened and the drawing window stays hidden. SetTopWindowTemp raises the
                    // window only when pages exist.
                    if (this.canvasView.CanvasList == null || this.canvasView.CanvasList.Count == 0)
                    {
                        this.toolBox.Activated -= new EventHandler(toolBox_Activated);
                        this.toolBox.btnThumbnail_Click(null, null);
                    }

                    if (this.canvasView.CanvasList == null || this.canvasView.CanvasList.Count == 0)
                    {
                        this.Visible = false;
                    }
                    else
                    {
                        this.Visible = true;
                        SetTopWindowTemp();
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    this.toolBox.ToolBoxActivated += new EventHandler(toolBox_Activated);
                }
                #endregion

                bool ret = false;
                // DataSaved asks whether to save unsaved pages. False means the user cancelled or
                // the save failed, so the host gets CANCEL and the toolbox goes back to
                // presentation mode with its default icons. On true both windows and any thumbnail
                // are hidden and the host gets SUCCESS.
                ret = DataSaved();
                Trace.WriteLine("penListener_AppSavedEvent ret : " + ret.ToString());
                if (ret == false)
                {
                    this.toolBox.IsPreseMode = true;
                    this.toolBox.setDefaultIcon();
                    return CommonProperties.REMOTING_RET_CANCEL;
                }
                else
                {
                    this.Visible = false;
                    if (this.toolBox.thumbnail != null && !this.toolBox.thumbnail.IsDisposed)
                    {
                        this.toolBox.thumbnail.Close();
                    }

                    this.toolBox.Visible = false;

                    return CommonProperties.REMOTING_RET_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "penListener_AppSavedEvent : " + ex.Message);
                return CommonProperties.REMOTING_RET_ERROR;
            }
        }

        /// <summary>
        ///　横取アプリケーションの読込みトリガーが発生した場合に呼び出すイベント
        /// </summary>
        /// <param name="openFilePath"></param>
        private void penListener_AppSelectedEvent(string openFilePath, IntPtr handle)
        {
            // The host calls in on another thread; Invoke runs the real handler on the UI thread
            // and waits for it to finish.
            this.Invoke((MethodInvoker)delegate()
            {
                AppSelectedEvent(openFilePath, handle);
            });
        }

        private void AppSelectedEvent(string openFilePath, IntPtr handle)
        {
            // A selection that arrives while a dialog is up is dropped completely, including the
            // toolbox changes below.
            if (this._isShowDialog)
            {
                return;
            }

            #region General Settings

            try
            {
                this.toolBox.ToolBoxActivated -= new EventHandler(toolBox_Activated);
                // coreHandle is the host window that later disable, enable, minimize, restore and
                // close messages are sent to.
                ZCanvasProperties.coreHandle = handle;
                this.toolBox.AppSelectedEvent();
                this.toolBox.Visible = true;
                // Mono loses "keep above" when the toolbox is hidden and shown again and ignores
                // TopMost = true while it already holds true: false first makes it ask again.
                this.toolBox.TopMost = false;
                this.toolBox.TopMost = true;

                this.Activate();

                this.restartSelectedStopwatch("細かい設定");


                // A non-empty path means the host wants that document opened. _isShowDialog holds
                // back pen and host events while isSaveDST may ask about unsaved pages and
                // OpenFile loads.
                if (!string.IsNullOrEmpty(openFilePath))
                {
                    _isShowDialog = true;
                    // If the user cancels or the save fails, the document is not opened; the
                    // thumbnail view is shown instead and the drawing window is hidden.
                    if (this.isSaveDST())
                    {
                        this.restartSelectedStopwatch("isSaveDST");
                        this.OpenFile(openFilePath);
                        Trace.WriteLine("penListener_AppSelectedEvent toolBox.Invoke");

                        this.restartSelectedStopwatch("OpenFile");


                        // After a load that produced pages, the toolbox switches to presentation
                        // mode while fully transparent. The finally block restores its client size
                        // and opacity even if the switch throws.
                        if (this.canvasView.CanvasList != null && this.canvasView.CanvasList.Count > 0)
                        {
                            try
                            {
                                this.toolBox.Opacity = 0;
                                this.toolBox.btnPreseMode_Click(null, null);
                                this.toolBox.setDefaultIcon();
                            }
                            finally
                            {
                                this.toolBox.ClientSize = this.toolBox._clientSize;
                                this.toolBox.Opacity = 100;
                            }

                        }

                        this.restartSelectedStopwatch("btnPreseMode_Click");
                    }
                    else
                    {
                        this.toolBox.Activated -= new EventHandler(toolBox_Activated);
                        this.toolBox.btnThumbnail_Click(null, null);
                        this.restartSelectedStopwatch("btnThumbnail_Click");

                        this.Visible = false;
                    }

                    this._isShowDialog = false;
                    _isFileOpened = true;
                }
                else
                {
                    this.toolBox.Activated -= new EventHandler(toolBox_Activated);
                    this.toolBox.btnThumbnail_Click(null, null);
                    this.restartSelectedStopwatch("btnThumbnail_Click");
                    this.Visible = false;
                }
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "penListener_AppSelectedEvent : " + e.Message);
            }
            finally
            {
                // Whatever happened, the activation handler is attached again, and the thumbnail
                // form if open, otherwise the toolbox, is forced to the foreground and focused.
                this.toolBox.setAlwaysEnabledBtn();
                this.toolBox.ToolBoxActivated += new EventHandler(toolBox_Activated);
                if (this.toolBox.thumbnail != null && !this.toolBox.thumbnail.IsDisposed)
                {
                    EmulationCtrl.SetWindowForceActive(this.toolBox.thumbnail.Handle);
                    this.toolBox.thumbnail.Focus();
                }
                else
                {
                    EmulationCtrl.SetWindowForceActive(this.toolBox.Handle);
                    this.toolBox.Focus();
                }
                this.restartSelectedStopwatch("setAlwaysEnabledBtn");
            }
            #endregion
        }

        /// <summary>
        ///　横取アプリケーションがIconified物になった場合に呼び出すイベント
        /// </summary>
        private void penListener_IconifiedEvent()
        {
            // Unlike MinimizedEvent, this hides only the toolbox. _isIconified makes pen-up and
            // form closing treat the host as iconified, and _isFileOpened records whether the
            // drawing window was showing so that AppShownEvent can bring it back.
            try
            {
                this.toolBox.Invoke((MethodInvoker)delegate()
                {
                    this.toolBox.Visible = false;
                });

                this.Invoke((MethodInvoker)delegate()
                {
                    this._isIconified = true;
                    this._isFileOpened = this.Visible;
                });
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "penListener_IconifiedEvent : " + e.Message);
            }
        }

        /// <summary>
        ///　横取アプリケーションがMinimized物になった場合に呼び出すイベント
        /// </summary>
        private void penListener_MinimizedEvent()
        {
            try
            {
                // The drawing window's visibility is recorded before it is hidden, for
                // AppShownEvent; the toolbox is then hidden on its own thread.
                this.Invoke((MethodInvoker)delegate()
                {
                    Trace.WriteLine("Mini_isFileOpen1：" + _isFileOpened);
                    this._isFileOpened = this.Visible;
                    Trace.WriteLine("Mini_isFileOpen2：" + _isFileOpened);
                    this.Visible = false;
                });

                this.toolBox.Invoke((MethodInvoker)delegate()
                {
                    this.toolBox.Visible = false;
                });
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "penListener_MinimizedEvent : " + e.Message);
            }
        }

        private void penListener_AppShownEvent()
        {
            this.Invoke((MethodInvoker)delegate()
            {
                AppShownEvent();
            });
        }

        private void AppShownEvent()
        {
            // Clears the iconified flag and always shows the toolbox. The drawing window returns
            // only when pages exist and it was showing when the host went away; SetTopWindowTemp
            // then lifts it above other windows.
            try
            {
                Trace.WriteLine("AppShown isFileOpen：" + _isFileOpened);
                this.toolBox.ToolBoxActivated -= new EventHandler(toolBox_Activated);

                this.toolBox.Visible = true;
                this._isIconified = false;
                if (this.canvasView.CanvasList == null || this.canvasView.CanvasList.Count == 0 || !this._isFileOpened)
                {

                    this.Visible = false;
                }
                else
                {
                    this.Visible = true;

                    SetTopWindowTemp();
                }
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "penListener_AppShownEvent : " + e.Message);
            }
            finally
            {
                this.toolBox.ToolBoxActivated += new EventHandler(toolBox_Activated);
            }
        }

        /// <summary>
        /// 横取り先のアプリケーションのOPEN状態確認受付に呼び出すイベント
        /// True:OPEN中,False：非OPEN
        /// </summary>
        /// <returns></returns>
        private int penListener_IsMouseEmulationEvent(string penSerial, string page, int x, int y)
        {
            // Returns SUCCESS when the window is hidden or minimized, when a dialog is up, or when
            // the point is on the visible toolbox, a scroll bar or the visible toolbox sub-menu.
            // It returns CANCEL in every other case and ERROR only after an exception.
            try
            {
                // The current pen is recorded before any early return, so it is set on every path.
                ZCanvasProperties.setCurrentPen(penSerial);

                //最小化時、かprecse以外
                if (!this.Visible || this.WindowState == FormWindowState.Minimized)
                {
                    return CommonProperties.REMOTING_RET_SUCCESS;
                }

                if (_isShowDialog || toolBox.IsShowDialog)
                {
                    return CommonProperties.REMOTING_RET_SUCCESS;
                }

                bool isOnToolBox = (bool)this.toolBox.Invoke(new IsClientContainStateDelegate(IsClientContainState), new object[] { new Point(x, y), this.toolBox });
                if ((isOnToolBox && this.toolBox.Visible) || isOnScrollBar(x, y))
                {
                    return CommonProperties.REMOTING_RET_SUCCESS;
                }

                // SubMenuCtr is optional; when it is null, only the toolbox and scroll-bar tests
                // above apply.
                if (this.toolBox.SubMenuCtr != null)
                {
                    bool isOnSubMenu = (bool)this.toolBox.Invoke(new IsClientContainStateDelegate(IsClientContainState), new object[] { new Point(x, y), this.toolBox.SubMenuCtr });
                    Trace.WriteLine("onsubmenu : " + isOnSubMenu.ToString());
                    if (isOnSubMenu && this.toolBox.Visible)
                    {
                        return CommonProperties.REMOTING_RET_SUCCESS;
                    }
                }

                return CommonProperties.REMOTING_RET_CANCEL;
            }
            catch (Exception e)
            {
                Trace.WriteLine("penListener_MinimizedEvent : " + e.Message);
                return CommonProperties.REMOTING_RET_ERROR;
            }
        }

        private void penListener_PenUpEvent(string penSerial, string page, int x, int y)
        {
            // Forwards the lift to the listener chosen at this pen's pen-down, so the lookup needs
            // that earlier entry. The stroke controller is then dropped, and in select state the
            // form is activated again.
            this._penListeners[penSerial].PenUp(penSerial, page, x, y);
            if (this.penCanvasControllers.ContainsKey(penSerial))
            {
                this.penCanvasControllers.Remove(penSerial);
            }

            if (ZCanvasProperties.CanvasState is ZCanvasStateSelect)
            {
                Activate();
            }
        }

        private void penListener_PenMoveEvent(string penSerial, string page, int x, int y)
        {
            this._penListeners[penSerial].PenMove(penSerial, page, x, y);
        }

        private void penListener_PenDownEvent(string penSerial, string page, int x, int y)
        {
            // Membership of the page in the settings' ProjectorSheet list decides between
            // projector and presentation handling. The choice is made once per pen-down and stored
            // per serial for the following moves and the pen-up.
            ZCanvasProperties.setCurrentPen(penSerial);

            if (this._adapterInfo.ProjectorSheet.Contains(page))
            {
                this._penListeners[penSerial] = this._projePenListener;
            }
            else
            {
                this._penListeners[penSerial] = this._presePenListener;
            }

            this._penListeners[penSerial].PenDown(penSerial, page, x, y);
        }


        #endregion
        private void restartStopwatch(string strName)
        {
        }

        private void restartSelectedStopwatch(string strName)
        {
        }

        /// <summary>
        /// Startup runs here, not in the constructor. If any step throws, the catch block shows a
        /// startup error and closes the form.
        /// </summary>
        private void MainDesktopForm_Load(object sender, EventArgs e)
        {
            // Mono raises Load again each time ShowInTaskbar recreates the window handle; the form
            // loads once.
            if (this.toolBox != null)
            {
                return;
            }
            try
            {
                //起動ログ
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD,"==================== " + MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_LOGAPPSTART) + " ====================");
                restartStopwatch("起動ログ");
                this.MinimumSize = new Size(320, 240);
                
                printDocument1.DocumentName = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_PRINTNAME);
                printDocument1.PrintController = new StandardPrintController();

                //ﾚｲｱｳﾄ改善
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
                this.setHide();


                restartStopwatch("細かい設定");

                // Order matters here. The toolbox is created before appSettiongsLoad, which reads
                // its width and sets its position. The _adapterInfo built in that call is then
                // read by the default operation file load and by CreateToolBox, and
                // initPenListener must run before CreateToolBox, which sets
                // _penListener.isPenReceive.
                toolBox = new ToolBox(Screen.GetWorkingArea(this).Location, Screen.GetWorkingArea(this).Size);
                restartStopwatch("ToolBox new");
                
                // appSettiongsLoad only logs its own failures. _adapterInfo can then stay null,
                // and its use on the next line falls into the catch below.
                this.appSettiongsLoad();

                // When the default toolbox settings load, their user areas and target application
                // become the defaults for m_Actions. On failure only a log entry is written and
                // startup continues.
                if (AppConfig.DefaultOperateSettingFileLoad(CommonProperties.Path_DefaultTBXml, this._adapterInfo.DocCameraSheet))
                {
                    m_Actions.DefaultUserAreaInfo = PADFileInfo.DeafultUserAreaInfo;
                    m_Actions.DefaultTarget = AppConfig.DefaultTargetApplication;
                }
                else
                {
                    MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, 
                        MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SETFILE_READ) + 
                        "[" + CommonProperties.Dir_MouseCtrl + "]");
                }

                m_Actions.UserAreaInfo = PADFileInfo.UserAreaInfo;
                restartStopwatch("デフォルト動作定義ファイル読み込み");

                this.initPenListener();
                restartStopwatch("initPenListener");


                // These subscriptions need CanvasList to exist already. DSTSaveEvent writes a
                // backup whenever the list raises it.
                this.canvasView.PageChanged += new ChangedEventHandler(canvasView_PageChanged);
                this.canvasView.shapeBtnUnSelect += new ChangedEventHandler(canvasView_shapeBtnUnSelect);
                this.canvasView.CanvasList.DSTSaveEvent += new EventHandler(DSTSaveEvent);

                restartStopwatch("canvasView Event");

                this.CreateToolBox();

                PenCursorGuide.GetInstance();
                PenCursorGuide.GetInstance().Initialize(MessageProperties.GetMessage(MessageProperties.MSG_KEYRC_RIGHTCLICK));
                
                restartStopwatch("CreateToolBox");

                EmulationCtrl.SendMessageLoad();
            }
            catch (Exception ex)
            {
                // A startup failure is shown without an owner window, and the form closes, which
                // runs the FormClosed cleanup and exits the application.
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_STARTUP) + Environment.NewLine + ex.Message);
                this.Close();
            }
        }

        private void MainDesktopForm_Shown(object sender, EventArgs e)
        {
            // The form is created fully transparent (Opacity 0 in InitializeComponent) and becomes
            // opaque only here, after it has been shown once.
            this.Opacity = 100;
        }

        private void appSettiongsLoad()
        {
            try
            {
                // Default toolbox position: right edge of the work area, and vertically half its
                // height minus a fixed offset. For example, a work area at (0, 0) sized 1920 by
                // 1040 with an 80-pixel-wide toolbox gives x = 1840 and y = 520 -
                // ADAPTER_APP_STANDARD_POS.
                Point clientToMonitor = Screen.GetWorkingArea(this).Location;
                Size monitor = Screen.GetWorkingArea(this).Size;
                int _formHLocation = clientToMonitor.X + monitor.Width - this.toolBox.Width;
                int _formVLocation = clientToMonitor.Y + ((monitor.Height / 2) - CommonProperties.ADAPTER_APP_STANDARD_POS);

                // Settings live in a per-adapter folder. When the file is missing, a template of
                // the same name next to the calling assembly is copied in; if there is no
                // template, the path is still passed on.
                string _appInfoDir = Path.Combine(CommonProperties.Dir_AppInfo, CommonProperties.ADAPTER_FLDKEY + "3");
                    
                string _dataFilePath = Path.Combine(_appInfoDir, "AppSettings_DD.xml");
                if (!File.Exists(_dataFilePath))
                {
                    if (!Directory.Exists(_appInfoDir))
                    {
                        Directory.CreateDirectory(_appInfoDir);
                    }

                    string _templatePath = System.Reflection.Assembly.GetCallingAssembly().Location;
                    string _templateFilePath = Path.Combine(Path.GetDirectoryName(_templatePath), "AppSettings_DD.xml");

                    if (File.Exists(_templateFilePath))
                    {
                        File.Copy(_templateFilePath, _dataFilePath);
                    }
                }

                restartStopwatch("アプリケーション全体設定ファイルコピー");

                // The computed position and the file path go to AdapterInfo_dd. Its values then
                // set the global base zoom, quality, minimum and handle sizes, and the dialogs'
                // start folder.
                _adapterInfo = new AdapterInfo_dd(new Point(_formHLocation, _formVLocation), _dataFilePath);
                ZCanvasProperties.BaseZoom = this._adapterInfo.Basezoom;
                CommonProperties.quality = _adapterInfo.Quality;
                CommonProperties.minsize = _adapterInfo.Minsize;
                CommonProperties.handlesize = _adapterInfo.Handlesize;

                _dstDir = this._adapterInfo.OpenDirectory;

                restartStopwatch("アプリケーション全体設定ファイル読み込み");

                // The toolbox takes its position and its form type from the loaded settings.
                this.toolBox.FormVLocation = this._adapterInfo.FormVLocation;
                this.toolBox.FormHLocation = this._adapterInfo.FormHLocation;
                this.toolBox.btnFormTypeChange_Click(this._adapterInfo.BtnFtypeChange);

                restartStopwatch("toolbox 表示位置設定");
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD,
                    MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_ASFILE_READ) +
                    "[AppSettings_DD.xml]" + e.Message);
            }
        }

        /// <summary>
        /// Only _penListener is connected to the pen source. The other two listeners receive events
        /// only when the routing handlers call their PenDown, PenMove and PenUp.
        /// </summary>
        private void initPenListener()
        {
            this._penListener = new PenListener();
            this._penListener.PenDownEvent += new PenDownEventHandler(this.penListener_PenDownEvent);
            this._penListener.PenMoveEvent += new PenMoveEventHandler(this.penListener_PenMoveEvent);
            this._penListener.PenUpEvent += new PenUpEventHandler(this.penListener_PenUpEvent);

            this._penListener.AppClosedEvent += new AppClosedEventHandler(this.penListener_AppClosedEvent);
            this._penListener.AppNotSelectedEvent += new AppNotSelectedEventHandler(this.penListener_AppNotSelectedEvent);
            this._penListener.AppSavedEvent += new AppSavedEventHandler(this.penListener_AppSavedEvent);
            this._penListener.AppSelectedEvent += new AppSelectedEventHandler(this.penListener_AppSelectedEvent);
            this._penListener.IconifiedEvent += new IconifiedEventHandler(this.penListener_IconifiedEvent);
            this._penListener.IsMouseEmulationEvent += new IsMouseEmulationEventHandler(this.penListener_IsMouseEmulationEvent);
            this._penListener.MinimizedEvent += new MinimizedEventHandler(this.penListener_MinimizedEvent);
            this._penListener.AppShownEvent += new AppShownEventHandler(this.penListener_AppShownEvent);


            this._projePenListener = new PresePenListener();
            this._projePenListener.PenDownEvent += new PenDownEventHandler(this.projePenListener_PenDownEvent);
            this._projePenListener.PenMoveEvent += new PenMoveEventHandler(this.projePenListener_PenMoveEvent);
            this._projePenListener.PenUpEvent += new PenUpEventHandler(this.projePenListener_PenUpEvent);

            this._presePenListener = new PresePenListener();
            this._presePenListener.PenDownEvent += new PenDownEventHandler(this.presePenListener_PenDownEvent);
            this._presePenListener.PenMoveEvent += new PenMoveEventHandler(this.presePenListener_PenMoveEvent);
            this._presePenListener.PenUpEvent += new PenUpEventHandler(this.presePenListener_PenUpEvent);
        }
        
        #region ツールボックスのイベント

        private void toolBox_PreseModeClick(object sender, EventArgs e)
        {
            //実物投影機を切り替えた時は、ペンが操作できなくなる。そのため、設定を追加。
            _penListener.isPenReceive = true;
            //オブジェクトが存在するか(新規DSTでない)
            if (canvasView.GetSelectedCanvas() != null)
            {
                showWindow();
                (ZCanvasProperties.CanvasState as ZCanvasStatePrese).CanvasView = this.canvasView;
            }
        }

        private void showWindow()
        {
            bool firstSideON = false;

            // ShowInTaskbar is set before Show, and the window is maximized after showing. TopMost
            // is cleared and set again so that the toolbox is restacked above the drawing window.
            ShowInTaskbar = true;
            Show();

            WindowState = FormWindowState.Maximized;
            toolBox.TopMost = false;
            toolBox.TopMost = true;

            if (firstSideON)
            {
                this.toolBox.Location = this.toolBox.BeforeLocation;
            }
        }



        void canvasView_PageChanged()
        {
            // Keeps the toolbox bound to whichever canvas the view now shows.
            toolBox.Canvas = canvasView.GetSelectedCanvas();
        }

        void canvasView_shapeBtnUnSelect()
        {
            // Clears the toolbox's shape-button selection when the canvas view asks for it.
            toolBox.setBtnShapesUnSelect();
        }

        /// <summary>
        /// desktopアダプタ非表示
        /// </summary>
        private void setHide()
        {
            // Used both at startup and after close: the window leaves the taskbar and the screen.
            ShowInTaskbar = false;
            this.Visible = false;
        }

        private void toolBox_Activated(object sender, EventArgs e)
        {
            // Whenever the toolbox is activated, the host window is restored, except when no host
            // window is known yet or a capture is running. DoEvents lets the restore be processed
            // before the handler returns.
            if(ZCanvasProperties.coreHandle != IntPtr.Zero && this._isNewCapture == false)
            {
                EmulationCtrl.SendMessageRestore(ZCanvasProperties.coreHandle);
                Application.DoEvents();
            }
        }


        private void CreateToolBox()
        {
            // Every toolbox command is routed to a handler in this form before the toolbox is
            // shown.
            toolBox.PreseModeClick += new EventHandler(toolBox_PreseModeClick);
            toolBox.CloseClick += new EventHandler(toolBox_CloseClick);
            toolBox.OpenFileClick += new EventHandler(toolBox_OpenFileClick);
            toolBox.SaveImageClick += new EventHandler(toolBox_SaveImageClick);
            toolBox.SaveAllImageClick += new EventHandler(toolBox_SaveAllImageClick);
            toolBox.SaveAllClick += new EventHandler(toolBox_SaveAllClick);
            toolBox.PrintClick += new EventHandler(toolBox_PrintClick);
            toolBox.MagnifyClick += new EventHandler(toolBox_MagnifyClick);
            toolBox.ReduceClick += new EventHandler(toolBox_ReduceClick);
            toolBox.DustBoxClick += new EventHandler(toolBox_DustBoxClick);
            toolBox.ClearPageClick += new EventHandler(toolBox_ClearPageClick);
            toolBox.ClearAllClick += new EventHandler(toolBox_ClearAllClick);
            toolBox.DeletePageClick += new EventHandler(toolBox_DeletePageClick);
            toolBox.thumbnail_Click += new EventHandler(toolBox_thumbnailClick);
            toolBox.thumbnail_Closing += new EventHandler(toolBox_thumbnailClosing);
            toolBox.thumbnail_ExistCaptureClick += new EventHandler(thumbnail_ExistCaptureClick);
            toolBox.thumbnail_NewCaptureClick += new EventHandler(thumbnail_NewCaptureClick);
            toolBox.ToolBoxActivated += new EventHandler(toolBox_Activated);

            toolBox.Owner = this;

            m_Actions.ActionToolBoxEvent += new EventHandler(this.toolBox.m_Actions_ActionToolBoxEvent);


            // The presentation-mode button reflects whether the drawing window is visible at this
            // point, which is false right after setHide in Load.
            this.toolBox.setBtnPreseMode(this.Visible);
            if (!this._adapterInfo.BtnFtypeVisible)
            {
                this.toolBox.setBtnFTCNotVisible();
            }


            toolBox.Show();
            toolBox.BringToFront();
            toolBox.Owner = this;


            // Pen reception starts only once the toolbox exists and is wired.
            _penListener.isPenReceive = true;
        }

        private void toolBox_thumbnailClick(object sender, EventArgs e)
        {
            // Opening the thumbnail view hides the drawing window and resets the zoom to 100%.
            this.Visible = false;
            canvasView.Zoom = 1.0f;
        }

        void toolBox_thumbnailClosing(object sender, EventArgs e)
        {
            // IsMainFormVisible decides whether closing the thumbnail view goes back to the
            // drawing window. It does so only when pages exist; in every other case the drawing
            // window stays hidden.
            if (this.toolBox.thumbnail.IsMainFormVisible)
            {
                if (this.canvasView.CanvasList != null && this.canvasView.CanvasList.Count > 0)
                {
                    this.toolBox.IsPreseMode = true;
                    this.toolBox.setDefaultIcon();
                    // Returning from thumbnails always restarts at 100% in presentation mode with
                    // default icons, and the window is maximized again before the toolbox is
                    // restacked and this form is activated.
                    this.canvasView.Zoom = 1.0f;
                    this.toolBox.TopMost = true;
                    this.Visible = true;
                    // Mono shows a hidden maximised form again in its normal bounds.
                    this.WindowState = FormWindowState.Maximized;
                    // Asked again after the maximise: mapped at screen size and focused first, the
                    // drawing window counts as full screen to openbox and stays above the toolbox.
                    this.toolBox.TopMost = false;
                    this.toolBox.TopMost = true;
                    this.Activate();
                }
                else
                {
                    this.Visible = false;
                }
            }
            else
            {
                this.Visible = false;
            }
        }

        private void thumbnail_ExistCaptureClick(object sender, EventArgs e)
        {
            try
            {
                // The clicked thumbnail control's Name holds the page address used to look up the
                // canvas.
                Control ctrl = sender as Control;
                string selectPage = ctrl.Name;

                ZCanvas capture = this.canvasView.CanvasList.Find(selectPage);
                if (capture == null)
                {
                    MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, selectPage + " Page not found.");
                    return;
                }

                // Find with a ZCanvas returns its list index. The view switches pages on its own
                // thread only when a different page is asked for, and the finally block re-enables
                // the host on every path, including the early return above.
                int index = this.canvasView.CanvasList.Find(capture);
                if (this.canvasView.SelectedCanvasIndex != index)
                {
                    EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                    this.canvasView.Invoke((MethodInvoker)delegate()
                    {
                        this.canvasView.SetSelectedCanvas(index);
                    });
                }
            }
            catch (Exception ex)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PAGE_DISPLAY) + Environment.NewLine + ex.Message);
            }
            finally
            {
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
        }

        private void thumbnail_NewCaptureClick(object sender, EventArgs e)
        {
            // The flag is raised first so that toolbox activations during the capture do not
            // restore the host; every exit path below clears it again.
            this._isNewCapture = true;

            try
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);

                // getUnusedPageAddr picks the slot for the new page. A slot that already has a
                // capture time other than DateTime.MinValue is freed with DeletePage first, and if
                // that fails the capture is abandoned with the host re-enabled.
                string newPageAddr = ZCanvasProperties.getUnusedPageAddr();
                if (ZCanvasProperties.capturePages[newPageAddr] != DateTime.MinValue)
                {
                    if (!this.DeletePage(newPageAddr))
                    {
                        this._isNewCapture = false;
                        EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                        return;
                    }
                }


                // With no document open, a work folder for the default document name is created,
                // and that name becomes the view name and part of the window title.
                if (string.IsNullOrEmpty(ZCanvasProperties.WORK_DIR))
                {
                    string documentName = GetWorkDirPath(MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_DEFAULTDSTNAME));
                    CreateWorkDir(documentName);
                    this.canvasView.Name = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_DEFAULTDSTNAME);
                    this.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_OPENSTAGE) + " - " +
                                        FormToolTip.GetTopMessage(FormToolTip_dd.TT_DD_KEY_MAINWINTITLE) +
                                        " - " + this.canvasView.Name;
                }

                string pngPath = Path.Combine(ZCanvasProperties.WORK_DIR, newPageAddr + ".png");

                // Both windows turn transparent and the host is minimized; DoEvents lets these
                // changes take effect before the worker copies the screen.
                this.Opacity = 0;
                this.toolBox.Opacity = 0;
                this.toolBox.setToolTipActive(false);
                if (ZCanvasProperties.coreHandle != IntPtr.Zero)
                {
                    EmulationCtrl.SendMessageMinimize(ZCanvasProperties.coreHandle);
                }
                Application.DoEvents();

                CaptureInfo captureInfo = new CaptureInfo();
                captureInfo.pngPath = pngPath;
                captureInfo.pageAddress = newPageAddr;

                // The capture runs on a BackgroundWorker. RunWorkerCompleted is raised back on the
                // UI thread, where the windows are restored and the page is added.
                BackgroundWorker bk = new BackgroundWorker();
                bk.DoWork += new DoWorkEventHandler(bk_DoWork);
                bk.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bk_RunWorkerCompleted);
                bk.RunWorkerAsync(captureInfo);
            }
            catch (Exception ex)
            {
                // On a failure before the worker starts, the host is restored and re-enabled here,
                // because RunWorkerCompleted will not run.
                if (ZCanvasProperties.coreHandle != IntPtr.Zero)
                {
                    EmulationCtrl.SendMessageRestore(ZCanvasProperties.coreHandle);
                    Application.DoEvents();
                }
                this._isNewCapture = false;
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_NEWPAGE) + Environment.NewLine + ex.Message);
            }

        }

        void bk_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether or not the capture failed. The host is restored, the page is created
            // only on success, and the windows, tooltips, host input and _isNewCapture are put
            // back in every case.
            CaptureInfo captureInfo = (CaptureInfo)e.Result;
            if (ZCanvasProperties.coreHandle != IntPtr.Zero)
            {
                EmulationCtrl.SendMessageRestore(ZCanvasProperties.coreHandle);
                Application.DoEvents();
            }
            if (captureInfo.hasError)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_NEWPAGE) + Environment.NewLine + captureInfo.errorMessage);
                Trace.WriteLine("captureInfo has error");
            }
            else
            {
                this.createNewCaptureImage(captureInfo.imgSize, captureInfo.pngPath, captureInfo.pageAddress);
            }
            this.toolBox.ClientSize = this.toolBox._clientSize;
            this.toolBox.Opacity = 1;
            this.toolBox.setToolTipActive(true);
            this.Opacity = 1;

            EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);


            this._isNewCapture = false;

        }

        void bk_DoWork(object sender, DoWorkEventArgs e)
        {
            CaptureInfo captureInfo = (CaptureInfo)e.Argument;
            try
            {
                // The two-second pause gives the minimized and transparent windows time to leave
                // the screen before it is copied.
                System.Threading.Thread.Sleep(2000);

                // Only the primary screen is captured, at its full bounds from its origin, and the
                // image is saved as PNG to the page's path in the work folder. The bitmap is
                // disposed on both success and failure.
                Bitmap bmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                try
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.CopyFromScreen(new Point(0, 0), new Point(0, 0), bmp.Size);
                        bmp.Save(captureInfo.pngPath, System.Drawing.Imaging.ImageFormat.Png);
                        captureInfo.imgSize = bmp.Size;
                    }
                }
                finally
                {
                    bmp.Dispose();
                }
                captureInfo.hasError = false;
                e.Result = captureInfo;
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown: the error text travels back in the result for
                // RunWorkerCompleted to show.
                captureInfo.hasError = true;
                captureInfo.errorMessage = ex.Message;
                e.Result = captureInfo;
            }
        }

        private void createNewCaptureImage(Size imageSize, string pngPath, string pageAddress)
        {
            // The new page takes the selected canvas's zoom, or the view's zoom when no canvas is
            // selected.
            float zoom = this.canvasView.GetSelectedCanvas() == null ? this.canvasView.Zoom : this.canvasView.GetSelectedCanvas().Zoom;
            // Whether this is the first page is decided before the page is added.
            bool isFarstPage = this.canvasView.CanvasList.Count == 0 ? true : false;
            this.createNewCapturePage(imageSize, pngPath, zoom, pageAddress);
            // If the first capture is made while the drawing window is not showing in presentation
            // mode, the toolbox is switched into presentation mode and its icons are reset.
            if (!this.Visible || this.WindowState == FormWindowState.Minimized || !this.toolBox.IsPreseMode)
            {
                if (isFarstPage)
                {
                    this.toolBox.btnPreseMode_Click(null, null);
                    //初期化
                    this.toolBox.setDefaultIcon();
                }
            }
        }

        /// <summary>
        /// 新ページを作成する。
        /// </summary>
        /// <param name="imageSize"></param>
        /// <param name="imagePath"></param>
        /// <param name="canvasZoom"></param>
        private void createNewCapturePage(Size imageSize, string imagePath, float canvasZoom, String pageAddress)
        {
            // Pen reception pauses while the canvas list changes, and the finally block turns it
            // back on even if creation throws.
            _penListener.isPenReceive = false;
            try
            {
                ZCanvas newCanvas = this.canvasView.CreateNewCaptureCanvas(pageAddress, imagePath, imageSize, canvasZoom, new Size(0, 0));
                ZCanvasProperties.IsUpdate = true;
                this.canvasView.CanvasList.Add(newCanvas);
                this.canvasView.SetSelectedCanvas(this.canvasView.CanvasList.Find(newCanvas));
                // CanvasIndex is the 1-based position; for example, a canvas at list index 2 gets
                // 3.
                this.canvasView.CanvasList[this.canvasView.CanvasList.Find(newCanvas)].CanvasIndex = this.canvasView.CanvasList.Find(newCanvas) + 1;
                // The capture time marks the address as used; SaveDST orders the pages by these
                // times.
                ZCanvasProperties.capturePages[pageAddress] = DateTime.Now;
            }
            finally
            {
                _penListener.isPenReceive = true;
            }
        }

        private void toolBox_DeletePageClick(object sender, EventArgs e)
        {
            try
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);

                if (MessageProperties.ShowQuestMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_PAGEDEL), MessageBoxButtons.OKCancel, this) == DialogResult.Cancel)
                {
                    return;
                }

                // After confirmation, the selected page is deleted. The finally block re-enables
                // the host also when the user cancels.
                string delPageAddr = this.canvasView.GetSelectedCanvas().PageName;
                DeletePage(delPageAddr);
            }
            finally
            {
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
        }

        private bool DeletePage(string delPageAddr)
        {
            try
            {
                // Both the page image and its .bin data in the work folder are removed if present,
                // before the canvas itself is removed on the UI thread and its address is
                // released.
                string pngpath = Path.Combine(ZCanvasProperties.WORK_DIR, delPageAddr + ".png");
                if (File.Exists(pngpath))
                {
                    File.Delete(pngpath);
                }
                pngpath = Path.Combine(ZCanvasProperties.WORK_DIR, delPageAddr + ".bin");
                if (File.Exists(pngpath))
                {
                    File.Delete(pngpath);
                }
                this.Invoke(new DeletePageDelegate(this.canvasView.DeletePage), new object[] { delPageAddr });

                ZCanvasProperties.deleteNewPages(delPageAddr);

                // Deleting the last page closes the document: the work folder is forgotten, zoom
                // and toolbox are reset, and the drawing window is hidden.
                if (this.canvasView.CanvasList == null || this.canvasView.CanvasList.Count == 0)
                {
                    ZCanvasProperties.WORK_DIR = null;
                    this.canvasView.Zoom = 1.0f;
                    this.toolBox.Canvas = null;
                    this.toolBox.IsPreseMode = false;
                    this.Visible = false;
                }
                ZCanvasProperties.IsUpdate = true;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is shown and reported as false, which thumbnail_NewCaptureClick uses
                // to abandon a capture.
                MessageProperties.ShowErrorMessage(IntPtr.Zero, "DeletePageError:" + Environment.NewLine + ex.Message);
                return false;
            }
        }

        private void toolBox_ClearAllClick(object sender, EventArgs e)
        {
            try
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);

                if (MessageProperties.ShowQuestMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_ALLCLEAR), MessageBoxButtons.OKCancel, this) == DialogResult.Cancel)
                {
                    return;
                }

                // After confirmation, every page's drawing is cleared and the document is marked
                // as changed.
                foreach (ZCanvas canvas in this.canvasView.CanvasList)
                {
                    canvas.Clear();
                }

                ZCanvasProperties.IsUpdate = true;
            }
            finally
            {
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
        }

        private void toolBox_DustBoxClick(object sender, EventArgs e)
        {
            // Sets the dust box's buttons. Clear page is enabled only when the selected page has
            // shapes, and clear all when any page has them; when the selected page has shapes, the
            // other pages are not scanned.
            bool canvasShape = false;
            bool allCanvasShape = false;

            // アクティブなページに図形が存在するか
            if (this.canvasView.GetSelectedCanvas().isExistShapes())
            {
                canvasShape = true;
                allCanvasShape = true;
            }
            else
            {
                // 他のページで図形が見つかるまで
                foreach (ZCanvas pageCanvas in this.canvasView.CanvasList)
                {
                    if (pageCanvas.isExistShapes())
                    {
                        allCanvasShape = true;
                        break;
                    }
                }
            }

            toolBox.toolBoxDust.btnClearPageEnabled = canvasShape;
            toolBox.toolBoxDust.btnClearAllEnabled = allCanvasShape;
        }

        private void toolBox_ClearPageClick(object sender, EventArgs e)
        {
            try
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);

                // After confirmation, only the selected page is cleared, and the document is
                // marked as changed only if a page was selected.
                if (MessageProperties.ShowQuestMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_PAGECLEAR), MessageBoxButtons.OKCancel, this) == DialogResult.Cancel)
                {
                    return;
                }

                ZCanvas canvas = this.canvasView.GetSelectedCanvas();
                if (canvas != null)
                {
                    canvas.Clear();
                    ZCanvasProperties.IsUpdate = true;
                }
            }
            finally
            {
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
        }

        private void toolBox_ReduceClick(object sender, EventArgs e)
        {
            // A screenshot of the work area is set as the form background while the canvas is
            // hidden and re-zoomed, so the screen does not show an empty form in between; the
            // bitmap is disposed afterwards.
            Rectangle s = Screen.GetWorkingArea(this);
            Bitmap bitmap = new Bitmap(s.Width, s.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(new Point(), new Point(), bitmap.Size);
            }

            if (this.BackgroundImage != null)
            {
                this.BackgroundImage.Dispose();
            }

            this.BackgroundImage = null;
            this.BackgroundImage = bitmap;
            // A call with null sender and args first stores the selected canvas's current scroll
            // position.
            if (sender == null && e == null)
            {
                this.canvasView.CanvasList[this.canvasView.SelectedCanvasIndex].CurrentScrollPoint = this.canvasView.CanvasPanel.AutoScrollPosition;
            }

            // Steps one entry down zoomList. For example, with the zoom equal to zoomList[2], the
            // index becomes 1 and zoomList[1] is applied. At zoomList[0] the index is -1 and the
            // zoom is unchanged; a zoom not in the list leaves the index at 0, so zoomList[0] is
            // applied.
            int index = 0;
            for (int i = 0; i < ZCanvasProperties.zoomList.Length; i++)
            {
                if (this.canvasView.Zoom == ZCanvasProperties.zoomList[i])
                {
                    index = i - 1;
                    break;
                }
            }

            //変更処理
            this.BackColor = this.canvasView.BackColor;
            //隠し処理（ツールボックス・キャンパス）
            this.toolBox.Enabled = false;
            this.canvasView.Visible = false;
            //Zoom倍率変更
            if (index >= 0)
            {
                this.canvasView.Zoom = ZCanvasProperties.zoomList[index];
            }

            // 表示処理（ツールボックス・キャンパス）
            this.canvasView.Visible = true;
            this.toolBox.Enabled = true;
            this.toolBox.Refresh();
            //メモリクリア処理
            if (this.BackgroundImage != null)
            {
                this.BackgroundImage.Dispose();
            }

            this.BackgroundImage = null;
        }

        private void toolBox_MagnifyClick(object sender, EventArgs e)
        {
            Rectangle s = Screen.GetWorkingArea(this);
            Bitmap bitmap = new Bitmap(s.Width, s.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(new Point(), new Point(), bitmap.Size);
            }

            if (this.BackgroundImage != null)
            {
                this.BackgroundImage.Dispose();
            }

            this.BackgroundImage = null;
            this.BackgroundImage = bitmap;
            if (sender == null && e == null)
            {
                this.canvasView.CanvasList[this.canvasView.SelectedCanvasIndex].CurrentScrollPoint = this.canvasView.CanvasPanel.AutoScrollPosition;
            }

            // Steps one entry up zoomList. At the last entry the index equals the length and the
            // zoom is unchanged; a zoom not in the list leaves the index at 0, so zoomList[0] is
            // applied. Unlike the reduce handler, the toolbox is not disabled here.
            int index = 0;
            for (int i = 0; i < ZCanvasProperties.zoomList.Length; i++)
            {
                if (this.canvasView.Zoom == ZCanvasProperties.zoomList[i])
                {
                    index = i + 1;
                    break;
                }
            }

            //変更処理
            this.BackColor = this.canvasView.BackColor;
            //隠し処理（ツールボックス・キャンパス）
            this.canvasView.Visible = false;
            //Zoom倍率変更
            if (index < ZCanvasProperties.zoomList.Length)
            {
                this.canvasView.Zoom = ZCanvasProperties.zoomList[index];
            }

            // 表示処理（ツールボックス・キャンパス）
            this.canvasView.Visible = true;
            //メモリクリア処理
            if (this.BackgroundImage != null)
            {
                this.BackgroundImage.Dispose();
            }

            this.BackgroundImage = null;
        }

        private void toolBox_CloseClick(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLine("toolBox_CloseClick : " + sender.ToString());

                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                // The close handler is called directly, so e must be a FormClosingEventArgs; that
                // handler reads its CloseReason and sets Cancel, which decides whether to shut
                // down.
                this.MainDesktopForm_FormClosing(sender, e as FormClosingEventArgs);
                if (!(e as FormClosingEventArgs).Cancel)
                {
                    toolBox.Dispose();
                    _penListener.PenListenerStop();
                    EmulationCtrl.SendMessageClose(ZCanvasProperties.coreHandle);
                    // The toolbox is disposed, the pen listener stops and the host is told to
                    // close. The FormClosing handler is then detached so that Close does not ask
                    // about saving a second time.
                    this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.MainDesktopForm_FormClosing);
                    this.Close();
                }
            }
            finally
            {
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
        }

        private void toolBox_SaveAllClick(object sender, EventArgs e)
        {
            // A call with null sender and args comes from isSaveDST, whose caller already manages
            // the host's enabled state, so the disable and enable messages are sent only for
            // toolbox clicks.
            if (sender != null && e != null)
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
            }
            string path = "";
            bool retValue = false;
            try
            {
                path = GetSaveFilePath(this.canvasView.Name);
                retValue = SaveDST(this.canvasView, path);
            }
            catch (Exception saveDstE)
            {
                this.showErrMsgSaved(saveDstE.Message);
            }

            // IsUpdate is cleared only after a successful save; isSaveDST reads it afterwards to
            // learn whether the save happened.
            if (retValue && ZCanvasProperties.IsUpdate)
            {
                ZCanvasProperties.IsUpdate = false;
            }

            // The host window is restored after the save, as if the toolbox had been activated.
            toolBox_Activated(sender, e);

            if (sender != null && e != null)
            {
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
            this.Focus();
            this.toolBox.Focus();
        }

        private void DSTSaveEvent(object sender, EventArgs e)
        {
            // Writes the current pages to the backup file in the temp folder with the host
            // disabled, and writes the sender's text to a log file there when a sender is given.
            EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
            this.SaveDST(this.canvasView, Path.Combine(Path.GetTempPath(), DSTBackUpName));
            if (sender != null)
                System.IO.File.WriteAllText(Path.Combine(Path.GetTempPath(), "InteractiveWhiteboardforDORDARIO.log"),sender.ToString(), Encoding.GetEncoding("shift_jis"));
            EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
        }

        private void toolBox_SaveAllImageClick(object sender, EventArgs e)
        {
            Thread prot = new Thread(new ThreadStart(ShowProgress));
            try
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                // Files are named from the chosen name, a time stamp and a 1-based page number.
                // For example, choosing lesson.png for three pages gives lesson_<time>_001.png to
                // lesson_<time>_003.png in the chosen folder.
                string time = "_" + DateTime.Now.ToString("HHmmssfff");
                saveFileDialog1.InitialDirectory = _dstDir;
                saveFileDialog1.DefaultExt = "png";
                saveFileDialog1.FileName = this.canvasView.Name;
                saveFileDialog1.Filter = @"png file(*.png)|*.png|jpg file(*.jpg)|*.jpg|bmp file(*.bmp)|*.bmp";
                _isShowDialog = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    _dstDir = Path.GetDirectoryName(saveFileDialog1.FileName);
                    _penListener.isPenReceive = false;
                    // The progress form is shown on its own thread. The loop waits, in one-second
                    // steps, until ShowProgress has replaced loadingForm with a visible instance.
                    prot.Start();
                    while (!this.loadingForm.Visible)
                    {
                        //ロード中フォーム表示までチラつき防止
                        System.Threading.Thread.Sleep(1000);
                    }

                    CanvasList list = this.canvasView.CanvasList;
                    for (int i = 0; i < list.Count; i++)
                    {
                        // The image is written by GDI+, which MONO_IOMAP does not reach: the separator is the platform's.
                        string path = string.Format("{0}{3}{1}{2}",
                            Path.GetDirectoryName(saveFileDialog1.FileName),
                            Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + time + "_" + string.Format("{0:000}", i + 1),
                            Path.GetExtension(saveFileDialog1.FileName), Path.DirectorySeparatorChar);
                        list[i].SavePageImage(path);
                    }
                }
            }
            catch (Exception ex)
            {
                this.showErrMsgSaved(ex.Message);
            }
            finally
            {
                // The finally block closes the progress form on the UI thread and restores pen
                // reception, the dialog flag and the host's input on every path.
                this.Invoke((MethodInvoker)delegate()
                {
                    loadingForm.Close();
                });
                this._penListener.isPenReceive = true;
                this._isShowDialog = false;
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                this.Focus();
                this.toolBox.Focus();
            }
        }

        private void toolBox_SaveImageClick(object sender, EventArgs e)
        {
            Thread prot = new Thread(new ThreadStart(ShowProgress));
            try
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = _dstDir;
                saveFileDialog1.DefaultExt = "png";
                // The suggested name ends with the time stamp and the 1-based number of the
                // selected page, for example lesson_<time>_002 when the second page is selected.
                saveFileDialog1.FileName = this.canvasView.Name + "_" + DateTime.Now.ToString("HHmmssfff") + "_" + string.Format("{0:000}", this.canvasView.SelectedCanvasIndex + 1);
                saveFileDialog1.Filter = @"png file(*.png)|*.png|jpg file(*.jpg)|*.jpg|bmp file(*.bmp)|*.bmp";
                _isShowDialog = true;
                if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    _dstDir = Path.GetDirectoryName(saveFileDialog1.FileName);
                    _penListener.isPenReceive = false;
                    prot.Start();
                    while (!this.loadingForm.Visible)
                    {
                        //ロード中フォーム表示までチラつき防止
                        System.Threading.Thread.Sleep(1000);
                    }
                    this.canvasView.GetSelectedCanvas().SavePageImage(saveFileDialog1.FileName);
                }
            }
            catch (Exception ex)
            {
                this.showErrMsgSaved(ex.Message);
            }
            finally
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    loadingForm.Close();
                });
                this._penListener.isPenReceive = true;
                this._isShowDialog = false;
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                this.Focus();
                this.toolBox.Focus();
            }
        }

        private void toolBox_PrintClick(object sender, EventArgs e)
        {
            try
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                PrintDialog pd = new PrintDialog();
                pd.Document = printDocument1;
                pd.AllowSomePages = true;
                // The dialog's page range runs from 1 to the page count, and the whole range is
                // preselected.
                pd.PrinterSettings.MinimumPage = 1;
                pd.PrinterSettings.MaximumPage = this.canvasView.CanvasList.Count;
                pd.PrinterSettings.FromPage = pd.PrinterSettings.MinimumPage;
                pd.PrinterSettings.ToPage = pd.PrinterSettings.MaximumPage;

                _isShowDialog = true;

                if (pd.ShowDialog(this) == DialogResult.OK)
                {
                    // Pen input is held off while the document prints; the catch block turns it
                    // back on if printing throws.
                    _penListener.isPenReceive = false;
                    printDocument1.Print();
                    _penListener.isPenReceive = true;
                }
            }
            catch (Exception ex)
            {
                _penListener.isPenReceive = true;
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PRINT) + Environment.NewLine + ex.Message);
            }
            finally
            {
                this._isShowDialog = false;
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
        }

        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // On the first page of a job with a page range, the cursor jumps to the range start.
            if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && currentPage == 1)
            {
                currentPage = e.PageSettings.PrinterSettings.FromPage;
            }

            // Each page is rendered to a temporary image, drawn onto the printer graphics and
            // deleted again.
            string savaPath = Path.Combine(Path.GetTempPath(), this.canvasView.Name + "_print_" + DateTime.Now.ToString("HHmmssfff") + "_" + string.Format("{0:000}", this.canvasView.SelectedCanvasIndex + 1));

            this.canvasView.CanvasList[currentPage - 1].SavePageImage(savaPath);

            // Mono's printer Graphics reports an empty VisibleClipBounds; the page bounds stand in for it.
            RectangleF printArea = e.Graphics.VisibleClipBounds.IsEmpty ? (RectangleF)e.PageBounds : e.Graphics.VisibleClipBounds;
            this.canvasView.CanvasList[currentPage - 1].DrawPageImage(e.Graphics, printArea, savaPath, currentPage == this.canvasView.SelectedCanvasIndex);

            File.Delete(savaPath);

            // Printing stops after the last page or at the range end, and the cursor is reset for
            // the next job. For example, with pages 3 to 4 of 5 selected, the first call prints
            // list index 2 and moves to page 4; the second prints index 3, sees ToPage 4 <= 4, and
            // stops.
            if (currentPage >= this.canvasView.CanvasList.Count
                || (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && e.PageSettings.PrinterSettings.ToPage <= currentPage))
            {
                e.HasMorePages = false;
                currentPage = 1;
            }
            else
            {
                e.HasMorePages = true;
                currentPage++;
            }
        }

        private void toolBox_OpenFileClick(object sender, EventArgs e)
        {
            try
            {
                // The activation handler is detached while the dialogs are open, so activating the
                // toolbox does not restore the host until the file is loaded; toolBox_Activated is
                // then called once explicitly.
                toolBox.ToolBoxActivated -= new EventHandler(toolBox_Activated);

                _isShowDialog = true;
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                ZCanvasProperties.restartStopwatch("SendMessageDisabled");
                if (this.isSaveDST())
                {
                    ZCanvasProperties.restartStopwatch("isSaveDST");
                    this.OpenFile();

                    ZCanvasProperties.restartStopwatch("OpenFile");

                    toolBox_Activated(sender, e);
                }


            }
            finally
            {
                toolBox.ToolBoxActivated += new EventHandler(toolBox_Activated);
                
                _isShowDialog = false;
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                ZCanvasProperties.restartStopwatch("SendMessageEnabled");
            }
        }

        public bool isSaveDST()
        {
            // Asks only when pages exist and have unsaved changes. Cancel returns false. Yes saves
            // through the save dialog and returns false if IsUpdate is still set, meaning the save
            // did not complete. No, or nothing to ask, returns true.
            if (this.canvasView.CanvasList != null && this.canvasView.CanvasList.Count > 0 && ZCanvasProperties.IsUpdate == true)
            {
                DialogResult ret = MessageProperties.ShowQuestMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_OPEN), MessageBoxButtons.YesNoCancel, this);
                if (ret == DialogResult.Cancel)
                {
                    return false;
                }
                else if (ret == DialogResult.Yes)
                {
                    //保存ﾀﾞｲｱﾛｸﾞを表示する処理
                    this.toolBox_SaveAllClick(null, null);
                    if (ZCanvasProperties.IsUpdate == true)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void ShowProgress()
        {
            // Runs on its own thread: a new ProcessingForm is shown modally there until another
            // thread closes it through Invoke.
            loadingForm = new ProcessingForm();
            loadingForm.ShowDialog();
        }

        public void OpenFile(String filePath)
        {
            Thread prot = new Thread(new ThreadStart(ShowProgress));
            string workTempBase = "";
            try
            {
                string openFilePath = null;
                // A missing file is reported through the catch below, with the path as the error
                // text.
                if (File.Exists(filePath))
                {
                    openFilePath = filePath;
                }
                else
                {
                    throw new Exception(filePath);
                }

                Cursor.Current = Cursors.WaitCursor;
                _penListener.isPenReceive = false;
                // Back to 100 % before the loading form pumps X events on its own thread: a
                // scrolled view makes Mono's ScrollWindow wait for an X event that thread takes.
                this.canvasView.Zoom = 1.0f;
                prot.Start();
                while (!this.loadingForm.Visible)
                {
                    //ロード中フォーム表示までチラつき防止
                    System.Threading.Thread.Sleep(1000);
                }
                #region Extract

                // The archive is first extracted into a fresh GUID-named temp folder with an image
                // subfolder. A failed extraction removes that folder and reports a read error, and
                // the current document stays untouched.
                workTempBase = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                try
                {
                    Directory.CreateDirectory(Path.Combine(workTempBase, "image"));
                    Unzip(openFilePath, workTempBase);
                }
                catch (Exception)
                {
                    try
                    {
                        Directory.Delete(workTempBase,true);
                    }
                    catch
                    {
                        //ignore
                    }
                    throw new Exception();
                }
                #endregion

                #region 旧作業ディレクトリ削除
                string errorString = "";
                string workDirOld = ZCanvasProperties.WORK_DIR;
                // GetWorkDirPath also sets ZCanvasProperties.WORK_DIR, which is why the previous
                // value was saved just above. An existing folder of the same name is cleared of
                // special attributes and deleted before the extracted folder is moved into its
                // place.
                string workDir = GetWorkDirPath(Path.GetFileNameWithoutExtension(openFilePath));
                if (Directory.Exists(workDir))
                {
                    if (Functions.SetDirAttributesNORMAL(workDir, ref errorString))
                    {
                        Directory.Delete(workDir, true);
                    }
                    else
                    { 
                        throw new Exception(errorString); 
                    }
                }

                #endregion
                Trace.WriteLine("Move to " + workDir);
                Directory.Move(workTempBase, workDir);

                if (File.Exists(Path.Combine(workDir, "paperinfo.xml")))
                {
                    m_pInfo = paperInfoControl.readPaperInfo(Path.Combine(workDir, "paperinfo.xml"));
                }

                // Pages are rebuilt from the PNG files in the new work folder; if no usable PNG is
                // found, the previous pages stay in the view.
                UpdateCanvasControl(Path.GetFileNameWithoutExtension(openFilePath), workDir);

                #region ロード成功後の処理
                // The previous document's work folder is removed only after the new one has
                // loaded, and only when it is a different folder.
                if (workDirOld != null && !workDir.Equals(workDirOld))
                {
                    if (Directory.Exists(workDirOld)
                        && Functions.SetDirAttributesNORMAL(workDirOld, ref errorString))
                    {
                        Directory.Delete(workDirOld, true);
                    }
                }

                this.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_OPENSTAGE) + " - " +
                                        FormToolTip.GetTopMessage(FormToolTip_dd.TT_DD_KEY_MAINWINTITLE) +
                                        " - " + Path.GetFileName(openFilePath);
                this.canvasView.GetSelectedCanvas().clearMouseEvent();
                ZCanvasProperties.IsUpdate = false;
                #endregion
                this.Invoke((MethodInvoker)delegate()
                {
                    loadingForm.Close();
                });
            }
            catch (Exception ex)
            {
                // On failure, the temp extraction folder is removed if it still exists, the
                // progress form is closed, pen reception resumes and a read error is shown.
                try
                {
                    if (!string.IsNullOrEmpty(workTempBase) && Directory.Exists(workTempBase))
                    {
                        Directory.Delete(workTempBase, true);
                    }
                }
                catch
                {
                    //ignore
                }
                this.Invoke((MethodInvoker)delegate()
                {
                    loadingForm.Close();
                });
                this._penListener.isPenReceive = true;
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DSTFILE_READ) + Environment.NewLine + ex.Message);
            }
        }

        private void OpenFile()
        {
            try
            {
                // Shows the open dialog and loads the chosen file; when the dialog is not
                // confirmed, nothing changes.
                string filePath = GetOpenFilePath();
                ZCanvasProperties.restartStopwatch("GetOpenFilePath");

                if (filePath == "")
                {
                    return;
                }
                _isShowDialog = true;

                OpenFile(filePath);
                _isShowDialog = false;
            }
            catch (Exception)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DSTFILE_READ));
            }
        }

        private void UpdateCanvasControl(string canvasName, string workdir)
        {
            // Collects the PNG files of the work folder, leaving out addresses in newPages and
            // docCameraPages, and orders them with PageAddressComparer.
            string[] _pngPaths = Directory.GetFiles(workdir, "*.png");
            SortedList<string, string> _pngAddr2Paths = new SortedList<string, string>(new PageAddressComparer());
            foreach (string pngPath in _pngPaths)
            {
                string pngName = Path.GetFileNameWithoutExtension(pngPath);
                if (!ZCanvasProperties.newPages.Contains(pngName) && !ZCanvasProperties.docCameraPages.Contains(pngName))
                {
                    _pngAddr2Paths.Add(pngName, pngPath);
                }
            }
            if (_pngAddr2Paths.Count == 0)
            {
                return;
            }

            // From here on, the view's pages, the new-page tracking and the document name are
            // replaced.
            this.canvasView.Clear();
            ZCanvasProperties.newPagesInit();
            this.canvasView.Name = canvasName;

            foreach (KeyValuePair<string, string> pngAddr2Path in _pngAddr2Paths)
            {
                // Loading stops once the page count reaches the number of capture slots, after an
                // information message shown on the UI thread with the progress form made
                // transparent meanwhile.
                if (this.canvasView.CanvasList.Count == ZCanvasProperties.capturePages.Count)
                {
                    this.Invoke((MethodInvoker)delegate()
                    {
                        loadingForm.Opacity = 0;
                        Trace.WriteLine("loadingForm.Visible "+loadingForm.Visible);
                        MessageProperties.ShowInfoMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_MAXCAPTURE));
                        loadingForm.Opacity = 100;
                        Trace.WriteLine("loadingForm.Visible " + loadingForm.Visible);
                    });
                    break;
                }
                string addr = Path.GetFileNameWithoutExtension(pngAddr2Path.Value);
                // A .bin file with the same address carries the page's saved drawing data; a page
                // without one is added as an image only.
                string[] binPaths = Directory.GetFiles(Path.GetDirectoryName(pngAddr2Path.Value), addr + ".bin");
                if (binPaths.Length != 0)
                { //bin有り
                    byte[] binBytes = File.ReadAllBytes(binPaths[0]);
                    this.canvasView.CanvasList.Add(pngAddr2Path.Value, binBytes);
                }
                else
                { //bin無し
                    this.canvasView.CanvasList.Add(pngAddr2Path.Value);
                }
                this.canvasView.CanvasList[this.canvasView.CanvasList.Count - 1].CanvasIndex = this.canvasView.CanvasList.Count;
                ZCanvas canvas = this.canvasView.CanvasList[this.canvasView.CanvasList.Count - 1];

                // Each page's base image size and fit zoom come from its PNG. The bitmap is
                // disposed even when writing the zoom file fails, which aborts the load.
                Bitmap bitmap = new Bitmap(canvas.OrgImagePath);
                try
                {
                    float zoom = this.canvasView.getImageZoom(bitmap.Size, new Size(0, 0));
                    canvas.setBaseImgSize(bitmap.Size, zoom);

                    if (!canvas.saveZoomFile())
                    {
                        throw new Exception();
                    }
                }
                finally
                {
                    bitmap.Dispose();
                }
                ZCanvasProperties.usedNewPages(addr);
                // The file's creation time becomes the page's capture time, which SaveDST later
                // uses to order pages.
                if (ZCanvasProperties.capturePages.ContainsKey(pngAddr2Path.Key))
                {
                    ZCanvasProperties.capturePages[pngAddr2Path.Key] = File.GetCreationTime(pngAddr2Path.Value);
                }
            }

            this.canvasView.Zoom = 1.0f;
            this.canvasView.SetSelectedCanvas(0);
        }

        private static bool IsSelectedCanvasFastPage(CanvasView canvasView)
        {
            // True only when the selected page is the first one (index 0).
            if (canvasView.SelectedCanvasIndex == 0)
            {
                return true;
            }
            return false;
        }

        private static bool IsSelectedCanvasLastPage(CanvasView canvasView)
        {
            // True only when the selected page is the last one in the list.
            if (canvasView.SelectedCanvasIndex == canvasView.CanvasList.Count - 1)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region ユーティリティメソッド
        private string GetSaveFilePath(string dirName)
        {
            // Returns the chosen path and remembers its folder, or returns an empty path when the
            // dialog is not confirmed. The suggested name is the given name plus a time stamp.
            string path = string.Empty;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = _dstDir;
            saveFileDialog1.DefaultExt = "dst";

            string time = "_" + DateTime.Now.ToString("HHmmssfff");
            saveFileDialog1.FileName = dirName + time;
            saveFileDialog1.Filter = this.fileFilter;
            _isShowDialog = true;
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                path = saveFileDialog1.FileName;
                _dstDir = Path.GetDirectoryName(path);
            }
            _isShowDialog = false;
            return path;
        }


        private void showErrMsgSaved(string errMsg)
        {
            // Turns pen reception back on before showing the save error, because the save path
            // switched it off.
            _penListener.isPenReceive = true;
            MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SAVE) + Environment.NewLine + errMsg);
        }


        private bool SaveDST(CanvasView canvasView, string savaFilePath)
        {
            Thread prot = new Thread(new ThreadStart(ShowProgress));
            String tempBase = null;
            
            try
            {
                // GetSaveFilePath returns an empty path when its dialog is not confirmed, so
                // nothing is saved then.
                if (savaFilePath == "")
                {
                    return false;
                }

                _penListener.isPenReceive = false;
                prot.Start();
                while (!this.loadingForm.Visible)
                {
                    //ロード中フォーム表示までチラつき防止
                    Thread.Sleep(1000);
                }
                Cursor.Current = Cursors.WaitCursor;

                string workDir = ZCanvasProperties.WORK_DIR;
                // Pages are assembled in a temp folder named with FLDNAME and a time stamp,
                // starting with a copy of the work folder's image subfolder.
                tempBase = Path.Combine(Path.GetTempPath(), CommonProperties.FLDNAME + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"));
                Directory.CreateDirectory(tempBase);
                if (Directory.Exists(ZCanvasProperties.WORKFORIMG_DIR))
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(ZCanvasProperties.WORKFORIMG_DIR, Path.Combine(tempBase, Path.GetFileName(ZCanvasProperties.WORKFORIMG_DIR)), true);
                }

                // Seed address for renumbering. Each saved page takes the current value and
                // nextPageAddr advances it for the next page, so saved pages are renumbered in
                // capture-time order.
                string pngAddr = "264.0.0.1";

                List<KeyValuePair<string, DateTime>> pageAddrSortCreatedTime = ZCanvasProperties.getCreatedTimeSortPageAddr();

                List<String> savedCanvasPageAddrs = new List<string>();
                try
                {
                    FileInfo originDstFileInfo = new FileInfo(savaFilePath);
                    foreach (KeyValuePair<string,DateTime> pageAddrAndTime in pageAddrSortCreatedTime)
                    {
                        savedCanvasPageAddrs.Add(pageAddrAndTime.Key);

                        // Every address is recorded, but slots with no capture time
                        // (DateTime.MinValue) write nothing.
                        if (pageAddrAndTime.Value == DateTime.MinValue)
                        {
                            continue;
                        }

                        ZCanvas foundCanvas = this.canvasView.CanvasList.Find(pageAddrAndTime.Key);
                        if (foundCanvas != null && !string.IsNullOrEmpty(foundCanvas.OrgImagePath))
                        {
                            FileInfo savedBinInfo = new FileInfo(tempBase + "\\" + pngAddr + ".bin");
                            FileInfo savedPngInfo = new FileInfo(tempBase + "\\" + pngAddr + ".png");
                            foundCanvas.SavePageData(savedBinInfo.FullName);
                            File.Copy(foundCanvas.OrgImagePath, savedPngInfo.FullName, true);

                            pngAddr = ZCanvasProperties.nextPageAddr(pngAddr);
                        }
                    }

                    //dstに保存できないファイルをコピー
                    string[] pngPaths = Directory.GetFiles(workDir);
                    // Work-folder files that are not saved as renumbered pages are copied as they
                    // are: new and document-camera pages, paperinfo, and any file whose name is
                    // not a known page address.
                    foreach (string pngPath in pngPaths)
                    {
                        string pngName = Path.GetFileNameWithoutExtension(pngPath);
                        if (ZCanvasProperties.newPages.Contains(pngName) || ZCanvasProperties.docCameraPages.Contains(pngName) ||
                            pngName.Equals("paperinfo") || !savedCanvasPageAddrs.Contains(pngName))
                        {
                            File.Copy(pngPath, Path.Combine(tempBase, Path.GetFileName(pngPath)), true);
                        }
                    }
                    // The archive is written at the chosen path from the files in the temp folder.
                    Zip(originDstFileInfo.FullName, tempBase);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }

                // A save to the backup name leaves the title alone and, in the catch below, skips
                // the error dialog.
                if (!Path.GetFileName(savaFilePath).Equals(DSTBackUpName))
                    this.Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_OPENSTAGE) + " - " +
                                        FormToolTip.GetTopMessage(FormToolTip_dd.TT_DD_KEY_MAINWINTITLE) +
                                        " - " + Path.GetFileName(savaFilePath);
                this.canvasView.GetSelectedCanvas().clearMouseEvent();

                return true;
            }
            catch (Exception ex)
            {
                if (!Path.GetFileName(savaFilePath).Equals(DSTBackUpName))
                    showErrMsgSaved(ex.Message);
                return false;
            }
            finally
            {
                // The temp folder is always removed, the progress form is closed and pen reception
                // resumes, whether the save succeeded or not.
                try
                {
                    if (!string.IsNullOrEmpty(tempBase) && Directory.Exists(tempBase))
                    {
                        Directory.Delete(tempBase, true);
                    }
                }
                catch
                {
                    //ignore
                }
                this.Invoke((MethodInvoker)delegate()
                {
                    loadingForm.Close();
                });
                this._penListener.isPenReceive = true;
            }
        }

        private string GetOpenFilePath()
        {
            // Returns the chosen path and remembers its folder, or returns an empty path; the
            // dialog flag is cleared in finally on every path.
            try
            {
                string path = string.Empty;
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.InitialDirectory = _dstDir;
                openFileDialog1.Filter = fileFilter;
                openFileDialog1.RestoreDirectory = true;
                _isShowDialog = true;
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    path = openFileDialog1.FileName;
                    _dstDir = Path.GetDirectoryName(path);
                }

                return path;
            }
            finally
            {
                _isShowDialog = false;
            }
        }


        private static void Unzip(String filePath, String workDir)
        {
            // Extracts every entry of the archive into workDir.
            using (ZipFile zipfile = new ZipFile(filePath))
            {
                zipfile.ExtractAll(workDir + "\\");
            }
        }

        private static void Zip(string filePath, string workDir)
        {
            // Creates or overwrites the archive and adds the folder's files by name, oldest
            // last-write time first, so the renumbered pages are stored in the order they were
            // written.
            using (ZipFile zipfile = new ZipFile(filePath, CompressionMethod.Deflated, System.IO.FileMode.Create))
            {
                DirectoryInfo di = new DirectoryInfo(workDir);
                List<FileInfo> fileInfos = new List<FileInfo>(di.GetFiles());
                fileInfos.Sort(delegate(FileInfo x, FileInfo y)
                {
                    return x.LastWriteTime.CompareTo(y.LastWriteTime);
                });
                foreach (FileInfo fi in fileInfos)
                {
                    zipfile.Add(fi.FullName, fi.Name);
                }
            }
        }

        //作業フォルダーのパスを決める。
        private static String GetWorkDirPath(String folderName)
        {
            // Builds the document's work folder path under the temp folder and sets WORK_DIR and
            // WORKFORIMG_DIR as a side effect; only the top folder is created here.
            string tempPath = Path.Combine(Path.GetTempPath(), DESKTOPDRAWING_TOP_WORKDIR);
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }            
            
            ZCanvasProperties.WORK_DIR = Path.Combine(tempPath, folderName);
            ZCanvasProperties.WORKFORIMG_DIR = Path.Combine(ZCanvasProperties.WORK_DIR, "image");
            return ZCanvasProperties.WORK_DIR;
        }

        private static void CreateWorkDir(string workDir)
        {
            // Empties and recreates the work folder and its image subfolder. WORKFORIMG_DIR must
            // already have been set by GetWorkDirPath.
            if (Directory.Exists(workDir))
            {
                Directory.Delete(workDir, true);
            }
            Directory.CreateDirectory(workDir);
            Directory.CreateDirectory(ZCanvasProperties.WORKFORIMG_DIR);
        }

        private delegate void DeletePageDelegate(string delPageAddr);

        private delegate bool IsClientContainStateDelegate(Point point, Control ctrl);

        private delegate void penListenerDelegate(string penSerial, string page, int x, int y);
        #endregion

        private void MainDesktopForm_SizeChanged(object sender, EventArgs e)
        {
            // After a resize, each page's fit zoom is recomputed from its base image size, cached
            // bitmaps are released, and the zoom is assigned again so the page renders at the new
            // size.
            foreach (ZCanvas canvas in this.canvasView.CanvasList)
            {
                canvas.setBaseImgSize(canvas.BaseImgSize, this.canvasView.getImageZoom(canvas.BaseImgSize, new Size(0, 0)));
                canvas.ReleaseBitmap();//メモリ解放
                canvas.DeleteBackgroundImageFile();
                canvas.Zoom = canvas.Zoom;
            }

            if (this.canvasView.GetSelectedCanvas() != null)
            {
                // The selected page's background and selection are assigned again so that it is
                // re-centred and redrawn at the new size.
                this.canvasView.GetSelectedCanvas().BackgroundBitmap = this.canvasView.GetSelectedCanvas().BackgroundBitmap;
                this.canvasView.SetSelectedCanvasPositionCenter();
                this.canvasView.SelectedCanvasIndex = this.canvasView.SelectedCanvasIndex;

                this.canvasView.GetSelectedCanvas().Refresh();
            }
        }

        private void MainDesktopForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close with reason FormOwnerClosing is cancelled and remembered. The next confirmed
            // user close then also closes the host.
            if (e.CloseReason == CloseReason.FormOwnerClosing)
            {
                //toolBoxが×を押された場合はメイン画面は残す
                _isFormOwnerClosing = true;
                e.Cancel = true;
                return;
            }

            // Only user closes ask about saving; other close reasons pass without a prompt.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                
                try
                {
                    _isShowDialog = true;

                    // After confirmation, the toolbox position and type and the last folder are
                    // written to the settings file, and the work folder is deleted, ignoring
                    // errors.
                    if (AllowCloseForm(this.canvasView))
                    {
                        //close時toolbar設定保存処理
                        if(this._adapterInfo != null)
                        {
                            FormType.ControlType _controlType = toolBox == null ? _adapterInfo.BtnFtypeChange : toolBox.getCurrentControlType(_adapterInfo.BtnFtypeChange);
                            this._adapterInfo.FormHLocation = this.toolBox.FormHLocation;
                            this._adapterInfo.FormVLocation = this.toolBox.FormVLocation;
                            _adapterInfo.updateXML(this._dstDir, _controlType);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(ZCanvasProperties.WORK_DIR) && Directory.Exists(ZCanvasProperties.WORK_DIR))
                            {
                                string errorString = "";
                                if (Functions.SetDirAttributesNORMAL(ZCanvasProperties.WORK_DIR, ref errorString))
                                {
                                    Directory.Delete(ZCanvasProperties.WORK_DIR, true);
                                }
                            }
                        }
                        catch
                        {
                            //catch無視
                        }

                        //toolBoxが×を押されてフォーム×の場合はメインも×処理
                        if (_isFormOwnerClosing)
                        {
                            EmulationCtrl.SendMessageClose(ZCanvasProperties.coreHandle);
                        }

                        e.Cancel = false;
                    }
                    else
                    {
                        // When the close is refused, the host is restored if it was iconified;
                        // otherwise the toolbox is activated.
                        if (_isIconified)
                        {
                            EmulationCtrl.SendMessageRestore(ZCanvasProperties.coreHandle);
                            Application.DoEvents();
                        }
                        else
                        {
                            this.toolBox.Activate();
                        }
                        e.Cancel = true;
                    }

                    _isFormOwnerClosing = false;
                }
                finally
                {
                    _isShowDialog = false;
                }
            }
        }

        /// <summary>
        /// Wraps AllowCloseForm with the dialog flag raised; true means nothing is left unsaved
        /// that the user wanted to keep.
        /// </summary>
        private bool DataSaved()
        {
            try
            {
                _isShowDialog = true;
                if (AllowCloseForm(this.canvasView))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                _isShowDialog = false;
            }

        }

        private bool AllowCloseForm(CanvasView canvasView)
        {
            // Asks only when pages exist and have unsaved changes. Cancel or a failed save returns
            // false. After Yes with a successful save, or after No, IsUpdate is cleared and the
            // method returns true.
            if (canvasView.CanvasList != null && canvasView.CanvasList.Count > 0 && ZCanvasProperties.IsUpdate == true)
            {
                _isShowDialog = true;
                DialogResult ret = MessageProperties.ShowQuestMessage(
                    IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_SAVEDSTBEFORECLOSE), MessageBoxButtons.YesNoCancel, this);
                _isShowDialog = false;
                if (ret == DialogResult.Cancel)
                {
                    return false;
                }
                else if (ret == DialogResult.Yes)
                {
                    if (!SaveDST(canvasView, GetSaveFilePath(canvasView.Name)))
                    {
                        return false;
                    }
                }
                ZCanvasProperties.IsUpdate = false;
            }
            return true;
        }

        private void MainDesktopForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Final cleanup: the work folder is deleted and the window hidden, ignoring errors,
            // and shared canvas resources are then disposed and the application exits in every
            // case.
            try
            {
                //作業フォルダ削除
                if (Directory.Exists(ZCanvasProperties.WORK_DIR))
                {
                    string errorString = "";
                    if (Functions.SetDirAttributesNORMAL(ZCanvasProperties.WORK_DIR, ref errorString))
                    {
                        Directory.Delete(ZCanvasProperties.WORK_DIR, true);
                    }
                }

                this.Opacity = 0;
                this.setHide();
            }
            catch
            { }
            finally
            {
                ZCanvasProperties.Dispose();

                Application.Exit();
            }
        }

        

        private void SetTopWindowTemp()
        {
            // Raises the window to the top of the z-order and then marks it non-topmost, moving,
            // resizing and activating nothing. The window is then maximized and the toolbox is
            // restacked above it.
            SetWindowPositionTop(this.Handle);
            SetWindowPositionNoTopMost(this.Handle);
            this.WindowState = FormWindowState.Maximized;
            this.toolBox.TopMost = false;
            this.toolBox.TopMost = true;

        }

        /// <summary>
        /// HWND_TOP and HWND_NOTOPMOST are the Win32 insert-after values for top of z-order and
        /// non-topmost. The SWP flags keep position, size and activation and show the window.
        /// </summary>
        const Int32 HWND_TOP = 0;
        const Int32 HWND_NOTOPMOST = -2;
        const UInt32 SWP_NOMOVE = 0x0002;
        const UInt32 SWP_NOSIZE = 0x0001;
        const UInt32 SWP_NOACTIVATE = 0x0010;
        const UInt32 SWP_SHOWWINDOW = 0x0040;
        const UInt32 SWP_NOSENDCHANGING = 0x0400;
        private void SetWindowPositionTop(IntPtr handle)
        {
            SetWindowPosition(handle, HWND_TOP);
        }

        private void SetWindowPositionNoTopMost(IntPtr handle)
        {
            SetWindowPosition(handle, HWND_NOTOPMOST);
        }

        private void SetWindowPosition(IntPtr handle, Int32 mode)
        {
            // The zero coordinates and size are ignored because of SWP_NOMOVE and SWP_NOSIZE; only
            // the z-order changes.
            SetWindowPos(
                handle,
                mode,
                0,
                0,
                0,
                0,
                (SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE | SWP_SHOWWINDOW | SWP_NOSENDCHANGING));
        }
    }

}
