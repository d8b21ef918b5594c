/*
 * The presentation adapter's window: a borderless full-screen form holding the CanvasView (one
 * ZCanvas per page of the open page set) and owning the floating ToolBox. The core drives it over
 * the pen-data SDK through PenListener: AppSelected hands over the page-set (.ppg) file, pen events
 * on a page of the set draw on that page's canvas through PresePenCanvasController, pen events on a
 * projector sheet draw on the shown page through ProjectorPenCanvasController, pen events on a
 * diagram sheet's page go to d_Actions with that sheet's user areas, whose diagram events make the
 * ToolBox place that diagram at the next tap on a page, and pen events on any other page (the
 * printed paper buttons) go to MouseControl's Actions, whose commands reach the ToolBox. Page sets
 * are archives of <page address>.png + <page address>.bin (the page's shapes) written with ZipFile;
 * they are unpacked into a work folder while open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using calrivex.MouseControl;
using calrivex.OpenSTAGE.Common;
using calrivex.OpenSTAGEAppPreseControl;

namespace calrivex.PresentationAdapter
{
    public class PresentationForm : Form
    {
        private const string PPG_FILTER = "Page set (*.ppg)|*.ppg";
        private const string OPEN_FILTER = "Page set (*.ppg)|*.ppg|Document camera image (*.png;*.jpg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp";
        private const string IMAGE_FILTER = "png file(*.png)|*.png|jpg file(*.jpg)|*.jpg|bmp file(*.bmp)|*.bmp";
        private const string WORK_TOP_DIR = "OpenSTAGE_Prese";

        public CanvasView canvasView = new CanvasView();
        public ToolBox toolBox;
        private PenListener penListener;
        private IPenListener paperPenListener = new PresePenListener();
        private Actions m_Actions = new Actions();
        private Actions d_Actions = new Actions();
        private Dictionary<string, PenCanvasController> penCanvasControllers = new Dictionary<string, PenCanvasController>();
        /// <summary>Pages the core asked IsMouseEmulation for: projector sheets, in screen pixels.</summary>
        private HashSet<string> projectorPages = new HashSet<string>();
        private PrintDocument printDocument = new PrintDocument();
        private int printPage;
        private bool isShowDialog;
        private bool isClosing;

        /// <summary>Page-set file the pages came from; the default target of a save.</summary>
        public string PageSetPath;
        /// <summary>Diagram settings by version folder, loaded at start.</summary>
        public Dictionary<string, DiagramSettings> DiagramSettingsList = new Dictionary<string, DiagramSettings>();

        public PresentationForm()
        {
            Text = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_OPENSTAGE);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Opacity = 0;
            canvasView.Dock = DockStyle.Fill;
            Controls.Add(canvasView);
            printDocument.PrintPage += printDocument_PrintPage;
            // The canvases wrap this handler when they are added, so it must be there first.
            canvasView.CanvasList.PPGSaveEvent += canvasList_PPGSaveEvent;
            canvasView.PageChanged += canvasView_PageChanged;
            canvasView.shapeBtnUnSelect += delegate() { toolBox.setBtnShapesUnSelect(); };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, "==================== PresentationAdapter start ====================");
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                toolBox = new ToolBox(area.Location, area.Size);
                CreateToolBox();
                LoadPaperButtons();
                LoadDiagramSettings();
                InitPenListener();
                EmulationCtrl.SendMessageLoad();
            }
            catch (Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, ex.ToString());
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_STARTUP) + Environment.NewLine + ex.Message);
                Close();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The window appears only in presentation mode, once a page set is open.
            if (canvasView.CanvasList.Count == 0)
                Hide();
            Opacity = 1;
        }

        private void CreateToolBox()
        {
            toolBox.OpenFileClick += toolBox_OpenFileClick;
            toolBox.PreseModeClick += toolBox_PreseModeClick;
            toolBox.CloseClick += toolBox_CloseClick;
            toolBox.PrevPageClick += delegate { canvasView.PrevPage(); };
            toolBox.NextPageClick += delegate { canvasView.NextPage(); };
            toolBox.JustBeforePageClick += delegate { canvasView.JustBeforePage(); };
            toolBox.MagnifyClick += delegate { ZoomStep(1); };
            toolBox.ReduceClick += delegate { ZoomStep(-1); };
            toolBox.DustBoxClick += toolBox_DustBoxClick;
            toolBox.ClearPageClick += toolBox_ClearPageClick;
            toolBox.ClearAllClick += toolBox_ClearAllClick;
            toolBox.DeletePageClick += toolBox_DeletePageClick;
            toolBox.SaveAllClick += toolBox_SaveAllClick;
            toolBox.SaveImageClick += toolBox_SaveImageClick;
            toolBox.SaveAllImageClick += toolBox_SaveAllImageClick;
            toolBox.PrintClick += toolBox_PrintClick;
            toolBox.NewPageClick += delegate { NewPage(); };
            toolBox.btnNewPageEnabled += delegate { toolBox.setBtnNewPageEnabled(canvasView.CanvasList.Count > 0 && FreePage(ZCanvasProperties.newPages) != null); };
            toolBox.PastedImageClick += toolBox_PastedImageClick;
            toolBox.PenListClick += toolBox_PenListClick;
            toolBox.DiagramClick += toolBox_DiagramClick;
            toolBox.Owner = this;
            m_Actions.ActionToolBoxEvent += toolBox.m_Actions_ActionToolBoxEvent;
            d_Actions.ActionDiagramEvent += toolBox.d_Actions_ActionDiagramEvent;
            toolBox.Show();
        }

        /// <summary>
        /// The paper buttons: the default operate-setting file beside the program names the
        /// toolbar sheet and its areas; Actions turns a pen tap on one into a ToolBox command.
        /// </summary>
        private void LoadPaperButtons()
        {
            if (AppConfig.DefaultOperateSettingFileLoad(Path_PreseTBXml, new List<string>()))
            {
                m_Actions.DefaultUserAreaInfo = PADFileInfo.DeafultUserAreaInfo;
                m_Actions.DefaultTarget = AppConfig.DefaultTargetApplication;
            }
            else
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SETFILE_READ) + "[" + Path_PreseTBXml + "]");
            }
            m_Actions.UserAreaInfo = PADFileInfo.UserAreaInfo;
            ((PresePenListener)paperPenListener).PenDownEvent += delegate(string penSerial, string page, int x, int y)
            {
                if (!toolBox.isOpened) m_Actions.CheckPreseEventUserAreaBefore(AppConfig.ActiveOperateSettingFile, page, x, y);
            };
            ((PresePenListener)paperPenListener).PenUpEvent += delegate(string penSerial, string page, int x, int y)
            {
                if (!toolBox.isOpened) m_Actions.CheckPreseEventUserAreaAfter(AppConfig.ActiveOperateSettingFile, page, x, y);
            };
        }

        public static readonly string Path_PreseTBXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelectedButton_Prese.xml");

        /// <summary>
        /// Copies the diagram folder shipped beside the program to the user's diagram folder on
        /// first use, then reads every diagram configuration in it.
        /// </summary>
        public void LoadDiagramSettings()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Diagram");
            if (!Directory.Exists(ZCanvasProperties.DIAGRAM_XML_DIR) && Directory.Exists(shipped))
                DiagramConfig.CopyDirectory(shipped, ZCanvasProperties.DIAGRAM_XML_DIR);
            DiagramSettingsList = DiagramConfig.GetDiagramSettings();
        }

        private void InitPenListener()
        {
            penListener = new PenListener();
            penListener.PenDownEvent += penListener_PenDownEvent;
            penListener.PenMoveEvent += penListener_PenMoveEvent;
            penListener.PenUpEvent += penListener_PenUpEvent;
            penListener.AppSelectedEvent += delegate(string openFilePath, IntPtr handle) { Invoke((MethodInvoker)delegate { AppSelected(openFilePath, handle); }); };
            penListener.AppNotSelectedEvent += penListener_AppNotSelectedEvent;
            penListener.AppSavedEvent += delegate() { int ret = 0; Invoke((MethodInvoker)delegate { ret = AppSaved(); }); return ret; };
            penListener.AppShownEvent += delegate() { Invoke((MethodInvoker)AppShown); };
            // Closed after the call has returned: stopping the listener ends the connection it came on.
            penListener.AppClosedEvent += delegate() { BeginInvoke((MethodInvoker)Close); };
            penListener.MinimizedEvent += delegate() { Invoke((MethodInvoker)HideAll); };
            penListener.IconifiedEvent += delegate() { Invoke((MethodInvoker)HideAll); };
            penListener.IsMouseEmulationEvent += penListener_IsMouseEmulationEvent;
            penListener.isPenReceive = true;
        }

        #region core calls

        /// <summary>
        /// The core selected this adapter: show the palette and open the handed-over page set, or,
        /// with none and nothing open, the blank sheet template.
        /// </summary>
        public void AppSelected(string openFilePath, IntPtr handle)
        {
            if (isShowDialog) return;
            ZCanvasProperties.coreHandle = handle;
            toolBox.AppSelectedEvent();
            toolBox.Visible = true;
            toolBox.TopMost = true;
            if (string.IsNullOrEmpty(openFilePath) && canvasView.CanvasList.Count == 0)
                openFilePath = BlankSheetPath();
            if (!string.IsNullOrEmpty(openFilePath) && AskSave(MessageProperties.MSG_KEYINF_OPEN))
                OpenFile(openFilePath);
            if (canvasView.CanvasList.Count > 0)
            {
                toolBox.btnPreseMode_Click(null, null);
                toolBox.setDefaultButtonSelect();
            }
        }

        private static string BlankSheetPath()
        {
            if (!File.Exists(ZCanvasProperties.SAMPLEPPG_COPY_PATH) && File.Exists(ZCanvasProperties.SAMPLEPPG_PATH))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ZCanvasProperties.SAMPLEPPG_COPY_PATH));
                File.Copy(ZCanvasProperties.SAMPLEPPG_PATH, ZCanvasProperties.SAMPLEPPG_COPY_PATH);
            }
            return File.Exists(ZCanvasProperties.SAMPLEPPG_COPY_PATH) ? ZCanvasProperties.SAMPLEPPG_COPY_PATH : null;
        }

        private int penListener_AppNotSelectedEvent()
        {
            if (isShowDialog || toolBox.IsShowDialog) return CommonProperties.REMOTING_RET_CANCEL;
            Invoke((MethodInvoker)HideAll);
            return CommonProperties.REMOTING_RET_SUCCESS;
        }

        /// <summary>The core's save trigger: offers to save changes, then hides.</summary>
        public int AppSaved()
        {
            if (!AskSave(MessageProperties.MSG_KEYINF_SAVEDSTBEFORECLOSE))
                return CommonProperties.REMOTING_RET_CANCEL;
            HideAll();
            return CommonProperties.REMOTING_RET_SUCCESS;
        }

        public void AppShown()
        {
            toolBox.Visible = true;
            if (canvasView.CanvasList.Count > 0 && toolBox.IsPreseMode)
                ShowWindow();
        }

        private void HideAll()
        {
            Hide();
            toolBox.Visible = false;
        }

        /// <summary>
        /// The core asks this for a pen on a projector sheet (x, y in screen pixels): the pen draws
        /// on the shown page when it touches it, and works as the mouse anywhere else, on the
        /// palette, or while the adapter is hidden or a dialog is open.
        /// </summary>
        public int penListener_IsMouseEmulationEvent(string penSerial, string page, int x, int y)
        {
            ZCanvasProperties.setCurrentPen(penSerial);
            projectorPages.Add(page);
            bool onCanvas = false;
            Invoke((MethodInvoker)delegate { onCanvas = IsOnCanvas(x, y); });
            return onCanvas ? CommonProperties.REMOTING_RET_CANCEL : CommonProperties.REMOTING_RET_SUCCESS;
        }

        private bool IsOnCanvas(int x, int y)
        {
            ZCanvas canvas = canvasView.GetSelectedCanvas();
            Point p = new Point(x, y);
            if (canvas == null || !Visible || WindowState == FormWindowState.Minimized || isShowDialog || toolBox.IsShowDialog)
                return false;
            if (toolBox.Visible && toolBox.Bounds.Contains(p))
                return false;
            if (toolBox.SubMenuCtr != null && toolBox.SubMenuCtr.Bounds.Contains(p))
                return false;
            return canvas.ClientRectangle.Contains(canvas.PointToClient(p));
        }

        #endregion

        #region pen events

        /// <summary>
        /// A stroke on a page of the set draws on that page's canvas (which becomes the shown page
        /// while page sync is on); a stroke on a diagram sheet is a diagram tap, anywhere else a
        /// paper-button tap.
        /// </summary>
        public void penListener_PenDownEvent(string penSerial, string page, int x, int y)
        {
            ZCanvasProperties.setCurrentPen(penSerial);
            ZCanvas canvas = null;
            if (projectorPages.Contains(page) && ZCanvasProperties.CanvasState != null && canvasView.GetSelectedCanvas() != null)
            {
                bool onCanvas = false;
                Invoke((MethodInvoker)delegate { onCanvas = IsOnCanvas(x, y); });
                ProjectorPenCanvasController projector = new ProjectorPenCanvasController(penSerial, canvasView.GetSelectedCanvas(), ZCanvasProperties.CanvasState);
                projector.Mode = onCanvas ? PenCanvasController.MODE.OnCanvas : PenCanvasController.MODE.None;
                penCanvasControllers[penSerial] = projector;
                projector.PenDown(x, y);
                return;
            }
            Invoke((MethodInvoker)delegate { canvas = PageCanvas(page); });
            if (canvas == null || ZCanvasProperties.CanvasState == null)
            {
                penCanvasControllers.Remove(penSerial);
                DiagramSettings diagram = DiagramSheet(page);
                if (diagram == null)
                    paperPenListener.PenDown(penSerial, page, x, y);
                else
                {
                    d_Actions.UserAreaInfo = diagram.UserArea;
                    d_Actions.CheckEventUserAreaBefore(diagram.Setting, page, x, y);
                }
                return;
            }
            penCanvasControllers[penSerial] = new PresePenCanvasController(penSerial, canvas, ZCanvasProperties.CanvasState);
            penCanvasControllers[penSerial].PenDown(x, y);
        }

        public void penListener_PenMoveEvent(string penSerial, string page, int x, int y)
        {
            PenCanvasController controller;
            if (penCanvasControllers.TryGetValue(penSerial, out controller))
                controller.PenMove(x, y);
            else
                paperPenListener.PenMove(penSerial, page, x, y);
        }

        public void penListener_PenUpEvent(string penSerial, string page, int x, int y)
        {
            PenCanvasController controller;
            if (penCanvasControllers.TryGetValue(penSerial, out controller))
            {
                controller.PenUp(x, y);
                penCanvasControllers.Remove(penSerial);
            }
            else if (DiagramSheet(page) == null)
                paperPenListener.PenUp(penSerial, page, x, y);
            else if (toolBox.IsPreseMode)
                // The diagram placement, as the palette's diagram command, needs the open pages.
                Invoke((MethodInvoker)delegate { d_Actions.CheckEventUserAreaAfter(DiagramSheet(page).Setting, page, x, y); });
        }

        /// <summary>The diagram sheet (of DiagramSettingsList) whose PAD page this is, or null.</summary>
        private DiagramSettings DiagramSheet(string page)
        {
            foreach (DiagramSettings diagram in DiagramSettingsList.Values)
                if (diagram.UserArea.GetPages()[0].address == page)
                    return diagram;
            return null;
        }

        private ZCanvas PageCanvas(string page)
        {
            ZCanvas canvas = canvasView.CanvasList.Find(page);
            if (canvas != null && ZCanvasProperties.isPageSynchro && canvas != canvasView.GetSelectedCanvas())
                canvasView.SetSelectedCanvas(canvasView.CanvasList.Find(canvas));
            return canvas;
        }

        #endregion

        #region toolbox events

        private void toolBox_PreseModeClick(object sender, EventArgs e)
        {
            penListener.isPenReceive = true;
            if (canvasView.GetSelectedCanvas() != null)
            {
                ShowWindow();
                (ZCanvasProperties.CanvasState as ZCanvasStatePrese).CanvasView = canvasView;
            }
        }

        private void ShowWindow()
        {
            Bounds = Screen.PrimaryScreen.Bounds;
            Show();
            canvasView.SetSelectedCanvasPosition(null, null);
            toolBox.BringToFront();
        }

        private void canvasView_PageChanged()
        {
            toolBox.Canvas = canvasView.GetSelectedCanvas();
            toolBox.PrevPageButton.BtnEnabled = canvasView.SelectedCanvasIndex > 0;
            toolBox.NextPageButton.BtnEnabled = canvasView.SelectedCanvasIndex < canvasView.CanvasList.Count - 1;
        }

        private void toolBox_OpenFileClick(object sender, EventArgs e)
        {
            if (!AskSave(MessageProperties.MSG_KEYINF_OPEN)) return;
            string path = FileDialog(new OpenFileDialog(), OPEN_FILTER, null);
            if (path == null) return;
            string ext = Path.GetExtension(path).ToLower();
            if (ext == ".ppg")
                OpenFile(path);
            else
                DocCameraPage(path);
            if (canvasView.CanvasList.Count > 0 && (ZCanvasProperties.CanvasState == null || !toolBox.IsPreseMode))
                toolBox.setDefaultButtonSelect();
        }

        /// <summary>Zooms one step along ZCanvasProperties.zoomList within the palette's 1.0 to 3.0.</summary>
        public void ZoomStep(int direction)
        {
            float[] list = ZCanvasProperties.zoomList;
            int i = Array.IndexOf(list, canvasView.Zoom) + direction;
            if (i < 0 || i >= list.Length || list[i] < 1f) return;
            canvasView.Zoom = list[i];
        }

        private void toolBox_DustBoxClick(object sender, EventArgs e)
        {
            bool page = canvasView.GetSelectedCanvas().isExistShapes();
            bool all = false;
            foreach (ZCanvas c in canvasView.CanvasList)
                all |= c.isExistShapes();
            toolBox.toolBoxDust.btnClearPageEnabled = page;
            toolBox.toolBoxDust.btnClearAllEnabled = all;
        }

        private void toolBox_ClearPageClick(object sender, EventArgs e)
        {
            if (Confirm(MessageProperties.MSG_KEYINF_PAGECLEAR))
            {
                canvasView.GetSelectedCanvas().Clear();
                ZCanvasProperties.IsUpdate = true;
            }
        }

        private void toolBox_ClearAllClick(object sender, EventArgs e)
        {
            if (Confirm(MessageProperties.MSG_KEYINF_ALLCLEAR))
            {
                foreach (ZCanvas c in canvasView.CanvasList)
                    c.Clear();
                ZCanvasProperties.IsUpdate = true;
            }
        }

        private void toolBox_DeletePageClick(object sender, EventArgs e)
        {
            if (Confirm(MessageProperties.MSG_KEYINF_PAGEDEL))
                DeletePage();
        }

        /// <summary>Deletes the shown page, which is a new or document-camera page, and its files.</summary>
        public void DeletePage()
        {
            string addr = canvasView.GetSelectedCanvas().PageName;
            canvasView.DeletePage();
            File.Delete(Path.Combine(ZCanvasProperties.WORK_DIR, addr + ".png"));
            File.Delete(Path.Combine(ZCanvasProperties.WORK_DIR, addr + ".bin"));
            if (ZCanvasProperties.newPages.ContainsKey(addr)) ZCanvasProperties.newPages[addr] = false;
            if (ZCanvasProperties.docCameraPages.ContainsKey(addr)) ZCanvasProperties.docCameraPages[addr] = false;
            ZCanvasProperties.IsUpdate = true;
            if (canvasView.CanvasList.Count == 0)
            {
                toolBox.Canvas = null;
                toolBox.IsPreseMode = false;
                Hide();
            }
        }

        private void toolBox_SaveAllClick(object sender, EventArgs e)
        {
            string path = FileDialog(new SaveFileDialog(), PPG_FILTER, PageSetPath);
            if (path != null && SavePageSet(path))
                ZCanvasProperties.IsUpdate = false;
        }

        private void toolBox_SaveImageClick(object sender, EventArgs e)
        {
            string path = FileDialog(new SaveFileDialog(), IMAGE_FILTER, null);
            if (path != null)
                Guarded(delegate { canvasView.GetSelectedCanvas().SavePageImage(path); });
        }

        private void toolBox_SaveAllImageClick(object sender, EventArgs e)
        {
            string path = FileDialog(new SaveFileDialog(), IMAGE_FILTER, null);
            if (path != null)
                Guarded(delegate { SaveAllImages(path); });
        }

        /// <summary>Saves every page as an image named after path with _001, _002, ... added.</summary>
        public void SaveAllImages(string path)
        {
            for (int i = 0; i < canvasView.CanvasList.Count; i++)
            {
                string name = Path.GetFileNameWithoutExtension(path) + "_" + string.Format("{0:000}", i + 1) + Path.GetExtension(path);
                canvasView.CanvasList[i].SavePageImage(Path.Combine(Path.GetDirectoryName(path), name));
            }
        }

        private void toolBox_PrintClick(object sender, EventArgs e)
        {
            try
            {
                isShowDialog = true;
                printDocument.DocumentName = MessageProperties.GetMessage(MessageProperties.MSG_KEYSUB_PRINTNAME);
                printPage = 0;
                // Without a printer the pages can still be looked at in the preview.
                if (PrinterSettings.InstalledPrinters.Count == 0)
                {
                    using (PrintPreviewDialog preview = new PrintPreviewDialog { Document = printDocument })
                        preview.ShowDialog(this);
                    return;
                }
                using (PrintDialog pd = new PrintDialog { Document = printDocument })
                {
                    if (pd.ShowDialog(this) == DialogResult.OK)
                        printDocument.Print();
                }
            }
            catch (Exception ex)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PRINT) + Environment.NewLine + ex.Message);
            }
            finally
            {
                isShowDialog = false;
            }
        }

        /// <summary>One page per sheet, drawn with its shapes into the printable area.</summary>
        public void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // DrawPageImage lays the page out from the Graphics' origin (the printable area's corner) by
            // the rectangle's size only, so it takes the printable area. Mono's printer Graphics reports
            // an empty VisibleClipBounds; the page bounds stand in for it.
            RectangleF printArea = e.Graphics.VisibleClipBounds.IsEmpty ? (RectangleF)e.PageBounds : e.Graphics.VisibleClipBounds;
            canvasView.CanvasList[printPage].DrawPageImage(e.Graphics, Rectangle.Round(printArea), false);
            printPage++;
            e.HasMorePages = printPage < canvasView.CanvasList.Count;
            if (!e.HasMorePages) printPage = 0;
        }

        private void toolBox_PastedImageClick(object sender, EventArgs e)
        {
            string path = FileDialog(new OpenFileDialog(), "Image (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif", null);
            if (path != null)
                canvasView.GetSelectedCanvas().PasteShape(path);
        }

        private void toolBox_PenListClick(object sender, EventArgs e)
        {
            ZCanvasPropertiesPen pen = toolBox.getToolBoxPenListSelected();
            foreach (ZCanvas c in canvasView.CanvasList)
                c.PenVisibleChenged(pen);
            canvasView.GetSelectedCanvas().Refresh();
        }

        /// <summary>Picks a diagram image from the diagram folder; a click on the page then places it.</summary>
        private void toolBox_DiagramClick(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { InitialDirectory = ZCanvasProperties.DIAGRAM_XML_DIR };
            string path = FileDialog(dialog, "Diagram (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif", null);
            if (path != null)
                toolBox.d_Actions_ActionDiagramEvent(path.Substring(ZCanvasProperties.DIAGRAM_XML_DIR.Length).TrimStart(Path.DirectorySeparatorChar), e);
        }

        private void toolBox_CloseClick(object sender, EventArgs e)
        {
            FormClosingEventArgs args = e as FormClosingEventArgs;
            if (isClosing) return;
            if (!AskSave(MessageProperties.MSG_KEYINF_SAVEDSTBEFORECLOSE))
            {
                args.Cancel = true;
                return;
            }
            isClosing = true;
            penListener.PenListenerStop();
            EmulationCtrl.SendMessageClose(ZCanvasProperties.coreHandle);
            if (sender != this)
                Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!isClosing && e.CloseReason == CloseReason.UserClosing)
                toolBox_CloseClick(this, e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (!isClosing) penListener.PenListenerStop();
            DeleteWorkDir(ZCanvasProperties.WORK_DIR);
            ZCanvasProperties.Dispose();
        }

        /// <summary>A redraw failed: the pages are kept in a backup page set in the temp folder.</summary>
        private void canvasList_PPGSaveEvent(object sender, EventArgs e)
        {
            MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, "" + sender);
            SavePageSet(Path.Combine(Path.GetTempPath(), "Presentation_backup.ppg"));
        }

        #endregion

        #region pages

        /// <summary>
        /// Unpacks the page set into a fresh work folder and shows its pages, ordered by page
        /// address, starting with the first.
        /// </summary>
        public bool OpenFile(string filePath)
        {
            string workDir = Path.Combine(Path.GetTempPath(), WORK_TOP_DIR, Path.GetFileNameWithoutExtension(filePath) + "_" + DateTime.Now.ToString("HHmmssfff"));
            try
            {
                penListener.isPenReceive = false;
                DiagramConfig.CreateWorkDir(workDir);
                using (ZipFile zip = new ZipFile(filePath))
                    zip.ExtractAll(workDir + Path.DirectorySeparatorChar);
                SortedList<string, string> pages = new SortedList<string, string>(new PageAddressComparer());
                foreach (string png in Directory.GetFiles(workDir, "*.png"))
                    pages.Add(Path.GetFileNameWithoutExtension(png), png);
                if (pages.Count == 0)
                    throw new Exception(filePath);

                string oldWorkDir = ZCanvasProperties.WORK_DIR;
                ZCanvasProperties.WORK_DIR = workDir;
                ZCanvasProperties.WORKFORIMG_DIR = Path.Combine(workDir, "image");
                canvasView.Clear();
                ZCanvasProperties.newPagesInit();
                foreach (KeyValuePair<string, string> page in pages)
                {
                    string bin = Path.ChangeExtension(page.Value, ".bin");
                    AddPage(page.Value, File.Exists(bin) ? File.ReadAllBytes(bin) : null);
                }
                canvasView.Zoom = 1.0f;
                canvasView.SetSelectedCanvas(0);
                // A page set opened from the blank-sheet template is a new, unnamed set.
                PageSetPath = filePath == ZCanvasProperties.SAMPLEPPG_COPY_PATH || filePath == ZCanvasProperties.SAMPLEPPG_PATH ? null : filePath;
                ZCanvasProperties.IsUpdate = false;
                DeleteWorkDir(oldWorkDir);
                return true;
            }
            catch (Exception ex)
            {
                DeleteWorkDir(workDir);
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, ex.ToString());
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PPGFILE_READ) + Environment.NewLine + ex.Message);
                return false;
            }
            finally
            {
                penListener.isPenReceive = true;
            }
        }

        private void AddPage(string pngPath, byte[] shapes)
        {
            canvasView.CanvasList.Add(pngPath, shapes);
            ZCanvas canvas = canvasView.CanvasList[canvasView.CanvasList.Count - 1];
            using (Bitmap bitmap = new Bitmap(pngPath))
                canvas.setBaseImgSize(bitmap.Size, canvasView.getImageZoom(bitmap.Size, Size.Empty));
            canvas.saveZoomFile();
            MarkUsed(canvas.PageName);
        }

        private static void MarkUsed(string addr)
        {
            if (ZCanvasProperties.newPages.ContainsKey(addr)) ZCanvasProperties.newPages[addr] = true;
            if (ZCanvasProperties.docCameraPages.ContainsKey(addr)) ZCanvasProperties.docCameraPages[addr] = true;
        }

        private static string FreePage(Dictionary<string, bool> pages)
        {
            foreach (KeyValuePair<string, bool> page in pages)
                if (!page.Value) return page.Key;
            return null;
        }

        /// <summary>Writes every page image with its shapes into the page-set archive.</summary>
        public bool SavePageSet(string path)
        {
            string tempBase = Path.Combine(Path.GetTempPath(), WORK_TOP_DIR + "_save_" + DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            try
            {
                penListener.isPenReceive = false;
                Directory.CreateDirectory(tempBase);
                for (int i = 0; i < canvasView.CanvasList.Count; i++)
                {
                    ZCanvas c = canvasView.CanvasList[i];
                    File.Copy(c.OrgImagePath, Path.Combine(tempBase, c.PageName + ".png"), true);
                    c.SavePageData(Path.Combine(tempBase, c.PageName + ".bin"));
                }
                using (ZipFile zip = new ZipFile(path, CompressionMethod.Deflated, FileMode.Create))
                {
                    foreach (string file in Directory.GetFiles(tempBase))
                        zip.Add(file, Path.GetFileName(file));
                }
                PageSetPath = path;
                return true;
            }
            catch (Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, ex.ToString());
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SAVE) + Environment.NewLine + ex.Message);
                return false;
            }
            finally
            {
                DeleteWorkDir(tempBase);
                penListener.isPenReceive = true;
            }
        }

        /// <summary>Adds a blank page after the last one, at the first free new-page address.</summary>
        public void NewPage()
        {
            string addr = FreePage(ZCanvasProperties.newPages);
            ZCanvas last = canvasView.CanvasList[canvasView.CanvasList.Count - 1];
            ZCanvas canvas = addr == null ? null : canvasView.CreateNewCanvas(addr, last);
            if (canvas == null) return;
            canvasView.CanvasList.Add(canvas);
            MarkUsed(addr);
            canvasView.SetSelectedCanvas(canvasView.CanvasList.Count - 1);
            toolBox.setBtnNewPageEnabled(FreePage(ZCanvasProperties.newPages) != null);
            ZCanvasProperties.IsUpdate = true;
        }

        /// <summary>
        /// Adds a document-camera page made from an image file: the image is padded to the
        /// screen's proportions and becomes the last page. With nothing open it starts a page set.
        /// </summary>
        public void DocCameraPage(string imagePath)
        {
            string addr = ZCanvasProperties.getDocCameraPageAddr();
            if (addr == null) return;
            if (canvasView.CanvasList.Count == 0)
            {
                DeleteWorkDir(ZCanvasProperties.WORK_DIR);
                ZCanvasProperties.WORK_DIR = Path.Combine(Path.GetTempPath(), WORK_TOP_DIR, "DocCamera_" + DateTime.Now.ToString("HHmmssfff"));
                ZCanvasProperties.WORKFORIMG_DIR = Path.Combine(ZCanvasProperties.WORK_DIR, "image");
                DiagramConfig.CreateWorkDir(ZCanvasProperties.WORK_DIR);
                PageSetPath = null;
            }
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            ZCanvas canvas = canvasView.CreateDocCameraCanvas(addr, ZCanvasProperties.WORK_DIR, imagePath, screen.Width, screen.Height, canvasView.Zoom, Size.Empty);
            canvasView.CanvasList.Add(canvas);
            MarkUsed(addr);
            canvasView.SetSelectedCanvas(canvasView.CanvasList.Count - 1);
            ZCanvasProperties.IsUpdate = true;
        }

        #endregion

        #region helpers

        /// <summary>
        /// Asks whether to save changed pages; Yes saves (to a file the user picks). False means
        /// the user cancelled or the save failed.
        /// </summary>
        private bool AskSave(string messageKey)
        {
            if (canvasView.CanvasList.Count == 0 || !ZCanvasProperties.IsUpdate) return true;
            DialogResult ret = Ask(messageKey, MessageBoxButtons.YesNoCancel);
            if (ret == DialogResult.Cancel) return false;
            if (ret == DialogResult.Yes)
            {
                string path = FileDialog(new SaveFileDialog(), PPG_FILTER, PageSetPath);
                if (path == null || !SavePageSet(path)) return false;
            }
            // Before an open, "No" keeps the flag: OpenFile clears it once a page set is opened.
            if (ret == DialogResult.Yes || messageKey != MessageProperties.MSG_KEYINF_OPEN)
                ZCanvasProperties.IsUpdate = false;
            return true;
        }

        private bool Confirm(string messageKey)
        {
            return Ask(messageKey, MessageBoxButtons.OKCancel) == DialogResult.OK;
        }

        private DialogResult Ask(string messageKey, MessageBoxButtons buttons)
        {
            try
            {
                isShowDialog = true;
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                return MessageProperties.ShowQuestMessage(IntPtr.Zero, MessageProperties.GetMessage(messageKey), buttons, this);
            }
            finally
            {
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                isShowDialog = false;
            }
        }

        private string FileDialog(FileDialog dialog, string filter, string fileName)
        {
            try
            {
                isShowDialog = true;
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                dialog.Filter = filter;
                if (fileName != null) dialog.FileName = fileName;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
            finally
            {
                dialog.Dispose();
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                isShowDialog = false;
            }
        }

        private void Guarded(MethodInvoker save)
        {
            try
            {
                penListener.isPenReceive = false;
                save();
            }
            catch (Exception ex)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_SAVE) + Environment.NewLine + ex.Message);
            }
            finally
            {
                penListener.isPenReceive = true;
            }
        }

        private static void DeleteWorkDir(string dir)
        {
            string error = "";
            try
            {
                if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir) && Functions.SetDirAttributesNORMAL(dir, ref error))
                    Directory.Delete(dir, true);
            }
            catch
            {
            }
        }

        #endregion
    }
}
