/*
 * A borderless, draggable tool window that turns button presses and named pen-device commands into
 * changes of the shared canvas state, and into events that its owner handles. Tool buttons replace
 * ZCanvasProperties.CanvasState and the canvas cursor. The line-style, colour, save and dust
 * buttons open a small sub-menu form; each choice comes back through a handler that closes the
 * menu, and subMenu_Closed then resets the highlighted button. Pen commands arrive as strings in
 * m_Actions_ActionToolBoxEvent and replay the same handlers through Invoke with null sender and e,
 * which several handlers treat as a path that shows no menu. Most tool buttons stay disabled until
 * a Canvas is set and the hand tool turns IsPreseMode on, and _isShowDialog blocks pen commands
 * while a dialog or sub-action runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;

using calrivex.OpenSTAGE.Common;
using calrivex.MouseControl;
using calrivex.TextHelper;

namespace calrivex.DesktopAdapter
{
    public partial class ToolBox : Form
    {
        #region フィールド

        // UI @{

        private const float MINZOOM = 1.0f;								// 縮小 最小値
        /// <summary>
        /// Holds the current layout type and computes the window size, splitter distance and
        /// position for each layout. Only the constructor assigns it, so it is never null
        /// afterwards.
        /// </summary>
        private FormType _formType;							// Toolboxの形態
        /// <summary>
        /// Press point in Panel1 client coordinates while the title strip is being dragged.
        /// Point.Empty means no drag is in progress, so a press exactly at (0,0) is taken again on
        /// the first move.
        /// </summary>
        private Point _mousePoint;                          // ツールボックスの移動に使用する、マウスのポインタ位置
        /// <summary>
        /// Static, so the value is shared by every ToolBox instance rather than held per window.
        /// </summary>
        private static int _pageIndex;

        // @}

        // その他 @{
        private calrivex.MouseControl.Actions _actions = new Actions();					// マウス・キーボード入力のイベント
        /// <summary>
        /// Shortcut description that the constructor fills with the CTRL+ESC key chord;
        /// btnStartMenu_Click hands it to _actions.
        /// </summary>
        private AppConfig.Event _startMenuEvent = new AppConfig.Event();    // スタートメニュー表示用キー
        /// <summary>
        /// Button highlighted while its sub-menu or the thumbnail window is open. subMenu_Closed
        /// reads it to decide whether to clear the highlight, then sets it to null.
        /// </summary>
        private Button _currentSelectBtn = new Button();                    // 選択ボタン
        /// <summary>
        /// Client size that is restored after a file is opened and on load. btnFormTypeChange_Click
        /// refreshes it whenever the layout changes.
        /// </summary>
        public Size _clientSize;
        private ZCanvas _canvas;                            // ペイント領域
        /// <summary>
        /// The open sub-menu, the thumbnail window, or a placeholder spanning all screens while the
        /// colour dialog is up. Exposed through SubMenuCtr and cleared by subMenu_Closed.
        /// </summary>
        private Control _subMenuCtr = null;
        /// <summary>
        /// True while a dialog or a dust, save or print action runs. m_Actions_ActionToolBoxEvent
        /// drops every pen command while it is set.
        /// </summary>
        private bool _isShowDialog = false;
        /// <summary>
        /// Position stored when a drag ends in one of the two horizontal layouts.
        /// btnFormTypeChange_Click moves the window back here when it switches to a horizontal
        /// layout.
        /// </summary>
        private Point _formHLocation;                       // フォーム最小サイズ時の横の位置
        /// <summary>
        /// Position stored when a drag ends in any other layout, and used the same way when
        /// switching back to it.
        /// </summary>
        private Point _formVLocation;                       // フォーム最小サイズ時の縦の位置
        /// <summary>
        /// Set to the window position after construction and after each layout change.
        /// </summary>
        private Point _beforeLocation = new Point();        // 開く前の位置
        private Point mousePoint;
        /// <summary>
        /// Tracks whether the hand tool has enabled the tool buttons. Most pen commands are ignored
        /// while it is false.
        /// </summary>
        private bool isPreseMode = false;

        // @}

        // イベント処理 @{
        public event EventHandler PreseModeClick;           // ツールボックス_プレ「プレゼンテーションモード」が選択されました
        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event EventHandler EraseClick = delegate(object sender, EventArgs e) { };
        public event EventHandler OpenFileClick;            // ツールボックス_開く「開く」が選択されました
        public event EventHandler SaveAllClick;             // ツールボックス_保存「表を保存」が選択されました
        public event EventHandler SaveAllImageClick;
        public event EventHandler SaveImageClick;
        public event EventHandler PrintClick;               // ツールボックス_プリント「印刷」が選択されました
        public event EventHandler ToolBoxActivated;
        /// <summary>
        /// Set to true by btnOpen_Click before OpenFileClick, and back to false after the mode
        /// switch that follows.
        /// </summary>
        public bool isOpened = false;
        public event EventHandler CloseClick;               // ツールボックス_閉じる「×」が選択されました
        /// <summary>
        /// Save sub-menu. The save handlers read this field, so the pen-command path creates a
        /// fresh hidden instance before calling them.
        /// </summary>
        private ToolBoxSave toolBoxSave;
        public event EventHandler ReduceClick;              // ツールボックス_縮小「縮小」が選択されました
        public event EventHandler MagnifyClick;             // ツールボックス_拡大「拡大」が選択されました
        public event EventHandler DustBoxClick;
        private ToolBoxColor toolBoxColor;
        private ToolBoxLineStyles toolBoxLineStyle;
        /// <summary>
        /// Public so that DustBoxClick subscribers can reach the dust menu about to be shown or
        /// checked. The pen-command path reads its btnClearPageEnabled and btnClearAllEnabled after
        /// that event.
        /// </summary>
        public ToolBoxDust toolBoxDust;
        public event EventHandler DeletePageClick;
        public event EventHandler ClearAllClick;
        public event EventHandler ClearPageClick;
        private Dictionary<ToolBoxBtn, ClickToolBoxDelegate> m_map = new Dictionary<ToolBoxBtn, ClickToolBoxDelegate>();
        /// <summary>
        /// Thumbnail window. btnThumbnail_Click closes any open one before it creates the next, so
        /// this field holds at most one.
        /// </summary>
        public Thumbnail thumbnail;
        /// <summary>
        /// These events are wrapped in new EventHandler instances when a thumbnail window opens.
        /// The wrap binds only the handlers subscribed at that moment, so handlers added later do
        /// not reach that window.
        /// </summary>
        public event EventHandler thumbnail_Click;              // 付箋が選択されました
        public event EventHandler thumbnail_Closing;            // 付箋を閉じました
        public event EventHandler thumbnail_NewCaptureClick;
        public event EventHandler thumbnail_ExistCaptureClick;
        // @}

        internal enum ToolBoxBtn
        {
            /// <summary>
            /// Several member names match the command strings handled in
            /// m_Actions_ActionToolBoxEvent and its helpers, including the sage_image spelling.
            /// Commands are compared as text, so renaming a member does not change which commands
            /// are accepted.
            /// </summary>
            mouse,
            right_click,

            prese,
            set_filechange,
            set_penvisible,
            set_pagesynchro,
            recalibration,

            pen,
            select,
            marker,
            eraser,

            shape_rect,
            shape_rect_fill,
            shape_circle,
            shape_circle_fill,
            shape_triangle,
            shape_triangle_fill,
            shape_line,
            shape_arrow,
            shape_arrow_double,

            image,

            pen_solid,
            pen_dash,
            pen_width_ss,
            pen_width_s,
            pen_width_m,
            pen_width_l,
            pen_width_ll,

            color_red,
            color_blue,
            color_yellow,
            color_white,
            color_black,
            color_user,

            undo,
            redo,

            magnify,
            reduce,

            prevpage,
            nextpage,
            newpage,

            dust_clear_page,
            dust_clear_all,
            dust_delete_page,
            open,
            save_all,
            sage_image,
            save_image_all,
            save_print,

            remotemeetiong,
            question,

            minimizebox_this,
            minimizebox,
            close
        }

        private delegate void ClickToolBoxDelegate();
        /// <summary>
        /// Matches the (sender, e) signature of the click handlers so Invoke can run them. Callers
        /// pass new object[2], which supplies null for both arguments.
        /// </summary>
        private delegate void ClickSubToolBoxDelegate(object sender, EventArgs e);

        /// <summary>
        /// Reads and writes the static field, so setting it on one ToolBox changes it for all of
        /// them.
        /// </summary>
        public int PageIndex {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }
        /// <summary>
        /// Write-only property. A non-null canvas receives the toolbox bounds at the moment of
        /// assignment, gets UpdateUndoRedo attached to its MouseUpEvent so the undo and redo
        /// buttons follow each stroke, and triggers an immediate refresh of both buttons. A null
        /// value is stored without any of these steps.
        /// </summary>
        public ZCanvas Canvas
        {
            set
            {
                _canvas = value;
                if (_canvas != null) {
                    _canvas.toolBoxRect = new Rectangle(Location, Size);
                    _canvas.MouseUpEvent += new MouseEventHandler(UpdateUndoRedo);
                    UpdateUndoRedo(null, null);
                }
            }
        }
        public Control SubMenuCtr { get { return _subMenuCtr; } set { _subMenuCtr = value; } }
        public bool IsShowDialog { get { return _isShowDialog; } }
        public Point FormHLocation { get { return _formHLocation; } set { _formHLocation = value; } }
        public Point FormVLocation { get { return _formVLocation; } set { _formVLocation = value; } }

        /// <summary>
        /// Places the window against the right edge of the parent area, and centres it vertically
        /// when the parent is taller. For a parent at (0,0) sized 1920x1080 and a 92x406 window, x
        /// = 1920 - 92 = 1828 and y = (1080 - 406) / 2 = 337. A parent shorter than the window
        /// keeps the parent's top edge.
        /// </summary>
        public ToolBox(Point parentLocation, Size parentSize)
        {
            InitializeComponent();

            // The tool-tip texts are loaded before Text, and later setToolTip, reads them.
            FormToolTip.ReadIniFile(FormToolTip_dd.TT_DD_FNAME);
            Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_OPENSTAGE) + " - " + FormToolTip.GetTopMessage(FormToolTip_dd.TT_DD_KEY_MAINWINTITLE); 

            // Captured right after InitializeComponent, so it holds the designer client size of
            // 92x406 until a layout change updates it.
            _clientSize = ClientSize;
            int x = parentLocation.X + parentSize.Width - this.Width;
            int y = parentLocation.Y;
            if (parentSize.Height > this.Height)
            {
                y += (parentSize.Height - this.Height) / 2;
            }
            this.Location = new Point(x, y);
            this.BeforeLocation = this.Location;

            // The designer puts 18 controls into flPanelNormal, so the second argument is 16. The
            // splitter distance is the designer value of 25.
            _formType = new FormType(splitContainer1.SplitterDistance, flPanelNormal.Controls.Count - 2, 4);


            // Only eventValue carries the key chord; the other three fields are fixed values for
            // _actions.doShortcutEvent.
            _startMenuEvent.eventCondition = "none";
            _startMenuEvent.eventIndex = 1;
            _startMenuEvent.eventName = "";
            _startMenuEvent.eventValue = "CTRL+ESC";
        }

        public Point BeforeLocation{
            get { return _beforeLocation; }
            set { _beforeLocation = value; }
        }

        /// <summary>
        /// 表示するウィンドウのスタイルを設定するパラメータを取得します。
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // The style word from the base class is replaced outright rather than combined, so
                // every style bit the base would set is dropped for this window.
                CreateParams cp = base.CreateParams;

                // WS_SYSMENU | WS_MINIMIZEBOX
                cp.Style = 0x000A0000;
                return cp;
            }
        }
        /// <summary>
        /// Changes only the flag. Unlike the IsPreseMode setter, it leaves button enablement and
        /// highlights untouched.
        /// </summary>
        public void setBtnPreseMode(bool enabled)
        {
            this.isPreseMode = enabled;
        }

        /// <summary>
        /// プレゼンテーションモードの設定用
        /// </summary>
        public bool IsPreseMode
        {
            get { return isPreseMode; }
            set
            {
                this.isPreseMode = value;
                // Every control in the flow panel except open, thumbnail and close follows the
                // flag. ChangedIconButton instances are switched through BtnEnabled; any other
                // control, such as labelDummy, through Enabled.
                foreach (Control btn in flPanelNormal.Controls)
                {
                    if (!btn.Name.Equals(btnOpen.Name) && !btn.Name.Equals(btnThumbnail.Name) && !btn.Name.Equals(btnClose.Name))
                    {
                        if (btn is ChangedIconButton)
                        {
                            (btn as ChangedIconButton).BtnEnabled = this.isPreseMode;
                        }
                        else
                        {
                            btn.Enabled = this.isPreseMode;
                        }
                    }
                }
                // Turning the mode off clears all highlights. Turning it on narrows the zoom and
                // undo buttons to what the canvas allows, and this needs _canvas to be set.
                if (!isPreseMode)
                {
                    btnBGColorClear();
                }
                else
                {
                    // Magnify is off at the last zoomList entry, and reduce and the hand tool are
                    // off at MINZOOM (1.0). These are the same checks that run after each zoom
                    // click.
                    btnMagnify.BtnEnabled = (_canvas.Zoom == ZCanvasProperties.zoomList[ZCanvasProperties.zoomList.Length - 1]) ? false : true;
                    btnReduce.BtnEnabled = (_canvas.Zoom == MINZOOM) ? false : true;
                    btnHandTool.BtnEnabled = (_canvas.Zoom == MINZOOM) ? false : true;
                    UpdateUndoRedo(null, null);
                }
            }
        }
        /// <summary>
        /// Re-enables, through BtnEnabled, the three buttons the IsPreseMode setter skips, plus the
        /// layout toggle in Panel1.
        /// </summary>
        public void setAlwaysEnabledBtn()
        {
            btnOpen.BtnEnabled = true;
            btnThumbnail.BtnEnabled = true;
            btnClose.BtnEnabled = true;
            btnFormTypeChange.BtnEnabled = true;
        }

        /// <summary>
        /// Handler for the hand tool, wired to btnHandTool in the designer and reused by the open
        /// path; it does nothing without a canvas. It enables the tool buttons, highlights only the
        /// hand tool and disables line style and colour. It then installs a ZCanvasStatePrese sized
        /// to the canvas at 100 percent and raises PreseModeClick, so subscribers already see the
        /// new state.
        /// </summary>
        public void btnPreseMode_Click(object sender, EventArgs e)
        {
            if (_canvas != null)
            {
                this.IsPreseMode = true;
                splitContainer1.Panel1.Focus();
                ShowInTaskbar = false;
                btnBGColorClear();
                btnHandTool.BackColor = CommonProperties.btnBGColorSelect;
                setEnabledLineStyleAndColor(false);
                ZCanvasProperties.CanvasState = new ZCanvasStatePrese(	// プレゼンテーションモードはここから
                    _canvas.Width100per, _canvas.Height100per);
                if (PreseModeClick != null)
                {
                    PreseModeClick(sender, e);
                }
                // The cursor depends on the state's own containment check. The chosen cursor is
                // stored in prevCorsor so setBtnShapesUnSelect can restore it after a shape tool.
                if((ZCanvasProperties.CanvasState as ZCanvasStatePrese).getIsCanvasConatain())
                {
                    _canvas.Cursor = ZCanvasProperties.preseCorsor;
                }
                else
                {
                    _canvas.Cursor = Cursors.Hand;					//「ハンドマーク」表示
                }
                ZCanvasProperties.prevCorsor = _canvas.Cursor;
            }
        }

        /// <summary>
        /// Every tool handler follows the same order: clear all highlights, highlight its own
        /// button, set line and colour availability, replace CanvasState with a new state sized to
        /// the canvas at 100 percent, then record the cursor in prevCorsor. Pen and marker refresh
        /// the canvas before switching. Like every tool handler, this needs a non-null _canvas.
        /// </summary>
        private void btnPen_Click(object sender, EventArgs e)
        {
            btnBGColorClear();
            btnPen.BackColor = CommonProperties.btnBGColorSelect;
            setEnabledLineStyleAndColor(true);
            _canvas.canvasReflesh();
            ZCanvasProperties.CanvasState = new ZCanvasStatePen(	// フリーハンドはここから
                _canvas.Width100per, _canvas.Height100per);
            _canvas.Cursor = ZCanvasProperties.getPenCursor();
            ZCanvasProperties.prevCorsor = _canvas.Cursor;
        }

        private void btnMarking_Click(object sender, EventArgs e)
        {
            btnBGColorClear();
            btnMarking.BackColor = CommonProperties.btnBGColorSelect;

            setEnabledLineStyleAndColor(true);
            _canvas.canvasReflesh();
            ZCanvasProperties.CanvasState = new ZCanvasStateMarker(	// マーカーはここから
                _canvas.Width100per, _canvas.Height100per);
            _canvas.Cursor = ZCanvasProperties.getMarkCursor();
            ZCanvasProperties.prevCorsor = _canvas.Cursor;
        }

        /// <summary>
        /// Line style and colour are disabled, and setBtnShapesUnSelect keeps them disabled for as
        /// long as this button stays highlighted.
        /// </summary>
        private void btnEraser_Click(object sender, EventArgs e)
        {
            btnBGColorClear();
            btnEraser.BackColor = CommonProperties.btnBGColorSelect;

            setEnabledLineStyleAndColor(false);
            ZCanvasProperties.CanvasState = new ZCanvasStateEraser(	// 消しゴムはここから
                _canvas.Width100per, _canvas.Height100per);
            _canvas.Cursor = ZCanvasProperties.eraserCorsor;
            ZCanvasProperties.prevCorsor = _canvas.Cursor;
        }
        /// <summary>
        /// Enables the panel that holds every tool button. In WinForms a disabled parent blocks
        /// input to all its children, so this also unblocks any child that is not disabled on its
        /// own.
        /// </summary>
        public void AppSelectedEvent()
        {
            splitContainer1.Panel2.Enabled = true;
        }
        /// <summary>
        /// Line style and colour are offered only when shapes are already selected on the canvas.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            btnBGColorClear();
            btnSelect.BackColor = CommonProperties.btnBGColorSelect;

            setEnabledLineStyleAndColor(_canvas.isExistSelectShapes());
            ZCanvasProperties.CanvasState = new ZCanvasStateSelect(	// 選択はここから
                _canvas.Width100per, _canvas.Height100per);
            _canvas.Cursor = Cursors.Default;
            ZCanvasProperties.prevCorsor = _canvas.Cursor;
        }

        /// <summary>
        /// Maps the configured default mode to a tool. Pen selects the pen, Marker selects the
        /// marker, and any other value leaves the current tool unchanged. The handlers are called
        /// with null arguments, which they do not read.
        /// </summary>
        public void setDefaultIcon()
        {
            if (ZCanvasProperties.DEFAULT_ICONMODE == ZCanvasProperties.DefaultIconMode.Pen)
            {
                btnPen_Click(null, null);
            }
            else if (ZCanvasProperties.DEFAULT_ICONMODE == ZCanvasProperties.DefaultIconMode.Marker)
            {
                btnMarking_Click(null, null);
            }
        }
        /// <summary>
        /// Does nothing unless OpenFileClick has a subscriber, and a drawing still in progress on
        /// any pen blocks the open with an error message. The canvas reference is kept before the
        /// event; if a subscriber replaces Canvas, the new canvas is put into hand mode and then
        /// given the default tool. Any exception is reported as a file-read error, and the finally
        /// block restores opacity in every case.
        /// </summary>
        public void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.OpenFileClick != null)
                {
                    ZCanvas bkCanvas = _canvas;
                    if ((_canvas != null) && !_canvas.isAllPenUp())
                    {
                        // The flag is raised only around the message, so pen commands that arrive
                        // meanwhile are dropped.
                        this._isShowDialog = true;
                        MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DRAWING));
                        this._isShowDialog = false;
                        return;
                    }
                    this.isOpened = true;
                    btnOpen.BackColor = CommonProperties.btnBGColorSelect;
                    ZCanvasProperties.restartStopwatch("細かい設定");
                    OpenFileClick(sender, e);
                    this._isShowDialog = false;
                    btnOpen.BackColor = CommonProperties.btnBGColor;

                    this.Opacity = 0;	// 低速小容量回線対策

                    if (bkCanvas != _canvas)
                    {
                        if (_canvas != null)
                        {
                            //モードを強制的に変更する
                            btnPreseMode_Click(sender, e);
                            ZCanvasProperties.restartStopwatch("btnPreseMode_Click");
                            setDefaultIcon();
                            ZCanvasProperties.restartStopwatch("setDefaultIcon");
                        }
                    }
                    this.isOpened = false;
                    // Restores the remembered client size once the open sequence has finished.
                    this.ClientSize = this._clientSize;
                }
            }
            catch (Exception)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DSTFILE_READ));
                btnOpen.BackColor = CommonProperties.btnBGColor;
                this.isOpened = false;
                this.ClientSize = this._clientSize;
            }
            finally
            {
                this.Opacity = 100f;
                ZCanvasProperties.restartStopwatch("btnOpen_Click end");
            }
        }
        /// <summary>
        /// Builds a new save sub-menu on every click, places it beside the button and wires its
        /// three choices and closedEvent. It then highlights the save button and shows the menu
        /// owned by this window; subMenu_Closed later removes the highlight.
        /// </summary>
        public void btnSave_Click(object sender, EventArgs e)
        {
            toolBoxSave = new ToolBoxSave();
            toolBoxSave.Location = getSubMenuLocation(btnSave, 
                this.splitContainer1.Panel2.Location, toolBoxSave.Size.Width);
            toolBoxSave.SaveImageClick += new EventHandler(toolBoxSave_SaveImageClick);
            toolBoxSave.SaveAllImageClick += new EventHandler(this.toolBoxSave_SaveAllImageClick);
            toolBoxSave.SaveAllClick += new EventHandler(this.toolBoxSave_SaveAllClick);
            toolBoxSave.closedEvent += new EventHandler(this.subMenu_Closed);
            _currentSelectBtn = btnSave;
            _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;
            toolBoxSave.Show(this);
            toolBoxSave.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
            _subMenuCtr = toolBoxSave;
        }

        /// <summary>
        /// Each save choice flags the sub-menu as running a sub-dialog and hides it first. It then
        /// raises the matching event with _isShowDialog set and closes the menu. The finally block
        /// clears _isShowDialog even if a subscriber throws. With no SaveAllClick subscriber, the
        /// menu is simply closed.
        /// </summary>
        private void toolBoxSave_SaveAllClick(object sender, EventArgs e)
        {
            try
            {
                toolBoxSave.isShowSubDlg = true;
                toolBoxSave.Visible = false;

                if (SaveAllClick != null)
                {
                    this._isShowDialog = true;
                    SaveAllClick(sender, e);
                }
                toolBoxSave.Close();
            }
            finally
            {
                this._isShowDialog = false;
            }
        }
        /// <summary>
        /// Refuses while any pen is still down, a check made only when a canvas exists. After the
        /// event is raised, the canvas's pending mouse state is cleared with clearMouseEvent.
        /// </summary>
        private void toolBoxSave_SaveAllImageClick(object sender, EventArgs e)
        {
            try
            {
                toolBoxSave.isShowSubDlg = true;
                toolBoxSave.Visible = false;

                if ((_canvas != null) && !_canvas.isAllPenUp())
                {
                    this._isShowDialog = true;
                    MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DRAWING));
                }
                else if (SaveAllImageClick != null)
                {
                    this._isShowDialog = true;
                    SaveAllImageClick(sender, e);
                    _canvas.clearMouseEvent();
                }
                toolBoxSave.Close();
            }
            finally
            {
                this._isShowDialog = false;
            }
        }
        /// <summary>
        /// Requires a canvas, because the pen-down check reads _canvas without a null test.
        /// Otherwise it follows the save-all-image path: an error while a pen is down, else the
        /// event followed by clearMouseEvent.
        /// </summary>
        public void toolBoxSave_SaveImageClick(object sender, EventArgs e)
        {
            try
            {
                toolBoxSave.isShowSubDlg = true;
                toolBoxSave.Visible = false;

                if (!_canvas.isAllPenUp())
                {
                    this._isShowDialog = true;
                    MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DRAWING));
                }
                else if (SaveImageClick != null)
                {
                    this._isShowDialog = true;
                    SaveImageClick(sender, e);
                    _canvas.clearMouseEvent();
                }
                toolBoxSave.Close();
            }
            finally
            {
                this._isShowDialog = false;
            }
        }

        /// <summary>
        /// The print button stays highlighted, and pen commands stay blocked, for the whole of
        /// PrintClick. The finally block restores both.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                btnPrint.BackColor = CommonProperties.btnBGColorSelect;
                if (PrintClick != null)
                {
                    this._isShowDialog = true;
                    PrintClick(sender, e);
                }
            }
            finally
            {
                this._isShowDialog = false;
                btnPrint.BackColor = CommonProperties.btnBGColor;
            }
        }

        /// <summary>
        /// Resets the secondary drag point on every activation, then forwards the activation to
        /// ToolBoxActivated.
        /// </summary>
        private void ToolBox_Activated(object sender, EventArgs e)
        {
            mousePoint = new Point();
            if (ToolBoxActivated != null)
            {
                ToolBoxActivated(sender, e);
            }
        }

        /// <summary>
        /// CloseClick subscribers always receive FormClosingEventArgs. A button click or null args
        /// are replaced by a user-closing, non-cancelled instance. A real FormClosing passes its
        /// own args through, so a subscriber can set Cancel on them. Nothing happens without a
        /// subscriber.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (CloseClick != null)
            {
                if (e == null || !(e is FormClosingEventArgs))
                {
                    e = new FormClosingEventArgs(CloseReason.UserClosing, false);
                }
                CloseClick(sender, e);
            }
        }
        /// <summary>
        /// Routes window closing through the same path as the close button.
        /// </summary>
        private void ToolBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            btnClose_Click(sender, e);
        }
        /// <summary>
        /// Highlights the button and repaints before raising ReduceClick, so the highlight is drawn
        /// while the zoom runs. Reaching MINZOOM afterwards disables reduce and the hand tool. If
        /// the hand tool was the active tool, the default tool is reselected. Needs a canvas.
        /// </summary>
        private void btnReduce_Click(object sender, EventArgs e)
        {
            if (ReduceClick != null)
            {
                btnReduce.BackColor = CommonProperties.btnBGColorSelect;
                this.Refresh();
                ReduceClick(sender, e);
                btnMagnify.BtnEnabled = true;
                if (_canvas.Zoom == MINZOOM)
                {
                    btnReduce.BtnEnabled = false;
                    btnHandTool.BtnEnabled = false;
                    if (btnHandTool.BackColor == CommonProperties.btnBGColorSelect)
                    {
                        setDefaultIcon();
                    }
                }
                btnReduce.BackColor = CommonProperties.btnBGColor;
            }
        }
        /// <summary>
        /// Any magnify makes reduce and the hand tool available again. Reaching the last entry of
        /// zoomList, the largest zoom, disables magnify. The comparison is exact, so the zoom must
        /// land on that list value for the button to turn off.
        /// </summary>
        private void btnMagnify_Click(object sender, EventArgs e)
        {
            if (MagnifyClick != null)
            {
                btnMagnify.BackColor = CommonProperties.btnBGColorSelect;
                this.Refresh();
                MagnifyClick(sender, e);
                btnReduce.BtnEnabled = true;
                btnHandTool.BtnEnabled = true;
                if (_canvas.Zoom == ZCanvasProperties.zoomList[ZCanvasProperties.zoomList.Length - 1])
                {
                    btnMagnify.BtnEnabled = false;
                }
                btnMagnify.BackColor = CommonProperties.btnBGColor;
            }
        }

        /// <summary>
        /// Marks the document as changed through ZCanvasProperties.IsUpdate, then re-evaluates both
        /// buttons, because a single step can change whether either is still possible.
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e)
        {
            _canvas.Undo();
            ZCanvasProperties.IsUpdate = true;
            UpdateUndoRedo(null, null);
        }
        private void btnRedo_Click(object sender, EventArgs e)
        {
            _canvas.Redo();
            ZCanvasProperties.IsUpdate = true;
            UpdateUndoRedo(null, null);
        }
        /// <summary>
        /// Runs UndoRedoUpdate on the thread that owns the form and waits for it, so the canvas
        /// MouseUpEvent can be handled whichever thread raises it.
        /// </summary>
        private void UpdateUndoRedo(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(UndoRedoUpdate));
        }
        /// <summary>
        /// Any exception is swallowed and leaves both buttons as they were. A
        /// NullReferenceException when no canvas is set is one example.
        /// </summary>
        private void UndoRedoUpdate()
        {
            try {
                btnUndo.BtnEnabled = _canvas.UndoEnabled();
                btnRedo.BtnEnabled = _canvas.RedoEnabled();
            }catch{
                // no action
            }
        }

        /// <summary>
        /// The one place that enables or disables the line-style and colour buttons together.
        /// </summary>
        public void setEnabledLineStyleAndColor(bool enabled)
        {
            btnLineStyle.BtnEnabled = enabled;
            btnColor.BtnEnabled = enabled;
        }
        /// <summary>
        /// 図形用のExitイベントハンドラ からの呼出し用
        /// </summary>
        public void setBtnShapesUnSelect()
        {
            // Shape states (circle, line, rectangle, triangle, arrow) keep their own cursor. Any
            // other state, or no state, gets back the cursor that the last tool handler saved in
            // prevCorsor.
            ZCanvasState regionInstance = ZCanvasProperties.CanvasState as ZCanvasState;
            if (regionInstance == null || (!((regionInstance is ZCanvasStateCircle)
                || (regionInstance is ZCanvasStateLine) || (regionInstance is ZCanvasStateRectangle)
                || (regionInstance is ZCanvasStateTriangle) || (regionInstance is ZCanvasStateArrowLine))))
            {
                _canvas.Cursor = ZCanvasProperties.prevCorsor;
            }
            // Availability follows the highlighted tool. The eraser and the hand tool give false,
            // select gives true only when shapes are selected, and pen, marker or no highlight
            // give true.
            bool enabled = true;
            if (btnEraser.BackColor == CommonProperties.btnBGColorSelect)
            {
                enabled = false;
            }
            else if (btnSelect.BackColor == CommonProperties.btnBGColorSelect)
            {
                enabled = _canvas.isExistSelectShapes();
            }
            else if (btnHandTool.BackColor == CommonProperties.btnBGColorSelect)
            {
                enabled = false;
            }
            setEnabledLineStyleAndColor(enabled);
        }

        /// <summary>
        ///  色「赤、青、黄色、白、黒、ユーザー定義」用、ツールボックス-> 按鈕BTN
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            // Builds a new colour sub-menu each time and places it beside the colour button. When
            // a real click (non-null sender) arrives and the current message carries no extra
            // info, the mouse pen becomes the current pen. The preselected swatch follows the pen
            // or marker colour of the current pen. With a null sender, the pen-command path, the
            // menu is built and registered but never shown.
            toolBoxColor = new ToolBoxColor();

            toolBoxColor.Location = getSubMenuLocation(btnColor, splitContainer1.Panel2.Location, toolBoxColor.Size.Width);

            toolBoxColor.RedClick += new EventHandler(ToolBoxColor_RedClick);
            toolBoxColor.BlueClick += new EventHandler(ToolBoxColor_BlueClick);
            toolBoxColor.YellowClick += new EventHandler(ToolBoxColor_YellowClick);
            toolBoxColor.WhiteClick += new EventHandler(ToolBoxColor_WhiteClick);
            toolBoxColor.BlackClick += new EventHandler(ToolBoxColor_BlackClick);
            toolBoxColor.UserColorClick += new EventHandler(ToolBoxColor_UserColorClick);
            toolBoxColor.CreateColorClick += new EventHandler(ToolBoxColor_CreateColorClick);
            toolBoxColor.closedEvent += new EventHandler(this.subMenu_Closed);

            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                {
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }
            if (btnPen.BackColor == CommonProperties.btnBGColorSelect)
            {
                toolBoxColor.setSelectBtn(ZCanvasProperties.getCurrentPen().PenColor);
            }
            else if (btnMarking.BackColor == CommonProperties.btnBGColorSelect)
            {
                toolBoxColor.setSelectBtn(ZCanvasProperties.getCurrentPen().MarkerColor);
            }

            _currentSelectBtn = btnColor;
            _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;
            if (sender != null)
            {
                toolBoxColor.Show(this);
                toolBoxColor.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
            }
            _subMenuCtr = toolBoxColor;
        }
        /// <summary>
        /// Pattern shared by the colour handlers: switch to the mouse pen under the same condition
        /// as btnColor_Click, apply the colour to the canvas, and close the menu. For a null
        /// sender, subMenu_Closed is then called directly to reset the colour button highlight and
        /// _subMenuCtr.
        /// </summary>
        public void ToolBoxColor_RedClick(object sender, EventArgs e)
        {
            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                { 
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }

            _canvas.changedColor(Color.Red);
            toolBoxColor.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        public void ToolBoxColor_BlueClick(object sender, EventArgs e)
        {
            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                { 
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }

            _canvas.changedColor(Color.Blue);
            toolBoxColor.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        public void ToolBoxColor_YellowClick(object sender, EventArgs e)
        {
            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                { 
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }

            _canvas.changedColor(Color.Yellow);
            toolBoxColor.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        public void ToolBoxColor_WhiteClick(object sender, EventArgs e)
        {
            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                { 
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }

            _canvas.changedColor(Color.White);
            toolBoxColor.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        public void ToolBoxColor_BlackClick(object sender, EventArgs e)
        {
            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                { 
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }

            _canvas.changedColor(Color.Black);
            toolBoxColor.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        /// <summary>
        /// Applies whatever ZCanvasProperties.USERCOLOR holds at the time. The colour dialog path
        /// updates that value before calling here, while the color_user pen command reuses the last
        /// one.
        /// </summary>
        public void ToolBoxColor_UserColorClick(object sender, EventArgs e)
        {
            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                { 
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }

            _canvas.changedColor(ZCanvasProperties.USERCOLOR);
            toolBoxColor.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        
        /// <summary>
        /// 全てのモニタを含んだ領域
        /// </summary>
        /// <returns></returns>
        private Rectangle allScreensSize() {
            // Starts from the primary monitor and grows to cover each screen. Width and Height are
            // recomputed before X and Y move, because Right and Bottom depend on the old origin.
            // With the primary at (0,0,1920,1080) and a screen at (-1280,0,1280,1024), X drops to
            // -1280 and Width becomes 1920 - (-1280) = 3200, giving (-1280,0,3200,1080).
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            // 全てのモニタを含んだサイズを求める
            foreach (Screen s in Screen.AllScreens)
            {
                if (rect.X > s.Bounds.X)
                {
                    rect.Width = rect.Right - s.Bounds.X;
                    rect.X = s.Bounds.X;
                }
                if (rect.Y > s.Bounds.Y)
                {
                    rect.Height = rect.Bottom - s.Bounds.Y;
                    rect.Y = s.Bounds.Y;
                }
                if (rect.Right < s.Bounds.Right)
                {
                    rect.Width = s.Bounds.Right - rect.X;
                }
                if (rect.Bottom < s.Bounds.Bottom)
                {
                    rect.Height = s.Bounds.Bottom - rect.Y;
                }
            }
            return rect;
        }

        /// <summary>
        /// Opens the full colour dialog, preset to the current user colour. Message sending to the
        /// core handle is suspended for the whole dialog and resumed in finally. While the dialog
        /// is open, _subMenuCtr is a plain Control named colorDialog1 whose bounds cover every
        /// monitor. A chosen colour equal to one of the five preset Color values goes through that
        /// preset's handler; any other colour first replaces USERCOLOR. Cancelling applies nothing,
        /// and the menu is closed either way.
        /// </summary>
        private void ToolBoxColor_CreateColorClick(object sender, EventArgs e)
        {
            try
            {
                // Flags the colour sub-menu, as the save and dust paths do with theirs, before the
                // modal dialog opens.
                toolBoxColor.isShowSubDlg = true;

                colorDialog1.Color = ZCanvasProperties.USERCOLOR;
                // ダイアログ表示中はツールボックスへのメッセージ送信を止める
                calrivex.MouseControl.EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                Rectangle rect = allScreensSize();
                _subMenuCtr = new Control("colorDialog1", rect.X, rect.Y, rect.Width, rect.Height);

                if (colorDialog1.ShowDialog() == DialogResult.OK)
                {
                    if (colorDialog1.Color == Color.Red)
                        ToolBoxColor_RedClick(sender, e);
                    else if (colorDialog1.Color == Color.Blue)
                        ToolBoxColor_BlueClick(sender, e);
                    else if (colorDialog1.Color == Color.Yellow)
                        ToolBoxColor_YellowClick(sender, e);
                    else if (colorDialog1.Color == Color.White)
                        ToolBoxColor_WhiteClick(sender, e);
                    else if (colorDialog1.Color == Color.Black)
                        ToolBoxColor_BlackClick(sender, e);
                    else
                    {
                        ZCanvasProperties.USERCOLOR = colorDialog1.Color;
                        ToolBoxColor_UserColorClick(sender, e);
                    }
                }
                toolBoxColor.Close();
            }
            finally
            {
                // メッセージ送信を再開する
                calrivex.MouseControl.EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
            }
        }

        #region /* 線形設定 */

        /// <summary>
        /// Built like btnColor_Click: a new sub-menu beside the button and the same mouse-pen
        /// switch. The preselected dash style and width come from the pen or marker settings of the
        /// current pen. A null sender builds the menu without showing it.
        /// </summary>
        private void btnLineStyle_Click(object sender, EventArgs e)
        {

            toolBoxLineStyle = new ToolBoxLineStyles();

            toolBoxLineStyle.Location = getSubMenuLocation(btnLineStyle, 
                this.splitContainer1.Panel2.Location, toolBoxLineStyle.Size.Width);

            toolBoxLineStyle.SolidClick += new EventHandler(ToolBoxLineStyle_SolidClick);
            toolBoxLineStyle.DashClick += new EventHandler(ToolBoxLineStyle_DashClick);
            toolBoxLineStyle.WidthSSClick += new EventHandler(ToolBoxLineStyle_WidthSSClick);
            toolBoxLineStyle.WidthSClick += new EventHandler(ToolBoxLineStyle_WidthSClick);
            toolBoxLineStyle.WidthMClick += new EventHandler(ToolBoxLineStyle_WidthMClick);
            toolBoxLineStyle.WidthLClick += new EventHandler(ToolBoxLineStyle_WidthLClick);
            toolBoxLineStyle.WidthLLClick += new EventHandler(ToolBoxLineStyle_WidthLLClick);
            toolBoxLineStyle.closedEvent += new EventHandler(this.subMenu_Closed);
            if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
            {
                if (sender != null)
                {
                    ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                }
            }
            ZCanvasPropertiesPen mousePen = ZCanvasProperties.getCurrentPen();
            if (btnPen.BackColor == CommonProperties.btnBGColorSelect)
            {
                toolBoxLineStyle.setSelectBtn(mousePen.PenDashStyle, mousePen.PenWidth);
            }
            else if (btnMarking.BackColor == CommonProperties.btnBGColorSelect)
            {
                toolBoxLineStyle.setSelectBtn(mousePen.MarkerDashStyle, mousePen.MarkerWidth);
            }

            _currentSelectBtn = btnLineStyle;
            _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;
            if (sender != null)
            {
                toolBoxLineStyle.Show(this);
                toolBoxLineStyle.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
            }
            _subMenuCtr = toolBoxLineStyle;
        }

        /// <summary>
        /// 実線
        /// </summary>
        private void ToolBoxLineStyle_SolidClick(object sender, EventArgs e)
        {
            // The line-style handlers skip the canvas change and the pen switch when no canvas is
            // set, but they still close the menu. As in the colour handlers, a null sender also
            // triggers subMenu_Closed directly.
            if (_canvas != null)
            {
                if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
                {
                    if (sender != null)
                    {
                        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                    }
                }
                _canvas.changedDashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
            }
            toolBoxLineStyle.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        /// <summary>
        /// 破線
        /// </summary>
        private void ToolBoxLineStyle_DashClick(object sender, EventArgs e)
        {
            if (_canvas != null)
            {
                if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
                {
                    if (sender != null)
                    {
                        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                    }
                }
                _canvas.changedDashStyle(System.Drawing.Drawing2D.DashStyle.Dash);
            }
            toolBoxLineStyle.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        /// <summary>
        /// 線幅(SS)
        /// </summary>
        private void ToolBoxLineStyle_WidthSSClick(object sender, EventArgs e)
        {
            if (_canvas != null)
            {
                if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
                {
                    if (sender != null)
                    {
                        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                    }
                }
                // widthList is indexed by size: 0 for SS, then S, M and L, and 4 for LL, so the
                // list needs at least five entries.
                _canvas.changedLineWidth(ZCanvasProperties.widthList[0]);
            }
            toolBoxLineStyle.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        /// <summary>
        /// 線幅(S)
        /// </summary>
        private void ToolBoxLineStyle_WidthSClick(object sender, EventArgs e)
        {
            if (_canvas != null)
            {
                if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
                {
                    if (sender != null)
                    {
                        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                    }
                }
                _canvas.changedLineWidth(ZCanvasProperties.widthList[1]);
            }
            toolBoxLineStyle.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        /// <summary>
        /// 線幅中
        /// </summary>
        private void ToolBoxLineStyle_WidthMClick(object sender, EventArgs e)
        {
            if (_canvas != null)
            {
                if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
                {
                    if (sender != null)
                    {
                        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                    }
                }
                _canvas.changedLineWidth(ZCanvasProperties.widthList[2]);
            }
            toolBoxLineStyle.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        /// <summary>
        /// 線幅(L)
        /// </summary>
        private void ToolBoxLineStyle_WidthLClick(object sender, EventArgs e)
        {
            if (_canvas != null)
            {
                if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
                {
                    if (sender != null)
                    {
                        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                    }
                }
                _canvas.changedLineWidth(ZCanvasProperties.widthList[3]);
            }
            toolBoxLineStyle.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        /// <summary>
        /// 線幅(LL)
        /// </summary>
        private void ToolBoxLineStyle_WidthLLClick(object sender, EventArgs e)
        {
            if (_canvas != null)
            {
                if (calrivex.MouseControl.EmulationCtrl.GetMessageExtraInfo() == 0)
                {
                    if (sender != null)
                    {
                        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
                    }
                }
                _canvas.changedLineWidth(ZCanvasProperties.widthList[4]);
            }
            toolBoxLineStyle.Close();
            if (sender == null)
            {
                subMenu_Closed(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// ゴミ箱アイコンのクリック(btnDustBox)
        /// </summary>
        private void btnDustBox_Click(object sender, EventArgs e)
        {
            // A new dust menu is created with argument true and stored in the public toolBoxDust
            // before DustBoxClick is raised, so subscribers see the menu that will be shown. Its
            // three choices are wired to the handlers below, and its closing to subMenu_Closed.
            toolBoxDust = new ToolBoxDust(true);
            toolBoxDust.Location = getSubMenuLocation(btnDustBox, 
                this.splitContainer1.Panel2.Location, toolBoxDust.Size.Width);
            toolBoxDust.ClearPageClick += new EventHandler(this.toolBoxDust_ClearPageClick);
            toolBoxDust.ClearAllClick += new EventHandler(this.toolBoxDust_ClearAllClick);
            toolBoxDust.DeletePageClick += new EventHandler(this.toolBoxDust_DeletePageClick);
            toolBoxDust.closedEvent += new EventHandler(this.subMenu_Closed);

            if (DustBoxClick != null)
            {
                DustBoxClick(sender, e); 

            }


            _currentSelectBtn = btnDustBox;
            _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;
            toolBoxDust.Show(this);
            toolBoxDust.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
            _subMenuCtr = toolBoxDust;
        }

        /// <summary>
        /// 付箋削除イベント処理
        /// </summary>
        private void toolBoxDust_DeletePageClick(object sender, EventArgs e)
        {
            // Each dust choice raises _isShowDialog and hides the menu before raising its event,
            // so pen commands are dropped during the operation. The two clear choices then refresh
            // undo and redo by calling UndoRedoUpdate directly, not through Invoke.
            this._isShowDialog = true;
            toolBoxDust.isShowSubDlg = true;
            toolBoxDust.Visible = false;	// ゾンビ対策

            if (DeletePageClick != null)
            {
                DeletePageClick(sender, e);
            }
            toolBoxDust.Close();
            this._isShowDialog = false;
        }

        private void toolBoxDust_ClearAllClick(object sender, EventArgs e)
        {
            
            this._isShowDialog = true;
            toolBoxDust.isShowSubDlg = true;
            toolBoxDust.Visible = false;	// ゾンビ対策

            if (ClearAllClick != null)
            {
                ClearAllClick(sender, e);
            }
            this.UndoRedoUpdate();
            toolBoxDust.Close();
            this._isShowDialog = false;
        }

        private void toolBoxDust_ClearPageClick(object sender, EventArgs e)
        {
            
            this._isShowDialog = true;
            toolBoxDust.isShowSubDlg = true;
            toolBoxDust.Visible = false;	// ゾンビ対策

            if (ClearPageClick != null)
            {
                ClearPageClick(sender, e);
            }
            this.UndoRedoUpdate();
            toolBoxDust.Close();
            this._isShowDialog = false;
        }

        /// <summary>
        /// Uses the working area of the screen that contains the button's top-left point offset by
        /// 4, falling back to the primary screen. The sub-menu goes right of the button when the
        /// toolbox's left edge lies in the left half of that area, and left of it otherwise.
        /// Example: toolbox at (100,200), panel at (0,25), button at (48,92) and 40 wide, on a
        /// 1920-wide screen at 0. Then y = 200+25+92-4 = 313, and since 100 &lt; 960, x = 100+48+40
        /// = 188.
        /// </summary>
        private Point getSubTSShowLocation(Point panelLocation, Point btnLocation, int btnWidth, int subTBWidth)
        {
            int x, y;

            y = this.Location.Y + panelLocation.Y + btnLocation.Y - 4;

            Rectangle curScreenArea = Screen.PrimaryScreen.WorkingArea;
            // 現在、ツールボックスが存在するスクリーンを取得する
            foreach (Screen s in Screen.AllScreens)
            {
                if (s.Bounds.Contains(Location.X + panelLocation.X + btnLocation.X - 4, y))
                {
                    curScreenArea = s.WorkingArea;
                    break;
                }
            }

            // スクリーンの左半分にあれば右側、そうでなければ左側に表示する
            if (this.Left < curScreenArea.X + (curScreenArea.Width / 2))
            {
                x = Location.X + panelLocation.X + btnLocation.X + btnWidth;
            }
            else
            {
                x = panelLocation.X + Location.X + btnLocation.X - subTBWidth;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Places the sub-menu left of the button, with its top 4 pixels above the button. It flips
        /// to the right of the button only when its left edge would pass the working area of the
        /// button's screen. Example: toolbox at (1500,200), panel at (0,25), button at (48,92) and
        /// 40 wide, menu 200 wide. Then y = 313 and x = 1500+48-200 = 1348, which stays. With the
        /// toolbox at x = 100, x = -52 is left of 0, so it becomes 100+48+40 = 188.
        /// </summary>
        private Point getSubMenuLocation(Control button, Point panelLocation, int subMenuWidth)
        {
            int y = Location.Y + panelLocation.Y + button.Location.Y - 4;
            Rectangle screenRectangle = Screen.GetWorkingArea(button);
            int x = Location.X + panelLocation.X + button.Location.X - (subMenuWidth);
            {
                // 画面の左端より外に出る場合は
                // 右に移動する
                if (screenRectangle.Location.X > (x))
                {
                    x = Location.X + panelLocation.X + button.Location.X + (button.Width);
                }
            }

            return new Point(x, y);
        }
        #endregion

        /// <summary>
        /// Hides the layout toggle. setAlwaysEnabledBtn enables it but does not change Visible.
        /// </summary>
        public void setBtnFTCNotVisible()
        {
            btnFormTypeChange.Visible = false;
        }

        /// <summary>
        /// Handles the closing of every sub-menu and of the thumbnail window. Without a canvas, the
        /// highlight is simply removed. While a shape-drawing state is active, the button keeps its
        /// highlight and line style and colour are enabled; otherwise the highlight is removed.
        /// Both ways, the current button and _subMenuCtr are cleared, so a second call finds
        /// _currentSelectBtn null and does nothing.
        /// </summary>
        private void subMenu_Closed(object sender, EventArgs e)
        {
            if (_currentSelectBtn != null)
            {
                if (_canvas == null)
                {
                    _currentSelectBtn.BackColor = CommonProperties.btnBGColor;
                }
                else
                {
                    ZCanvasState currentZstate = ZCanvasProperties.CanvasState as ZCanvasState;
                    if ((currentZstate is ZCanvasStateCircle) || (currentZstate is ZCanvasStateLine)
                        || (currentZstate is ZCanvasStateRectangle) || (currentZstate is ZCanvasStateTriangle)
                        || (currentZstate is ZCanvasStateArrowLine))
                    {
                        // 図形描画中ならば
                        setEnabledLineStyleAndColor(true);
                    }
                    else
                    {
                        _currentSelectBtn.BackColor = CommonProperties.btnBGColor;
                    }
                }

                _currentSelectBtn = null;
                _subMenuCtr = null;
            }
        }

        private void ToolBox_Load(object sender, EventArgs e)
        {
            // Wheel input over the toolbox moves focus to the canvas, so the wheel messages that
            // follow go to it.
            this.MouseWheel += new MouseEventHandler(this.ToolBox_MouseWheel);
            this.SetStyle(ControlStyles.Opaque, true);

            // Starts with every tool button except open, thumbnail and close disabled. This path
            // does not read the canvas, so no canvas is needed yet.
            this.IsPreseMode = false;
            // The window has no border, so its outer size equals the client size saved in the
            // constructor or by the last layout change.
            this.Size = new Size(_clientSize.Width, _clientSize.Height);

            setToolTip();
            Trace.WriteLine("LOAD　PAD Name:" + PADFileInfo.ActiveSheetName + " Direction:" + PADFileInfo.ActiveSheetDirection +
                " Type:" + PADFileInfo.ActiveSheetType);
        }

        private void ToolBox_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_canvas != null)
            {
                _canvas.Focus();
            }
        }

        private void ToolBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Clears the secondary drag point when the button is released over the form itself.
            this.mousePoint = Point.Empty;
        }

        // ツールチップ設定
        private void setToolTip()
        {

            // The layout toggle reads the top message, the close button the bottom message, and
            // every other button the middle message for its key.
            toolTip1.SetToolTip(btnFormTypeChange, FormToolTip.GetTopMessage(FormToolTip_dd.TT_DD_KEY_FORMTYPECHANGE));
            toolTip1.SetToolTip(btnPen, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_PEN));
            toolTip1.SetToolTip(btnSelect, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_SELECT));
            toolTip1.SetToolTip(btnMarking, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_MARKING));
            toolTip1.SetToolTip(btnEraser, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_ERASER));
            toolTip1.SetToolTip(btnLineStyle, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_LINESTYLE));
            toolTip1.SetToolTip(btnColor, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_COLOR));
            toolTip1.SetToolTip(btnUndo, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_UNDO));
            toolTip1.SetToolTip(btnRedo, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_REDO));
            toolTip1.SetToolTip(btnReduce, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_REDUCE));
            toolTip1.SetToolTip(btnMagnify, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_MAGNIFY));
            toolTip1.SetToolTip(btnPrint, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_PRINT));
            toolTip1.SetToolTip(btnHandTool, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_HANDTOOL));
            toolTip1.SetToolTip(btnThumbnail, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_THUMBNAIL));
            toolTip1.SetToolTip(btnDustBox, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_DUSTBOX));
            toolTip1.SetToolTip(btnOpen, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_OPEN));
            toolTip1.SetToolTip(btnSave, FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_SAVE));
            toolTip1.SetToolTip(btnClose, FormToolTip.GetBottomMessage(FormToolTip_dd.TT_DD_KEY_CLOSE));

        }

        /// <summary>
        /// Resets the background of every Button in the flow panel. This covers all the tool
        /// buttons, but not the layout toggle in Panel1, nor the close button once the single-row
        /// layout has moved it to Panel2.
        /// </summary>
        private void btnBGColorClear()
        {
            foreach (Control child in flPanelNormal.Controls)
            {
                if (child is Button)
                    child.BackColor = CommonProperties.btnBGColor;
            }
        }

        #region 動的ダイナミックフィードバック処理

        /// <summary>
        /// Entry point for pen-device commands. sender carries the command name as a string; a
        /// non-string sender fails at the first IndexOf. Commands are dropped while _isShowDialog
        /// is set or the window is minimised. Each action runs through Invoke with null sender and
        /// e, and most are ignored unless the hand tool has enabled the buttons.
        /// </summary>
        public void m_Actions_ActionToolBoxEvent(object sender, EventArgs e)
        {
            if ((this._isShowDialog || (this.WindowState == FormWindowState.Minimized)))
            {
                return;
            }
            string actionName = sender as string;
            // 線属性の設定(線形の設定)
            if (actionName.IndexOf("pen_") == 0)
            {
                // Prefix match: pen_width_m goes to m_Actions_LineStyles, while plain pen does not
                // and reaches m_Actions_Meeting. Every pen_ name returns here, known or not.
                this.m_Actions_LineStyles(actionName);
                return;
            }
            // 色属性の設定
            if (actionName.IndexOf("color_") == 0)
            {
                this.m_Actions_Color(actionName);
                return;
            }
            if (this.m_Actions_Meeting(actionName))
            {
                return;
            }
            switch (actionName)
            {
                case "prese":
                    // Gated on btnHandTool.Enabled rather than on isPreseMode, because
                    // btnPreseMode_Click is what turns the mode on.
                    if (this.btnHandTool.Enabled)
                    {
                        this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.btnPreseMode_Click), new object[2]);
                    }
                    return;
                case "select":
                    if (!isPreseMode)	// プレフラグ
                    {
                        return;
                    }
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.btnSelect_Click), new object[2]);
                    return;
                case "eraser":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.btnEraser_Click), new object[2]);
                    return;
                case "undo":
                    // Undo and redo are gated on the current Enabled state of their buttons, not
                    // on isPreseMode.
                    if (!this.btnUndo.Enabled)
                    {
                        return;
                    }
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.btnUndo_Click), new object[2]);
                    return;
                case "redo":
                    if (!this.btnRedo.Enabled)
                    {
                        return;
                    }
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.btnRedo_Click), new object[2]);
                    return;
                // 付箋メニューイベント
                case "dust_clear_page":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    // Makes a fresh, hidden dust menu so DustBoxClick subscribers can set its
                    // button states. The page is cleared only when btnClearPageEnabled is true,
                    // and the menu is disposed afterwards without being shown. DustBoxClick runs
                    // on the calling thread, not through Invoke.
                    ToolBoxDust shownDustPage = toolBoxDust;
                    toolBoxDust = new ToolBoxDust(true);
                    if (DustBoxClick != null)
                    {
                        DustBoxClick(sender, e);
                        if (toolBoxDust.btnClearPageEnabled)
                        {
                            this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.toolBoxDust_ClearPageClick), new object[2]);
                        }
                    }
                    toolBoxDust.Dispose();
                    toolBoxDust = shownDustPage;
                    return;
                case "dust_clear_all":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    ToolBoxDust shownDustAll = toolBoxDust;
                    toolBoxDust = new ToolBoxDust(true);
                    if (DustBoxClick != null)
                    {
                        DustBoxClick(sender, e);
                        if (toolBoxDust.btnClearAllEnabled)
                            this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.toolBoxDust_ClearAllClick), new object[2]);
                    }
                    toolBoxDust.Dispose();
                    toolBoxDust = shownDustAll;
                    return;
                case "dust_delete_page":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    // Unlike the two clear commands, delete raises no DustBoxClick and checks no
                    // enabled state before invoking the handler.
                    ToolBoxDust shownDustDelete = toolBoxDust;
                    toolBoxDust = new ToolBoxDust(true);
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.toolBoxDust_DeletePageClick), new object[2]);
                    toolBoxDust = shownDustDelete;
                    return;

                case "open":
                    // Open is accepted whether or not isPreseMode is set.
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.btnOpen_Click), new object[2]);
                    return;
                case "save_all":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    // The save handlers hide and close toolBoxSave, so a new, never-shown instance
                    // is created for them first.
                    toolBoxSave = new ToolBoxSave();
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.toolBoxSave_SaveAllClick), new object[2]);
                    return;
                case "sage_image":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    toolBoxSave = new ToolBoxSave();
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.toolBoxSave_SaveImageClick), new object[2]);
                    return;
                case "save_image_all":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    toolBoxSave = new ToolBoxSave();
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.toolBoxSave_SaveAllImageClick), new object[2]);
                    return;
                case "save_print":
                    if (!isPreseMode)		// プレフラグ
                    {
                        return;
                    }
                    toolBoxSave = new ToolBoxSave();
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.btnPrint_Click), new object[2]);
                    return;
            }
        }//~m_Actions_ActionToolBoxEvent

        /// <summary>
        /// Returns true for any name it recognises, even when the action is skipped, so the caller
        /// stops dispatching; only unknown names return false. close is recognised but does
        /// nothing, which keeps it away from the caller's switch.
        /// </summary>
        private bool m_Actions_Meeting(string areaName)
        {
            bool bFnc = true;

            switch (areaName)
            {
                // ツールボックス-閉じるボタン選択
                case "close":
                    break;
                case "pen":
                    // Pen and marker need isPreseMode, while magnify and reduce need only their
                    // button to be enabled.
                    if (!isPreseMode)		// プレフラグ
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnPen_Click), new object[2]);
                    break;
                case "marker":
                    if (!isPreseMode)		// プレフラグ
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnMarking_Click), new object[2]);
                    break;
                // 拡大
                case "magnify":
                    if (!this.btnMagnify.Enabled)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnMagnify_Click), new object[2]);
                    break;
                // 縮小
                case "reduce":
                    if (!this.btnReduce.Enabled)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnReduce_Click), new object[2]);
                    break;
                default:
                    bFnc = false;
                    break;
            }
            return bFnc;
        }//~m_Actions_Meeting

        /// <summary>
        /// Each case first replays btnLineStyle_Click with null arguments, which builds
        /// toolBoxLineStyle without showing it, then applies the choice through the matching
        /// handler. The IsDisposed check stops the second Invoke when the menu is already gone. Not
        /// gated on isPreseMode. Example: pen_width_l builds the menu and then applies
        /// widthList[3].
        /// </summary>
        private bool m_Actions_LineStyles(string areaName)
        {
            bool bFnc = true;

            switch (areaName)
            {
                // ツールボックス-(線形) 実線選択
                case "pen_solid":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[2]);
                    if ((this.toolBoxLineStyle == null) || this.toolBoxLineStyle.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxLineStyle_SolidClick), new object[2]);
                    break;
                // ツールボックス-(線形) 破線選択
                case "pen_dash":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[2]);
                    if ((this.toolBoxLineStyle == null) || this.toolBoxLineStyle.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxLineStyle_DashClick), new object[2]);
                    break;
                // ツールボックス-(線属性) 幅サイズ選択
                case "pen_width_ss":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[2]);
                    if ((this.toolBoxLineStyle == null) || this.toolBoxLineStyle.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthSSClick), new object[2]);
                    break;
                case "pen_width_s":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[2]);
                    if ((this.toolBoxLineStyle == null) || this.toolBoxLineStyle.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthSClick), new object[2]);
                    break;
                case "pen_width_m":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[2]);
                    if ((this.toolBoxLineStyle == null) || this.toolBoxLineStyle.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthMClick), new object[2]);
                    break;
                case "pen_width_l":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[2]);
                    if ((this.toolBoxLineStyle == null) || this.toolBoxLineStyle.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthLClick), new object[2]);
                    break;
                case "pen_width_ll":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[2]);
                    if ((this.toolBoxLineStyle == null) || this.toolBoxLineStyle.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthLLClick), new object[2]);
                    break;
                default:
                    bFnc = false;
                    break;
            }
            return bFnc;
        }//~m_Actions_LineStyles

        /// <summary>
        /// The same two-step replay as the line styles. btnColor_Click with null arguments builds
        /// toolBoxColor without showing it. The colour handler then applies the colour, closes the
        /// menu and calls subMenu_Closed. color_user applies the stored user colour and never opens
        /// the colour dialog.
        /// </summary>
        private bool m_Actions_Color(string areaName)
        {
            bool bFnc = true;

            switch (areaName)
            {
                // ツールボックス-(色) - 赤色
                case "color_red":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnColor_Click), new object[2]);
                    if ((this.toolBoxColor == null) || this.toolBoxColor.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxColor_RedClick), new object[2]);
                    break;
                // ツールボックス-(色) - 青色
                case "color_blue":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnColor_Click), new object[2]);
                    if ((this.toolBoxColor == null) || this.toolBoxColor.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxColor_BlueClick), new object[2]);
                    break;
                // ツールボックス-(色) - 黄色
                case "color_yellow":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnColor_Click), new object[2]);
                    if ((this.toolBoxColor == null) || this.toolBoxColor.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxColor_YellowClick), new object[2]);
                    break;
                // ツールボックス-(色) - 白
                case "color_white":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnColor_Click), new object[2]);
                    if ((this.toolBoxColor == null) || this.toolBoxColor.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxColor_WhiteClick), new object[2]);
                    break;
                // ツールボックス-(色) - 黒色
                case "color_black":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnColor_Click), new object[2]);
                    if ((this.toolBoxColor == null) || this.toolBoxColor.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxColor_BlackClick), new object[2]);
                    break;
                // ツールボックス-(色) - ユーザー定義色
                case "color_user":
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.btnColor_Click), new object[2]);
                    if ((this.toolBoxColor == null) || this.toolBoxColor.IsDisposed)
                    {
                        break;
                    }
                    this.Invoke(
                        new ToolBox.ClickSubToolBoxDelegate(this.ToolBoxColor_UserColorClick), new object[2]);
                    break;
                default:
                    bFnc = false;
                    break;
            }//~switch
            return bFnc;
        }//~m_Actions_Color
        #endregion

        #region マウスイベントの動的処理
        /// <summary>
        /// フォームエリアの左クリックした時に
        /// Mouse位置を格納
        /// </summary>
        private void splitContainer1_Panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag, and the point is kept in Panel1 client
            // coordinates.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                _mousePoint = new Point(e.X, e.Y);
            }
        }//~splitContainer1_Panel1_MouseDown

        /// <summary>
        /// 左クリックでドラッグされている時に
        /// Mouse位置の移動量だけフォームの位置を移動する
        /// </summary>
        private void splitContainer1_Panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // The form moves by the offset between the current point and the press point. Panel1
            // moves with the form, so afterwards the cursor is back at the press point and the
            // saved point never needs updating. Pressed at (10,5), a move reported at (14,7)
            // shifts the window by (4,2).
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // When the press was not recorded, or was at (0,0), the first move takes its
                // place.
                if (_mousePoint.IsEmpty)
                {
                    _mousePoint = e.Location;
                }
                else
                {
                    // マウスイベント発生時のMouse位置
                    if (e.X != _mousePoint.X || e.Y != _mousePoint.Y)
                    {
                        this.Left += e.X - _mousePoint.X;
                        this.Top += e.Y - _mousePoint.Y;

                    }
                } 
            }
        }//~splitContainer1_Panel1_MouseMove

        /// <summary>
        /// Ends the drag and stores the final position in the slot for the current orientation.
        /// btnFormTypeChange_Click uses that slot when switching back to this orientation.
        /// </summary>
        private void splitContainer1_Panel1_MouseUp(object sender, MouseEventArgs e)
        {
            _mousePoint = Point.Empty;

            if ((this._formType.CurrentControlType == FormType.ControlType.Horizontal1Area2Area) ||
                (this._formType.CurrentControlType == FormType.ControlType.Horizontal2Area2Area))
            {
                _formHLocation = this.Location;
            }
            else
            {
                _formVLocation = this.Location;
            }
        }
        #endregion

        #region //フォームタイプ変更
        /// <summary>
        /// Toggles to the layout type that FormType gives as the next one after the current type.
        /// </summary>
        private void btnFormTypeChange_Click(object sender, EventArgs e)
        {
            btnFormTypeChange_Click(_formType.getNextformType_2pattern());
        }
        /// <summary>
        /// Applies a layout type: window size from FormType, the new client size saved for later
        /// restores, toggle position, splitter orientation, spacer label shape, flow direction and
        /// close-button placement. CurrentControlType is updated only after these steps. The window
        /// is then placed through FormType.getFormLocation from the saved position for the new
        /// orientation. In the other layouts the toggle sits at Width - 4 - 18, which is x = 70 for
        /// the designer width of 92.
        /// </summary>
        public void btnFormTypeChange_Click(FormType.ControlType ct)
        {
            this.Size = _formType.getFormSize(ct);
            this._clientSize = this.ClientSize;
            Point nextLocation = new Point();
            if (ct == FormType.ControlType.Horizontal1Area2Area || ct == FormType.ControlType.Horizontal2Area2Area)
            {
                btnFormTypeChange.Location = new Point(4, 4);
                // Orientation.Vertical puts Panel1 and Panel2 side by side, so the drag strip
                // becomes a column at the left.
                splitContainer1.Orientation = Orientation.Vertical;
                labelDummy.Size = new Size(18, 62);
                nextLocation = _formHLocation;
            }
            else
            {
                btnFormTypeChange.Location = new Point(this.Width - 4 - 18, 4);
                splitContainer1.Orientation = Orientation.Horizontal;
                labelDummy.Size = new Size(62, 18);
                nextLocation = _formVLocation;
            }
            // Only Horizontal2Area2Area flows top-down; every other layout flows left to right.
            flPanelNormal.FlowDirection = (ct == FormType.ControlType.Horizontal2Area2Area) ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            setMinLocation(ct);
            splitContainer1.SplitterDistance = _formType.SplitterDistance;
            _formType.CurrentControlType = ct;
            this.Location = _formType.getFormLocation(new Rectangle(nextLocation, Size));
            this.BeforeLocation = this.Location;
        }
        /// <summary>
        /// Returns the supplied fallback only when _formType is null. After construction it always
        /// returns the live layout type.
        /// </summary>
        public FormType.ControlType getCurrentControlType(FormType.ControlType xmlCT)
        {
            if (this._formType != null)
            {
                return this._formType.CurrentControlType;
            }
            else
            {
                return xmlCT;
            }
        }
        /// <summary>
        /// In Horizontal1Area2Area the flow panel is docked left, and the close button moves into
        /// Panel2 before the width is computed. The width therefore counts the 17 remaining
        /// controls at 44 pixels each (40 plus a 4-pixel margin), giving 748, and close sits 4
        /// pixels to the right at the pen button's row. Other layouts put close back into the flow
        /// panel, where it is appended after the other controls.
        /// </summary>
        private void setMinLocation(FormType.ControlType ct)
        {
            if (ct == FormType.ControlType.Horizontal1Area2Area)
            {
                flPanelNormal.Dock = DockStyle.Left;
                btnClose.Parent = splitContainer1.Panel2;
                flPanelNormal.Width = 44 * flPanelNormal.Controls.Count;
                btnClose.Location = new Point(flPanelNormal.Width + 4, btnPen.Location.Y);
            }
            else
            {
                flPanelNormal.Dock = DockStyle.Fill;
                btnClose.Parent = flPanelNormal;
            }
        }
        #endregion

        #region //付箋用
        /// <summary>
        /// Closes any open thumbnail window and opens a new one for the canvas's current page name,
        /// or for null without a canvas. Turning IsPreseMode off disables the tool buttons and
        /// clears highlights, so the thumbnail highlight is set again right after. thumbnail_Click
        /// is raised before the window is shown, and the window is owned by this form. Any
        /// exception is shown as a page-display error with its message.
        /// </summary>
        public void btnThumbnail_Click(object sender, EventArgs e)
        {
            try
            {
                if ((thumbnail != null) && !thumbnail.IsDisposed)
                {
                    thumbnail.Close();
                    thumbnail = null;
                }
                // フォーカスが向こうに行くとわかりにくいので、あらかじめ色を暗くしておく
                _currentSelectBtn = btnThumbnail;
                btnThumbnail.BackColor = CommonProperties.btnBGColorSelect;
                //このクラスのPageIndexはScrollAreaPagesControllerから出力出来ないので、ZCanvasに変更
                string pdfNo = _canvas == null ? null : _canvas.PageName;
                thumbnail = new Thumbnail(pdfNo);
                // Wrapping an event field in new EventHandler binds the handlers subscribed at
                // this moment. Handlers added later are not reached by this window.
                thumbnail.NewCaptureClick += new EventHandler(thumbnail_NewCaptureClick);
                thumbnail.ExistCaptureClick += new EventHandler(thumbnail_ExistCaptureClick);
                thumbnail.closedEvent += new EventHandler(thumbnail_Closing);
                // subMenu_Closed clears the thumbnail highlight when the window closes.
                thumbnail.closedEvent += this.subMenu_Closed;

                IsPreseMode = false;

                btnBGColorClear();
                btnThumbnail.BackColor = CommonProperties.btnBGColorSelect;
                if (thumbnail_Click != null)
                {
                    thumbnail_Click(sender, e);
                }
                thumbnail.Owner = this;
                thumbnail.Show(this);
                _subMenuCtr = thumbnail;
                thumbnail.Focus();
            }
            catch(Exception ex)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PAGE_DISPLAY) + Environment.NewLine + ex.Message);
            }
        }
        // @}

        /// <summary>
        /// ツールチップの有効・無効を設定します
        /// </summary>
        /// <param name="actived"></param>
        public void setToolTipActive(bool actived)
        {
            // DoEvents processes pending messages straight away, so the change takes effect before
            // the caller continues.
            toolTip1.UseAnimation = actived;
            toolTip1.UseFading = actived;
            toolTip1.Active = actived;
            Application.DoEvents();
        }

        // スタートメニューを表示する
        private void btnStartMenu_Click(object sender, EventArgs e)
        {
            // Sends the CTRL+ESC shortcut that the constructor prepared.
            _actions.doShortcutEvent(_startMenuEvent);
        }
        private void toolBoxSave_PrintClick(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
