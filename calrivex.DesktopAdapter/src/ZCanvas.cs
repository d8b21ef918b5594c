/*
 * Shows a page image scaled to a zoom level and turns mouse input into shapes kept by a
 * ZShapeController. Setting OrgImagePath reads the source image's size and dpi and picks a temp
 * file path. BackgroundBitmap then builds a base bitmap from the original, sized from width100per
 * and height100per, and caches it in that temp file. The Zoom setter resizes the control and hands
 * the base bitmap to a BackgroundWorker, which rescales it; the completion handler swaps the
 * result into BackgroundImage. Mouse handlers convert control pixels to stroke coordinates and
 * route them through per-pen ZCanvasState copies in CanvasStates. setBaseImgSize must run before
 * zooming or painting, because both scale from the 100% size it sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using calrivex.OpenSTAGE.Common;

namespace calrivex.DesktopAdapter
{
    public class ZCanvas : UserControl
    {
        /// <summary>
        /// Temp copies of the page are named from this prefix, an underscore and the original file
        /// name, for example "desktop_page1.png" in the user's temp folder.
        /// </summary>
        private const string PING_FILE_ADD_STR = "desktop";
        /// <summary>
        /// Holds the page's shapes, the selection and the undo history. Drawing, saving, undo and
        /// style changes all go through it, and DeleteTempalteData disposes it.
        /// </summary>
        private ZShapeController controller = new ZShapeController();
        /// <summary>
        /// Stays -1 until CanvasIndex is set, and ReDraw draws the index label only when it is not
        /// -1.
        /// </summary>
        private int m_canvasIndex = -1;
        public int CanvasIndex
        {
            set { m_canvasIndex = value; }
        }

        /// <summary>
        /// Empty until OrgImagePath is set. After that it points at the temp file that caches the
        /// base bitmap.
        /// </summary>
        private string m_BackgroundImagePath = "";
        private string orgImagePath;
        /// <summary>
        /// Base-resolution bitmap that is built lazily by BackgroundBitmap and freed by
        /// ReleaseBitmap. The worker scales copies of it into BackgroundImage.
        /// </summary>
        private Bitmap m_backgroundBitmap;
        /// <summary>
        /// Set when the zoom changes or after many hides, and cleared when the worker delivers a
        /// new image. VisibleChanged and RefrashBackgroundImage rebuild the image only while it is
        /// true.
        /// </summary>
        private bool m_modified;
        /// <summary>
        /// Holds the parent panel's AutoScrollPosition. WinForms reports that position as negative
        /// offsets, which is why readers apply Math.Abs.
        /// </summary>
        private Point frontpageScrollPoint;
        /// <summary>
        /// Centre of the visible part of the panel, in canvas pixels, written by getCenterPoint.
        /// </summary>
        private int centerPosX;
        private int centerPosY;

        /// <summary>
        /// Stays at 96 dpi until OrgImagePath reads the real values from the source file.
        /// </summary>
        private float orgImageHResolution = 96;
        private float orgImageVResolution = 96;
        private Size orgImageSize = new Size();
        /// <summary>
        /// Cached size of the base bitmap. A zero width or height means it has not been measured
        /// yet.
        /// </summary>
        private Size m_BackgroundImageSize = new Size();
        /// <summary>
        /// Maps each zoom in ZCanvasProperties.zoomList to a sibling file path of the original.
        /// OrgImagePath fills it.
        /// </summary>
        private Dictionary<float, string> zoomImagePath = new Dictionary<float, string>();

        /// <summary>
        /// Pixels per inch of the canvas at 100%, derived in setBaseImgSize.
        /// </summary>
        private float resolutionW = 96;
        private float resolutionH = 96;
        /// <summary>
        /// Zoom in effect at the last SetScrollPos. An unchanged zoom makes SetScrollPos return at
        /// once.
        /// </summary>
        private float beforeZoom = 1f;

        /// <summary>
        /// Scroll position stored as a fraction (0 to 1) of the scrollable range on each axis. It
        /// starts at the centre.
        /// </summary>
        private PointF SaveScrollPoint = new PointF(0.5f, 0.5f);


        /// <summary>
        /// These fields shadow the Graphics property names. GraphicSetUp copies them onto every
        /// Graphics used for drawing.
        /// </summary>
        private CompositingQuality CompositingQuality = CompositingQuality.AssumeLinear;
        private TextRenderingHint TextRenderingHint = TextRenderingHint.AntiAlias;
        private SmoothingMode SmoothingMode = SmoothingMode.AntiAlias;


        private const float DEFAULT_IMAGE_RESOLUTION = 200f;

        /// <summary>
        /// Once set, later paint failures are silent, so a repeating paint error raises one event
        /// and one message box per control.
        /// </summary>
        private bool reDrawError = false;

        /// <summary>
        /// ZoomEvent is raised after a rescaled background has been installed. DSTSaveEvent is
        /// raised on a paint failure, with the error text passed as the sender.
        /// </summary>
        public event EventHandler ZoomEvent;
        public event EventHandler DSTSaveEvent;

        /// <summary>
        /// In-progress drawing state for each pen, keyed by PenID. Entries are created on mouse
        /// down or move and removed on mouse up, and most reads and writes take the collection's
        /// SyncRoot lock.
        /// </summary>
        public Dictionary<string, ZCanvasState> CanvasStates = new Dictionary<string, ZCanvasState>();
        /// <summary>
        /// Area in screen coordinates where the cursor is not changed; setToolBoxLocation sets only
        /// its location. With an empty size it covers just the single point at that location.
        /// </summary>
        public Rectangle toolBoxRect = new Rectangle();

        //マウスイベント発生時に直前イベントが残っていたらクリアする為に利用
        [DllImport("user32.dll", EntryPoint = "PeekMessage", SetLastError = true)]
        private static extern bool PeekMessage(ref MSG lpMsg, int hwnd, int wMsgFilterMin, int wMsgFilterMax, PeekMsgOption wRemoveMsg);

        /// <summary>
        /// PM_REMOVE takes each message out of the queue, so clearMouseEvent drains rather than
        /// just inspects.
        /// </summary>
        enum PeekMsgOption { PM_NOREMOVE = 0x0000, PM_REMOVE = 0x0001 }
        struct MSG { public IntPtr HWnd; public int Msg; public IntPtr WParam; public IntPtr LParam; public int Time; public POINTAPI Pt; }
        struct POINTAPI { public int x; public int y; }
        private const int WM_MOUSEFIRST = 0x0200;
        /// <summary>
        /// The message range WM_MOUSEFIRST..WM_MOUSELAST covers the window mouse messages, from
        /// move through wheel.
        /// </summary>
        private const int WM_MOUSELAST = 0x0209;

        /// <summary>
        /// Carries a copy of the source bitmap and the target size into the worker and the scaled
        /// result back. The worker frees the copy; Dispose frees only the result.
        /// </summary>
        private class MakeIamgeTransfarObject : IDisposable
        {
            private Bitmap m_srcBitmap;
            private Bitmap m_result;
            private Size m_newSize = new Size();
            public MakeIamgeTransfarObject(Bitmap sourceBitmap, Size newSize)
            {
                // libgdiplus crashes when the UI thread frees or draws the cached bitmap while the
                // worker draws it.
                this.m_srcBitmap = sourceBitmap == null ? null : (Bitmap)sourceBitmap.Clone();
                this.m_newSize = newSize;
            }
            public Bitmap SourceBitmap { get { return this.m_srcBitmap; } }
            public Size NewSize { get { return this.m_newSize; } }
            /// <summary>
            /// The getter returns a clone, so the copy handed to BackgroundImage survives when
            /// Dispose frees the worker's bitmap.
            /// </summary>
            public Bitmap Result { get { return (Bitmap)this.m_result.Clone(); } set { m_result = value; } }
            public void Dispose()
            {
                if (this.m_result != null)
                {
                    this.m_result.Dispose(); this.m_result = null;
                }
            }
            #region IDisposable メンバ

            /// <summary>
            /// The explicit interface member forwards to the public Dispose, so both calling paths
            /// free the result.
            /// </summary>
            void IDisposable.Dispose()
            {
                this.Dispose();
            }

            #endregion
        }

        /// <summary>
        /// Double buffering is set before the designer code runs. The control starts hidden, so an
        /// early Zoom change only resizes it, and the rescale waits for VisibleChanged.
        /// </summary>
        public ZCanvas()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            this.Visible = false;
        }

        /// <summary>
        /// Equals 1 / baseImageZoom as last set by setBaseImgSize.
        /// </summary>
        public float ImageZoom100per => controller.ImageZoom100per;

        /// <summary>
        /// Static, so every ZCanvas instance reads and writes the same zoom value.
        /// </summary>
        private static float zoom = 1.0f;

        BackgroundWorker bgMakeImageWorker;
        private IContainer components;
        /// <summary>
        /// True between this control's mouse down and mouse up. While it is true, MouseMove does
        /// not replace the mouse pen's state.
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// Names the pen whose shape preview ReDraw paints. CanvasMouseMove sets it for states
        /// other than pen and marker.
        /// </summary>
        private string drawPenID = null;
        private string pageName;

        /// <summary>
        /// 全消ししたタイミングで、画像のサイズが変わる為、元画像のサイズを保存しておく
        /// </summary>
        private Size _baseImgSize;
        public Size BaseImgSize { get => this._baseImgSize; }

        /// <summary>
        /// 100%表示時のキャンバスの幅・高さ
        /// </summary>
        private int width100per = 0;
        public int Width100per { get => width100per; }
        private int height100per = 0;
        public int Height100per { get => this.height100per; }

        /// <summary>
        /// 指定した、baseImageSizeに更新する
        /// 全消しで戻すのに利用する。
        /// </summary>
        public void setBaseImgSize(Size baseImageSize, float baseImageZoom)
        {
            // Example: a base size of 2000x1500 with baseImageZoom 0.5 gives width100per 1000,
            // height100per 750 and ImageZoom100per 2. At 200 dpi, resolutionW is 1000 / (2000 /
            // 200) = 100.
            this._baseImgSize = baseImageSize;
            this.width100per = (int)(BaseImgSize.Width * baseImageZoom);
            this.height100per = (int)(BaseImgSize.Height * baseImageZoom);
            this.controller.ImageZoom100per = 1f / baseImageZoom;
            this.resolutionW = this.Width100per / ((float)this.BaseImgSize.Width / this.OrgImageHResolution);
            this.resolutionH = this.Height100per / ((float)this.BaseImgSize.Height / this.OrgImageVResolution);
        }

        /// <summary>
        /// ズーム毎のテンプレート背景画像を閉じる時に削除するメソッド
        /// 
        /// </summary>
        private void DeleteTempalteData()
        {
            try
            {
                controller.Dispose();

                if (System.IO.File.Exists(m_BackgroundImagePath) == true)
                {
                    System.IO.File.Delete(m_BackgroundImagePath);
                    m_BackgroundImagePath = "";
                }
            }
            catch { }
        }

        /// <summary>
        /// 最初に、指定された画像から、ベース画像を作成し、初期値ズームで表示する。
        /// ズーム画像は、ズームが変更された時のみ更新する
        /// オリジナル画像のパスをセットする
        /// </summary>
        public string OrgImagePath
        {
            get => orgImagePath;
            set
            {
                orgImagePath = value;
                // The loop variable shadows the static zoom field. Example: C:\p\page.png at zoom
                // 0.5 maps to C:\p\page_50.png. Because Dictionary.Add throws on a duplicate key,
                // a second assignment on the same instance throws.
                foreach (float zoom in ZCanvasProperties.zoomList)
                {
                    zoomImagePath.Add(zoom, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(orgImagePath),
                        System.IO.Path.GetFileNameWithoutExtension(orgImagePath) + "_" + zoom * 100 + System.IO.Path.GetExtension(orgImagePath)));
                }

                // The file is opened only to read its dpi and pixel size. Image data validation is
                // turned off for this quick read.
                using (var fs = new System.IO.FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var orgImage = (Bitmap)System.Drawing.Image.FromStream(fs, false, false))
                    {
                        orgImageHResolution = orgImage.HorizontalResolution;
                        orgImageVResolution = orgImage.VerticalResolution;
                        orgImageSize = new System.Drawing.Size(orgImage.Width, orgImage.Height);
                    }
                }

                // The old temp file is deleted so that BackgroundBitmap rebuilds it from this
                // image, not from a stale copy of an earlier page with the same name.
                string filename = string.Format("{0}_{1}", PING_FILE_ADD_STR, System.IO.Path.GetFileName(value));
                string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), filename);
                m_BackgroundImagePath = filePath;

                try
                {
                    DeleteBackgroundImageFile();

                }
                catch { }
            }
        }
        /// <summary>
        /// 背景画像を削除する
        /// 背景画像の保存先、m_BackgroundImagePath
        /// </summary>
        public void DeleteBackgroundImageFile()
        {
            if (System.IO.File.Exists(m_BackgroundImagePath) == true)
            {
                System.IO.File.Delete(m_BackgroundImagePath);
            }
        }


        /// <summary>
        /// 背景画像を取得・セットする
        /// </summary>
        public Bitmap BackgroundBitmap
        {
            get
            {

                // Builds the bitmap only on first read, or after ReleaseBitmap, and only while the
                // original file exists. Otherwise the getter returns null.
                if (this.m_backgroundBitmap == null && System.IO.File.Exists(this.orgImagePath))
                {
                    // With BaseZoom 0 the original is copied unscaled and then loaded from the
                    // temp file.
                    if (0 == ZCanvasProperties.BaseZoom)
                    {
                        System.IO.File.Copy(orgImagePath, m_BackgroundImagePath, true);
                    }
                    if (!System.IO.File.Exists(m_BackgroundImagePath))
                    {
                        // １つ以上表示後に新規の拡大の場合
                        float imageZoom = getImageZoom(width100per * ZCanvasProperties.BaseZoom, height100per * ZCanvasProperties.BaseZoom,
                            this.OrgImageSize.Width, this.OrgImageSize.Height);

                        int newW;
                        int newH;
                        newW = (int)(this.OrgImageSize.Width * imageZoom);
                        newH = (int)(this.OrgImageSize.Height * imageZoom);
                        using (var fs = new System.IO.FileStream(this.orgImagePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            using (Bitmap bitmap = (Bitmap)System.Drawing.Image.FromStream(fs, false, false))
                            {

                                // The scaled bitmap keeps the original's dpi, and it is saved to
                                // the temp path so the next load skips the scaling.
                                m_backgroundBitmap = new Bitmap(newW, newH);
                                m_backgroundBitmap.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
                                using (Graphics g = Graphics.FromImage(this.m_backgroundBitmap))
                                {
                                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                    Rectangle rectSrc = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                                    Rectangle rectDst = new Rectangle(0, 0, m_backgroundBitmap.Width, m_backgroundBitmap.Height);
                                    g.DrawImage(bitmap, rectDst, rectSrc, GraphicsUnit.Pixel);

                                }
                                m_backgroundBitmap.Save(m_BackgroundImagePath);
                            }
                        }
                    }
                    else
                    {
                        // The temp file already exists, so it is loaded as is.
                        using (var fs = new System.IO.FileStream(m_BackgroundImagePath, FileMode.Open))
                        {
                            using (var loaded = new Bitmap(fs))
                            {
                                m_backgroundBitmap = new Bitmap(loaded);
                                m_backgroundBitmap.SetResolution(loaded.HorizontalResolution, loaded.VerticalResolution);
                            }
                        }
                    }
                }

                return m_backgroundBitmap;
            }
            set => m_backgroundBitmap = value;
        }


        /// <summary>
        /// 背景の解放
        /// </summary>
        public void ReleaseBitmap()
        {
            // Later reads of BackgroundBitmap rebuild the bitmap from the temp file.
            if (this.m_backgroundBitmap != null)
            {
                m_backgroundBitmap.Dispose();
                m_backgroundBitmap = null;
            }
        }

        /// <summary>
        /// 背景画像のサイズを取得する
        /// </summary>
        public Size BackgroundImageSize
        {
            get
            {
                // The size is measured only once. Measuring loads the bitmap and then releases it,
                // so later reads cost nothing.
                if (0 < this.m_BackgroundImageSize.Width && 0 < this.m_BackgroundImageSize.Height)
                {
                    return m_BackgroundImageSize;
                }
                else
                {
                    if (this.BackgroundBitmap != null)
                    {
                        m_BackgroundImageSize = new Size(this.BackgroundBitmap.Width, this.BackgroundBitmap.Height);
                        this.ReleaseBitmap();
                        return m_BackgroundImageSize;
                    }
                    // An empty size is not cached, so the next read tries the load again.
                    return new Size();
                }
            }
        }


        /// <summary>
        /// 背景画像の横解像度を取得する
        /// </summary>
        public float OrgImageHResolution
        {
            get => orgImageHResolution;
        }
        /// <summary>
        /// 背景画像の縦解像度を取得する
        /// </summary>
        public float OrgImageVResolution
        {
            get => orgImageVResolution;
        }
        /// <summary>
        /// 背景画像のサイズを取得する
        /// </summary>
        public Size OrgImageSize
        {
            get => orgImageSize;
        }

        /// <summary>
        /// ズーム時のファイルパスをセットするテーブル
        /// 
        /// </summary>
        public Dictionary<float, string> ZoomImagePath
        {
            get => zoomImagePath;
        }

        public string getZoomImagePath(float key)
        {
            if (zoomImagePath.ContainsKey(key))
            {
                return zoomImagePath[key];
            }
            return null;
        }

        public float ResolutionW
        {
            get => resolutionW;
        }
        public float ResolutionH
        {
            get => resolutionH;
        }


        public Bitmap CanvasImage
        {
            get => (Bitmap)this.BackgroundImage;
            set
            {
                // A null value changes nothing. Otherwise the control takes the new image's pixel
                // size so it fits it exactly.
                this.SuspendLayout();
                Image tmpBg = this.BackgroundImage;
                if (value != null)
                {
                    this.BackgroundImage = value;
                    this.Width = value.Width;
                    this.Height = value.Height;
                }
                this.ResumeLayout(false);
            }
        }
        public Point CurrentScrollPoint
        {
            get => frontpageScrollPoint;
            // Holds the parent panel's AutoScrollPosition, whose values WinForms reports as zero
            // or negative.
            set => frontpageScrollPoint = value; // Winスクロール位置
        }


        public void getCenterPoint()
        {
            int pW = 0;
            int pH = 0;
            // Expects Parent to be a Panel. The scroll bar size is subtracted when the canvas
            // overflows that side, because the bar takes client space. Example: an 800-pixel
            // panel, a 1200-pixel canvas, scroll -200 and a 17-pixel bar give 200 + 783/2 = 591.
            if (this.Width > (this.Parent as Panel).Width)
            {
                pW = SystemInformation.VerticalScrollBarWidth;
            }
            if (this.Height > (this.Parent as Panel).Height)
            {
                pH = SystemInformation.HorizontalScrollBarHeight;
            }
            centerPosX = Math.Abs(CurrentScrollPoint.X) + ((this.Parent as Panel).Width - pW) / 2;
            centerPosY = Math.Abs(CurrentScrollPoint.Y) + ((this.Parent as Panel).Height - pH) / 2;
            Trace.WriteLine("centerPosX: " + centerPosX);
            Trace.WriteLine("centerPosY: " + centerPosY);
        }
        internal void SaveScrollPos()
        {
            float p1 = 0.5f;
            float p2 = 0.5f;
            // The range is negative when the canvas is larger than the client area, and so is
            // AutoScrollPosition, so the ratio comes out positive. Example: client 800, canvas
            // 1200 and position -100 give -100 / -400 = 0.25. A canvas that fits keeps 0.5.
            int range1 = (this.Parent as Panel).ClientRectangle.Width - this.Bounds.Width;
            int range2 = (this.Parent as Panel).ClientRectangle.Height - this.Bounds.Height;
            if (range1 < 0)
            {
                p1 = (float)(this.Parent as Panel).AutoScrollPosition.X / (float)range1;
                Trace.WriteLine("w: " + p1);
            }
            if (range2 < 0)
            {
                p2 = (float)(this.Parent as Panel).AutoScrollPosition.Y / (float)range2;
                Trace.WriteLine("h: " + p2);
            }
            SaveScrollPoint = new PointF(p1, p2);
        }
        internal void SetScrollPos()
        {
            // Does nothing unless the zoom has changed since the last call.
            if (beforeZoom == Zoom)
            {
                return;
            }
            float p1 = 0;
            float p2 = 0;

            // 表示領域の最大サイズ
            int range1 = (this.Parent as Panel).ClientRectangle.Width - this.Bounds.Width;
            int range2 = (this.Parent as Panel).ClientRectangle.Height - this.Bounds.Height;

            getCenterPoint();
            // ズームに伴う座標を算出する
            p1 = centerPosX / beforeZoom * Zoom / this.Width * range1;
            p2 = centerPosY / beforeZoom * Zoom / this.Height * range2;
            beforeZoom = Zoom;
            Trace.WriteLine("【SetScrollPos】: " + new PointF(p1, p2));

            (this.Parent as Panel).AutoScrollPosition = new Point(Math.Abs((int)p1), Math.Abs((int)p2));
            SaveScrollPos();
        }
        protected override void OnLostFocus(EventArgs e)
        {
            // Keeps the panel's scroll position when focus leaves, so it can be read after the
            // view changes.
            base.OnLostFocus(e);            
            // スクロール位置から参照位置を求める
            if (CurrentScrollPoint != (this.Parent as Panel).AutoScrollPosition)
            {
                CurrentScrollPoint = (this.Parent as Panel).AutoScrollPosition;
            }
        }
        /// <summary>
        /// Because the base method is not called, GotFocus subscribers are not notified.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
        }

        /// <summary>
        /// ズーム値を取得・セットする
        /// 
        /// </summary>
        public float Zoom
        {
            get => zoom;
            set
            {
                /* 仕事中の場合、変更せずに終了する*/
                if (this.bgMakeImageWorker.IsBusy) return;
                zoom = value;
                this.m_modified = true;

                // The control is sized to fit width100per*zoom by height100per*zoom at the
                // background's aspect. Example: 1000x750 at zoom 2 with a 530x750 background gives
                // min(3.77, 2) = 2, so the control becomes 1060x1500.
                float imageZoom = getImageZoom(width100per * zoom, height100per * zoom, this.BackgroundImageSize.Width, this.BackgroundImageSize.Height);

                int newW;
                int newH;
                newW = (int)(this.BackgroundImageSize.Width * imageZoom);
                newH = (int)(this.BackgroundImageSize.Height * imageZoom);
                Width = newW;
                Height = newH;

                /* Visle==trueの時にズームが変化したら、bitmapを再度作成する　*/
                if (this.Visible)
                {
                    MakeIamgeTransfarObject info = new MakeIamgeTransfarObject(this.BackgroundBitmap, new Size(newW, newH));
                    bgMakeImageWorker.RunWorkerAsync(info);
                    System.Threading.Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// ズーム状態の背景を保存する
        /// 
        /// </summary>
        /// <returns></returns>
        public bool saveZoomFile()
        {
            // Returns true when a path is registered for zoom 1.0, and false when there is none or
            // on an exception. It writes no file.
            try
            {
                string saveFilePath = getZoomImagePath(1.0f);
                if (saveFilePath == null)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public float getImageZoom(float canvasW, float canvasH, float orgW, float orgH)
        {
            // Uses the smaller of the two ratios, so the result fits both sides. Example: canvas
            // 1000x750 and image 2000x1000 give min(0.5, 0.75) = 0.5.
            float imgZoom = canvasW / orgW;
            if (imgZoom > canvasH / orgH)
            {
                imgZoom = canvasH / orgH;
            }
            return imgZoom;
        }

        private void ZCanvas_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            ReDraw(g, e.ClipRectangle);
        }

        /// <summary>
        /// Paints in this order: page border, timestamp, canvas index, unselected shapes, selected
        /// shapes (so they lie on top), and the preview of the pen being drawn.
        /// </summary>
        private void ReDraw(Graphics g, Rectangle cliprect)
        {
            try
            {
                // The timestamp is the original file's last write time. The 19-character format at
                // a 20-pixel font takes about 20*19/2 = 190 pixels back from the right edge.
                DateTime lastWriteTime = System.IO.File.GetLastWriteTime(orgImagePath);
                string format = @"yyyy/MM/dd HH:mm:ss";
                string timestamp = lastWriteTime.ToString(format);

                GraphicSetUp(g);

                g.InterpolationMode = InterpolationMode.Default;

                //オリジナルサイズのキャンバスの境界線
                if (ZCanvasProperties.DEFAULT_SHAPEWIDTH > 0)
                {
                    using (Pen pen = new Pen(Color.FromArgb(153, ZCanvasProperties.DEFAULT_SHAPECOLOR), ZCanvasProperties.DEFAULT_SHAPEWIDTH))
                    {
                        // Insetting by half the pen width keeps the whole border stroke inside the
                        // 100%-scaled page area.
                        g.DrawRectangle(pen,
                            pen.Width / 2 - 1,
                            pen.Width / 2 - 1,
                            width100per * zoom - pen.Width + 1,
                            height100per * zoom - pen.Width + 1);
                    }
                }

                //日付の表示
                using (Font font = new Font("MS UI Gothic", 20, FontStyle.Regular, GraphicsUnit.Pixel, 128))
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(153, Color.Black)))
                    {
                        float charCount = font.Size * timestamp.Length / 2;
                        float left = width100per * zoom - charCount;
                        float top = height100per * zoom - font.Size;
                        PointF point = new PointF(left, top);
                        g.DrawString(timestamp, font, brush, point);
                    }
                }
                if(m_canvasIndex!=-1)
                {
                    using (Font font2 = new Font("MS UI Gothic", 20, FontStyle.Regular, GraphicsUnit.Pixel, 128))
                    {
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(153, Color.White)))
                        {
                            float left = 0;
                            float top = height100per * zoom - font2.Size;
                            PointF point = new PointF(left, top);
                            g.DrawString(m_canvasIndex.ToString(), font2, brush, point);
                        }
                    }
                }

                {
                    // Turns the clip into unscaled shape coordinates. Example: a clip X of 200 at
                    // zoom 2 becomes 100.
                    RectangleF clipRect = new RectangleF((float)cliprect.X / zoom, (float)cliprect.Y / zoom, (float)cliprect.Width / zoom, (float)cliprect.Height / zoom);
                    controller.DrawUnselected(g, 0, 0, zoom,clipRect);
                    controller.DrawSelected(g, 0, 0, zoom,clipRect);

                    // The lock is needed because mouse handlers add and remove entries in
                    // CanvasStates.
                    lock (((ICollection)CanvasStates).SyncRoot)
                    {
                        if ((this.drawPenID != null) && this.CanvasStates.ContainsKey(this.drawPenID) && (this.CanvasStates[this.drawPenID] != null))
                        {
                            this.CanvasStates[this.drawPenID].Draw(g, zoom);
                        }
                    }
                    g.InterpolationMode = InterpolationMode.Default;
                }
            }
            catch(Exception ex)
            {
                if (!reDrawError)
                {
                    // Only the first failure is reported, since a paint error would otherwise
                    // repeat on every repaint. The flag is never reset here.
                    reDrawError = true;
                    try
                    {
                        if (DSTSaveEvent != null)
                        {
                            DSTSaveEvent(this.pageName + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, null);
                        }

                    }
                    catch { }
                    MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REDRAW));
                }
            }
        }

        private void GraphicSetUp(Graphics g)
        {
            g.CompositingQuality = CompositingQuality;
            g.TextRenderingHint = TextRenderingHint;
            g.SmoothingMode = SmoothingMode;
        }

        public bool UndoEnabled()
        {
            return controller.UnDoable();
        }

        public bool RedoEnabled()
        {
            return controller.UnRedoable();
        }

        /// <summary>
        /// Clears the selection after undo so no selection handles are left on shapes that changed.
        /// Refresh repaints at once.
        /// </summary>
        public void Undo()
        {
            controller.Undo();
            controller.UnSelect();
            Refresh();
        }

        public void Redo()
        {
            controller.Redo();
            controller.UnSelect();
            Refresh();
        }

        public event MouseEventHandler MouseUpEvent;

        /// <summary>
        /// 選択している線の削除
        /// </summary>
        public void DeleteShape()
        {
            controller.DeleteSelected();
            Refresh();
            MouseUpEvent(null, null);
        }

        private void ZCanvas_MouseDown(object sender, MouseEventArgs e)
        {
            // The mouse always acts as the current pen. Its coordinates are converted to stroke
            // space; example: x 300 at zoom 1.5 with strokeZoom 2 gives 300/1.5*2 = 400.
            ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
            ZCanvasPropertiesPen p = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);

            MouseEventArgs me = new MouseEventArgs(
                                e.Button
                                , e.Clicks
                                , (int)(e.X / zoom * ZCanvasProperties.strokeZoom)
                                , (int)(e.Y / zoom * ZCanvasProperties.strokeZoom)
                                , e.Delta);

            lock (((ICollection)CanvasStates).SyncRoot)
            {
                // Each press starts from a fresh copy of the active tool's state, replacing any
                // leftover one, so strokes do not share state.
                this.CanvasStates[p.PenID] = ZCanvasProperties.CanvasState.Copy();
                this.CanvasStates[p.PenID].Pen = p;
            }

            this.CanvasMouseDown(CanvasStates[p.PenID], me);
                this.isMouseDown = true;
        }


        /// <summary>
        /// Public, so other pen sources can pass their own state through the same press handling as
        /// the mouse.
        /// </summary>
        public void CanvasMouseDown(ZCanvasState canvasState, MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;

            // Every press assigns a new, empty context menu strip.
            this.ContextMenuStrip = new ContextMenuStrip();
            if (canvasState != null)
            {
                canvasState.MouseDown(e.Button, controller, x, y);
                canvasState.isDown = true;
                using (Graphics g = CreateGraphics())
                {
                    canvasState.Draw(g, this.Zoom);
                }
            }
            if (canvasState != null)
            {
                // Shape tools are one-shot: the global tool returns to PrevState after the press.
                // This pen's copied state still finishes the shape on mouse up.
                if (ZCanvasProperties.CanvasState is ZCanvasStateCircle || ZCanvasProperties.CanvasState is ZCanvasStateLine
                            || ZCanvasProperties.CanvasState is ZCanvasStateRectangle || ZCanvasProperties.CanvasState is ZCanvasStateTriangle
                            || ZCanvasProperties.CanvasState is ZCanvasStateArrowLine)
                {
                    ZCanvasProperties.CanvasState = ZCanvasProperties.PrevState;
                }
            }
        }

        private void ZCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (ZCanvasProperties.CanvasState == null) return;

            MouseEventArgs me = new MouseEventArgs(
                                e.Button
                                , e.Clicks
                                , (int)(e.X / zoom * ZCanvasProperties.strokeZoom)
                                , (int)(e.Y / zoom * ZCanvasProperties.strokeZoom)
                                , e.Delta);

            ZCanvasPropertiesPen p = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);
            // While no button is held, the mouse pen's state is created, or replaced when its type
            // no longer matches the active tool, so the hover cursor follows the tool. During a
            // press the state is left alone.
            if (!this.isMouseDown)
            {
                lock (((ICollection)CanvasStates).SyncRoot)
                {
                    if (!this.CanvasStates.ContainsKey(p.PenID))
                    {
                        this.CanvasStates[p.PenID] = ZCanvasProperties.CanvasState.Copy();
                        this.CanvasStates[p.PenID].Pen = p;
                    }
                    else if (this.CanvasStates[p.PenID].GetType() != ZCanvasProperties.CanvasState.GetType())
                    {
                        this.CanvasStates[p.PenID] = ZCanvasProperties.CanvasState.Copy();
                        this.CanvasStates[p.PenID].Pen = p;
                    }
                }
            }
            this.CanvasMouseMove(CanvasStates[p.PenID], me);
        }

        /// <summary>
        /// Toolboxの位置を、Canvas上に通知する。
        /// </summary>
        /// <param name="locationPos"></param>
        public void setToolBoxLocation(Point locationPos)
        {
            toolBoxRect.Location = locationPos;
        }
        public void CanvasMouseMove(ZCanvasState canvasState, MouseEventArgs e)
        {
            if (canvasState != null)
            {
                // A move with a button held is ignored when this state saw no press, for example a
                // drag that began outside the canvas.
                if ((e.Button != MouseButtons.None) && (!canvasState.isDown))
                {
                    Trace.WriteLine((canvasState.Pen != null ? canvasState.Pen.PenID : "") + "\tCanvasMouseMove isDown = " + canvasState.isDown);
                    return;
                }

                int x = e.X;
                int y = e.Y;
                Cursor newCursor = canvasState.MouseMove(e.Button, controller, x, y);
                try
                {
                    // The cursor is not changed while the mouse is over the toolbox area, and
                    // exceptions from setting it are swallowed.
                    if ((this.Cursor != newCursor) && isCursorOnCanvas())
                    {
                        this.Cursor = newCursor;
                    }
                }
                catch { }
                if (e.Button == MouseButtons.None) return;

                Rectangle rect = canvasState.getBounds(Zoom);
                if (canvasState.isDrawn == true)
                {
                    // Pen and marker strokes are drawn straight onto the screen as they grow.
                    // Other shapes invalidate their bounds, and ReDraw paints their preview
                    // through drawPenID.
                    if (canvasState is ZCanvasStateMarker || canvasState is ZCanvasStatePen)
                    {
                        using (Graphics g = CreateGraphics())
                        {
                            canvasState.Draw(g, this.Zoom);
                        }
                    }
                    else
                    {
                        if (canvasState.Pen != null)
                        {
                            this.drawPenID = canvasState.Pen.PenID;
                        }
                        this.Invalidate(rect);
                    }
                }
            }
        }

        private bool isCursorOnCanvas()
        {
            int x = Control.MousePosition.X;
            int y = Control.MousePosition.Y;
            // Control.MousePosition is in screen coordinates, so toolBoxRect must be too. The
            // edges count as inside the toolbox.
            if(x >= this.toolBoxRect.X&&
                y >= this.toolBoxRect.Y&&
                x <= this.toolBoxRect.X+this.toolBoxRect.Width&&
                y <= this.toolBoxRect.Y + this.toolBoxRect.Height)
            {
                return false;
            }
            return true;
        }

        private void ZCanvas_MouseUp(object sender, MouseEventArgs e)
        {
            MouseEventArgs me = new MouseEventArgs(
                                e.Button
                                , e.Clicks
                                , (int)(e.X / zoom * ZCanvasProperties.strokeZoom)
                                , (int)(e.Y / zoom * ZCanvasProperties.strokeZoom)
                                , e.Delta);

            ZCanvasPropertiesPen p = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);

            // A release with no stored state for the mouse pen is ignored, but isMouseDown is
            // always cleared.
            if (this.CanvasStates.ContainsKey(p.PenID))
            {
                this.CanvasMouseUp(CanvasStates[p.PenID], me);
            }
            this.isMouseDown = false;
        }

        public void CanvasMouseUp(ZCanvasState canvasState, MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;
            if (canvasState != null)
            {
                // A release without a matching press returns early, so MouseUpEvent is not raised
                // for it.
                if (!canvasState.isDown)
                {
                    Trace.WriteLine((canvasState.Pen != null ? canvasState.Pen.PenID : "") + "\tCanvasMouseUp isDown = false");
                    return;
                }

                // The controller commits the shape. The full repaint waits until no pen is down,
                // so it does not wipe other pens' freehand ink that was drawn only to the screen.
                canvasState.MouseUp(e.Button, controller, x, y);
                canvasState.isDown = false;
                if (this.isAllPenUp())
                {
                    this.Invalidate(this.ClientRectangle);
                }

                if (canvasState.Pen != null)
                {
                    lock (((ICollection)CanvasStates).SyncRoot)
                    {
                        // Removing the state lets the next move or press build a fresh copy.
                        this.CanvasStates.Remove(canvasState.Pen.PenID);
                    }
                }

            }
            if (MouseUpEvent != null)
            {
                try
                {
                    MouseUpEvent(null, e);
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns true when no pen state has isDown set, including when the collection is empty.
        /// </summary>
        public bool isAllPenUp()
        {
            bool nowDown = false;
            lock (((ICollection)CanvasStates).SyncRoot)
            {
                foreach (ZCanvasState cs in CanvasStates.Values)
                {
                    if (cs.isDown)
                    {
                        nowDown = true;
                        break;
                    }
                }
            }
            return (!nowDown);
        }

        public void changedColor(Color color)
        {
            ZCanvasPropertiesPen p = ZCanvasProperties.getCurrentPen();
            if (ZCanvasProperties.CanvasState != null)
            {
                // The colour goes to the current pen's marker, pen or shape settings, depending on
                // the active tool. The select tool changes no pen setting, and no active tool
                // skips this block.
                if (ZCanvasProperties.CanvasState is ZCanvasStateMarker)
                {
                    p.MarkerColor = color;
                    p.FillMarkerColor = color;
                    if (p.PenID.Equals(ZCanvasProperties.MOUSENAME))
                    {
                        this.Cursor = ZCanvasProperties.changedMarkUserColor(color);
                    }
                }
                else if (ZCanvasProperties.CanvasState is ZCanvasStatePen)
                {
                    p.PenColor = color;
                    p.FillPenColor = color;
                    if (p.PenID.Equals(ZCanvasProperties.MOUSENAME))
                    {
                        this.Cursor = ZCanvasProperties.changedPenUserColor(color);
                    }
                }
                else if (!(ZCanvasProperties.CanvasState is ZCanvasStateSelect))
                {
                    p.ShapeColor = color;
                    p.FillShapeColor = color;
                    if (p.PenID.Equals(ZCanvasProperties.MOUSENAME))
                    {
                        this.Cursor = ZCanvasProperties.changedShapeUserColor(color);
                    }
                }

                if (p.PenID.Equals(ZCanvasProperties.MOUSENAME))
                {
                    ZCanvasPropertiesPen p2 = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);
                    lock (((ICollection)CanvasStates).SyncRoot)
                    {
                        if (this.CanvasStates.ContainsKey(p2.PenID))
                        {
                            // Recopies the mouse pen's state only when one exists, so that a
                            // stroke which is already in progress or hovering uses the new colour.
                            this.CanvasStates[p2.PenID] = ZCanvasProperties.CanvasState.Copy();
                            this.CanvasStates[p2.PenID].Pen = p2;
                        }
                    }
                }
            }

            // The controller also recolours the selected shape, and a repaint happens only when it
            // reports a change.
            if (controller.changedColor(color))
            {
                Refresh();
            }
        }

        public void changedLineWidth(float fWidth)
        {
            if (ZCanvasProperties.CanvasState != null)
            {
                // Marker, pen or shape width is changed by tool, following the same rules as
                // changedColor.
                if (ZCanvasProperties.CanvasState is ZCanvasStateMarker)
                {
                    ZCanvasProperties.getCurrentPen().MarkerWidth = fWidth;
                }
                else if (ZCanvasProperties.CanvasState is ZCanvasStatePen)
                {
                    ZCanvasProperties.getCurrentPen().PenWidth = fWidth;
                }
                else if (!(ZCanvasProperties.CanvasState is ZCanvasStateSelect))
                {
                    ZCanvasProperties.getCurrentPen().ShapeWidth = fWidth;
                }

            }

            if (controller.changedLineWidth(fWidth))
            {
                Refresh();
            }
        }

        public void changedDashStyle(DashStyle dStyle)
        {
            // No null check here: with no active tool both is-tests fail, so the shape dash style
            // is the one changed.
            if (ZCanvasProperties.CanvasState is ZCanvasStateMarker)
            {
                ZCanvasProperties.getCurrentPen().MarkerDashStyle = dStyle;
            }
            else if (ZCanvasProperties.CanvasState is ZCanvasStatePen)
            {
                ZCanvasProperties.getCurrentPen().PenDashStyle = dStyle;
            }
            else if (!(ZCanvasProperties.CanvasState is ZCanvasStateSelect))
            {
                ZCanvasProperties.getCurrentPen().ShapeDashStyle = dStyle;
            }

            if (controller.changedDashStyle(dStyle))
            {
                Refresh();
            }
        }

        public void SetPageData(string pageName, byte[] shapeData)
        {
            controller.SetPageData(pageName, shapeData);
        }

        public string PageName
        {
            get => pageName;
            set
            {
                pageName = value;
                // Renames the control, switches the controller to this page and records the page
                // as the global current page.
                this.Name = pageName;
                controller.SetPage(pageName);
                ZCanvasProperties.CurrentPage = PageName;
            }
        }

        public void SavePageData(string filePath)
        {
            byte[] data = controller.GetPageData();
            // A null result writes nothing, so any existing file stays as it was. Otherwise
            // FileMode.Create overwrites the file.
            if (data == null) return;
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        public void SavePageImage(string filePath)
        {
            if (orgImagePath == null) return;
            System.Drawing.ImageConverter converter = new ImageConverter();

            float g_x = 0;
            using (Graphics g = CreateGraphics())
            {
                // Only the screen dpi is read from this Graphics.
                g_x = g.DpiX;
            }
            using (Bitmap bitmap = (Bitmap)converter.ConvertFrom(System.IO.File.ReadAllBytes(orgImagePath)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    GraphicSetUp(g);
                    // Shapes are drawn onto a full-resolution copy of the original, scaled by the
                    // original's vertical dpi over the screen dpi. Example: 200 / 96 is about
                    // 2.08.
                    controller.DrawShapes(g, orgImageVResolution / g_x, 1, 1);
                }

                // The format comes from the extension, ignoring case. Example: "Page.JPG" becomes
                // "jpg" and saves as JPEG, and an unknown extension saves as PNG.
                string imageType = System.IO.Path.GetExtension(filePath).ToLower().Replace(".", "");
                ImageFormat imageFormat = ImageFormat.Png;
                if ("jpg".Equals(imageType) || "jpeg".Equals(imageType))
                {
                    imageFormat = ImageFormat.Jpeg;
                }
                else if ("bmp".Equals(imageType))
                {
                    imageFormat = ImageFormat.Bmp;
                }
                else if ("gif".Equals(imageType))
                {
                    imageFormat = ImageFormat.Gif;
                }
                else if ("tif".Equals(imageType) || "tiff".Equals(imageType))
                {
                    imageFormat = ImageFormat.Tiff;
                }
                else
                {
                    imageFormat = ImageFormat.Png;
                }
                bitmap.Save(filePath, imageFormat);
            }
        }

        public void DrawPageImage(Graphics g, RectangleF drawRect, string printPath, bool isReflesh)
        {
            if (printPath == null) return;

            using (var fs = new System.IO.FileStream(printPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (Bitmap bitmap = (Bitmap)System.Drawing.Image.FromStream(fs, false, false))
                {
                    int nX = 0;
                    int nY = 0;
                    float fW = 0.0f;
                    float fH = 0.0f;
                    float fWH = 0.0f;

                    float imageR = (float)(bitmap.Width) / (float)(bitmap.Height);
                    float printR = (float)(drawRect.Width) / (float)(drawRect.Height);
                    // Fits the image inside drawRect while keeping its aspect, and centres it on
                    // the other axis. Example: 2000x1000 into 800x600 uses scale 0.4, giving
                    // 800x400 at y 100. Offsets count from the Graphics origin, not from
                    // drawRect's X and Y.
                    if (imageR > printR)
                    {
                        fWH = (float)(drawRect.Width) / (float)(bitmap.Width);
                        fW = drawRect.Width;
                        fH = (int)(fWH * bitmap.Height);
                        nX = 0;
                        nY = (int)(drawRect.Height / 2 - fH / 2);
                    }
                    else
                    {
                        fWH = (float)(drawRect.Height) / (float)(bitmap.Height);
                        fH = drawRect.Height;
                        fW = (int)(fWH * bitmap.Width);
                        nX = (int)(drawRect.Width / 2 - fW / 2);
                        nY = 0;
                    }
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    g.DrawImage(bitmap, (float)nX, (float)nY, fW, fH);
                }
            }

        }

        public void Clear()
        {
            controller.Clear();
            // Repaints the whole control after the controller removes its shapes.
            Invalidate(ClientRectangle);
        }

        public void PenVisibleChenged(ZCanvasPropertiesPen p)
        {
            // A null pen calls the controller's overload that takes no pen.
            if (p == null)
            {
                controller.PenVisibleChenged();
            }
            else
            {
                controller.PenVisibleChenged(p);
            }
        }

        private void ZCanvas_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key removes the selected shape through DeleteShape.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteShape();
            }
        }

        public bool isExistShapes()
        {
            int nCount = controller.getShapesCount();
            if (nCount == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public bool isExistSelectShapes()
        {
            if (controller.SelectedShape == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void canvasReflesh()
        {
            // Repaints only when something was selected, since otherwise nothing changes on
            // screen.
            if (controller.SelectedShape != null)
            {
                controller.UnSelect();
                Invalidate(ClientRectangle);
            }
        }


        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// Wires the worker and the paint, mouse, key and visibility handlers. AutoScaleMode None
        /// keeps the control at the pixel size the zoom code sets.
        /// </summary>
        private void InitializeComponent()
        {
            this.bgMakeImageWorker = new BackgroundWorker();
            this.SuspendLayout();
            // 
            // bgMakeImageWorker
            // 
            this.bgMakeImageWorker.WorkerReportsProgress = true;
            this.bgMakeImageWorker.DoWork += new DoWorkEventHandler(this.bgMakeImageWorker_DoWork);
            this.bgMakeImageWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgMakeImageWorker_RunWorkerCompleted);
            this.bgMakeImageWorker.ProgressChanged += new ProgressChangedEventHandler(this.bgMakeImageWorker_ProgressChanged);
            // 
            // ZCanvas
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.DoubleBuffered = true;
            this.Name = "ZCanvas";
            this.VisibleChanged += new System.EventHandler(this.ZCanvas_VisibleChanged);
            this.Paint += new PaintEventHandler(this.ZCanvas_Paint);
            this.MouseMove += new MouseEventHandler(this.ZCanvas_MouseMove);
            this.KeyUp += new KeyEventHandler(this.ZCanvas_KeyUp);
            this.MouseDown += new MouseEventHandler(this.ZCanvas_MouseDown);
            this.MouseUp += new MouseEventHandler(this.ZCanvas_MouseUp);
            this.ResumeLayout(false);
        }



        /// <summary>
        /// BitmapをWorkerスレッドで生成する。
        /// </summary>
        private void bgMakeImageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, on its own copy of the bitmap that BackgroundBitmap returns
            // on the UI thread.
            MakeIamgeTransfarObject info = (MakeIamgeTransfarObject)e.Argument;

            bgMakeImageWorker.ReportProgress(1);

            Bitmap srcBmp = info.SourceBitmap;
            if (srcBmp == null) return;

            int orgWidth, orgHeight;
            orgWidth = info.NewSize.Width;
            orgHeight = info.NewSize.Height;
            // The new bitmap keeps the source dpi and is filled by bicubic scaling of the whole
            // source.
            Bitmap bmp = new Bitmap(orgWidth, orgHeight);

            bmp.SetResolution(srcBmp.HorizontalResolution, srcBmp.VerticalResolution);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                Rectangle rectSrc = new Rectangle(0, 0, srcBmp.Width, srcBmp.Height);
                Rectangle rectDst = new Rectangle(0, 0, bmp.Width, bmp.Height);
                g.DrawImage(srcBmp, rectDst, rectSrc, GraphicsUnit.Pixel);
            }
            srcBmp.Dispose();

            info.Result = bmp;
            e.Result = info;
        }

        private void bgMakeImageWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void bgMakeImageWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. The old image is disposed only after the new one is assigned,
            // so painting never uses a disposed image.
            if (e.Error != null || e.Result == null) return;
            Image oldImage = (Bitmap)this.BackgroundImage;

            /* ノーマルの場合は、graphics処理を利用する */
            this.BackgroundImage = (e.Result as MakeIamgeTransfarObject).Result;
            this.Width = this.BackgroundImage.Width;
            this.Height = this.BackgroundImage.Height;
            (e.Result as MakeIamgeTransfarObject).Dispose();

            if (oldImage != null) { oldImage.Dispose(); oldImage = null; }

            // Stores the current scroll position, then raises ZoomEvent so listeners can
            // reposition the view.
            this.CurrentScrollPoint = (this.Parent as Panel).AutoScrollPosition;

            if (ZoomEvent != null) { ZoomEvent(this, null); }
            m_modified = false;
        }

        /// <summary>
        /// Uses the same size calculation as the Zoom setter, but runs whether or not the control
        /// is visible. It does nothing while the worker is busy or when nothing has changed.
        /// </summary>
        public void RefrashBackgroundImage()
        {

            /* 仕事中は無視する */
            if (this.bgMakeImageWorker.IsBusy) return;

            /* 更新されていなければ無視する */
            if (!this.m_modified) return;

            float imageZoom = getImageZoom(width100per * zoom, height100per * zoom, this.BackgroundImageSize.Width, this.BackgroundImageSize.Height);


            int newW;
            int newH;
            newW = (int)(this.BackgroundImageSize.Width * imageZoom);
            newH = (int)(this.BackgroundImageSize.Height * imageZoom);
            MakeIamgeTransfarObject info = new MakeIamgeTransfarObject(this.BackgroundBitmap, new Size(newW, newH));
            bgMakeImageWorker.RunWorkerAsync(info);
            System.Threading.Thread.Sleep(200);
        }

        #endregion

        /// <summary>
        /// Counts hides since the control was last shown. VisibleChanged resets it to 0.
        /// </summary>
        int visibleCount = 0;
        /// <summary>
        /// 非表示の場合
        /// 非表示にした回数をカウントする
        /// ２回以上で背景ビットマップを解放する
        /// １０回を超えたら更新フラグを立て、BackgroundImageをクリアする
        /// </summary>
        /// <param name="newVal"></param>
        public void ChangeVisible(bool newVal)
        {
            // Example: the second hide in a row frees the base bitmap. The eleventh also disposes
            // the displayed image and sets m_modified, so the next show rebuilds it with the
            // worker.
            this.Visible = newVal;
            if (!newVal)
            {
                visibleCount++;
                if (10 < visibleCount)
                {
                    this.m_modified = true;
                    if (this.BackgroundImage != null)
                    {
                        this.BackgroundImage.Dispose();
                        this.BackgroundImage = null;
                    }
                }
                if (1 < visibleCount)
                {
                    this.ReleaseBitmap();
                }
            }
        }
        private void ZCanvas_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Showing resets the hide count and rebuilds the background only when it is marked
                // modified and the worker is idle. Unlike the Zoom setter, this path does not
                // sleep.
                visibleCount = 0;

                /* 仕事中は無視する */
                if (this.bgMakeImageWorker.IsBusy) return;

                /* 更新されていなければ無視する */
                if (!this.m_modified) return;
                /*BackgroundImageを生成していない場合、再生成対応*/

                float imageZoom = getImageZoom(width100per * zoom, height100per * zoom, this.BackgroundImageSize.Width, this.BackgroundImageSize.Height);
                int newW;
                int newH;
                newW = (int)(this.BackgroundImageSize.Width * imageZoom);
                newH = (int)(this.BackgroundImageSize.Height * imageZoom);

                MakeIamgeTransfarObject info = new MakeIamgeTransfarObject(this.BackgroundBitmap, new Size(newW, newH));
                bgMakeImageWorker.RunWorkerAsync(info);
            }
        }

        /// <summary>
        /// A null window handle makes PeekMessage take mouse messages for every window on this
        /// thread. The loop ends when none are left.
        /// </summary>
        public void clearMouseEvent()
        {
            // Flush left over mouse events by event dispout by HitTest
            MSG tmp_msg = new MSG();
            while (PeekMessage(ref tmp_msg, 0, WM_MOUSEFIRST, WM_MOUSELAST, PeekMsgOption.PM_REMOVE)) ;
        }

        /// <summary>
        /// 使用したリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the base bitmap, then disposes the controller and deletes the temp file,
            // before the base disposal runs.
            this.ReleaseBitmap();
            this.DeleteTempalteData();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
