/*
 * Runs the floating tool palette: each button either puts the shared ZCanvasProperties into a
 * drawing mode or pen setting for the ZCanvas, or raises a public event for the host to open,
 * save, page, zoom or print. The canvas arrives later through the Canvas setter, which also keeps
 * the Undo/Redo buttons in step with its history. Colour, line-style, shape, save and dust-box
 * buttons build a new sub-menu form beside the palette, record it in _subMenuCtr and clear that
 * state in subMenu_Closed. Remote commands reach m_Actions_ActionToolBoxEvent as strings and
 * replay the same handlers on the UI thread with a null sender, which is how handlers tell a
 * remote call from a click.
 */
using calrivex.OpenSTAGE.Common;
using calrivex.OpenSTAGEAppPreseControl.Properties;
using calrivex.MouseControl;
using static calrivex.MouseControl.AppConfig;
using calrivex.OpenSTAGE.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace calrivex.OpenSTAGEAppPreseControl
{
  public partial class ToolBox : Form
  {
    /// <summary>
    /// Used only by btnAppSetting_Click to bring an already running settings process to the front,
    /// using the window handle that ProcessUtil.IsProcess returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    /// <summary>
    /// Lowest zoom factor. Zoom is compared with == against this value, and at this zoom the Reduce
    /// and hand-tool buttons are disabled.
    /// </summary>
    private const float MINZOOM = 1f;

    #region プロパティ

    /// <summary>
    /// Many member names match the command strings that m_Actions_ActionToolBoxEvent and its
    /// helpers switch on, such as pen_solid, color_red, shape_arrow_double or dust_clear_all, so a
    /// renamed member and its string should be kept in step.
    /// </summary>
    internal enum ToolBoxBtn
    {
      // 1行目
      mouse,
      right_click,
      prese,
      set_filechange,//定義追加
      set_penvisible,//定義追加
      set_pagesynchro,
			recalibration,//定義追加
      // 2行目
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
      // 3行目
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
      // 4行目
      undo,
      redo,
      magnify,
      reduce,
      prevpage,
      nextpage,
			newpage,//定義追加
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
			minimizebox_this,//定義追加
			minimizebox,//定義追加
			close,
    }

    /// <summary>現在選択中のボタン</summary>
    private Button _currentSelectBtn = new Button();
    /// <summary>ClientSize</summary>
    public Size _clientSize;

    /// <summary>デスクトップ キャンバス</summary>
    private ZCanvas _canvas;

    /// <summary>
    /// CanvasのSetter
    /// </summary>
    public ZCanvas Canvas
    {
      // Stores the canvas, then, if it is not null, gives it the palette's screen rectangle and
      // subscribes UpdateUndoRedo to its MouseUpEvent so every finished stroke refreshes
      // Undo/Redo. The direct call then matches the buttons to the new canvas' history. Assigning
      // null only stores null.
      set
      {
        _canvas = value;
        if (_canvas != null)
        {
          // A snapshot of Location and Size at assignment time; moving the palette afterwards does
          // not update it here.
          _canvas.toolBoxRect = new Rectangle(this.Location, this.Size);
          // MouseUpEvent may be raised off the UI thread, which is why UpdateUndoRedo goes through
          // Invoke rather than touching the buttons directly.
          _canvas.MouseUpEvent += new MouseEventHandler(UpdateUndoRedo);
          UpdateUndoRedo(null, null);
        }
      }
    }

    /// <summary>
    /// 横表示モードの場合のフォーム位置
    /// </summary>
    private Point _formHLocation;
    /// <summary>
    /// Position used whenever btnFormTypeChange_Click switches to a horizontal layout.
    /// splitContainer1_Panel1_MouseUp updates it after a drag while a horizontal layout is active.
    /// </summary>
    public Point FormHLocation
    {
      get { return _formHLocation; }
      set { _formHLocation = value; }
    }

    /// <summary>
    /// 縦表示モードの場合のフォーム位置
    /// </summary>
    private Point _formVLocation;
    /// <summary>
    /// Vertical counterpart of FormHLocation: read when switching to a vertical layout and written
    /// after a drag in a vertical layout.
    /// </summary>
    public Point FormVLocation
    {
      get { return _formVLocation; }
      set { _formVLocation = value; }
    }

    /// <summary>
    /// フォーム位置の移動の初期位置を記録する
    /// </summary>
    private Point _mousePoint;
    /// <summary>
    /// 最小化する前のツールボックスのロケーション位置を記録する
    /// </summary>
    private Point _beforeLocation;
    /// <summary>
    /// ツールボックス上のマウス位置
    /// </summary>
    private Point mousePoint;

		/// <summary>
		/// Holds the current layout type and supplies the form size, splitter distance and clamped
		/// location for each layout in btnFormTypeChange_Click. It is created in the constructor,
		/// so it is non-null once construction finishes.
		/// </summary>
		private FormType _formType;//ツールボックス形式オブジェクト
		/// <summary>
		/// Executes _startMenuEvent when btnStartMenu_Click runs.
		/// </summary>
		private Actions _actions = new Actions();
		private Event _startMenuEvent = new Event();
    #endregion

		#region イベント
		/// <summary>
		/// ツールボックスのコンストラクタ
		/// </summary>
		/// <param name="parentLocation">親の位置</param>
		/// <param name="parentSize">親のサイズ</param>
		public ToolBox(Point parentLocation, Size parentSize)
		{
      // Must run first: the rest of the constructor reads ClientSize, Width, Height, the split
      // container and the flow panel's control count, all created here.
      InitializeComponent();

      // ツールチップ情報初期化
      FormToolTip.ReadIniFile(FormToolTip_prese.TT_PRESE_FNAME);
      // タイトル
      Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_OPENSTAGE) + " - " 
        + FormToolTip.GetTopMessage(FormToolTip_prese.TT_PRESE_KEY_MAINWINTITLE);

      //クライアントサイズをプロパティで管理する。
      this._clientSize = this.ClientSize;

      // Places the palette flush with the parent's right edge and centres it vertically. Example:
      // parent at (100, 50) sized 1280x800 and a palette 92 wide and 545 high give x = 100 + 1280
      // - 92 = 1288 and y = 50 + (800 - 545) / 2 = 50 + 127 = 177 (integer division).
      int x = parentLocation.X + parentSize.Width - this.Width;
      int y = parentLocation.Y;
      // A parent no taller than the palette leaves the palette aligned to the parent's top instead
      // of pushing it above it.
      if (parentSize.Height > this.Height)
        y = y + (parentSize.Height - this.Height) / 2;
      this.Location = new Point(x, y);
      // Seeds the restore position so TBWindowState and layout code have a valid point even before
      // the first minimize.
      BeforeLocation = Location;

			//ツールボックスのサイズ管理オブジェクト設定
			this._formType = new FormType(splitContainer1.SplitterDistance, flowLayoutPanel1.Controls.Count - 5, 4);

			// Sets up the shortcut action that btnStartMenu_Click passes to
			// _actions.doShortcutEvent; its value is the CTRL+ESC key combination.
			_startMenuEvent.eventCondition = "none"; //アクション条件
			_startMenuEvent.eventIndex = 1;          //アクションインデックス
			_startMenuEvent.eventName = string.Empty;            //アクションイベント名
			_startMenuEvent.eventValue = "CTRL+ESC";         //アクション値（スタートメニュー）
		}

    /// <summary>
    /// アプリケーションが選択された時トリガする
    /// </summary>
    public void AppSelectedEvent()
    {
      // Panel2 holds every tool button, so none of them respond until an application has been
      // selected.
      splitContainer1.Panel2.Enabled = true;
    }

    /// <summary>
    /// セレクトボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnSelect_Click(object sender, EventArgs e)
    {
      // Makes Select the only highlighted tool. The highlight colour doubles as the mode marker
      // that btnColor_Click, btnLineStyle_Click and setBtnShapesUnSelect read later.
      this.btnBGColorClear();
      this.btnSelect.BackColor = CommonProperties.btnBGColorSelect;
      // Line style and colour can only be changed when some shapes are already selected; otherwise
      // there is nothing for them to apply to.
      this.setEnabledLineStyleAndColor(_canvas.isExistSelectShapes());
			// Every canvas state is built from the canvas' Width100per and Height100per, so
			// _canvas must already be set when any tool button is pressed.
			ZCanvasProperties.CanvasState = new ZCanvasStateSelect(_canvas.Width100per, _canvas.Height100per);
      _canvas.Cursor = Cursors.Default;
      // prevCorsor remembers the tool cursor so setBtnShapesUnSelect can restore it if a shape
      // sub-menu closes without a choice.
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
    }

    #region ファイルオープンボタンクリックイベント

    /// <summary>ファイルオープンイベントハンドラ</summary>
    public event EventHandler OpenFileClick;

    /// <summary>ファイルを開いている最中か</summary>
    public bool isOpened;

    /// <summary>
    /// ファイルオープンボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnOpen_Click(object sender, EventArgs e)
    {
      // Nothing happens unless the host subscribed to OpenFileClick. Any exception, including one
      // thrown by the host's handler, ends in the catch below.
      try
      {
        if (this.OpenFileClick != null)
        {
					// Opening is refused while any pen still has a stroke in progress (isAllPenUp
					// false); the user gets the drawing-in-progress error instead.
					if ((_canvas != null) && (!_canvas.isAllPenUp()))
          {
            // _isShowDialog makes m_Actions_ActionToolBoxEvent ignore remote commands while the
            // message box is modal.
            _isShowDialog = true;
            
            MessageBox.Show(MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DRAWING), MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_TITLE),
              MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            _isShowDialog = false;
            return;
          }

          // isOpened is public and stays true for as long as the host's open handler runs, so code
          // called back from that handler can tell an open is under way.
          isOpened = true;
          
          this.btnOpen.BackColor = CommonProperties.btnBGColorSelect;
          ZCanvasProperties.restartStopwatch("細かい設定");
          // The host's handler runs synchronously, so the Open button stays highlighted until it
          // returns.
          this.OpenFileClick(sender, e);
          _isShowDialog = false;
          
          this.btnOpen.BackColor = CommonProperties.btnBGColor;
          isOpened = false;
          // Puts the client area back to the recorded _clientSize once the host's handler has
          // returned.
          this.ClientSize = this._clientSize;
          ZCanvasProperties.restartStopwatch("-------------- btnOpen_Click end --------------");
        }
      }
      catch (Exception exp)
      {
        // Every failure is shown as a file-read error and is not rethrown, so callers of
        // btnOpen_Click never see an exception.
        MessageBox.Show(MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PPGFILE_READ), MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_TITLE),
              MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.btnOpen.BackColor = CommonProperties.btnBGColor;
        isOpened = false;
        this.ClientSize = this._clientSize;
      }
    }
    #endregion

    /// <summary>
    /// 最小化する前のツールボックスのロケーション位置
    /// </summary>
    public Point BeforeLocation
    {
      get { return _beforeLocation; }
      set { _beforeLocation = value; }
    }

    /// <summary>
    /// ツールボックスの最小化取り扱い
    /// </summary>
    public FormWindowState TBWindowState
    {
      // Minimizing through this property records the current Location in BeforeLocation first, so
      // the position before minimizing can be restored; other states are applied directly.
      get { return WindowState; }
      set
      {
        if (value == FormWindowState.Minimized)
        {
          BeforeLocation = this.Location;
          WindowState = value;
        }
        else
          WindowState = value;
      }
    }

    #region 拡大縮小ボタンクリックイベント
    /// <summary>拡大縮小ボタンクリックイベントハンドラ</summary>
    public event EventHandler ReduceClick;
    /// <summary>
    /// 縮小ボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnReduce_Click(object sender, EventArgs e)
    {
      // Runs only when the host handles ReduceClick; the host performs the actual zoom and the
      // palette then derives button states from _canvas.Zoom.
      if (ReduceClick != null)
      {
        btnReduce.BackColor = CommonProperties.btnBGColorSelect;
        // Refresh repaints immediately so the pressed highlight is visible while the synchronous
        // host handler runs.
        this.Refresh();
        ReduceClick(sender, e);
        // After any zoom-out there is room to zoom in again, so Magnify is re-enabled
        // unconditionally.
        btnMagnify.BtnEnabled = true;

        #region Handler Coding
        // Reaching the minimum zoom disables further reduction and the hand tool, because there is
        // nothing to pan at 1x, and removes the hand highlight.
        if (_canvas.Zoom == MINZOOM)
        {
          btnReduce.BtnEnabled = false;
          this.btnHandTool.BtnEnabled = false;
          this.btnHandTool.BackColor = CommonProperties.btnBGColor;
        }
        #endregion

        btnReduce.BackColor = CommonProperties.btnBGColor;
      }
    }

    /// <summary>拡大縮小ボタンクリックイベントハンドラ</summary>
    public event EventHandler MagnifyClick;
    /// <summary>
    /// 拡大ボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnMagnify_Click(object sender, EventArgs e)
    {
      // Mirror of btnReduce_Click: the host zooms in, then Reduce and the hand tool become
      // available because the view is now larger than 1x.
      if (MagnifyClick != null)
      {
        btnMagnify.BackColor = CommonProperties.btnBGColorSelect;
        this.Refresh();
        MagnifyClick(sender, e);
        btnReduce.BtnEnabled = true;
        this.btnHandTool.BtnEnabled = true;

        #region Handler Coding
        // The hand highlight is shown only in presentation mode, where dragging pans the zoomed
        // page.
        if (ZCanvasProperties.CanvasState is ZCanvasStatePrese && _canvas.Zoom > MINZOOM)
          this.btnHandTool.BackColor = CommonProperties.btnBGColorSelect;
        // The last entry of ZCanvasProperties.zoomList is treated as the maximum zoom; reaching it
        // disables Magnify.
        if (_canvas.Zoom == ZCanvasProperties.zoomList[ZCanvasProperties.zoomList.Length - 1])
          btnMagnify.BtnEnabled = false;
        #endregion

        btnMagnify.BackColor = CommonProperties.btnBGColor;
      }
    }

    /// <summary>
    /// 拡大ボタン、縮小ボタンを初期化する。
    /// </summary>
    public void btnZoomInitialize()
    {
      // With no canvas, all three zoom-related buttons are disabled because there is no zoom to
      // read.
      if (_canvas == null)
      {
        this.btnMagnify.BtnEnabled = false;
        this.btnReduce.BtnEnabled = false;
        this.btnHandTool.BtnEnabled = false;
        return;
      }
      // Example: at Zoom 1 Magnify is enabled while Reduce and the hand tool are disabled; at a
      // Zoom equal to zoomList's last entry Magnify is disabled and the other two are enabled.
      this.btnMagnify.BtnEnabled = (_canvas.Zoom == ZCanvasProperties.zoomList[ZCanvasProperties.zoomList.Length - 1]) ? false : true;
      this.btnReduce.BtnEnabled = _canvas.Zoom > MINZOOM;
      this.btnHandTool.BtnEnabled = _canvas.Zoom > MINZOOM;
    }
    #endregion

    #region 貼り付ける画像選択ボタン
    public event EventHandler PastedImageClick;
    /// <summary>
    /// 貼り付け画像選択ボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnImage_Click(object sender, EventArgs e)
    {
      // The highlight lasts only while the host's PastedImageClick handler runs synchronously.
      if (PastedImageClick != null)
      {
        this.btnImage.BackColor = CommonProperties.btnBGColorSelect;
        PastedImageClick(sender, e);
        this.btnImage.BackColor = CommonProperties.btnBGColor;
      }
    }
    #endregion
    /// <summary>
    ///  イベントハンドラ、デリゲートとしてUndoRedoUpdateを呼び出す。
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void UpdateUndoRedo(object sender, EventArgs e)
    {
      // Marshals UndoRedoUpdate onto the palette's UI thread, since the canvas event that calls
      // this may arrive from another thread.
      try
      {
        this.Invoke(new MethodInvoker(UndoRedoUpdate));
      } catch (Exception exp)
      {
        // Invoke throws when the window handle has not been created yet or is already gone, for
        // example when Canvas is assigned before the palette is shown; that case is only traced.
        System.Diagnostics.Trace.WriteLine("UpdateUndoRedo : " + exp.Message);
      }
    }

    /// <summary>
    /// UndoボタンとRedoボタンのEnabledを変更する。
    /// </summary>
    private void UndoRedoUpdate()
    {
      // Any exception while querying the canvas is swallowed, leaving the buttons as they were.
      try
      {
        // Without a canvas there is no history, so both buttons are disabled.
        if (_canvas == null)
        {
          this.btnUndo.BtnEnabled = false;
          this.btnRedo.BtnEnabled = false;
        }
        else
        {
          this.btnUndo.BtnEnabled = _canvas.UndoEnabled();
          this.btnRedo.BtnEnabled = _canvas.RedoEnabled();
        }
      }
      catch { }
    }

    #region 色選択ボタンクリックイベント
    /// <summary>色選択サブメニュー</summary>
    private ToolBoxColor toolBoxColor;
    /// <summary>
    /// 色選択ボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnColor_Click(object sender, EventArgs e)
    {
      // A fresh ToolBoxColor is built on every call, and the toolBoxColor field always refers to
      // the latest one, which the colour handlers close.
      toolBoxColor = new ToolBoxColor();
      toolBoxColor.Location = getSubMenuLocation(this.btnColor, this.splitContainer1.Panel2.Location, toolBoxColor.Width);
      toolBoxColor.RedClick += new EventHandler(ToolBoxColor_RedClick);
      toolBoxColor.BlueClick += new EventHandler(ToolBoxColor_BlueClick);
      toolBoxColor.YellowClick += new EventHandler(ToolBoxColor_YellowClick);
      toolBoxColor.WhiteClick += new EventHandler(ToolBoxColor_WhiteClick);
      toolBoxColor.BlackClick += new EventHandler(ToolBoxColor_BlackClick);
      toolBoxColor.UserColorClick += new EventHandler(ToolBoxColor_UserColorClick);
      toolBoxColor.CreateColorClick += new EventHandler(ToolBoxColor_CreateColorClick);
      toolBoxColor.closedEvent += new EventHandler(subMenu_Closed);

      // For a real click (non-null sender) when EmulationCtrl.GetMessageExtraInfo() returns 0, the
      // mouse pen named by ZCanvasProperties.MOUSENAME becomes the current pen. A remote command
      // keeps whichever pen sent it.
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      // Preselects the colour the current tool uses, choosing shape, pen or marker colour by which
      // tool button is highlighted. With none of them highlighted nothing is preselected.
      if (this.btnShapes.BackColor == CommonProperties.btnBGColorSelect)
      {
        toolBoxColor.setSelectBtn(ZCanvasProperties.getCurrentPen().ShapeColor);
      }
      else if (this.btnPen.BackColor == CommonProperties.btnBGColorSelect)
      {
        toolBoxColor.setSelectBtn(ZCanvasProperties.getCurrentPen().PenColor);
      }
      else if (this.btnMarking.BackColor == CommonProperties.btnBGColorSelect)
      {
        toolBoxColor.setSelectBtn(ZCanvasProperties.getCurrentPen().MarkerColor);
      }

      _currentSelectBtn = btnColor;
      _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;

      // A remote command (null sender) builds and wires the menu without showing it;
      // m_Actions_Color then calls the chosen colour handler directly.
      if (sender != null)
      {
        this.toolBoxColor.Show(this);
        this.toolBoxColor.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
      }
      // Recorded so that SubMenuCtr reports the open colour menu until subMenu_Closed clears it.
      _subMenuCtr = this.toolBoxColor;
    }

    /// <summary>
    /// Each preset colour handler follows the same steps: switch to the mouse pen for a real click,
    /// apply the colour to the canvas, close the colour menu, and for a remote call (null sender)
    /// run subMenu_Closed directly to reset the highlight and sub-menu state.
    /// </summary>
    public void ToolBoxColor_RedClick(object sender, EventArgs e)
    {
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      _canvas.changedColor(Color.Red);
      this.toolBoxColor.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }

    /// <summary>
    /// Same steps as ToolBoxColor_RedClick with Color.Blue.
    /// </summary>
    public void ToolBoxColor_BlueClick(object sender, EventArgs e)
    {
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      _canvas.changedColor(Color.Blue);
      this.toolBoxColor.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }

    /// <summary>
    /// Same steps as ToolBoxColor_RedClick with Color.Yellow.
    /// </summary>
    public void ToolBoxColor_YellowClick(object sender, EventArgs e)
    {
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      _canvas.changedColor(Color.Yellow);
      this.toolBoxColor.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }

    /// <summary>
    /// Same steps as ToolBoxColor_RedClick with Color.White.
    /// </summary>
    public void ToolBoxColor_WhiteClick(object sender, EventArgs e)
    {
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      _canvas.changedColor(Color.White);
      this.toolBoxColor.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }

    /// <summary>
    /// Same steps as ToolBoxColor_RedClick with Color.Black.
    /// </summary>
    public void ToolBoxColor_BlackClick(object sender, EventArgs e)
    {
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      _canvas.changedColor(Color.Black);
      this.toolBoxColor.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }

    /// <summary>
    /// Applies the stored custom colour instead of a preset.
    /// </summary>
    public void ToolBoxColor_UserColorClick(object sender, EventArgs e)
    {
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      // USERCOLOR is shared state; ToolBoxColor_CreateColorClick writes it when the dialog returns
      // a colour other than the presets.
      _canvas.changedColor(ZCanvasProperties.USERCOLOR);
      this.toolBoxColor.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }

    /// <summary>マルチモード スクリーン表示 </summary>
    /// <returns></returns>
    private Rectangle allScreensSize()
    {
      //すべてのスクリーン表示サイズを取得する
      Rectangle bunds = Screen.PrimaryScreen.Bounds;
      // Unions the bounds of every screen. Example: primary 0,0 1920x1080 and a second screen at
      // 1920,0 sized 1280x1024 give 0,0 3200x1080. A screen left of the primary makes X negative.
      foreach (Screen s in Screen.AllScreens)
      {
        // Rectangle.Union returns the smallest rectangle containing both, so gaps between monitors
        // are included.
        bunds = Rectangle.Union(bunds, s.Bounds);
      }
      return (bunds);
    }

    /// <summary>
    /// 独自に色を設定できるダイアログのイベントメソッド
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBoxColor_CreateColorClick(object sender, EventArgs e)
    {
      // The whole body sits in try/finally so that mouse messages to the core window are
      // re-enabled even if the dialog or a colour handler throws.
      try
      {
        // isShowSubDlg marks the colour sub-menu as owning a modal child for the duration of the
        // dialog.
        toolBoxColor.isShowSubDlg = true;
        // The dialog opens on the current custom colour rather than the designer default.
        colorDialog1.Color = ZCanvasProperties.USERCOLOR;

        //モーダルダイアログ起動前に、セカンダリスクリーンにマウスメッセージ無効
        EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);

		//マルチモードスクリーン表示サイズ
		   Rectangle bunds = allScreensSize();
		   //キー入力無効ターゲット
		   _subMenuCtr = new System.Windows.Forms.Control("colorDialog1",
			   bunds.X, bunds.Y, bunds.Width, bunds.Height);

        // While the modal dialog runs, _subMenuCtr is a plain Control named colorDialog1 that
        // spans the union of all screens, so SubMenuCtr reports a full-desktop rectangle instead
        // of the colour menu.
        if (colorDialog1.ShowDialog() == DialogResult.OK)
        {
          // A result equal to one of the five preset colours is routed to that preset's handler,
          // which leaves USERCOLOR unchanged.
          if (colorDialog1.Color == Color.Red)
          {
            ToolBoxColor_RedClick(sender, e);
          }
          else if (colorDialog1.Color == Color.Blue)
          {
            ToolBoxColor_BlueClick(sender, e);
          }
          else if (colorDialog1.Color == Color.Yellow)
          {
            ToolBoxColor_YellowClick(sender, e);
          }
          else if (colorDialog1.Color == Color.White)
          {
            ToolBoxColor_WhiteClick(sender, e);
          }
          else if (colorDialog1.Color == Color.Black)
          {
            ToolBoxColor_BlackClick(sender, e);
          }
          else
          {
            // USERCOLOR must be stored before the handler runs, because
            // ToolBoxColor_UserColorClick reads it.
            ZCanvasProperties.USERCOLOR = colorDialog1.Color;
            ToolBoxColor_UserColorClick(sender, e);
          }
        }
        // The colour menu is closed after the dialog whether the user chose a colour or cancelled.
        this.toolBoxColor.Close();
      }
      finally
      {
        //モーダルダイアログ終了後に、セカンダリスクリーンにマウスメッセージ有効
        //関数「btnColor_Click」中に制御しているのは、
        //モーダル中に次のモーダルダイアログ発生阻止られてしまうから
        EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
      }
    }
    /// <summary>
    /// サブメニューの表示位置を計算して返します。
    /// </summary>
    /// <param name="panelLocation">パネルの位置</param>
    /// <param name="btnLocation">ボタンの位置</param>
    /// <param name="btnWidth">ボタンの幅</param>
    /// <param name="subTBWidth">サブメニューの幅</param>
    /// <returns>サブメニューの位置</returns>
    private Point getSubTSShowLocation(Point panelLocation, Point btnLocation, int btnWidth, int subTBWidth)
    {
      // The screen is picked by the point 4 pixels left of the button's left edge, at the
      // submenu's top y; if no screen contains it, the primary working area is used.
      int x, y;
      //スクリーン座標
      y = Location.Y + panelLocation.Y + btnLocation.Y - 4;
      // Starting value, kept when the loop below finds no screen containing the point.
      Rectangle worklingArea = Screen.PrimaryScreen.WorkingArea;

      // The first screen whose bounds contain the point wins.
      foreach (Screen s in Screen.AllScreens)
      {
        if (s.Bounds.Contains(Location.X + panelLocation.X + btnLocation.X - 4, y))
        {
          worklingArea = s.WorkingArea;
          break;
        }
      }

      //フォームが画面の右半分にいるか
      if (this.Left < worklingArea.X + worklingArea.Width / 2)
      {
        // The palette's left edge lies in the left half of that working area, so the menu opens to
        // the right of the button. Example: working area 0 to 1920 and palette Left 500 is under
        // 960, so it opens to the right.
        x = Location.X + panelLocation.X + btnLocation.X + btnWidth;
      }
      else
      {
        // Otherwise the menu's right edge meets the button's left edge.
        x = panelLocation.X + Location.X + btnLocation.X - subTBWidth;
      }
      return new Point(x, y);
    }

    /// <summary>
    /// サブメニューの表示位置を計算して返します。
    /// </summary>
    /// <param name="button">ボタン</param>
    /// <param name="panelLocation">パネルの位置</param>
    /// <param name="subMenuWidth">サブメニューの幅</param>
    /// <returns>サブメニューの位置</returns>
    private Point getSubMenuLocation(Control button, Point panelLocation, int subMenuWidth)
    {
      // Both coordinates are in screen space: palette Location plus Panel2 offset plus the
      // button's position inside the panel; y is raised 4 pixels to line up with the button's
      // margin.
      int x, y;
      //スクリーン座標
      y = Location.Y + panelLocation.Y + button.Location.Y - 4;
      // Screen.GetWorkingArea(Control) returns the working area of the screen that holds most of
      // the button.
      Rectangle worklingArea = Screen.GetWorkingArea(button);
      {
        // The menu is first placed to the left of the button.
        x = Location.X + panelLocation.X + button.Location.X - subMenuWidth;
        // If the left placement would start beyond the working area's left edge, the menu moves to
        // the right of the button. Example: palette X 10, panel X 0, button X 4, menu width 150
        // gives 14 - 150 = -136, below 0, so x becomes 10 + 0 + 4 + 40 = 54.
        if (worklingArea.Location.X > x)
        {
          x = Location.X + panelLocation.X + button.Location.X + button.Width;
        }
      }
      return new Point(x, y);
    }

    /// <summary>
    /// プレゼンボタンを非表示にする。
    /// </summary>
    public void setBtnFTCNotVisible()
    {
      // Hides the layout-switch button, fixing the palette in its current layout.
      this.btnFormTypeChange.Visible = false;
    }

    /// <summary>プレゼンモードのツールボックスボタン有効かどうかの変数</summary>
    private bool isPreseMode;
    /// <summary>
    /// プレゼンモードのツールボックスボタン有効かどうかのフィールドをセットする
    /// </summary>
    /// <param name="enabled">有効かどうか</param>
    public void setBtnPreseMode(bool enabled)
    {
      // Only stores the flag; unlike the IsPreseMode setter it leaves every button's enabled state
      // untouched.
      isPreseMode = enabled;
    }
    /// <summary>プレゼンモードのツールボックスボタン有効かどうかの変数</summary>
    public bool IsPreseMode
    {
      get{ return isPreseMode; }
      set
      {
        // The flag is set first, because the rest of the setter and the remote-command gates read
        // it.
        isPreseMode = value;
        // Every flow-panel control except the named ones follows the mode. The excluded buttons
        // (open, paging, zoom, hand, undo/redo, new page, colour, line style, settings, close)
        // keep their own enabling rules, which are reapplied just below or elsewhere.
        foreach (Control c in this.flowLayoutPanel1.Controls)
        {
          if (!c.Name.Equals(this.btnOpen.Name) && !c.Name.Equals(this.btnPrevPage.Name) && !c.Name.Equals(this.btnNextPage.Name)
            && !c.Name.Equals(this.btnClose.Name) && !c.Name.Equals(btnAppSetting.Name) && !c.Name.Equals(this.btnMagnify.Name)
            && !c.Name.Equals(this.btnReduce.Name) && !c.Name.Equals(this.btnHandTool.Name) && !c.Name.Equals(this.btnUndo.Name)
            && !c.Name.Equals(this.btnRedo.Name) && !c.Name.Equals(this.btnNewPage.Name) && !c.Name.Equals(this.btnColor.Name) 
            && !c.Name.Equals(this.btnLineStyle.Name))
          {
            // ChangedIconButton controls are switched through BtnEnabled; other controls, such as
            // the spacer labels, use plain Enabled.
            if (c is ChangedIconButton)
              (c as ChangedIconButton).BtnEnabled = isPreseMode;
            else
              c.Enabled = isPreseMode;
          }
        }
        // Reapplies the zoom, Undo/Redo and new-page rules to the buttons the loop skipped, so
        // they reflect the canvas rather than the mode.
        this.btnZoomInitialize();
        UpdateUndoRedo(null, null);
        // The host decides whether a new page is allowed and replies through setBtnNewPageEnabled.
        if (btnNewPageEnabled != null)
          btnNewPageEnabled(null, null);
      }
    }

    /// <summary>プレゼンモードボタンクリックイベント ハンドラ</summary>
    public event EventHandler PreseModeClick;//プレゼンモード
    /// <summary>
    /// プレゼンモードボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    public void btnPreseMode_Click(object sender, EventArgs e)
    {
      // With no canvas yet, the host's open handler is called first so a document can be opened
      // and a canvas assigned.
      if (_canvas == null)
      {
        this.OpenFileClick(sender, e);
        this.ClientSize = _clientSize;
      }
      // If the canvas is still null after the open attempt, nothing more happens and presentation
      // mode is not entered.
      if (_canvas != null)
      {
        // Entering presentation mode enables the mode-dependent buttons through the IsPreseMode
        // setter.
        IsPreseMode = true;

        // Moves focus to the title panel so no tool button keeps keyboard focus.
        splitContainer1.Panel1.Focus();
				// Changing ShowInTaskbar makes Windows Forms recreate the window handle; the split
				// container is undocked and docked again around the change so its layout is
				// recalculated.
				if (this.ShowInTaskbar)
				{
					this.splitContainer1.Dock = DockStyle.None;
					this.ShowInTaskbar = false;
          this.splitContainer1.Dock = DockStyle.Fill; //一応ダブルカリー
        }
        this.btnBGColorClear();
				// The hand tool is shown as active only when zoomed beyond the minimum, where
				// panning is possible.
				if (_canvas.Zoom > MINZOOM)
					this.btnHandTool.BackColor = CommonProperties.btnBGColorSelect;
				// In presentation mode nothing is drawn, so line style and colour are disabled.
				setEnabledLineStyleAndColor(false);
				// The presentation state is set before PreseModeClick is raised, so the host's
				// handlers already see it.
				ZCanvasProperties.CanvasState = new ZCanvasStatePrese(_canvas.Width100per, _canvas.Height100per);

				if (PreseModeClick != null)
				{
					PreseModeClick(sender, e);
				}
        // The cursor is chosen after the host handler: the presentation cursor when
        // getIsCanvasConatain reports true, otherwise the hand.
        if ((ZCanvasProperties.CanvasState as ZCanvasStatePrese).getIsCanvasConatain())
        {
          _canvas.Cursor = ZCanvasProperties.preseCorsor;
        }
        else
        {
          _canvas.Cursor = Cursors.Hand;
        }
				ZCanvasProperties.prevCorsor = _canvas.Cursor;
			}
		}
    #endregion
    #endregion

    /// <summary>
    /// 線種類宣言
    /// </summary>
    /// <param name="enabled">
    /// true  : ボタン使用可
    /// false : ボタン使用不可
    /// </param>
    public void setEnabledLineStyleAndColor(bool enabled)
    {
      // These two buttons always share one enabled state; every tool handler decides it through
      // this method.
      this.btnLineStyle.BtnEnabled = enabled;
      this.btnColor.BtnEnabled = enabled;
    }

    private void shapeCreating(object sender, EventArgs e)
    {
      // Enables line style and colour when a shape starts being created.
      setEnabledLineStyleAndColor(true);
    }

    /// <summary>ツールボックスのロードイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBox_Load(object sender, EventArgs e)
    {
      // Wheel events on the palette only move focus to the canvas, so later wheel input goes to
      // the canvas.
      this.MouseWheel += new MouseEventHandler(this.ToolBox_MouseWheel);
      // An opaque style stops the control from painting its background; the existing comment ties
      // this to leftover palette images on screen.
      this.SetStyle(ControlStyles.Opaque, true);//ツールパレットの表示が残ることの対処
      // Starts outside presentation mode, disabling the mode-dependent buttons; the explicit
      // disables that follow cover buttons the setter leaves alone.
      IsPreseMode = false;
      btnUndo.BtnEnabled = false;
      btnRedo.BtnEnabled = false;
      btnPrevPage.BtnEnabled = false;
      btnNextPage.BtnEnabled = false;
      btnColor.BtnEnabled = false;
      btnLineStyle.BtnEnabled = false;
      // Tool tips are set on load, after the constructor has read the tool-tip file.
      setToolTip();
    }

    #region 終了ボタンクリックイベント
    public event EventHandler CloseClick;
    /// <summary>
    /// Close Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnClose_Click(object sender, EventArgs e)
    {

      // Runs only if the host subscribed. The host always receives FormClosingEventArgs, so its
      // handler can cast the argument and set Cancel.
      if (CloseClick != null)
      {
        //ボタンクリックからのイベント通知であるか。
        if ((e == null) || (!(e is FormClosingEventArgs)))
        {
          // A button click brings plain EventArgs, so a user-closing argument with Cancel false is
          // made up for the host.
          e = new FormClosingEventArgs(CloseReason.UserClosing, false);
        }
        // When called from ToolBox_FormClosing, the form's own argument is passed on, so setting
        // Cancel in the host's handler cancels the real close.
        CloseClick(sender, e);
      }
    }
    #endregion

    /// <summary>
    /// ツールボックスのクロージングイベント
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBox_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Routes the window's own closing through the same host CloseClick path as the close button.
      btnClose_Click(sender, e);
    }

    public void setDefaultButtonSelect()
    {
      // The default tool requires presentation mode first, because that is what enables the
      // drawing buttons and may open a document; btnPreseMode_Click is called with null arguments.
      if (!isPreseMode)
      {
        btnPreseMode_Click(null, null);
      }
      // Pen and Marker select that tool through its click handler. Presentation leaves the palette
      // in the presentation state just entered, and any other value returns without a change.
      switch (ZCanvasProperties.DEFAULT_BUTTONMODE)
			{
				case ZCanvasProperties.DefaultSelectedButtonMode.Pen:
					this.btnPen_Click(null, null);
					break;
				case ZCanvasProperties.DefaultSelectedButtonMode.Marker:
					this.btnMarking_Click(null, null);
					break;
				case ZCanvasProperties.DefaultSelectedButtonMode.Presentation:
					break;
				default:
          return;
			}
    }

    /// <summary>
    /// フォームタイプオブジェクトから現在のフォームタイプを取得して返します。
    /// </summary>
    /// <returns>現在のフォームタイプ</returns>
    public FormType.ControlType getCurrentControlType(FormType.ControlType xmlCT)
    {
      // xmlCT is returned only while _formType is null; once constructed, the live layout type
      // wins.
      return (_formType == null)? xmlCT: _formType.CurrentControlType;
    }

		/// <summary>
		/// フォームタイプにあわせた最小位置の設定
		/// </summary>
		/// <param name="ct">ツールボックス形式</param>
    private void setMinLocation(FormType.ControlType ct)
    {
      // horizontal2col docks the flow panel to the left and moves the two spacers, the settings
      // button and the close button into Panel2, arranged by hand as a 2x2 block to the right of
      // the buttons.
      if (ct == FormType.ControlType.horizontal2col)
      {
        this.flowLayoutPanel1.Dock = DockStyle.Left;
        this.labelDummy1.Parent = splitContainer1.Panel2;
        this.labelDummy2.Parent = splitContainer1.Panel2;
        this.btnAppSetting.Parent = splitContainer1.Panel2;
        this.btnClose.Parent = splitContainer1.Panel2;
        // Each flow cell is 40 pixels wide plus a 4-pixel left margin. The 27 designer controls
        // minus the four moved out leave 23, so the width is 23 * 44 = 1012.
        this.flowLayoutPanel1.Width = 44 * this.flowLayoutPanel1.Controls.Count;
        // labelDummy1 sits 4 pixels right of the flow panel and labelDummy2 18 + 4 pixels further,
        // both level with the first button row.
        this.labelDummy1.Location = new Point(this.flowLayoutPanel1.Width + 4, this.btnPen.Location.Y);
        this.labelDummy2.Location = new Point(this.labelDummy1.Location.X + this.labelDummy1.Width + 4, this.btnPen.Location.Y);
        // The settings and close buttons go one small cell (18 + 4 pixels) below the spacers,
        // settings under labelDummy1 and close under labelDummy2.
        this.btnAppSetting.Location = new Point(this.labelDummy1.Location.X, this.btnPen.Location.Y + this.labelDummy1.Height + 4);
        this.btnClose.Location = new Point(this.labelDummy2.Location.X, this.btnPen.Location.Y + this.labelDummy1.Height + 4);
      }
      else
      {
        // Other layouts return the four controls to the flow panel, which appends them after the
        // existing buttons, so they stay at the end of the flow.
        this.flowLayoutPanel1.Dock = DockStyle.Fill;
        this.labelDummy1.Parent = this.flowLayoutPanel1;
        this.labelDummy2.Parent = this.flowLayoutPanel1;
        this.btnAppSetting.Parent = this.flowLayoutPanel1;
        this.btnClose.Parent = this.flowLayoutPanel1;
      }
    }

    /// <summary>
    /// ツールチップを全てのボタンに設定する。
    /// </summary>
    private void setToolTip()
    {
      // The Top, Middle and Bottom calls look the text up in the respective message group loaded
      // from the tool-tip file in the constructor.
      this.toolTip1.SetToolTip(this.btnFormTypeChange, FormToolTip.GetTopMessage(FormToolTip_prese.TT_PRESE_KEY_FORMTYPECHANGE));
      this.toolTip1.SetToolTip(this.btnPen, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_PEN));
      this.toolTip1.SetToolTip(this.btnSelect, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_SELECT));
      this.toolTip1.SetToolTip(this.btnMarking, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_MARKING));
      this.toolTip1.SetToolTip(this.btnEraser, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_ERASER));
      this.toolTip1.SetToolTip(this.btnShapes, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_SHAPES));
      this.toolTip1.SetToolTip(this.btnImage, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_IMAGE));
      this.toolTip1.SetToolTip(this.btnLineStyle, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_LINESTYLE));
      this.toolTip1.SetToolTip(this.btnColor, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_COLOR));
      this.toolTip1.SetToolTip(this.btnUndo, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_UNDO));
      this.toolTip1.SetToolTip(this.btnRedo, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_REDO));
      this.toolTip1.SetToolTip(this.btnReduce, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_REDUCE));
      this.toolTip1.SetToolTip(this.btnMagnify, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_MAGNIFY));
      this.toolTip1.SetToolTip(this.btnPrint, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_PRINT));
      this.toolTip1.SetToolTip(this.btnHandTool, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_HANDTOOL));
      this.toolTip1.SetToolTip(this.btnPrevPage, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_PREVPAGE));
      this.toolTip1.SetToolTip(this.btnNextPage, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_NEXTPAGE));
      this.toolTip1.SetToolTip(this.btnNewPage, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_NEWPAGE));
      this.toolTip1.SetToolTip(this.btnDustBox, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_DUSTBOX));
      this.toolTip1.SetToolTip(this.btnPenVisible, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_PENVISIBLE));
      this.toolTip1.SetToolTip(this.btnPageSynchro, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_PAGESYNCHRO));
      this.toolTip1.SetToolTip(this.btnOpen, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_OPEN));
      this.toolTip1.SetToolTip(this.btnSave, FormToolTip.GetMiddleMessage(FormToolTip_prese.TT_PRESE_KEY_SAVE));
      this.toolTip1.SetToolTip(this.btnAppSetting, FormToolTip.GetBottomMessage(FormToolTip_prese.TT_PRESE_KEY_APPSETTING));
      this.toolTip1.SetToolTip(this.btnClose, FormToolTip.GetBottomMessage(FormToolTip_prese.TT_PRESE_KEY_CLOSE));

    }

    /// <summary>Panle就マウスダウンイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void splitContainer1_Panel1_MouseDown(object sender, MouseEventArgs e)
    {
      // Records the grab point in Panel1 coordinates. Because the panel moves with the form, this
      // offset stays valid for the whole drag.
      if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
      {
        // Only the left button starts a drag.
        _mousePoint = new Point(e.X, e.Y);
      }
    }

    /// <summary>Panle就マウスムーブイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void splitContainer1_Panel1_MouseMove(object sender, MouseEventArgs e)
    {
      // Moves the form by how far the cursor has drifted from the grab point. Example: grab at
      // (10, 5) and a move event at (13, 5) shift Left by 3 and leave Top unchanged.
      if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
      {
        // If no MouseDown was recorded, the first move only sets the anchor. A grab at exactly (0,
        // 0) equals Point.Empty and is just anchored again at the same spot.
        if (_mousePoint.IsEmpty)
        {
          _mousePoint = e.Location;
        }
        else
        {
          // Events with no offset are skipped to avoid needless moves.
          if ((e.X != _mousePoint.X) || (e.Y != _mousePoint.Y))
          {
            this.Left += e.X - _mousePoint.X;
            this.Top += e.Y - _mousePoint.Y;
          }
        }
      }
    }

    /// <summary>Panle就マウスアップイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void splitContainer1_Panel1_MouseUp(object sender, MouseEventArgs e)
    {
      // Ends the drag and stores the final position in the slot for the current orientation, so
      // switching layouts returns to the last place the user dragged each one.
      _mousePoint = Point.Empty;
      // Both horizontal layouts share _formHLocation; every other layout type uses _formVLocation.
      if (_formType.CurrentControlType == FormType.ControlType.horizontal2col ||
          _formType.CurrentControlType == FormType.ControlType.horizontal1col)
      {
        _formHLocation = this.Location;
      }
      else
      {
        _formVLocation = this.Location;
      }
    }

    /// <summary>ツールボックス就マウスホヰールイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBox_MouseWheel(object sender, MouseEventArgs e)
    {
      // Wheel input over the palette moves focus to the canvas and does nothing else.
      if (_canvas != null)
      {
        _canvas.Focus();
      }
    }

    /// <summary>配置切替ボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnFormTypeChange_Click(object sender, EventArgs e)
    {
      // Cycles to the next of the two layout patterns offered by _formType.
      btnFormTypeChange_Click(_formType.getNextformType_2pattern());
    }
    /// <summary>配置切替処理</summary>
    /// <param name="ct">指定配置形式</param>
    public void btnFormTypeChange_Click(FormType.ControlType ct)
    {
      // The new size comes from _formType, and _clientSize is refreshed because ToolBox_Activated
      // and btnOpen_Click restore the client area to it.
      this.Size = _formType.getFormSize(ct);
      // Must follow the Size assignment so the stored client size matches the new layout.
      this._clientSize = this.ClientSize;
      Point p = new Point();
      if ((ct == FormType.ControlType.horizontal2col)
          || (ct == FormType.ControlType.horizontal1col))
      {
        //配置を横にする
        btnFormTypeChange.Location = new Point(4, 4);
        // Vertical orientation places the title panel and the button panel side by side, which
        // suits a wide, short palette.
        splitContainer1.Orientation = Orientation.Vertical;
        p = _formHLocation;
      }
      else
      {
        //配置を縦にする
        btnFormTypeChange.Location = new Point(this.Width - 4 - 18, 4);
        // The layout-switch button moves to the top-right corner: form width minus a 4-pixel
        // margin minus its 18-pixel width.
        splitContainer1.Orientation = Orientation.Horizontal;
        p = _formVLocation;
      }
      // Only horizontal1col flows top-down; every other layout fills rows left to right.
      this.flowLayoutPanel1.FlowDirection = (ct == FormType.ControlType.horizontal1col) ? FlowDirection.TopDown : FlowDirection.LeftToRight;
      // Reparents the spacers and the settings and close buttons for the new layout before the
      // splitter distance is applied.
      setMinLocation(ct);
      splitContainer1.SplitterDistance = _formType.SplitterDistance;
      _formType.CurrentControlType = ct;
      // The remembered position for this orientation and the new size go to
      // _formType.getFormLocation, and its result becomes the form's location.
      this.Location = _formType.getFormLocation(new Rectangle(p, this.Size));
      // Keeps the restore-from-minimize position consistent with the new layout.
      this.BeforeLocation = this.Location;
    }

    /// <summary>ペンボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnPen_Click(object sender, EventArgs e)
    {
      // Highlights Pen as the only active tool; drawing is possible, so line style and colour are
      // enabled.
      this.btnBGColorClear();
      this.btnPen.BackColor = CommonProperties.btnBGColorSelect;
      setEnabledLineStyleAndColor(true);
      // The canvas is refreshed before the pen state replaces the previous state.
      _canvas.canvasReflesh();
      ZCanvasProperties.CanvasState = new ZCanvasStatePen(_canvas.Width100per, _canvas.Height100per);
      _canvas.Cursor = ZCanvasProperties.getPenCursor();
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
    }

    /// <summary>Undoボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnUndo_Click(object sender, EventArgs e)
    {
      // After undo the shared IsUpdate flag is set and the buttons are re-queried, because the
      // history positions have changed.
      _canvas.Undo();
      // Sets the shared IsUpdate flag after the canvas history has changed.
      ZCanvasProperties.IsUpdate = true;
      UpdateUndoRedo(null, null);
    }

    /// <summary>Redoボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnRedo_Click(object sender, EventArgs e)
    {
      // Same as btnUndo_Click but moves forward in the history.
      _canvas.Redo();
      ZCanvasProperties.IsUpdate = true;
      UpdateUndoRedo(null, null);
    }

    /// <summary>図形選択サブメニュー</summary>
    private ToolBoxShapes toolBoxShape;
    /// <summary>図形ボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnShapes_Click(object sender, EventArgs e)
    {
      // Like btnColor_Click, a new sub-menu is built on each call. Unlike the colour and
      // line-style menus, the current pen is not switched here.
      this.toolBoxShape = new ToolBoxShapes();
      toolBoxShape.Location = getSubMenuLocation(this.btnShapes, this.splitContainer1.Panel2.Location, toolBoxShape.Width);
      
      toolBoxShape.closedEvent += new EventHandler(subMenu_Closed);
      toolBoxShape.square1Click += new EventHandler(ToolBoxShapes_RectClick);
      toolBoxShape.square2Click += new EventHandler(ToolBoxShapes_FillRectClick);
      toolBoxShape.circle1Click += new EventHandler(ToolBoxShapes_CircleClick);
      toolBoxShape.circle2Click += new EventHandler(ToolBoxShapes_FillCircleClick);
      toolBoxShape.triangle1Click += new EventHandler(ToolBoxShapes_TriangleClick);
      toolBoxShape.triangle2Click += new EventHandler(ToolBoxShapes_FillTriangleClick);
      toolBoxShape.lineClick += new EventHandler(ToolBoxShape_LineClick);
      toolBoxShape.katayajirusiClick += new EventHandler(ToolBoxShapes_ArrowLineClick);
      toolBoxShape.ryouyajirusiClick += new EventHandler(ToolBoxShapes_ArrowLineDClick);
      _currentSelectBtn = btnShapes;
      _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;
      // A remote command builds the menu without showing it and then calls the chosen shape
      // handler directly.
      if (sender != null)
      {
        this.toolBoxShape.Show(this);
        this.toolBoxShape.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
      }
      _subMenuCtr = this.toolBoxShape;
    }
    public void setBtnShapesUnSelect()
    {
      // Public entry point, called when the shape sub-menu goes away, to tidy up the Shapes
      // button.
      ZCanvasState cs = ZCanvasProperties.CanvasState;
      if ((cs == null) ||
          ((!(cs is ZCanvasStateCircle)) &&
          (!(cs is ZCanvasStateLine)) &&
          (!(cs is ZCanvasStateRectangle)) &&
          (!(cs is ZCanvasStateTriangle)) &&
          (!(cs is ZCanvasStateArrowLine))))
      {
        // No shape state is active, so the sub-menu closed without a choice: the Shapes highlight
        // is removed and the cursor saved in prevCorsor comes back.
        btnShapes.BackColor = CommonProperties.btnBGColor;
        _canvas.Cursor = ZCanvasProperties.prevCorsor;
      }
      // Line style and colour are then recalculated for whatever tool is active.
      bool linestyleAndColor = false;
      // Hand tool, eraser and presentation mode draw nothing, so both buttons are disabled.
      if ((btnHandTool.BackColor == CommonProperties.btnBGColorSelect) ||
        (btnEraser.BackColor == CommonProperties.btnBGColorSelect) ||
        ZCanvasProperties.CanvasState is ZCanvasStatePrese)
      {
        linestyleAndColor = false;
      }
      else if (btnSelect.BackColor == CommonProperties.btnBGColorSelect)
      {
        // In select mode they follow whether any shapes are selected; every other mode is a
        // drawing mode and enables them.
        linestyleAndColor = _canvas.isExistSelectShapes();
      }
      else
      {
        linestyleAndColor = true;
      }
      setEnabledLineStyleAndColor(linestyleAndColor);
    }

    /// <summary>
    /// Each shape handler sets FillType (0 for outline, 1 for filled) or the line caps, switches
    /// the canvas state, saves the current cursor in prevCorsor before showing the shape cursor,
    /// and closes the shape menu.
    /// </summary>
    public void ToolBoxShapes_RectClick(object sender, EventArgs e)
    {
      // The outline variant stores FillType 0.
      ZCanvasProperties.FillType = 0;
			ZCanvasProperties.CanvasState = new ZCanvasStateRectangle(_canvas.Width100per, _canvas.Height100per);
      // prevCorsor must be taken before the cursor changes, so the tool cursor from before the
      // shape can be restored later.
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    public void ToolBoxShapes_FillRectClick(object sender, EventArgs e)
    {
      // The filled variant of the same rectangle state stores FillType 1.
      ZCanvasProperties.FillType = 1;
			ZCanvasProperties.CanvasState = new ZCanvasStateRectangle(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    public void ToolBoxShapes_CircleClick(object sender, EventArgs e)
    {
      ZCanvasProperties.FillType = 0;
			ZCanvasProperties.CanvasState = new ZCanvasStateCircle(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    public void ToolBoxShapes_FillCircleClick(object sender, EventArgs e)
    {
      ZCanvasProperties.FillType = 1;
			ZCanvasProperties.CanvasState = new ZCanvasStateCircle(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    public void ToolBoxShapes_TriangleClick(object sender, EventArgs e)
    {
      ZCanvasProperties.FillType = 0;
			ZCanvasProperties.CanvasState = new ZCanvasStateTriangle(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    public void ToolBoxShapes_FillTriangleClick(object sender, EventArgs e)
    {
      ZCanvasProperties.FillType = 1;
			ZCanvasProperties.CanvasState = new ZCanvasStateTriangle(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    public void ToolBoxShape_LineClick(object sender, EventArgs e)
    {
      // A plain line has flat caps at both ends; FillType is not changed for lines.
      ZCanvasProperties.starCap = System.Drawing.Drawing2D.LineCap.Flat;
      ZCanvasProperties.endCap = System.Drawing.Drawing2D.LineCap.Flat;
			ZCanvasProperties.CanvasState = new ZCanvasStateLine(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    public void ToolBoxShapes_ArrowLineClick(object sender, EventArgs e)
    {
      ZCanvasProperties.starCap = System.Drawing.Drawing2D.LineCap.Flat;
      // Single arrow: flat start, arrow head at the end point.
      ZCanvasProperties.endCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			ZCanvasProperties.CanvasState = new ZCanvasStateArrowLine(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }
    public void ToolBoxShapes_ArrowLineDClick(object sender, EventArgs e)
    {
      // Double arrow: arrow heads at both ends, same state class as the single arrow.
      ZCanvasProperties.starCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
      ZCanvasProperties.endCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			ZCanvasProperties.CanvasState = new ZCanvasStateArrowLine(_canvas.Width100per, _canvas.Height100per);
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
			_canvas.Cursor = ZCanvasProperties.getShapeCursor();
      this.toolBoxShape.Close();
    }

    #region ペンリストボタンクリックイベント
    public event EventHandler PenListClick;//ペンリスト
    /// <summary>ペンリストサブメニュー</summary>
    private ToolBoxPenList toolBoxPenList;
    /// <summary>
    ///  ペンリストボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBoxPro_PenVisibleClick(object sender, EventArgs e)
    {
      // Opens the pen list sub-menu. Check changes are forwarded to the host through PenListClick.
      toolBoxPenList = new ToolBoxPenList();
      toolBoxPenList.CheckChanged += new EventHandler(toolBoxPenList_CheckChanged);
      toolBoxPenList.closedEvent += new EventHandler(toolBoxPenList_closed);
      // Two handlers run on close: one clears _isShowDialog and the other resets the button
      // highlight through subMenu_Closed.
      toolBoxPenList.closedEvent += new EventHandler(subMenu_Closed);
      _currentSelectBtn = btnPenVisible;
      _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;
      // _isShowDialog is raised after Show, so remote commands are ignored while the pen list is
      // open.
      toolBoxPenList.Show(this);
      toolBoxPenList.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
      _isShowDialog = true;
    }
    void toolBoxPenList_closed(object sender, EventArgs e)
    {
      _isShowDialog = false;
    }
    void toolBoxPenList_CheckChanged(object sender, EventArgs e)
    {
      // The host reads the new choice back through getToolBoxPenListSelected.
      if (PenListClick != null)
        PenListClick(sender, e);
    }
    public ZCanvasPropertiesPen getToolBoxPenListSelected()
    {
      // Returns null until the pen list has been opened at least once; later it reads from the
      // most recently built list.
      ZCanvasPropertiesPen ret = null;
      if (toolBoxPenList != null)
        ret = toolBoxPenList.getSelectedItem();
      return ret;
    }
    #endregion

    #region ページ同期ボタンクリックイベント
    /// <summary>
    /// ページ同期のボタンクリック時の処理
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBoxPro_PageSynchroClick(object sender, EventArgs e)
    {
      // Toggles the shared page-synchronisation flag.
      ZCanvasProperties.isPageSynchro = !ZCanvasProperties.isPageSynchro;
      // The button is highlighted while synchronisation is off. btnBGColorClear skips this button
      // so its state colour is not lost when tools change.
      btnPageSynchro.BackColor = (ZCanvasProperties.isPageSynchro) ? CommonProperties.btnBGColor : CommonProperties.btnBGColorSelect;

    }
    #endregion

    /// <summary>線種類サブメニュー</summary>
    private ToolBoxLineStyles toolBoxLineStyle;
    /// <summary>線種類ボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnLineStyle_Click(object sender, EventArgs e)
    {
      // Mirrors btnColor_Click: builds a fresh line-style menu, wires its items, switches to the
      // mouse pen for a real click, and preselects the current style.
      this.toolBoxLineStyle = new ToolBoxLineStyles();
      toolBoxLineStyle.Location = getSubMenuLocation(this.btnLineStyle, this.splitContainer1.Panel2.Location, toolBoxLineStyle.Width);
      
      toolBoxLineStyle.SolidClick += new EventHandler(ToolBoxLineStyle_SolidClick);
      toolBoxLineStyle.DashClick += new EventHandler(ToolBoxLineStyle_DashClick);
      toolBoxLineStyle.WidthSSClick += new EventHandler(ToolBoxLineStyle_WidthSSClick);
      toolBoxLineStyle.WidthSClick += new EventHandler(ToolBoxLineStyle_WidthSClick);
      toolBoxLineStyle.WidthMClick += new EventHandler(ToolBoxLineStyle_WidthMClick);
      toolBoxLineStyle.WidthLClick += new EventHandler(ToolBoxLineStyle_WidthLClick);
      toolBoxLineStyle.WidthLLClick += new EventHandler(ToolBoxLineStyle_WidthLLClick);
      toolBoxLineStyle.closedEvent += new EventHandler(subMenu_Closed);
      if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
      {
        ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
      }
      // The same pen supplies dash style and width for the shape, pen or marker tool, whichever is
      // highlighted; with none highlighted nothing is preselected.
      ZCanvasPropertiesPen pen = ZCanvasProperties.getCurrentPen();
      // The highlight colour of the tool buttons decides which of the pen's three settings are
      // shown.
      if (this.btnShapes.BackColor == CommonProperties.btnBGColorSelect)
      {
        toolBoxLineStyle.setSelectBtn(pen.ShapeDashStyle, pen.ShapeWidth);
      }
      else if (this.btnPen.BackColor == CommonProperties.btnBGColorSelect)
      {
        toolBoxLineStyle.setSelectBtn(pen.PenDashStyle, pen.PenWidth);
      }
      else if (this.btnMarking.BackColor == CommonProperties.btnBGColorSelect)
      {
        toolBoxLineStyle.setSelectBtn(pen.MarkerDashStyle, pen.MarkerWidth);
      }

      _currentSelectBtn = btnLineStyle;
      _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;
      // A remote call builds the menu without showing it; m_Actions_LineStyles then calls the
      // chosen item handler directly.
      if (sender != null)
      {
        this.toolBoxLineStyle.Show(this);
        this.toolBoxLineStyle.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
      }
      _subMenuCtr = this.toolBoxLineStyle;
    }

    /// <summary>
    /// Each line-style handler applies its change only when a canvas exists, but always closes the
    /// menu, and for a remote call (null sender) runs subMenu_Closed itself.
    /// </summary>
    private void ToolBoxLineStyle_SolidClick(object sender, EventArgs e)
    {
      // Without a canvas the style is not applied, yet the menu still closes.
      if (_canvas != null)
      {
        if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
        {
          ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
        }
        _canvas.changedDashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
      }
      this.toolBoxLineStyle.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }
    private void ToolBoxLineStyle_DashClick(object sender, EventArgs e)
    {
      if (_canvas != null)
      {
        if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
        {
          ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
        }
        _canvas.changedDashStyle(System.Drawing.Drawing2D.DashStyle.Dash);
      }
      this.toolBoxLineStyle.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }
    private void ToolBoxLineStyle_WidthSSClick(object sender, EventArgs e)
    {
      if (_canvas != null)
      {
        if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
        {
          ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
        }
        // Widths come from ZCanvasProperties.widthList by index: 0 for SS, 1 for S, 2 for M, 3 for
        // L and 4 for LL.
        _canvas.changedLineWidth(ZCanvasProperties.widthList[0]);
      }
      this.toolBoxLineStyle.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }
    private void ToolBoxLineStyle_WidthSClick(object sender, EventArgs e)
    {
      if (_canvas != null)
      {
        if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
        {
          ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
        }
        _canvas.changedLineWidth(ZCanvasProperties.widthList[1]);
      }
      this.toolBoxLineStyle.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }
    private void ToolBoxLineStyle_WidthMClick(object sender, EventArgs e)
    {
      if (_canvas != null)
      {
        if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
        {
          ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
        }
        _canvas.changedLineWidth(ZCanvasProperties.widthList[2]);
      }
      this.toolBoxLineStyle.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }
    private void ToolBoxLineStyle_WidthLClick(object sender, EventArgs e)
    {
      if (_canvas != null)
      {
        if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
        {
          ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
        }
        _canvas.changedLineWidth(ZCanvasProperties.widthList[3]);
      }
      this.toolBoxLineStyle.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }
    private void ToolBoxLineStyle_WidthLLClick(object sender, EventArgs e)
    {
      if (_canvas != null)
      {
        if ((EmulationCtrl.GetMessageExtraInfo() == 0) && (sender != null))
        {
          ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
        }
        // Largest width, index 4 of widthList.
        _canvas.changedLineWidth(ZCanvasProperties.widthList[4]);
      }
      this.toolBoxLineStyle.Close();
      if (sender == null)
      {
        this.subMenu_Closed(sender, e);
      }
    }

    #region セーブボタンクリックイベント
    /// <summary>保存サブメニュー</summary>
    private ToolBoxSave toolBoxSave;
    /// <summary>
    /// セーブボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnSave_Click(object sender, EventArgs e)
    {
      // Builds a fresh save menu beside the button. Remote save commands skip this method; they
      // create a ToolBoxSave themselves and call the item handlers.
      this.toolBoxSave = new ToolBoxSave();
      toolBoxSave.Location = getSubMenuLocation(this.btnSave, this.splitContainer1.Panel2.Location, toolBoxSave.Width);
      toolBoxSave.SaveImageClick += new EventHandler(toolBoxSave_SaveImageClick);
      toolBoxSave.SaveAllImageClick += new EventHandler(toolBoxSave_SaveAllImageClick);
      toolBoxSave.SaveAllClick += new EventHandler(toolBoxSave_SaveAllClick);
      toolBoxSave.closedEvent += new EventHandler(subMenu_Closed);
      _currentSelectBtn = btnSave;
      _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;

      // Always shown; only clicks reach this method.
      this.toolBoxSave.Show(this);
      this.toolBoxSave.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
      _subMenuCtr = this.toolBoxSave;
    }
    /// <summary>
    /// 全ページを保存イベント
    /// </summary>
    public event EventHandler SaveAllClick;
    /// <summary>
    /// 全ページを保存クリックイベント handler Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void toolBoxSave_SaveAllClick(object sender, EventArgs e)
    {
      try
      {
        // The menu is marked as owning a dialog and hidden before the host handler runs, so it
        // does not sit over the host's save dialog.
        toolBoxSave.isShowSubDlg = true;
        // Hides the menu before the host's dialog appears.
        toolBoxSave.Visible = false;
        if (SaveAllClick != null)
        {
          // Remote commands are ignored while the host's save runs.
          _isShowDialog = true;
          SaveAllClick(sender, e);
        }
        this.toolBoxSave.Close();
      }
      finally
      {
        // Cleared in finally so an exception in the host's save cannot leave remote commands
        // blocked.
        _isShowDialog = false;
      }
    }
    /// <summary>
    /// 全ページを画像化して保存イベント
    /// </summary>
    public event EventHandler SaveAllImageClick;
    /// <summary>
    /// 全ページを画像化して保存クリックイベント handler Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void toolBoxSave_SaveAllImageClick(object sender, EventArgs e)
    {

      try
      {
        toolBoxSave.isShowSubDlg = true;
        toolBoxSave.Visible = false;
        // Saving images is refused while a stroke is in progress, as in btnOpen_Click; otherwise
        // the host saves and pending mouse state on the canvas is cleared.
        if ((_canvas != null) && (!_canvas.isAllPenUp()))
        {
          _isShowDialog = true;
					MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DRAWING));
        }
        else if (SaveAllImageClick != null)
        {
          _isShowDialog = true;
          SaveAllImageClick(sender, e);
          // clearMouseEvent runs after the host handler, whose dialog may have taken mouse input
          // meant for the canvas.
          _canvas.clearMouseEvent();
        }
        this.toolBoxSave.Close();
      }
      finally
      {
        _isShowDialog = false;
      }
    }

    /// <summary>
    /// 表示されているページを画像化して保存イベント
    /// </summary>
    public event EventHandler SaveImageClick;
    /// <summary>
    /// 表示されているページを画像化して保存を行うデリゲートメソッド
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void toolBoxSave_SaveImageClick(object sender, EventArgs e)
    {

      try
      {
        toolBoxSave.isShowSubDlg = true;
        toolBoxSave.Visible = false;
        // Same flow as toolBoxSave_SaveAllImageClick but for the displayed page only, and _canvas
        // is read without a null check.
        if (!_canvas.isAllPenUp())
        {
          _isShowDialog = true;
					MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DRAWING));
        }
        else if (SaveImageClick != null)
        {
          _isShowDialog = true;
          SaveImageClick(sender, e);
          _canvas.clearMouseEvent();
        }
        this.toolBoxSave.Close();
      }
      finally
      {
        _isShowDialog = false;
      }

    }
    #endregion
    
    /// <summary>
    /// 印刷ボタンのクリックイベント
    /// </summary>
    public event EventHandler PrintClick;
    /// <summary>
    /// 印刷ボタンのハンドラ Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnPrint_Click(object sender, EventArgs e)
    {
      // The highlight and _isShowDialog are both reset in finally, whether or not the host's print
      // succeeds.
      try
      {
        this.btnPrint.BackColor = CommonProperties.btnBGColorSelect;
        if (PrintClick != null)
        {
          _isShowDialog = true;
          PrintClick(sender, e);
        }
      }
      finally
      {
        // Reopens the palette to remote commands once printing is done.
        _isShowDialog = false;
        this.btnPrint.BackColor = CommonProperties.btnBGColor;
      }
    }
    /// <summary>
    /// ツールボックスのアクティベートしたときのイベント
    /// </summary>
    public event EventHandler ToolBoxActivated;

    /// <summary>ツールボックスのアクティベートしたときのイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBox_Activated(object sender, EventArgs e)
    {
      // Each activation restores the recorded client size and clears the stored mouse point before
      // notifying the host.
      this.ClientSize = this._clientSize;
      mousePoint = Point.Empty;
      // Activation is passed on to the host only when it subscribed.
      if (ToolBoxActivated != null)
        ToolBoxActivated(sender, e);
    }

    #region ゴミ箱ボタンクリックイベント
    /// <summary>ゴミ箱サブメニュー</summary>
    public ToolBoxDust toolBoxDust;
    /// <summary>
    /// ゴミ箱のクリックイベント
    /// </summary>
    public event EventHandler DustBoxClick;
    /// <summary>
    /// ゴミ箱ボタンのクリックイベントハンドラ
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnDustBox_Click(object sender, EventArgs e)
    {
      //toolBoxクラスを生成し、ゴミ箱ボタンを押せるかどうかを調べてから作成する。
      toolBoxDust = new ToolBoxDust(ZCanvasProperties.isNewPage(_canvas.PageName) || ZCanvasProperties.docCameraPages.ContainsKey(_canvas.PageName));
      // The ToolBoxDust just built is given true when ZCanvasProperties.isNewPage reports the
      // current page name or docCameraPages contains it.
      toolBoxDust.Location = getSubMenuLocation(this.btnDustBox, this.splitContainer1.Panel2.Location, toolBoxDust.Width);
      
      toolBoxDust.ClearPageClick += new EventHandler(toolBoxDust_ClearPageClick);
      toolBoxDust.ClearAllClick += new EventHandler(toolBoxDust_ClearAllClick);
      toolBoxDust.DeletePageClick += new EventHandler(toolBoxDust_DeletePageClick);
      toolBoxDust.closedEvent += new EventHandler(subMenu_Closed);
      // Host handlers run before the menu is shown; the remote dust commands read
      // btnClearPageEnabled or btnClearAllEnabled right after this event.
      if (DustBoxClick != null)
  		{
  			DustBoxClick(sender, e);
  		}
      _currentSelectBtn = btnDustBox;
      _currentSelectBtn.BackColor = CommonProperties.btnBGColorSelect;

      // Shown unconditionally; remote dust commands build their own ToolBoxDust and never call
      // this.
      this.toolBoxDust.Show(this);
      this.toolBoxDust.Activate(); // Mono leaves the focus on the toolbox; the menu closes on Deactivate
      _subMenuCtr = this.toolBoxDust;
    }
    
    /// <summary>
    /// ページ削除のイベント
    /// </summary>
    public event EventHandler DeletePageClick;
    /// <summary>
    /// ページ削除クリックイベント handler Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void toolBoxDust_DeletePageClick(object sender, EventArgs e)
    {
      // Blocks remote commands and hides the dust menu while the host deletes the page, then
      // closes the menu and unblocks.
      _isShowDialog = true;
      toolBoxDust.isShowSubDlg = true;
      // Hidden rather than closed so the menu object stays usable until the host's handler
      // returns.
      toolBoxDust.Visible = false;
      if (DeletePageClick != null)
      {
        DeletePageClick(sender, e);
      }
      this.toolBoxDust.Close();
      _isShowDialog = false;
    }

    /// <summary>
    /// 全ページ削除のイベント
    /// </summary>
    public event EventHandler ClearAllClick;
    /// <summary>
    /// 全ページ削除クリックイベント handler Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void toolBoxDust_ClearAllClick(object sender, EventArgs e)
    {
      _isShowDialog = true;
      toolBoxDust.isShowSubDlg = true;
      toolBoxDust.Visible = false;
      if (ClearAllClick != null)
      {
        ClearAllClick(sender, e);
      }
      // Clearing changes the canvas history, so Undo/Redo are re-queried. This handler already
      // runs on the UI thread, so the direct call needs no Invoke.
      UndoRedoUpdate();
      this.toolBoxDust.Close();
      _isShowDialog = false;
    }

    /// <summary>
    /// 描きツールで描いた図をクリアするイベント
    /// </summary>
    public event EventHandler ClearPageClick;
    /// <summary>
    /// 描きツールで描いた図をクリアするときのクリックイベント handler Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void toolBoxDust_ClearPageClick(object sender, EventArgs e)
    {
      _isShowDialog = true;
       toolBoxDust.isShowSubDlg = true;
      toolBoxDust.Visible = false;
      if (ClearPageClick != null)
      {
        ClearPageClick(sender, e);
      }
      // Same history refresh as after clearing all pages.
      UndoRedoUpdate();
      this.toolBoxDust.Close();
      _isShowDialog = false;
    }
    #endregion

    #region 消しゴム色選択
    /// <summary>
    /// 消しゴムボタンのクリックイベント
    /// </summary>
    public event EventHandler EraseClick = delegate { };
    /// <summary>
    /// 色消しゴムボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnEraser_Click(object sender, EventArgs e)
    {
      // Eraser mode draws nothing, so line style and colour are disabled.
      this.btnBGColorClear();
      btnEraser.BackColor = CommonProperties.btnBGColorSelect;
      setEnabledLineStyleAndColor(false);
			// Switches the shared canvas state to the eraser and shows the eraser cursor.
			ZCanvasProperties.CanvasState = new ZCanvasStateEraser(_canvas.Width100per, _canvas.Height100per);
      _canvas.Cursor = ZCanvasProperties.eraserCorsor;
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
    }
    #endregion

    #region ターゲットの表示を残さないためのコード
    /// <summary>ウィンドウスタイル システムメニュー</summary>
    private const int WS_SYSMENU = 0x00080000;
    /// <summary>ウィンドウスタイル 最小化ボタン</summary>
    private const int WS_MINIMIZEBOX = 0x00020000;

    protected override CreateParams CreateParams
    {
      get
      {
        // Starts from the base parameters so class styles and other fields are kept.
        CreateParams cp = base.CreateParams;
        // Replaces the whole window style rather than adding bits, so only the system menu and
        // minimize box remain: no caption or sizing frame, yet the window can still be minimized
        // from the taskbar. Under X11 (Mono) that style leaves the window undrawn, so it is
        // applied on Windows only.
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
          cp.Style = WS_SYSMENU | WS_MINIMIZEBOX;
        return cp;
      }
    }
    #endregion

		#region 前ページへボタンクリックイベント
		/// <summary>
		/// 前ページボタンのクリックイベント
		/// </summary>
		public event EventHandler PrevPageClick;
    /// <summary>
    /// 前ページボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
		private void btnPrevPage_Click(object sender, EventArgs e)
		{
			// Runs only when the host subscribed; the host turns the page and decides the paging
			// buttons' enabled state.
			if (this.PrevPageClick != null)
			{
				btnPrevPage.BackColor = CommonProperties.btnBGColorSelect;
        // Repaints right away so the pressed colour shows during the synchronous page change.
        this.Refresh();
				this.PrevPageClick(sender, e);
				btnPrevPage.BackColor = CommonProperties.btnBGColor;
			}
		}
    /// <summary>
    /// Exposes the paging buttons so the host can set their BtnEnabled after a page change.
    /// </summary>
    public ChangedIconButton PrevPageButton
    {
      get { return btnPrevPage; }
    }
    public ChangedIconButton NextPageButton
    {
      get { return btnNextPage; }
    }
		#endregion

    #region その前ページへ
    /// <summary>
    /// その前ページのイベント
    /// </summary>
    public event EventHandler JustBeforePageClick;
    #endregion

		#region 次ページへボタンクリックイベント
		/// <summary>
		/// 次ページボタンのクリックイベント
		/// </summary>
		public event EventHandler NextPageClick;
    /// <summary>
    /// 次ページクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
		private void btnNextPage_Click(object sender, EventArgs e)
		{
			if (this.NextPageClick != null)
			{
				btnNextPage.BackColor = CommonProperties.btnBGColorSelect;
        this.Refresh();
				this.NextPageClick(sender, e);
				btnNextPage.BackColor = CommonProperties.btnBGColor;
			}
		}
		#endregion

		#region 新規ページボタンクリックイベント
		/// <summary>
		/// 新規ページボタンのクリックイベント
		/// </summary>
		public event EventHandler NewPageClick;
    /// <summary>
    /// 新規ページボタンクリックイベント Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnNewPage_Click(object sender, EventArgs e)
		{
			if (this.NewPageClick != null)
			{
				btnNewPage.BackColor = CommonProperties.btnBGColorSelect;
        this.Refresh();
				this.NewPageClick(sender, e);
				btnNewPage.BackColor = CommonProperties.btnBGColor;
			}
		}
    /// <summary>
    /// 新規ページボタンのEnabledを初期化するイベント
    /// </summary>
    public event EventHandler btnNewPageEnabled;
    /// <summary>
    /// 新規ページボタンのEnabledの引数の値をセットする
    /// </summary>
    /// <param name="enabled">新規ページボタンのEnabled</param>
    public void setBtnNewPageEnabled(bool enabled)
    {
      btnNewPage.BtnEnabled = enabled;
    }
		#endregion

		#region TouringRemoteMeeting
		/// <summary>
		/// 指定されたダイアグラム定義ファイルで図形描画状態に切り替える
		/// </summary>
		/// <param name="sender">ダイアグラム定義ファイル名</param>
		/// <param name="e">イベント引数</param>
    public void d_Actions_ActionDiagramEvent(object sender, EventArgs e)
		{
      // sender carries the diagram file name, combined with ZCanvasProperties.DIAGRAM_XML_DIR. A
      // non-string sender makes it null, and Path.Combine then throws ArgumentNullException.
      string diagramPath = System.IO.Path.Combine(ZCanvasProperties.DIAGRAM_XML_DIR, sender as string);

      ZCanvasProperties.FillType = 0;
      // Switches to diagram placement with FillType 0. The previous cursor is saved before the
      // hand cursor is shown, as the shape handlers do.
      ZCanvasProperties.CanvasState = new ZCanvasStateDiagram(_canvas.Width100per, _canvas.Height100per) { DiagramPath = diagramPath };
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
      _canvas.Cursor = System.Windows.Forms.Cursors.Hand;
		}
		/// <summary>
		/// ダイアグラムボタンのアクションを通知するイベント
		/// </summary>
		public event EventHandler DiagramClick;
		/// <summary>ダイアグラムボタンのクリックアクション</summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void btnDiagram_Click(object sender, EventArgs e)
		{
			try
			{
				// _isShowDialog blocks remote commands while the host's diagram handler runs and
				// is cleared in finally.
				if (this.DiagramClick != null)
				{
          _isShowDialog = true;
					this.DiagramClick(sender, e);
				}
			}
			finally
			{
				_isShowDialog = false;
			}
		}

		/// <summary>
		/// アプリケーション設定ボタン使用不可とする
		/// </summary>
    public void setDisabledtAppSetting()
		{
			// Uses plain Enabled, so the button's icon is not switched through BtnEnabled.
			this.btnAppSetting.Enabled = false;
		}
		/// <summary>
		/// アプリケーション設定を起動
		/// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
		private void btnAppSetting_Click(object sender, EventArgs e)
		{
      // A missing settings executable produces an error message that includes the expected path,
      // and nothing is started.
      if (!File.Exists(ZCanvasProperties.APPSETTINGEXE_PATH))
      {
        //例外エラーメッセージを表示する。
        MessageBox.Show(MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_APPSETTINGUPDATEEXIST) + Environment.NewLine + ZCanvasProperties.APPSETTINGEXE_PATH,
          MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_TITLE),
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      // プロセスユーティリティクラスのインスタンス作成
      ProcessUtil procutil = new ProcessUtil(ZCanvasProperties.APPSETTINGEXE_PATH);
      IntPtr hWnd = System.IntPtr.Zero;
      // IsProcess reports whether the executable is already running and fills hWnd with its window
      // handle.
      if (!procutil.IsProcess(ref hWnd))
      {
        // Not running: it is started with an argument list holding one null entry.
        bool ret = procutil.startProcess(new List<string>() { null });
        // On a successful start the UI thread sleeps for one second to give the process time to
        // come up.
        if (ret)
        {
          //プロセスが起動するのに少し時間を空けます。
          Thread.Sleep(1000);
        }
      }
      else
      {
        // Already running: its window is brought to the foreground and no second instance is
        // started.
        SetForegroundWindow(hWnd);
      }
      return;
		}
    /// <summary>メニューボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnStartMenu_Click(object sender, EventArgs e)
    {
      // Sends the CTRL+ESC shortcut prepared in the constructor.
      _actions.doShortcutEvent(_startMenuEvent);
    }
    /// <summary>サブメニューのコントロール</summary>
    private Control _subMenuCtr = null;
    /// <summary>
    /// サブメニューのコントロールをセット/取得
    /// </summary>
    public Control SubMenuCtr
    {
      get
      {
        // Holds the open sub-menu form, the full-desktop Control while the colour dialog runs, or
        // null when no sub-menu is open.
        return _subMenuCtr;
      }
      set
      {
        _subMenuCtr = value;
      }
    }
    /// <summary>ダイアログが表示されているか</summary>
    private bool _isShowDialog = false;
    /// <summary>
    /// ダイアログが表示されているかを取得
    /// </summary>
    public bool IsShowDialog { get { return _isShowDialog; } }
    #endregion

    #region サブメニューが閉じられたときの処理
    /// <summary>
    /// サブメニューが閉じられたときの処理
    /// </summary>
    private void subMenu_Closed(object sender, EventArgs e)
    {
			// Called by every sub-menu's closed event and by remote item handlers. Since it clears
			// _currentSelectBtn at the end, a second call for the same menu does nothing.
			if (_currentSelectBtn != null)
			{
				if (_canvas == null)
				{
					_currentSelectBtn.BackColor = CommonProperties.btnBGColor;
				}
				else
				{
					ZCanvasState cs = ZCanvasProperties.CanvasState;
					// When the Shapes menu closes after a shape tool was chosen, Shapes keeps its
					// highlight as the active tool and line style and colour are enabled.
					if ((cs != null) && (_currentSelectBtn == this.btnShapes) &&
						((cs is ZCanvasStateCircle) ||
						(cs is ZCanvasStateLine) ||
						(cs is ZCanvasStateRectangle) ||
						(cs is ZCanvasStateTriangle) ||
						(cs is ZCanvasStateArrowLine)))
					{
						//図形描画中の場合
						setEnabledLineStyleAndColor(true);
					}
					else
					{
						// Any other sub-menu button is only a momentary highlight, so it goes back
						// to the normal colour.
						_currentSelectBtn.BackColor = CommonProperties.btnBGColor;
					}
				}
				// Both references are cleared together so SubMenuCtr no longer reports a closed
				// menu.
				_currentSelectBtn = null;
				_subMenuCtr = null;
			}
    }
		#endregion

    /// <summary>各ボタンの背景色をクリア</summary>
    private void btnBGColorClear()
    {
      // Only flow-panel children are reset; in the horizontal2col layout the settings and close
      // buttons live in Panel2 and are not touched.
      foreach (Control c in this.flowLayoutPanel1.Controls)
      {
        // The page-synchro button's colour shows its toggle state and the spacer labels have no
        // highlight, so they are excluded.
        if (!c.Name.Equals(this.btnPageSynchro.Name) && !c.Name.Equals(this.labelDummy1.Name) &&
            !c.Name.Equals(this.labelDummy2.Name) && !c.Name.Equals(this.labelDummy3.Name))
        {
          c.BackColor = CommonProperties.btnBGColor;
        }
      }
    }

    /// <summary>マーキングボタンクリックイベント</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnMarking_Click(object sender, EventArgs e)
    {
      // Highlights Marker as the only active tool; drawing is possible, so line style and colour
      // are enabled.
      this.btnBGColorClear();
      this.btnMarking.BackColor = CommonProperties.btnBGColorSelect;
      setEnabledLineStyleAndColor(true);
      _canvas.canvasReflesh();
			ZCanvasProperties.CanvasState = new ZCanvasStateMarker(_canvas.Width100per, _canvas.Height100per);
      _canvas.Cursor = ZCanvasProperties.getMarkCursor();
      ZCanvasProperties.prevCorsor = _canvas.Cursor;
    }

    /// <summary>
    /// ToolBoxのMouseUpイベント
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ToolBox_MouseUp(object sender, MouseEventArgs e)
    {
      // Releasing the mouse over the form clears the stored mouse point, as ToolBox_Activated
      // does.
      mousePoint = Point.Empty;
    }

    #region m_map
    /// <summary>ボタン種別とツールボックス制御デリゲートの対応表</summary>
    private Dictionary<ToolBoxBtn, ClickToolBoxDelegate> m_map = new Dictionary<ToolBoxBtn, ClickToolBoxDelegate>();

    /// <summary>MouseControlボタンアラートを通知するイベント</summary>
    public void m_Actions_ActionToolBoxEvent(object sender, EventArgs e)
    {
      // Remote commands are dropped while a modal dialog or host save/print/delete is running or
      // the palette is minimized.
      if ((_isShowDialog) || (this.WindowState == FormWindowState.Minimized))
      {
        return;
      }
      // sender is the command name string, not a control.
      string areaName = sender as string;

      // A leading "pen_" or "color_" selects the line-style or colour group. Example:
      // "pen_width_m" goes to m_Actions_LineStyles, while plain "pen" does not match "pen_" and
      // reaches m_Actions_Meeting.
      if (areaName.IndexOf("pen_") == 0)
      {
        m_Actions_LineStyles(areaName);
        return;
      }
      // Colour commands are not gated by presentation mode.
      if (areaName.IndexOf("color_") == 0)
      {
        m_Actions_Color(areaName);
        return;
      }
      // m_Actions_Meeting returns true for every name it recognises, even one it ignores such as
      // "close", so those names never reach the switch below.
      if (m_Actions_Meeting(areaName)) return;

      // Unknown names fall through every case and are ignored. Most commands need presentation
      // mode, while undo, redo and newpage depend on their button's Enabled state instead.
      switch (areaName)
      {
        #region そのほかのアクション
        case "prese":
          // Invoke runs the handler on the UI thread and waits for it; null arguments mark the
          // call as remote.
          this.Invoke(new ClickSubToolBoxDelegate(this.btnPreseMode_Click), new object[] { null, null });
          break;
        case "start_menu":
          // The start-menu shortcut is only sent in presentation mode.
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnStartMenu_Click), new object[] { null, null });
          break;
        #endregion
        #region diagram
        case "diagram":
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnDiagram_Click), new object[] { null, null });
          break;
        #endregion
        case "app_setting":
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnAppSetting_Click), new object[] { null, null });
          break;
        case "set_pagesynchro":
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxPro_PageSynchroClick), new object[] { null, null }); 
          break;

        #region 線・図形ボタン
        case "select":
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnSelect_Click), new object[] { null, null });
          break;
        case "eraser":
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnEraser_Click), new object[] { null, null });
          break;
        case "shape_rect":
					if (isPreseMode)
					{
            // Each shape command first builds the shape menu without showing it, then selects the
            // item.
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						// Guards against the menu having been disposed before the second Invoke
						// runs.
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_RectClick), new object[] { null, null });
					}
          break;
        case "shape_rect_fill":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_FillRectClick), new object[] { null, null });
					}
          break;
        case "shape_circle":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_CircleClick), new object[] { null, null });
					}
          break;
        case "shape_circle_fill":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_FillCircleClick), new object[] { null, null });
					}
          break;
        case "shape_triangle":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_TriangleClick), new object[] { null, null });
					}
          break;
        case "shape_triangle_fill":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_FillTriangleClick), new object[] { null, null }); 
					}
          break;
        case "shape_line":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShape_LineClick), new object[] { null, null });
					}
					break;
        case "shape_arrow":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_ArrowLineClick), new object[] { null, null });
					}
          break;
        case "shape_arrow_double":
					if (isPreseMode)
					{
            this.Invoke(new ClickSubToolBoxDelegate(this.btnShapes_Click), new object[] { null, null });
						if ((toolBoxShape != null) && (!toolBoxShape.IsDisposed))
              this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxShapes_ArrowLineDClick), new object[] { null, null });
					}
          break;
        case "image":
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnImage_Click), new object[] { null, null });
          break;
        #endregion
        #region canvasストローク単位のツールバーのボタン
        // Undo and redo depend on the button's Enabled state, which UndoRedoUpdate keeps in step
        // with the canvas history.
        case "undo":
          if (this.btnUndo.Enabled)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnUndo_Click), new object[] { null, null });
          break;
        case "redo":
          if (this.btnRedo.Enabled)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnRedo_Click), new object[] { null, null });
          break;
        // New page follows the enabled state the host set through setBtnNewPageEnabled.
        case "newpage":
          if (this.btnNewPage.Enabled)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnNewPage_Click), new object[] { null, null });
          break;
        #endregion
        #region ツールボックス設定ボタン
        case "dust_clear_page":
          if (isPreseMode)
          {
            // A ToolBoxDust that is never shown is created so the host can report through it
            // whether clearing is allowed; it is disposed afterwards.
            ToolBoxDust shownDustPage = toolBoxDust;
            toolBoxDust = new ToolBoxDust(true);
            if (DustBoxClick != null)
            {
              // DustBoxClick is raised directly on the thread that delivered the command, not
              // through Invoke, with the command string as sender.
              DustBoxClick(sender, e);
              // The page is cleared only if the host left btnClearPageEnabled true.
              if (toolBoxDust.btnClearPageEnabled)
                this.Invoke(new ClickSubToolBoxDelegate(this.toolBoxDust_ClearPageClick), new object[] { null, null });
            }
            // Disposed whether or not the host subscribed or clearing ran.
            toolBoxDust.Dispose();
            toolBoxDust = shownDustPage;
          }
          break;
        case "dust_clear_all":
          if (isPreseMode)
          {
            ToolBoxDust shownDustAll = toolBoxDust;
            toolBoxDust = new ToolBoxDust(true);
            if (DustBoxClick != null)
            {
              DustBoxClick(sender, e);
              if (toolBoxDust.btnClearAllEnabled)
                this.Invoke(new ClickSubToolBoxDelegate(this.toolBoxDust_ClearAllClick), new object[] { null, null });
            }
            toolBoxDust.Dispose();
            toolBoxDust = shownDustAll;
          }
          break;
        case "dust_delete_page":
          // Deleting a page requires presentation mode and a current page that isNewPage reports
          // or docCameraPages contains, as for the dust box button.
          if (isPreseMode)//新規作成時のページのみ削除可
          {
            // The ToolBoxDust built next is only there so toolBoxDust_DeletePageClick has a menu
            // to hide and close.
            if (ZCanvasProperties.isNewPage(_canvas.PageName) || ZCanvasProperties.docCameraPages.ContainsKey(_canvas.PageName))
            {
              //ページ削除ボタンを押した。
              ToolBoxDust shownDustDelete = toolBoxDust;
              toolBoxDust = new ToolBoxDust(true);
              this.Invoke(new ClickSubToolBoxDelegate(this.toolBoxDust_DeletePageClick), new object[] { null, null });
              toolBoxDust = shownDustDelete;
            }
          }
          break;
        case "open":
          if (isPreseMode)
            this.Invoke(new ClickSubToolBoxDelegate(this.btnOpen_Click), new object[] { null, null });
          break;

        case "save_all":
          if (isPreseMode)
          {
            //全てのページを保存ボタンを押した。
            toolBoxSave = new ToolBoxSave();
            // Each remote save builds a ToolBoxSave that is never shown so the item handler has a
            // menu to hide and close.
            this.Invoke(new ClickSubToolBoxDelegate(this.toolBoxSave_SaveAllClick), new object[] { null, null });
          }
          break;
        case "sage_image":
          if (isPreseMode)
          {
            //表示されているPDFを画像で保存というボタンを押した。
            toolBoxSave = new ToolBoxSave();
            this.Invoke(new ClickSubToolBoxDelegate(this.toolBoxSave_SaveImageClick), new object[] { null, null });
          }
          break;
        case "save_image_all":
          if (isPreseMode)
          {
            //全てのページを画像で保存というボタンを押した。
            toolBoxSave = new ToolBoxSave();
            this.Invoke(new ClickSubToolBoxDelegate(this.toolBoxSave_SaveAllImageClick), new object[] { null, null });
          }
          break;
        case "save_print":
          if (isPreseMode)
          {
            //印刷ボタンを押した。
            toolBoxSave = new ToolBoxSave();
            // Print goes through the same handler as the button, including the _isShowDialog
            // guard.
            this.Invoke(new ClickSubToolBoxDelegate(this.btnPrint_Click), new object[] { null, null });
          }
          break;
        #endregion
      }
    }

		/// <summary>
		///  Meeting関係のアクション
		/// </summary>
		/// <param name="areaName">動作文字列</param>
    /// <returns>動作結果(正常：true/異常：false)</returns>
		private bool m_Actions_Meeting(string areaName)
		{
      // Handles the pen, marker, paging and zoom commands, returning true for every recognised
      // name so the caller stops dispatching, and false otherwise.
      bool ret = true;
		  switch (areaName)
			{
			#region ペンボタン、マーキングボタン
			  case "pen":
				if (isPreseMode)
          this.Invoke(new ClickSubToolBoxDelegate(this.btnPen_Click), new object[] { null, null });
				break;
			  case "marker":
				if (isPreseMode)
          this.Invoke(new ClickSubToolBoxDelegate(this.btnMarking_Click), new object[] { null, null });
				break;
			#endregion
			#region 表示ページのみ操作可能なボタン
			  case "prevpage":
				if (this.btnPrevPage.Enabled)
          this.Invoke(new ClickSubToolBoxDelegate(this.btnPrevPage_Click), new object[] { null, null });
				break;
			  case "nextpage":
				if (this.btnNextPage.Enabled)
          this.Invoke(new ClickSubToolBoxDelegate(this.btnNextPage_Click), new object[] { null, null });
				break;
				//その前ページへ
			  case "justbeforepage":
          // Raises JustBeforePageClick on the UI thread with no mode or enabled-state check.
          this.Invoke(new ClickSubToolBoxDelegate(this.JustBeforePageClick), new object[] { null, null });
				break;
			#endregion
			#region 拡大・縮小ボタン、閉じるボタン
			  case "magnify":
				if (this.btnMagnify.Enabled)
          this.Invoke(new ClickSubToolBoxDelegate(this.btnMagnify_Click), new object[] { null, null });
				break;
			  case "reduce":
				if (this.btnReduce.Enabled)
          this.Invoke(new ClickSubToolBoxDelegate(this.btnReduce_Click), new object[] { null, null });
				break;
			  case "close":
				// "close" is recognised so it counts as handled, yet no action is taken.
				break;
			#endregion
        // False tells m_Actions_ActionToolBoxEvent to continue with its own switch.
        default: ret = false; break;
			}
      return ret;
		}

    /// <summary>線種類のイベントハンドラ</summary>
    /// <param name="areaName">動作文字列</param>
    /// <returns>動作結果(正常：true/異常：false)</returns>
    private bool m_Actions_LineStyles(string areaName)
    {
      bool ret = true;
      switch (areaName)
      {
        case "pen_solid":
          // Each line-style command builds the line-style menu without showing it, then applies
          // the chosen item. Neither step is gated by presentation mode.
          this.Invoke(new ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[] { null, null });
          // Skips the second step if the menu has already been disposed.
          if ((toolBoxLineStyle != null) && (!toolBoxLineStyle.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxLineStyle_SolidClick), new object[] { null, null });
          }
          break;
        case "pen_dash":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[] { null, null });
          if ((toolBoxLineStyle != null) && (!toolBoxLineStyle.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxLineStyle_DashClick), new object[] { null, null });
          }
          break;
        case "pen_width_ss":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[] { null, null });
          if ((toolBoxLineStyle != null) && (!toolBoxLineStyle.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthSSClick), new object[] { null, null });
          }
          break;
        case "pen_width_s":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[] { null, null });
          if ((toolBoxLineStyle != null) && (!toolBoxLineStyle.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthSClick), new object[] { null, null });
          }
          break;
        case "pen_width_m":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[] { null, null });
          if ((toolBoxLineStyle != null) && (!toolBoxLineStyle.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthMClick), new object[] { null, null });
          }
          break;
        case "pen_width_l":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[] { null, null });
          if ((toolBoxLineStyle != null) && (!toolBoxLineStyle.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthLClick), new object[] { null, null });
          }
          break;
        case "pen_width_ll":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnLineStyle_Click), new object[] { null, null });
          if ((toolBoxLineStyle != null) && (!toolBoxLineStyle.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxLineStyle_WidthLLClick), new object[] { null, null });
          }
          break;
        default: ret = false; break;
      }
      return ret;
    }

    /// <summary>色のイベントハンドラ</summary>
    /// <param name="areaName">動作文字列</param>
    /// <returns>動作結果(正常：true/異常：false)</returns>
    private bool m_Actions_Color(string areaName)
    {
      bool ret = true;
      switch (areaName)
      {

        case "color_red":
          // Colour commands follow the same two steps as the line-style commands: build the hidden
          // colour menu, then apply the preset.
          this.Invoke(new ClickSubToolBoxDelegate(this.btnColor_Click), new object[] { null, null });
          if ((toolBoxColor != null) && (!toolBoxColor.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxColor_RedClick), new object[] { null, null });
          }
          break;
        case "color_blue":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnColor_Click), new object[] { null, null });
          if ((toolBoxColor != null) && (!toolBoxColor.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxColor_BlueClick), new object[] { null, null });
          }
          break;
        case "color_yellow":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnColor_Click), new object[] { null, null });
          if ((toolBoxColor != null) && (!toolBoxColor.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxColor_YellowClick), new object[] { null, null });
          }
          break;
        case "color_white":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnColor_Click), new object[] { null, null });
          if ((toolBoxColor != null) && (!toolBoxColor.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxColor_WhiteClick), new object[] { null, null });
          }
          break;
        case "color_black":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnColor_Click), new object[] { null, null });
          if ((toolBoxColor != null) && (!toolBoxColor.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxColor_BlackClick), new object[] { null, null });
          }
          break;
        case "color_user":
          this.Invoke(new ClickSubToolBoxDelegate(this.btnColor_Click), new object[] { null, null });
          if ((toolBoxColor != null) && (!toolBoxColor.IsDisposed))
          {
            this.Invoke(new ClickSubToolBoxDelegate(this.ToolBoxColor_UserColorClick), new object[] { null, null });
          }
          break;
        // Unrecognised colour names return false; the caller returns in either case.
        default: ret = false; break;
      }
      return ret;
    }

    /// <summary>ツールボックス制御デリゲートメソッド</summary>
    private delegate void ClickToolBoxDelegate();
    /// <summary>サブツールボックス制御デリゲートメソッド</summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private delegate void ClickSubToolBoxDelegate(object sender, EventArgs e);
    #endregion
  }
}
