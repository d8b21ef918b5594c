using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;

using calrivex.OpenSTAGE.Common;
using System.Threading;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public partial class ZCanvas : UserControl
    {
		#region PInvoke

		// peek msg option
		private enum PeekMsgOption : int
		{
			PM_NOREMOVE = 0,
			PM_REMOVE = 1
		}

		private struct POINTAPI
		{
			public int x;
			public int y;
		}

		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
		private struct MSG
		{
			public IntPtr HWnd;
			public int Msg;
			public IntPtr WParam;
			public IntPtr LParam;
			public int Time;
			public POINTAPI Pt;
		}
		[DllImport("user32.dll", EntryPoint = "PeekMessage", SetLastError = true)]
        private static extern bool PeekMessage(
			ref ZCanvas.MSG
												lpMsg,
												int hwnd,
												int wMsgFilterMin, int wMsgFilterMax,
												PeekMsgOption wRemoveMsg);
		private const int WM_MOUSEFIRST = 0x0200;
		private const int WM_MOUSELAST = 0x0209;
		#endregion
        // 100%時の画像サイズ
		public Size BaseImgSize
		{
			get
			{
				return _baseImgSize;
			}
		}
		// 100%時の画像サイズ
		public int Width100per
		{
			get
			{
				return width100per;
			}
		}
		// 100%時の画像サイズ
		public int Height100per
		{
			get
			{
				return height100per;
			}
		}
        # region private member Field
        private ZShapeController controller = new ZShapeController();
        private Size _baseImgSize;						// 100%時の画像サイズ
        private int width100per;						// 100%時の画像のWidth
        private int height100per;						// 100%時の画像のHeight
        private Bitmap m_backgroundBitmap = null;
        private bool m_modified = false;
        private Point frontpageScrollPoint;
        private int centerPosX = 0;
        private int centerPosY = 0;
        private string m_BackgroundImagePath = "";
        private bool reDrawError = false;
        public event EventHandler PPGSaveEvent;
        public event EventHandler ZoomEvent;
        private string orgImagePath = null;
        private float orgImageHResolution = 96;
        private float orgImageVResolution = 96;
        private System.Drawing.Size orgImageSize = new System.Drawing.Size();
        private System.Drawing.Size m_BackgroundImageSize = new System.Drawing.Size();
        private Dictionary<float, string> zoomImagePath = new Dictionary<float, string>();
        private float resolutionW = 96;
        private float resolutionH = 96;
        private float beforeZoom = 1.0f;
        private PointF SaveScrollPoint = new PointF( 0.5f, 0.5f);
        private CompositingQuality CompositingQuality = CompositingQuality.AssumeLinear;
        private System.Drawing.Text.TextRenderingHint TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        private SmoothingMode SmoothingMode = SmoothingMode.AntiAlias;
        private const string PING_FILE_ADD_STR = "presen";
        public Dictionary<string, ZCanvasState> CanvasStates = new Dictionary<string, ZCanvasState>();
		public Rectangle toolBoxRect = new Rectangle();
        private bool isMouseDown;
		private string drawPenID;
		private string pageName = null;
        private const float DEFAULT_IMAGE_RESOLUTION = 200f;// デフォルト画像解像度
        private int visibleCount;
        #endregion

        #region public method
        public ZCanvas()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            Visible = false;
        }

        public float ImageZoom100per
        {
            get
            {
                return this.controller.ImageZoom100per;
            }
        }

        /// <summary>
        /// 100%時の画像サイズを設定するメソッド
        /// </summary>
        /// <param name="baseImageSize">100%のイメージ</param>
		/// <param name="baseImageZoom">baseImageSizeのベースズーム サイズは等倍</param>
		public void setBaseImgSize(Size baseImageSize, float baseImageZoom)
		{
			this._baseImgSize = baseImageSize;
			this.width100per = (int)(BaseImgSize.Width * baseImageZoom);
			this.height100per = (int)(BaseImgSize.Height * baseImageZoom);
			this.controller.ImageZoom100per = (1.0f / baseImageZoom);
            this.resolutionW = this.Width100per / (this.BaseImgSize.Width / this.OrgImageHResolution);
            this.resolutionH = this.Height100per / (this.BaseImgSize.Height / this.OrgImageVResolution);
		}
		private void DeleteTempalteData()
		{
			try
			{
				controller.Dispose();
				if (File.Exists(m_BackgroundImagePath))
				{
					File.Delete(m_BackgroundImagePath);
					m_BackgroundImagePath = "";
				}
			}
			catch
			{ }
		}
        public string OrgImagePath
        {
            get
            {
                return this.orgImagePath;
            }
            set
            {
                this.orgImagePath = value;
                for (int i = 0; i < ZCanvasProperties.zoomList.Length; i++)
                {
                    float key = ZCanvasProperties.zoomList[i];
                    this.zoomImagePath[key] = Path.Combine(Path.GetDirectoryName(this.orgImagePath), Path.GetFileNameWithoutExtension(this.orgImagePath) + "_" + key * 100 + Path.GetExtension(this.orgImagePath));
                }
                using (FileStream fs = new FileStream(value, FileMode.Open, FileAccess.Read))
                {
                    using (Bitmap m_org = (Bitmap)Bitmap.FromStream(fs, false, false))
                    {
                        orgImageHResolution = m_org.HorizontalResolution;
                        orgImageVResolution = m_org.VerticalResolution;
                        orgImageSize = new System.Drawing.Size(m_org.Width, m_org.Height);
                    }
                }
                // テンポラリに背景用のファイル名を作成
                string pingFileName = string.Format("{0}_{1}",PING_FILE_ADD_STR, Path.GetFileName(value));
                string tempFile = Path.Combine(Path.GetTempPath(), pingFileName);
                this.m_BackgroundImagePath = tempFile;
                // ごみ掃除
                try
                {
                    this.DeleteBackgroundImageFile();
                }
                catch { }
            }
        }
        
        /// <summary>
        /// ごみ掃除を行う処理
        /// </summary>
        public void DeleteBackgroundImageFile()
        {
            if (File.Exists(this.m_BackgroundImagePath))
            {
                File.Delete(this.m_BackgroundImagePath);
            }
        }
        public Bitmap BackgroundBitmap
        {
            get
            {
                if (this.m_backgroundBitmap == null && File.Exists(orgImagePath))
                {
                    if (ZCanvasProperties.BaseZoom == 0)
                    {
                        // ベースズームが0なら元ファイルを複製する
                        System.IO.File.Copy(orgImagePath ,this.m_BackgroundImagePath, true);
                    }
                   	if(!File.Exists(m_BackgroundImagePath))
					{
                        // 背景用の画像ファイルを作る
						float scale = getImageZoom(width100per * ZCanvasProperties.BaseZoom, height100per * ZCanvasProperties.BaseZoom, OrgImageSize.Width, OrgImageSize.Height);
						int zoomWidth = (int)(OrgImageSize.Width * scale);
						int zoomHeight = (int)(OrgImageSize.Height * scale);
						using(FileStream fs = new FileStream(orgImagePath, FileMode.Open, FileAccess.Read))
						{
							using (Bitmap m_org = (Bitmap)Bitmap.FromStream(fs, false, false))
							{
								this.m_backgroundBitmap = new Bitmap(zoomWidth, zoomHeight); 
								// 画像解像度を変更
								this.m_backgroundBitmap.SetResolution(m_org.HorizontalResolution, m_org.VerticalResolution);
								using (Graphics g = Graphics.FromImage(this.m_backgroundBitmap))
								{
									g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
									System.Drawing.Rectangle srcRect = new System.Drawing.Rectangle(0, 0, m_org.Width, m_org.Height);
									System.Drawing.Rectangle zRect = new System.Drawing.Rectangle(0, 0, this.m_backgroundBitmap.Width, this.m_backgroundBitmap.Height);
									g.DrawImage(m_org, zRect,srcRect, GraphicsUnit.Pixel);
								}
								this.m_backgroundBitmap.Save(this.m_BackgroundImagePath);
							}
						}
					}
					else
					{
						// 背景用の画像ファイルがある
						using(FileStream PingFile = new FileStream(m_BackgroundImagePath, FileMode.Open))
						{
							using (Bitmap pingBmp = new Bitmap(PingFile))
							{
								m_backgroundBitmap = new Bitmap(pingBmp);
								m_backgroundBitmap.SetResolution(pingBmp.HorizontalResolution, pingBmp.VerticalResolution);
							}
						}
					}
                }
                return m_backgroundBitmap;
            }
            set
            {
                this.m_backgroundBitmap = value;
            }
        }
        public void ReleaseBitmap()
        {
            if (this.m_backgroundBitmap != null)
            {
                this.m_backgroundBitmap.Dispose();
                this.m_backgroundBitmap = null;
            }
        }
        public Size BackgroundImageSize
        {
            get
            {
                // 背景イメージがロードされている場合はサイズ確認してリリースする。
                if (0 < this.m_BackgroundImageSize.Width && 0 < this.m_BackgroundImageSize.Height)
                {
                    // サイズを返却
                    return this.m_BackgroundImageSize;
                }
                else if (this.BackgroundBitmap != null)
                {
                    this.m_BackgroundImageSize = new System.Drawing.Size(this.BackgroundBitmap.Width, BackgroundBitmap.Height);
                    this.ReleaseBitmap();
                    return this.m_BackgroundImageSize;
                }
                return new Size();
            }
        }
        public float OrgImageHResolution
        {
            get
            {
                return this.orgImageHResolution;
            }
        }
        public float OrgImageVResolution
        {
            get
            {
                return this.orgImageVResolution;
            }
        }
        public Size OrgImageSize
        {
            get
            {
                return this.orgImageSize;
            }
        }
        public Dictionary<float, string> ZoomImagePath
        {
            get
            {
                return zoomImagePath;
            }
        }
        public string getZoomImagePath(float key)
        {
            if (zoomImagePath.ContainsKey(key))
            {
                return zoomImagePath[key];
            }
            return null;
        }
		/// <summary>
		/// オリジナルの表示解像度を取得
		/// </summary>
		/// <returns>オリジナルの表示解像度</returns>
		public float ResolutionW
		{
			get
			{
				return this.resolutionW;
			}
		}
		/// <summary>
		/// オリジナルの表示解像度を取得
		/// </summary>
		/// <returns>オリジナルの表示解像度</returns>
		public float ResolutionH
		{
			get
			{
				return this.resolutionH;
			}
		}
		/// <summary>
		/// キャンバス用のイメージを取得・設定
		/// </summary>
		public Bitmap CanvasImage
		{
			get
			{
				return (Bitmap)this.BackgroundImage;
			}
			set
			{
				this.SuspendLayout();
					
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
			get { return frontpageScrollPoint; }
			set { frontpageScrollPoint = value; }
		}
		public void getCenterPoint()
		{
			int w = 0;
			int h = 0;
			if (this.Width > (this.Parent as Panel).Width)
				w = SystemInformation.VerticalScrollBarWidth;
			if (this.Height > (this.Parent as Panel).Height)
				h = SystemInformation.HorizontalScrollBarHeight;
			this.centerPosX = (Math.Abs(CurrentScrollPoint.X) + (((this.Parent as Panel).Width - w) / 2));
			this.centerPosY = (Math.Abs(CurrentScrollPoint.Y) + (((this.Parent as Panel).Height - h) / 2));
			Trace.WriteLine("centerPosX: " + centerPosX);
			Trace.WriteLine("centerPosY: " + centerPosY);
		}
		internal void SaveScrollPos()
		{
			// Central position
			float rateX = 0.5f;
			float rateY = 0.5f;

			Rectangle rect = (this.Parent as Panel).ClientRectangle;
			int diffw = rect.Width - this.Bounds.Width;
			rect = (this.Parent as Panel).ClientRectangle;
			int diffh = rect.Height - this.Bounds.Height;

			if (0 > diffw)
			{
				Point p = (this.Parent as Panel).AutoScrollPosition;
				rateX = (float)p.X / diffw;
				Trace.WriteLine("w: " + rateX);
			}
			if (0 > diffh)
			{
				rateY = (float)(this.Parent as Panel).AutoScrollPosition.Y / diffh;
				Trace.WriteLine("h: " + rateY);
			}
			SaveScrollPoint = new PointF(rateX, rateY);
		}
		internal void SetScrollPos()
		{
			// ズーム比が変化していない場合は何もしない
			if (beforeZoom == Zoom)return;

			float x = 0;
			float y = 0;

			Rectangle rect = (this.Parent as Panel).ClientRectangle;
			int diffw = rect.Width - this.Bounds.Width;
			rect = (this.Parent as Panel).ClientRectangle;
			int diffh = rect.Height - this.Bounds.Height;
			getCenterPoint();
			x = centerPosX / beforeZoom * Zoom / this.Width * diffw;
			y = centerPosY / beforeZoom * Zoom / this.Height * diffh;
			
			beforeZoom = Zoom;
			Trace.WriteLine("【SetScrollPos】: " + new PointF(x, y));
			(this.Parent as Panel).AutoScrollPosition = new Point(Math.Abs((int)x), Math.Abs((int)y));
			SaveScrollPos();
		}
		
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			if (CurrentScrollPoint != (this.Parent as Panel).AutoScrollPosition)
				CurrentScrollPoint = (this.Parent as Panel).AutoScrollPosition;
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Point IntScroll = new Point(Math.Abs(CurrentScrollPoint.X), Math.Abs(CurrentScrollPoint.Y));
		}
		
		public float Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                // 背景イメージを作成中は処理しない
                if (this.bgMakeImageWorker.IsBusy)
                {
                    return;
                }

                zoom = value;

                this.m_modified = true;
                float scale = getImageZoom(width100per * zoom, height100per * zoom, BackgroundImageSize.Width, BackgroundImageSize.Height);

                int zoomWidth = (int)(BackgroundImageSize.Width * scale);
                int zoomHeight = (int)(BackgroundImageSize.Height * scale);
                this.Width = zoomWidth;
                this.Height = zoomHeight;

                if (this.Visible)
                {
                    // 背景イメージを作成
                    MakeIamgeTransfarObject transObj = new MakeIamgeTransfarObject(this.BackgroundBitmap, new Size(zoomWidth, zoomHeight));
                    bgMakeImageWorker.RunWorkerAsync(transObj);
                    Thread.Sleep(200); // 何もしないと一時的に背景が白くなるため処理を待つ
				}
            }
        }
        public bool saveZoomFile()
        {
            try
            {
                string orgFile = this.getZoomImagePath(1);
                if (orgFile == null)
                {
                    return false;
                }
                return true;
            }
            catch { return false; }
        }

        public float getImageZoom(float canvasW, float canvasH, float orgW, float orgH)
        {
            // 画面がオリジナルを縮小する場合のスケールを計算
            float scale = canvasW / orgW;
            if (scale > canvasH / orgH)
            {
                scale = canvasH / orgH;
            }
            return scale;
        }
        private void ZCanvas_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            ReDraw(g, e.ClipRectangle);
        }

        private void ReDraw(Graphics g, System.Drawing.Rectangle cliprect)
        {
            try
            {
				GraphicSetUp(g);
				g.InterpolationMode = InterpolationMode.Default;
				
            	System.Drawing.RectangleF rect = new System.Drawing.RectangleF(cliprect.X / zoom, cliprect.Y / zoom, cliprect.Width / zoom, cliprect.Height / zoom);
            	controller.DrawUnselected(g, 0, 0, zoom, rect);
            	controller.DrawSelected(g, 0, 0, zoom, rect);
				
            	// CanvasStateの描画処理追加
            	lock (((ICollection)CanvasStates).SyncRoot)
            	{
            		if (drawPenID != null && CanvasStates.ContainsKey(drawPenID)) 
            		{
            			if (CanvasStates[drawPenID] != null)
            			{
            				CanvasStates[drawPenID].Draw(g,zoom);
            			}
            		}
            	}
            	g.InterpolationMode = InterpolationMode.Default;
			}
            catch(Exception ex)
            {
                if (!this.reDrawError)
                {
                    this.reDrawError = true;
                    try
                    {
                    	if (PPGSaveEvent != null)
                    	{
                    		this.PPGSaveEvent(pageName + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, null);
                    	}
                    }
                    catch { }
                    MessageProperties.ShowErrorMessage(
                        IntPtr.Zero,
                        MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REDRAW)
                    );
                }
            }
        }
		private void GraphicSetUp(Graphics g)
		{
            g.CompositingQuality = CompositingQuality;
            g.TextRenderingHint = TextRenderingHint;
            g.SmoothingMode = SmoothingMode;
		}
		public event MouseEventHandler MouseUpEvent;
        #endregion
		#region Undo-Redo
        private class MakeIamgeTransfarObject :IDisposable
        {
			/// <summary>
			/// 新しいサイズの背景イメージを作成する
			/// </summary>
			/// <param name="sourceBitmap">背景イメージ</param>
			/// <param name="newSize">新しいサイズ</param>
			public MakeIamgeTransfarObject(Bitmap sourceBitmap, Size newSize)
            {
                this.m_srcBitmap = sourceBitmap;
                this.m_newSize = newSize;
            }
            private Bitmap m_srcBitmap;
            private Bitmap m_result;
            private Size m_newSize = new Size();
            public Bitmap SourceBitmap
            {
                get
                {
                    return this.m_srcBitmap;
                }
            }
            public Size NewSize
            {
                get
                {
                    return m_newSize;
                }
            }
            public Bitmap Result
            {
                get
                {
                    return (Bitmap)this.m_result.Clone();
                }
                set
                {
                    this.m_result = value;
                }
            }

            #region IDisposable メンバ
            public void Dispose()
            {
                if (this.m_result != null)
                {
                    this.m_result.Dispose();
                    this.m_result = null;
                }
            }

			void IDisposable.Dispose()
			{
				this.Dispose();
			}

            #endregion
        }
		
		public bool UndoEnabled()
		{
			return controller.UnDoable();
		}

		public bool RedoEnabled()
		{
			return controller.UnRedoable();
		}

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

		#endregion

		#region Shapes
        public void DeleteShape()
        {
            controller.DeleteSelected();
            Refresh();

            if (MouseUpEvent != null)
            {
            	MouseUpEvent(null, null);
            }
        }

		public void PasteShape(String filePath)
        {
			try
			{
				Size clientSize = new Size(((this.Parent as Panel).ClientRectangle.Width),((this.Parent as Panel).ClientRectangle.Height));
				controller.PasteSelected(filePath, this.Location, clientSize, this.Size,this.Zoom);
			}
			catch(Exception e)
			{
				MessageProperties.ShowErrorMessage(
					IntPtr.Zero,
					MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PASTEIMAGE)
					+ Environment.NewLine + e.Message
				);
			}
            Refresh();

            if (MouseUpEvent != null)
			{
            	MouseUpEvent(null, null);
			}
        }

		#endregion
		private static float zoom = 1;

		#region マウスイベント
		private void ZCanvas_MouseDown(object sender, MouseEventArgs e)
		{
			ZCanvasProperties.setCurrentPen(ZCanvasProperties.MOUSENAME);
			ZCanvasPropertiesPen p = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);
			MouseEventArgs newe = new MouseEventArgs(e.Button, e.Clicks, (int)(e.X / zoom * ZCanvasProperties.strokeZoom),(int)(e.Y / zoom * ZCanvasProperties.strokeZoom), e.Delta);

			lock (((ICollection)CanvasStates).SyncRoot)
			{
				CanvasStates[p.PenID] = ZCanvasProperties.CanvasState.Copy();
				CanvasStates[p.PenID].Pen = p;
			}
			this.CanvasMouseDown(CanvasStates[p.PenID], newe);
			this.isMouseDown = true;
			
		}
		public void CanvasMouseDown(ZCanvasState canvasState, MouseEventArgs e)
		{

			#region マウスイベント
			int x = e.X;
			int y = e.Y;
			this.ContextMenuStrip = new ContextMenuStrip();
			if (canvasState != null)
			{
				canvasState.MouseDown(e.Button, controller, x, y);
				canvasState.isDown = true;
				using (Graphics g = this.CreateGraphics())
				{
					canvasState.Draw(g,this.Zoom);
				}
			}
			if (canvasState != null)
			{
				if (ZCanvasProperties.CanvasState is ZCanvasStateCircle
				    || ZCanvasProperties.CanvasState is ZCanvasStateLine
				    || ZCanvasProperties.CanvasState is ZCanvasStateRectangle
				    || ZCanvasProperties.CanvasState is ZCanvasStateTriangle
				    || ZCanvasProperties.CanvasState is ZCanvasStateArrowLine
				    || ZCanvasProperties.CanvasState is ZCanvasStateDiagram)
				{
					ZCanvasProperties.CanvasState = ZCanvasProperties.PrevState;
				}
			}
			#endregion
		}
		#endregion
		#region MouseMove
		private void ZCanvas_MouseMove(object sender, MouseEventArgs e)
		{
			if (ZCanvasProperties.CanvasState == null)return;
			MouseEventArgs newe = new MouseEventArgs(e.Button, e.Clicks, (int)(e.X / zoom * ZCanvasProperties.strokeZoom),(int)(e.Y / zoom * ZCanvasProperties.strokeZoom), e.Delta);
			
			ZCanvasPropertiesPen p = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);
			if (!this.isMouseDown)
			{
				lock (((ICollection)CanvasStates).SyncRoot)
				{
					if (!CanvasStates.ContainsKey(p.PenID))
					{
						CanvasStates[p.PenID] = ZCanvasProperties.CanvasState.Copy();
						CanvasStates[p.PenID].Pen = p;
					}
					else if (CanvasStates[p.PenID].GetType() != ZCanvasProperties.CanvasState.GetType())
					{
						CanvasStates[p.PenID] = ZCanvasProperties.CanvasState.Copy();
						CanvasStates[p.PenID].Pen = p;
					}
				}
			}
			this.CanvasMouseMove(CanvasStates[p.PenID], newe);
			return;			
		}
		public void setToolBoxLocation(Point locationPos)
		{
			toolBoxRect.Location = locationPos;
		}
		public void CanvasMouseMove(ZCanvasState canvasState, MouseEventArgs e)
		{
			if ( (canvasState != null)
			    && (e.Button != 0)
			    && (canvasState.isDown == false)
			   )
			{
				Trace.WriteLine((canvasState.Pen != null? canvasState.Pen.PenID :"") + "\tCanvasMouseMove isDown = " + canvasState.isDown );
				return;
			}
			#region マウスイベント		
			int x = e.X;
			int y = e.Y;
			
			if (canvasState != null)
			{
				Cursor tmpCursor = canvasState.MouseMove(e.Button, controller, x, y);
				#region マルチタッチすると実行中にCursorにアクセスできなくなって例外になるのでtry
				try
				{
				if (this.Cursor != tmpCursor )
				{
					if (isCursorOnCanvas())
					{
						this.Cursor = tmpCursor;
					}
				}
				}
				catch{}
				#endregion
				if(e.Button == 0)return;
				System.Drawing.Rectangle repaint = (System.Drawing.Rectangle) canvasState.getBounds(this.Zoom);
				if (canvasState.isDrawn)
				{
					if (canvasState is ZCanvasStateMarker || canvasState is ZCanvasStatePen)
					{
						using (Graphics g = this.CreateGraphics())
						{
							canvasState.Draw(g,this.Zoom);
						}
					}
					else
					{
						if (canvasState.Pen != null)drawPenID = canvasState.Pen.PenID;
						this.Invalidate(repaint);
					}
				}
			}
			#endregion

		}
		
		private bool isCursorOnCanvas()
		{
			int x;
			int y;

			Point mousePos = Control.MousePosition;
			x = mousePos.X;
			y = Control.MousePosition.Y;
			
			if ( x >= toolBoxRect.X
			    && y >= toolBoxRect.Y
			    && x <= toolBoxRect.X + toolBoxRect.Width
			    && y <= toolBoxRect.Y + toolBoxRect.Height)
			{
				return false;
			}
			return true;
		}
		
		#endregion
		#region MouseTP
		private void ZCanvas_MouseUp(object sender, MouseEventArgs e)
		{
			MouseEventArgs newe = new MouseEventArgs(e.Button, e.Clicks, (int)(e.X / zoom * ZCanvasProperties.strokeZoom),(int)(e.Y / zoom * ZCanvasProperties.strokeZoom), e.Delta);
			
			ZCanvasPropertiesPen p = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);
			if (CanvasStates.ContainsKey(p.PenID))
			{
				this.CanvasMouseUp(CanvasStates[p.PenID], newe);
			}
			this.isMouseDown = false;

		}
		public void CanvasMouseUp(ZCanvasState canvasState, MouseEventArgs e)
		{

			#region マウスイベント	
			int x = e.X;
			int y = e.Y;
			if (canvasState != null)
			{
				if (!canvasState.isDown)
				{
					Trace.WriteLine((canvasState.Pen != null? canvasState.Pen.PenID :"") + "\tCanvasMouseUp isDown = false");
					return;
				}
				canvasState.MouseUp(e.Button, controller, x, y);
				canvasState.isDown = false;
				if (isAllPenUp())
				{
					Invalidate(this.ClientRectangle);
				}
				if (canvasState.Pen != null)
				{
					lock (((ICollection)CanvasStates).SyncRoot)
					{
						CanvasStates.Remove(canvasState.Pen.PenID);
					}
				}
            }
            if (MouseUpEvent != null)
            {
                try
                {
                    MouseUpEvent(null, e);
                }
                catch
                {

                }
            }
			#endregion

		}
		
		public bool isAllPenUp()
		{
			bool flg = false;
			lock(((ICollection)CanvasStates).SyncRoot)
			{
				foreach(ZCanvasState state in CanvasStates.Values)
				{
					if (state.isDown)
					{
						flg = true;
						break;
					}
				}
			}
			return !flg;
		}

		#endregion

		#region ツールバー設定
		//色変更
		public void changedColor(Color color)
		{
			ZCanvasPropertiesPen pn = ZCanvasProperties.getCurrentPen();
			
			if (ZCanvasProperties.CanvasState != null)
			{
				if (ZCanvasProperties.CanvasState is ZCanvasStateMarker)
				{
					pn.MarkerColor = color;
					pn.FillMarkerColor = color;
					if ( pn.PenID.Equals(ZCanvasProperties.MOUSENAME) )
					{
						Cursor = ZCanvasProperties.changedMarkUserColor(color);
					}
				}
				else if (ZCanvasProperties.CanvasState is ZCanvasStatePen)
				{
					pn.PenColor = color;
					pn.FillPenColor = color;
					if ( pn.PenID.Equals(ZCanvasProperties.MOUSENAME) )
					{
						Cursor = ZCanvasProperties.changedPenUserColor(color);
					}
				}
				else if (!(ZCanvasProperties.CanvasState is ZCanvasStateSelect))
				{
					pn.ShapeColor = color;
					pn.FillShapeColor = color;
					if ( pn.PenID.Equals(ZCanvasProperties.MOUSENAME) )
					{
						Cursor = ZCanvasProperties.changedShapeUserColor(color);
					}
				}
				if (pn.PenID.Equals(ZCanvasProperties.MOUSENAME) )
				{
					ZCanvasPropertiesPen p = ZCanvasProperties.getPen(ZCanvasProperties.MOUSENAME);
					lock (((ICollection)CanvasStates).SyncRoot)
					{
						if (CanvasStates.ContainsKey(p.PenID))
						{
							CanvasStates[p.PenID] = ZCanvasProperties.CanvasState.Copy();
							CanvasStates[p.PenID].Pen = p;
						}
					}
				}
			}
			if (controller.changedColor(color))
			{
				Refresh();
			}
		}

		public void changedLineWidth(float fWidth)
		{
			if (ZCanvasProperties.CanvasState != null)
			{
				if (ZCanvasProperties.CanvasState is ZCanvasStateMarker)
				{
					ZCanvasProperties.getCurrentPen().MarkerWidth = fWidth;
				}
				else if (ZCanvasProperties.CanvasState is ZCanvasStatePen)
				{
					ZCanvasProperties.getCurrentPen().PenWidth = fWidth;
				}
				else 
				{
					if (!(ZCanvasProperties.CanvasState is ZCanvasStateSelect))
					{
						ZCanvasProperties.getCurrentPen().ShapeWidth = fWidth;
					}
				}
			}
			if (controller.changedLineWidth(fWidth))
			{
				Refresh();
			}
		}

		public void changedDashStyle(DashStyle dStyle)
		{
			if (ZCanvasProperties.CanvasState is ZCanvasStateMarker)
			{
				ZCanvasProperties.getCurrentPen().MarkerDashStyle = dStyle;
			}
			else if (ZCanvasProperties.CanvasState is ZCanvasStatePen)
			{
				ZCanvasProperties.getCurrentPen().PenDashStyle = dStyle;
			}
			else 
			{
				if (!(ZCanvasProperties.CanvasState is ZCanvasStateSelect))
				{
					ZCanvasProperties.getCurrentPen().ShapeDashStyle = dStyle;
				}
			}
			if (controller.changedDashStyle(dStyle))
			{
				Refresh();
			}
		}
		#endregion
        public void SetPageData(string pageName, byte[] shapeData)
        {
            this.controller.SetPageData(pageName, shapeData);
        }

        public string PageName
        {
            set
            {
                this.pageName = value;

                this.Name = pageName;
                controller.SetPage(pageName);
                ZCanvasProperties.CurrentPage = PageName;
            }
            get
            {
                return pageName;
            }
        }
        public void SavePageData(string filePath)
        {
            byte[] buf = this.controller.GetPageData();
            if (buf == null)
            {
                // データがないのでファイルを削除する
                try
                {
                    File.Delete(filePath);
                }
                catch
                {
                }
                return;
            }
            using (FileStream wfs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                wfs.Write(buf, 0, buf.Length);
            }
        }
        public void SavePageImage(string filePath)
        {
            if (this.orgImagePath == null)
            {
                return;
            }
            ImageConverter imgcvt = new ImageConverter();
            using (Bitmap bmp = (Bitmap)imgcvt.ConvertFrom(File.ReadAllBytes(this.orgImagePath)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    GraphicSetUp(g);
                    controller.DrawShapes(g, this.orgImageVResolution / this.resolutionH, 1, 1);
                }
                string ext = Path.GetExtension(filePath).ToLower().Replace(".", "");
                {
                    System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                    if ("jpg".Equals(ext) || "jpeg".Equals(ext))
                    {
                        imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                    }
                    else if ("bmp".Equals(ext))
                    {
                        imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                    }
                    else if ("gif".Equals(ext))
                    {
                        imgFormat = System.Drawing.Imaging.ImageFormat.Gif;
                    }
                    else if ("tif".Equals(ext) || "tiff".Equals(ext))
                    {
                        imgFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                    }
                    else
                    {
                        imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                    }
                    bmp.Save(filePath, imgFormat);
                }
            }
        }
        public void DrawPageImage(Graphics g, Rectangle drawRect, bool isReflesh)
        {
            if (this.orgImagePath == null)
            {
                return;
            }
            using (FileStream fs = new FileStream(this.orgImagePath, FileMode.Open, FileAccess.Read))
            {
                using (Bitmap bmp = (Bitmap)Bitmap.FromStream(fs, false, false))
                {
                    using (Graphics gg = Graphics.FromImage(bmp))
                    {
                        gg.CompositingQuality = CompositingQuality.HighQuality;
                        gg.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gg.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        gg.SmoothingMode = SmoothingMode.HighQuality;
                        controller.DrawShapes(gg, (float)bmp.Height / (float)drawRect.Height, (float)drawRect.Width / (float)bmp.Width, (float)drawRect.Height / (float)bmp.Height);
                    }
                    int offsetX = 0;
                    int offsetY = 0;
                    float resizeWidth = 0;
                    float resizeHeight = 0;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    PrintImageScaring(out offsetX, out offsetY, out resizeWidth, out resizeHeight, drawRect, bmp);
                    g.DrawImage(bmp, offsetX, offsetY, resizeWidth, resizeHeight);
                }
            }
        }

        private void PrintImageScaring(out int offsetX, out int offsetY, out float resizeWidth, out float resizeHeight, Rectangle drawRect, Bitmap backbmp)
        {
            float ratio;                    // 倍率
            float bmpHWRtio = ((float)backbmp.Width) / ((float)backbmp.Height);     // サイズ比
            float RectHWRtio = ((float)drawRect.Width) / ((float)drawRect.Height);  // サイズ比
            if (bmpHWRtio > RectHWRtio)
            {
                // 横長
                ratio = ((float)drawRect.Width) / ((float)backbmp.Width);
                resizeWidth = drawRect.Width;
                resizeHeight = (int)(ratio * backbmp.Height);
                offsetX = 0;
                offsetY = (int)((drawRect.Height / 2) - (resizeHeight / 2));
            }
            else
            {
                // 縦長
                ratio = ((float)drawRect.Height) / ((float)backbmp.Height);
                resizeHeight = drawRect.Height;
                resizeWidth = (int)(ratio * backbmp.Width);
                offsetX = (int)((drawRect.Width / 2) - (resizeWidth / 2));
                offsetY = 0;
            }
        }
        public void Clear()
        {
            controller.Clear();
            this.Invalidate(this.ClientRectangle);
        }

        public void PenVisibleChenged(ZCanvasPropertiesPen p)
        {
            if (p == null)
            {
                this.controller.PenVisibleChenged();
            }
            else
            {
                controller.PenVisibleChenged(p);
            }
        }

        private void ZCanvas_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteShape();
            }
        }
		/// <summary>
		/// ページ内の描画データ数を返却
		/// </summary>
		/// <returns></returns>
		public bool isExistShapes()
		{
			int shapeCnt = controller.getShapesCount();
			if (shapeCnt == 0)return false;
			return true;
		}

        /// <summary>
        /// 選択されている図形がどうかを判定。
        /// True：存在する。
        /// False：存在しない
        /// </summary>
        /// <returns></returns>
		public bool isExistSelectShapes()
		{
			if (this.controller.SelectedShape == null)
				return false;
			return true;
		}
		public void canvasReflesh()
		{
			if (this.controller.SelectedShape != null)
			{
				this.controller.UnSelect();
				this.Invalidate(this.ClientRectangle);
			}
		}
        private void bgMakeImageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MakeIamgeTransfarObject transObj = (MakeIamgeTransfarObject)e.Argument;

            this.bgMakeImageWorker.ReportProgress(1);
            Bitmap srcImg = transObj.SourceBitmap;
            if (srcImg == null)
            {
                return;
            }
            int zoomWidth = transObj.NewSize.Width;
            int zoomHeight = transObj.NewSize.Height;
            Bitmap zoomImage = new Bitmap(zoomWidth, zoomHeight);
            // 画像解像度を変更
            zoomImage.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
            using (Graphics g = Graphics.FromImage(zoomImage))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                System.Drawing.Rectangle srcRect = new System.Drawing.Rectangle(0, 0, srcImg.Width, srcImg.Height);
                System.Drawing.Rectangle zRect = new System.Drawing.Rectangle(0, 0, zoomImage.Width, zoomImage.Height);
                g.DrawImage(srcImg, zRect, srcRect, GraphicsUnit.Pixel);
            }
            transObj.Result = zoomImage;
            e.Result = transObj;
        }

        private void bgMakeImageWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void bgMakeImageWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null || e.Result == null)
            {
                return;
            }
            Bitmap orgImg = (Bitmap)this.BackgroundImage;

            this.BackgroundImage = (e.Result as MakeIamgeTransfarObject).Result;
            this.Width = this.BackgroundImage.Width;
            this.Height = this.BackgroundImage.Height;

            (e.Result as MakeIamgeTransfarObject).Dispose();
            if (orgImg != null)
            {
                orgImg.Dispose();
                orgImg = null;
            }

            this.CurrentScrollPoint = (this.Parent as Panel).AutoScrollPosition;
            if (this.ZoomEvent != null)
            {
                this.ZoomEvent(this, null);
            }

            this.m_modified = false;
        }

        /// <summary>
        /// イメージ用を更新する。
        /// 更新対象はスクロール、拡大縮小時にイベントを発生させる。
        /// </summary>
        public void RefrashBackgroundImage()
        {
            if (this.bgMakeImageWorker.IsBusy)
            {
                return;
            }
            if (!this.m_modified)
            {
                return;
            }
            float scale = getImageZoom(width100per * zoom, height100per * zoom, BackgroundImageSize.Width, BackgroundImageSize.Height);

            int zoomWidth = (int)(BackgroundImageSize.Width * scale);
            int zoomHeight = (int)(BackgroundImageSize.Height * scale);


            // 背景イメージを作成
            MakeIamgeTransfarObject transObj = new MakeIamgeTransfarObject(this.BackgroundBitmap, new Size(zoomWidth, zoomHeight));
            bgMakeImageWorker.RunWorkerAsync(transObj);
            Thread.Sleep(200); // 何もしないと一時的に背景が白くなるため処理を待つ
        }
        /// <summary>
        /// 非表示・表示時にイメージの再作成を行う。
        /// ただし、連続するとキャッシュを開放する
        /// </summary>
        /// <param name="newVal">新しい状態</param>
        public void ChangeVisible(bool newVal)
        {
            this.Visible = newVal;
            if (newVal == false)
            {
                this.visibleCount++;
                if (10 < this.visibleCount)
                {
                    // 非表示が10以上連続した場合はイメージを開放する
                    this.m_modified = true;
                    if (this.BackgroundImage != null)
                    {
                        this.BackgroundImage.Dispose();
                        this.BackgroundImage = null;
                    }
                }
                if (1 < this.visibleCount && !this.bgMakeImageWorker.IsBusy)
                {
                    this.ReleaseBitmap();
                }
            }
        }
        private void ZCanvas_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.visibleCount = 0;
                // 背景イメージを作成中は処理しない
                if (this.bgMakeImageWorker.IsBusy)
                {
                    return;
                }
                if (!this.m_modified)
                {
                    return;
                }
                float scale = getImageZoom(width100per * zoom, height100per * zoom, BackgroundImageSize.Width, BackgroundImageSize.Height);

                int zoomWidth = (int)(BackgroundImageSize.Width * scale);
                int zoomHeight = (int)(BackgroundImageSize.Height * scale);

                // 背景イメージを作成
                MakeIamgeTransfarObject transObj = new MakeIamgeTransfarObject(this.BackgroundBitmap, new Size(zoomWidth, zoomHeight));
                bgMakeImageWorker.RunWorkerAsync(transObj);
            }
        }

		public void clearMouseEvent()
		{
			MSG message = new MSG();
			do{}
			while(PeekMessage(ref message, 0, WM_MOUSEFIRST, WM_MOUSELAST, PeekMsgOption.PM_REMOVE));
		}

	    protected override void Dispose(bool disposing)
		{
			ReleaseBitmap();
			DeleteTempalteData();
				if (disposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.bgMakeImageWorker = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// bgMakeImageWorker
			// 
			this.bgMakeImageWorker.WorkerReportsProgress = true;
			this.bgMakeImageWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgMakeImageWorker_DoWork);
			this.bgMakeImageWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgMakeImageWorker_RunWorkerCompleted);
			this.bgMakeImageWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgMakeImageWorker_ProgressChanged);
			// 
			// ZCanvas
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.DoubleBuffered = true;
			this.Name = "ZCanvas";
			this.VisibleChanged += new System.EventHandler(this.ZCanvas_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZCanvas_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZCanvas_MouseMove);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ZCanvas_KeyUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ZCanvas_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZCanvas_MouseUp);
			this.ResumeLayout(false);

		}
		private System.ComponentModel.BackgroundWorker bgMakeImageWorker;
		private System.ComponentModel.IContainer components;
    }
}
