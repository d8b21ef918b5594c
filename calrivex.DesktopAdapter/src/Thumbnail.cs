/*
 * Shows a borderless pop-up that lists saved capture pages as clickable thumbnails. Only pages
 * with a known creation time and an existing PNG in the work folder are listed. The thumbnail
 * image path and date are filled in lazily while the panel paints. Clicking a thumbnail, the
 * new-capture tile or the back button raises the matching event, sets IsMainFormVisible and closes
 * the form. Losing focus also closes it, and every close raises closedEvent so the caller can read
 * IsMainFormVisible.
 */
using calrivex.OpenSTAGE.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using calrivex.MouseControl;
using System.Drawing;

namespace calrivex.DesktopAdapter
{
    /// <summary>
    /// UI Thumbnail
    /// </summary>
    public partial class Thumbnail : Form
    {
        /// <summary>
        /// Raised from FormClosed on every close path; handlers can check IsMainFormVisible to tell
        /// a chosen action from a dismissal.
        /// </summary>
        public event EventHandler closedEvent;

        /// <summary>
        /// Grab point for dragging the form by its top strip, in that strip's coordinates;
        /// Point.Empty means no drag is in progress.
        /// </summary>
        private Point _mousePoint;

        public Thumbnail(string pageAddr)
        {
            InitializeComponent();
            this._pageAddr = pageAddr;
        }

        /// <summary>
        /// Set to false on load and to true only by a thumbnail click, a new capture or the back
        /// button, so closing via the close button or by losing focus leaves it false.
        /// </summary>
        public bool IsMainFormVisible;

        /// <summary>
        /// Name of the page to highlight, compared against each thumbnail's file name without
        /// extension.
        /// </summary>
        private string _pageAddr;

        private void Thumbnail_load(object sender, EventArgs e)
        {
            try
            {
                // The form takes 70% of the primary screen and is centred; on 1920x1080 it becomes
                // 1344x756 at (288, 162).
                this.Width = (int)((float)Screen.PrimaryScreen.Bounds.Width * 0.7f);
                this.Height = (int)((float)Screen.PrimaryScreen.Bounds.Height * 0.7f);
                this.Location = new Point((int)((float)(Screen.PrimaryScreen.Bounds.Width - this.Width) / 2f), (int)((float)(Screen.PrimaryScreen.Bounds.Height - this.Height) / 2f));
                EmulationCtrl.SendMessageCoreBringToBack();
                this.TopMost = true;
                this.Activate();

                // Overrides the designer's 25-pixel strip height.
                splitContainer2.SplitterDistance = 15;
                splitContainer2.IsSplitterFixed = true;
                Cursor.Current = Cursors.WaitCursor;

                //https://msdn.microsoft.com/ja-jp/library/system.io.directory.getfiles(v=vs.110).aspx
                List<string> fileCreated = new List<string>();
                List<KeyValuePair<string, DateTime>> sortpathlist = ZCanvasProperties.getCreatedTimeSortPageAddr();
                foreach (KeyValuePair<string, DateTime> kvp in sortpathlist)
                {
                    // Pages without a creation time, or whose PNG is missing, get no thumbnail.
                    if (kvp.Value == DateTime.MinValue) continue;
                    string addr = Path.Combine(ZCanvasProperties.WORK_DIR, kvp.Key + ".png");
                    if (!File.Exists(addr)) continue;

                    fileCreated.Add(addr);
                }

                List<string> fileNameReverse = new List<string>();

                // Reverses the sorted list: for [a, b, c] the index Count - i yields c, b, a.
                for(int i = 1; i<=fileCreated.Count; i++)
                {
                    fileNameReverse.Add(fileCreated[fileCreated.Count - i]);
                }
                addPctBox(fileNameReverse);

                // The back button appears only when at least one page exists.
                this.btnBack.Visible = (fileCreated.Count > 0);
                setToolTip();
                IsMainFormVisible = false;
            }
            catch (Exception ex)
            {
                this.Close();
                throw ex;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public event EventHandler ExistCaptureClick;

        private void pctAdapter_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.ExistCaptureClick != null)
            {
                this.ExistCaptureClick(sender, e);
            }

            // Runs after ExistCaptureClick, so handlers still see the value set on load.
            IsMainFormVisible = true;
            this.Close();
        }

        public event EventHandler NewCaptureClick;

        private void Capture_MouseUp(object sender, MouseEventArgs e)
        {
            // Both handlers are detached before the question dialog opens: a second click cannot
            // re-enter, and the dialog taking focus cannot fire Deactivate and close this form.
            pbNewCapture.MouseUp -= (MouseEventHandler)Capture_MouseUp;
            this.Deactivate -= Thumbnail_Deactivate;

            // Controls.Count - 1 leaves out the new-capture tile, so with a limit of 10 the
            // question appears once 10 thumbnails are shown.
            if (this.flPanelNormal.Controls.Count - 1 >= ZCanvasProperties.CAPTUREMAXPAGE)
            {
                EmulationCtrl.SendMessageDisabled(ZCanvasProperties.coreHandle);
                if (OpenSTAGE.Common.MessageProperties.ShowQuestMessage(strMessageCaption : MessageProperties.GetMessage(MessageProperties.MSG_KEYINF_CAPTUREUPDATE)) != DialogResult.OK)
                {
                    // On cancel, both handlers are reattached so the form works as before.
                    pbNewCapture.MouseUp += (MouseEventHandler)Capture_MouseUp;
                    this.Deactivate += Thumbnail_Deactivate;

                    EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);
                    return;
                }
                EmulationCtrl.SendMessageEnabled(ZCanvasProperties.coreHandle);

                // Blocks the UI thread for two seconds, and only on the over-limit path, before
                // NewCaptureClick is raised.
                System.Threading.Thread.Sleep(2000);
            }

            if (this.NewCaptureClick != null)
            {
                //透過させて背景色をキャプチャさせない
                this.Opacity = 0d;
                // Also drops TopMost so the hidden form stays out of the way while the handler
                // runs.
                this.TopMost = false;
                this.NewCaptureClick(sender, e);
            }

            IsMainFormVisible = true;
            this.Close();
        }

        private void addPctBox(List<string> filelist)
        {
            try
            {
                this.SuspendLayout();

                // Sizes the new-capture tile to fit two per row; a 525x464 panel with 20-pixel
                // margins gives 222x192, and every thumbnail copies this size and margin.
                this.pbNewCapture.Size = new Size((int)((float)flPanelNormal.Width / 2f - (float)this.pbNewCapture.Margin.Left * 2), (int)((float)flPanelNormal.Height / 2f - (float)pbNewCapture.Margin.Top * 2));
                foreach (string fname in filelist)
                {
                    string fn = Path.GetFileNameWithoutExtension(fname);
                    ThumbnailPanel pBox = new ThumbnailPanel();
                    pBox.BorderStyle = BorderStyle.None;
                    pBox.Size = pbNewCapture.Size;
                    pBox.Margin = pbNewCapture.Margin;
                    pBox.Name = fn;
                    pBox.ImageName = fn;
                    // The page named in the constructor gets the selection colour.
                    if (fn.Equals(_pageAddr))
                    {
                        pBox.SelectedBackColor = OpenSTAGE.Common.CommonProperties.btnBGColorSelect;
                    }
                    // Tab order follows the order in which thumbnails are added after the
                    // new-capture tile.
                    pBox.TabIndex = this.flPanelNormal.Controls.Count + 1;
                    pBox.MouseUp += (MouseEventHandler)this.pctAdapter_MouseUp;
                    flPanelNormal.Controls.Add(pBox);
                }

            }
            catch (Exception ex)
            {
                // A failure is only logged, so thumbnails added before it stay, and layout still
                // resumes in finally.
                Trace.WriteLine("Thumbnail_addPctBox : " + ex.Message);
            }
            finally
            {
                this.ResumeLayout(false);
            }
        }

        private void flPanelNormal_Paint(object sender, PaintEventArgs e)
        {
            foreach (Control ctrl in this.flPanelNormal.Controls)
            {
                // Only page thumbnails are handled; the new-capture tile is skipped by name.
                if ((ctrl is ThumbnailPanel) && !ctrl.Name.Equals(this.pbNewCapture.Name))
                {
                    // Only thumbnails whose top-left corner lies in the repainted area are loaded,
                    // and the empty-path check below makes this happen once per thumbnail.
                    if (e.ClipRectangle.Contains(ctrl.Location))
                    {
                        if (string.IsNullOrEmpty((ctrl as ThumbnailPanel).ImageLocationPath))
                        {
                            (ctrl as ThumbnailPanel).ImageLocationPath = Path.Combine(ZCanvasProperties.WORK_DIR, ctrl.Name + ".png");

                            // The date shown is the file's last write time, in the format below.
                            DateTime createTime = System.IO.File.GetLastWriteTime((ctrl as ThumbnailPanel).ImageLocationPath);
                            Trace.WriteLine("背景画像" + (ctrl as ThumbnailPanel).ImageLocationPath);
                            Trace.WriteLine(System.IO.File.GetCreationTime((ctrl as ThumbnailPanel).ImageLocationPath));
                            Trace.WriteLine(System.IO.File.GetLastWriteTime((ctrl as ThumbnailPanel).ImageLocationPath));
                            string format = "yyyy/MM/dd HH:mm:ss";
                            string date = createTime.ToString(format);
                            (ctrl as ThumbnailPanel).ImageDate = date;
                            // Pumps pending messages from inside the paint handler after each
                            // thumbnail is loaded.
                            Application.DoEvents();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// スクロールバー上かどうか
        /// </summary>
        /// <param name="x">スクリーンX座標</param>
        /// <param name="y">スクリーンY座標</param>
        /// <returns>スクロールバー上:true、スクロールバー上以外:false</returns>
        private bool isOnScrollBar(int x, int y)
        {

            //スクーリン座標を取得
            Point screenPoint = flPanelNormal.PointToScreen(new Point(0, 0));

            //スクロールバー幅を取得(スクロールバーなし:0px）
            int sblWidth = flPanelNormal.Controls.Count > 4 ? SystemInformation.VerticalScrollBarWidth : 0;

            //フローレイアウトパネルの範囲を取得
            Rectangle flPanel = new Rectangle(screenPoint.X, screenPoint.Y, flPanelNormal.Width - sblWidth, flPanelNormal.Height);

            // True when the screen point is inside the panel but left of the scroll bar; the
            // scroll bar is assumed present only when the panel holds more than four controls.
            return flPanel.Contains(x, y);
        }
        
        private void flPanelNormal_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void flPanelNormal_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void flPanelNormal_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void Thumbnail_Deactivate(object sender, EventArgs e)
        {
            // Clicking outside closes the form; this handler is attached only after Shown.
            this.Close();
        }

        private void Thumbnail_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (this.closedEvent != null)
            {
                this.closedEvent(sender, (EventArgs)e);
            }
        }

        private void splitContainer2_Panel2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The designer wires these three handlers to the top strip, Panel1, despite their
            // names.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                _mousePoint = new Point(e.X, e.Y);
            }
        }

        private void splitContainer2_Panel2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // A press exactly at (0, 0) leaves the point Empty, so the first move after it
                // only records the grab point.
                if (_mousePoint.IsEmpty)
                {
                    _mousePoint = e.Location;
                }
                else
                {
                    if (e.X != _mousePoint.X || e.Y != _mousePoint.Y)
                    {
                        // The strip moves with the form, so e.X stays relative to the original
                        // grab point and the difference is the drag distance.
                        this.Left = this.Left + (e.X - _mousePoint.X);
                        this.Top = this.Top + (e.Y - _mousePoint.Y);
                    }
                }
            }
        }

        private void splitContainer2_Panel2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Clears the grab point so the next press starts a new drag.
            _mousePoint = Point.Empty;
            this.Refresh();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            IsMainFormVisible = true;
            this.Close();
        }

        private void setToolTip()
        {
            this.toolTip1.SetToolTip(this.btnClose, FormToolTip.GetBottomMessage(FormToolTip_dd.TT_DD_KEY_THUMBNAIL_CLOSE));
            this.toolTip1.SetToolTip(this.btnBack, FormToolTip.GetBottomMessage(FormToolTip_dd.TT_DD_KEY_THUMBNAIL_BACK));
        }

        /// <summary>
        /// フォームフォーカス設定
        /// </summary>
        private void Thumbnail_Shown(object sender, System.EventArgs e)
        {
            this.Focus();
            // Attaching here rather than in the constructor means focus changes during loading
            // cannot close the form.
            this.Deactivate += Thumbnail_Deactivate;
        }

    }
}
