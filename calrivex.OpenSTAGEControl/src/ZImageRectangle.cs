/*
 * Draws a bitmap stretched into a rectangle shape on a zoomable canvas, and keeps a rendered copy
 * so the image is resampled only when needed. Draw renders the bitmap into m_backbuffer at the
 * current zoom and reuses it until the zoom changes. Setting m_zoom to -1 forces a rebuild;
 * BeforePointMoveResize, setImageZoom100per and CopyFromImpl all do this. While Move, Adjust or
 * Rotate is under way, isMove is set and Draw paints only a dashed outline, until
 * BeforePointMoveResize clears it. DrawBase paints in base coordinates and prefers the file at
 * workFilePath over the bitmap held in memory.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace calrivex.OpenSTAGEControl
{
    [Serializable]
    public class ZImageRectangle : ZShape
    {
        /// <summary>
        /// The bitmap this shape owns. It is disposed when replaced or in Dispose. Draw and
        /// DrawBase return early while it is null, and a failure inside Draw sets it to null.
        /// </summary>
        protected Bitmap img;
        private bool transparent;
        /// <summary>
        /// When a file exists at this path, DrawBase decodes the image from it on every call
        /// instead of using img.
        /// </summary>
        public string workFilePath;
        public Bitmap Img
        {
            // The property has no getter. The old bitmap is disposed and a new Bitmap is built
            // from value, so the caller keeps its own value object.
            set { if (img != null) { img.Dispose(); img = null; } img = new Bitmap(value); }
        }

		/// <summary>
        /// 画像の背景を透過にする
        /// </summary>
        public bool Trasparent
        {
            get
            {
                // Read by Draw only when the back buffer is rebuilt, so a change shows after the
                // next zoom change or reset of m_zoom.
                return this.transparent;
            }
            set
            {
                this.transparent = value;
            }
        }

		/// <summary>
		/// Resouce
		/// </summary>
		public void Dispose()
		{
			// Both fields are null afterwards, so a second call does nothing.
			if (m_backbuffer != null)
			{
				m_backbuffer.Dispose();
				m_backbuffer = null;
			}

			if (img != null)
			{
				img.Dispose();
				img = null;
			}
		}

        /// <summary>
        /// The corners are stored as given in logical coordinates. BeforePointMoveResize clears
        /// isMove and sets m_zoom to -1, so the first Draw builds the back buffer.
        /// </summary>
        public ZImageRectangle(int x, int y, int x1, int y1, float baseZoom ,string pageAddr) :
			base(ZShapeType.Image)
		{
			this.X = x;
			this.Y = y;
			this.X1 = x1;
			this.Y1 = y1;
			this.imageZoom100per = baseZoom;
			this.pageAddress = pageAddr;
			BeforePointMoveResize();
			this.isRotate = true;
			this.canEraser = true;
		}

		public override void setImageZoom100per(float zoom)
		{
			//論理座標は画像倍率で＊した座標なので
			//倍率変更を行うときは、論理倍率から計算した後に、倍率を再設定すること
			base.setImageZoom100per(zoom);
			// The cached buffer is tied to the old logical size, so it is marked stale even if the
			// view zoom stays the same.
			this.m_zoom = -1f;
		}

		public override System.Drawing.RectangleF GetBounds(int dx, int dy, float zoom)
		{
			return this.getBounds(dx, dy, zoom, this.X, this.Y, this.X1, this.Y1);
		}

		public override System.Drawing.RectangleF GetStartBounds(int dx, int dy, float zoom)
		{
			return this.getBounds(dx, dy, zoom, this.StartX, this.StartY, this.StartX1, this.StartY1);
        }

		/// <summary>
		/// Normalises the corners so x and y are the smaller values and the sizes are absolute.
		/// When rotated, it adds the rotated copy to the path and returns the union. Example:
		/// corners (10,0)-(30,10), dx and dy 0, zoom 2 give 20,0 with size 40x20. A 90 degree turn
		/// about (40,10) adds a 20x40 box at 30,-10, so the result is 20,-10 with size 40x40.
		/// </summary>
		private System.Drawing.RectangleF getBounds(int dx, int dy, float zoom , int bX , int bY , int bX1,int bY1 )
		{
			using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
			{
				float x = bX;
				float y = bY;
				if (bX > bX1)
				{
					x = bX1;
				}
				if (bY > bY1)
				{
					y = bY1;
				}

				gp.AddRectangle(new System.Drawing.RectangleF((x + dx) * zoom, (y + dy) * zoom,
																System.Math.Abs(bX1 - bX) * zoom,
																System.Math.Abs(bY1 - bY) * zoom));

				// Only positive angles add the rotated box.
				if (this.rotation > 0)
				{
					using (System.Drawing.Drawing2D.GraphicsPath tmpgp = new System.Drawing.Drawing2D.GraphicsPath())
					{
						using (System.Drawing.Drawing2D.Matrix m1 = new Matrix())
						{
							tmpgp.AddRectangle(new System.Drawing.RectangleF((x + dx) * zoom, (y + dy) * zoom,
																				System.Math.Abs(bX1 - bX) * zoom,
																				System.Math.Abs(bY1 - bY) * zoom));

							// The half sizes use integer division before zooming, so an odd width
							// of 5 puts the pivot 2 units from the left edge, not 2.5.
							m1.RotateAt(this.rotation, new System.Drawing.PointF((bX + dx + (bX1 - bX) / 2) * zoom, (bY + dy + (bY1 - bY) / 2) * zoom));
							tmpgp.Transform(m1);
							gp.AddPath(tmpgp, false);
						}
					}
				}

				return gp.GetBounds();
			}
		}

		//常時のバックバッファ
        private Bitmap m_backbuffer = null;

		//倍率もバックバッファではかる
        private float m_zoom = -1f;

		//選択中は移動中に移動中のわくず表示する
		private bool isMove;

		/// <summary>
		/// Rotated bounds in screen pixels, set by Draw only when rotation is positive. They give
		/// both the size of the rotated back buffer and the place where it is drawn.
		/// </summary>
		private RectangleF selectRect = new System.Drawing.RectangleF();
		
		/// <summary>
		/// Returns early when the shape is hidden or has no image. During a gesture it draws only
		/// an outline. Otherwise it rebuilds the back buffer if the zoom changed, draws the
		/// selection outline, and then copies the buffer onto g.
		/// </summary>
		public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            if (!this.Visible)
            {
                return;
            }
            if (this.img == null)
            {
                return;
            }

            // The outline stands in for the image while dragging, so the costly buffer is not
            // rebuilt on every frame.
            if (this.isMove)
			{
				using (System.Drawing.Pen selectPen = new System.Drawing.Pen(calrivex.OpenSTAGE.Common.CommonProperties.SELECTCOLOR, calrivex.OpenSTAGE.Common.CommonProperties.SELECTWIDTH))
				{
					selectPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					g.DrawRectangle(selectPen, (this.X + dx) * zoom, (this.Y + dy) * zoom, (this.X1 - this.X) * zoom, (this.Y1 - this.Y) * zoom);
					//回転時は、選択ぐるみも角度を付ける
					if (this.rotation > 0)
					{
						using (System.Drawing.Drawing2D.GraphicsPath tmpgp = new System.Drawing.Drawing2D.GraphicsPath())
						{
							tmpgp.AddRectangle(new System.Drawing.RectangleF((this.X + dx) * zoom, (this.Y + dy) * zoom,
																			(this.X1 - this.X) * zoom,
																			(this.Y1 - this.Y) * zoom));
							System.Drawing.Drawing2D.Matrix m1 = new System.Drawing.Drawing2D.Matrix();
							m1.RotateAt(this.rotation, new System.Drawing.PointF((this.X + dx + (this.X1 - this.X) / 2) * zoom, (this.Y + dy + (this.Y1 - this.Y) / 2) * zoom));
							tmpgp.Transform(m1);
							m1.Dispose();
							g.DrawPath(selectPen, tmpgp);
						}
					}
				}
				return;
			}

            try
            {
				//キャンバスの中での移動量
				//＋回転による座標の原点補正
				//　画像のサイズでバックバッファリングする
                if (this.rotation > 0)
                {
					// This must come before the rebuild and the blit, because both read
					// selectRect.
					this.selectRect = this.GetBounds(dx, dy, zoom);
				}

				//拡大倍率が変わったら再作成(時間がかかる）
				if (this.m_zoom != zoom)
				{
					//破棄
					if (this.m_backbuffer != null)
					{
						this.m_backbuffer.Dispose();
						this.m_backbuffer = null;
					}

					// Sizes are truncated to int. Example: X 10, X1 60, zoom 1.5 give a width of
					// 75. A zero size makes new Bitmap throw, which the catch below handles by
					// discarding the image.
					Size size = new System.Drawing.Size((int)((this.X1 - this.X) * zoom), (int)((this.Y1 - this.Y) * zoom));
					if (this.rotation > 0)
					{
						this.m_backbuffer = new Bitmap((int)this.selectRect.Width  , (int)this.selectRect.Height );
					}
					else
					{
						this.m_backbuffer = new Bitmap(size.Width, size.Height);
					}

					using (Graphics g1 = Graphics.FromImage(this.m_backbuffer))
					{
						//きれいにズームするために
						g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						if (this.rotation > 0)
						{
							using (Matrix m2 = new System.Drawing.Drawing2D.Matrix())
							{
								// The buffer is rotated about its own centre. The image is drawn
								// offset by the bounds origin, so its centre lands near that same
								// point and the rotated picture fits inside the buffer.
								System.Drawing.PointF cpt = new System.Drawing.PointF(this.selectRect.Width / 2, this.selectRect.Height / 2);
								m2.RotateAt(this.rotation, cpt);
								g1.Transform = m2;
							}
							g1.DrawImage(this.img, (this.X + dx) * zoom - selectRect.X, (this.Y + dy) * zoom - selectRect.Y, size.Width, size.Height);
						}
						else
						{
							g1.DrawImage(this.img, 0, 0, size.Width, size.Height);
						}

						// The colour is read from the source image's top-left pixel, and every
						// buffer pixel of that colour becomes transparent after drawing.
						if (Trasparent)
						{
							//左上を透過色とする
							Color pickupColor = this.img.GetPixel(0, 0);
							this.m_backbuffer.MakeTransparent(pickupColor);
						}

						g1.Save();
					}
					
					// Storing the zoom lets later calls at the same zoom reuse the buffer.
					this.m_zoom = zoom;
				}

                //選択時のグループ
                if (this.Selected)
                {
					// Drawn before the image, so the image covers the dashed rectangle. The
					// rectangle is not rotated.
					using (System.Drawing.Pen selectPen = new System.Drawing.Pen(calrivex.OpenSTAGE.Common.CommonProperties.SELECTCOLOR, calrivex.OpenSTAGE.Common.CommonProperties.SELECTWIDTH))
					{
						selectPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						g.DrawRectangle(selectPen, (this.X + dx) * zoom, (this.Y + dy) * zoom, (this.X1 - this.X) * zoom, (this.Y1 - this.Y) * zoom);
					}
				}

				//ｘバックバッファ上では常時反映するので
				//回転してても
				System.Drawing.Drawing2D.GraphicsState state = g.Save(); 
				{
					// A rotated buffer already contains the turn, so it is placed at the rotated
					// bounds' corner. An unrotated one goes at the shape's scaled top-left.
					if (this.rotation > 0)
					{
						RectangleF srcrect = new RectangleF(0, 0, m_backbuffer.Width, m_backbuffer.Height);
						g.DrawImage(this.m_backbuffer, selectRect.X, selectRect.Y , srcrect, System.Drawing.GraphicsUnit.Pixel);
						g.Restore(state);
					}
					else
					{
						//回転してなきゃ普通に表示
						RectangleF srcrect = new RectangleF(0, 0, m_backbuffer.Width, m_backbuffer.Height);
						g.DrawImage(this.m_backbuffer, (this.X + dx) * zoom, (this.Y + dy) * zoom, srcrect, System.Drawing.GraphicsUnit.Pixel);
						g.Restore(state);
					}
				}
            }
            catch (Exception e)
            {
                // Any drawing error is shown to the user with its message. The image is then
                // dropped, so later calls return early instead of failing again.
                calrivex.OpenSTAGE.Common.MessageProperties.ShowErrorMessage(System.IntPtr.Zero,
					calrivex.OpenSTAGE.Common.MessageProperties.GetMessage(calrivex.OpenSTAGE.Common.MessageProperties.MSG_KEYERR_DRAWIMAGE) + System.Environment.NewLine + e.Message);
                this.img.Dispose();
                this.img = null;
            }
        }

        /// <summary>
        /// Renders at baseX..baseX1 and baseY..baseY1 using a bitmap local to this call, which the
        /// finally block disposes.
        /// </summary>
        public override void DrawBase(System.Drawing.Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
			if (this.img == null)
			{
				return;
			}

			Bitmap img = null;
			try
			{
				if (System.IO.File.Exists(this.workFilePath))
				{
					System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
					// The decoded bitmap is copied and then disposed, so only the copy is kept
					// past this block.
					using (System.Drawing.Bitmap src = (System.Drawing.Bitmap)converter.ConvertFrom(File.ReadAllBytes(this.workFilePath)))
					{
						img = new System.Drawing.Bitmap(src);
					}
				}
				else
				{
					img = (Bitmap)this.img.Clone();
				}

				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				// With rotation, the transform of g is replaced: first a turn about the base
				// rectangle's centre, then an appended scale, so the turn happens in base
				// coordinates. Without rotation, the existing transform of g is used unchanged.
				if (this.rotation > 0)
				{
					g.ResetTransform();
					using (System.Drawing.Drawing2D.Matrix m1 = new System.Drawing.Drawing2D.Matrix())
					{
						System.Drawing.PointF cpt = new System.Drawing.PointF(this.baseX + (this.baseX1 - this.baseX) / 2f , this.baseY + (this.baseY1 - this.baseY) / 2f);
						m1.RotateAt(this.rotation, cpt, System.Drawing.Drawing2D.MatrixOrder.Append);
						g.Transform = m1;
						g.ScaleTransform(scaleTransformH, scaleTransformV, System.Drawing.Drawing2D.MatrixOrder.Append);
					}
				}

				g.DrawImage(img, this.baseX , this.baseY ,  this.baseX1 - this.baseX, this.baseY1 - this.baseY);
				// Restoring the state keeps the rotation and scale from affecting anything drawn
				// on g later.
				g.Restore(state);
			}
			finally
			{
				if (img != null)
				{
					img.Dispose();
				}
			}
        }

		/// <summary>
		/// Marks a gesture, so Draw paints only the outline until BeforePointMoveResize runs again.
		/// </summary>
		public override void Move(int x, int y)
		{
			this.isMove = true;
			base.Move(x, y);
		}

		/// <summary>
		/// Runs at construction and before each move or resize. After the gesture, the next Draw
		/// rebuilds the buffer for the new size or angle.
		/// </summary>
		public override void BeforePointMoveResize()
		{
			//移動・リサイズ時の変数をクリア
			this.isMove = false;
			this.m_zoom = -1f;
			base.BeforePointMoveResize();
		}
		
		public override void Adjust(float zoomX, float zoomY, ZHandle.Position pos)
        {
			// Resizing uses the same outline-only drawing as Move.
			this.isMove = true;
            base.Adjust(zoomX, zoomY, pos);
        }

		public override void Rotate(float x, float y)
		{
			// Rotating also draws only the outline until the next BeforePointMoveResize.
			this.isMove = true;
			base.Rotate(x, y);
		}

		public override void Rotate(int iRotation)
		{
			this.isMove = true;
			base.Rotate(iRotation);
		}

		#region Copy
		/// <summary>
        /// コピー
        /// </summary>
        public override ZShape Copy()
        {
			// The constructor leaves m_zoom at -1 and no back buffer, so the copy builds its own
			// buffer on its first Draw. guid is copied as well, so both shapes carry the same
			// value.
			ZImageRectangle shape = new ZImageRectangle(this.X, this.Y, this.X1, this.Y1, this.imageZoom100per, this.pageAddress);
			//共通プロパティ
            shape.ipAddress = this.ipAddress;
            shape.insertDate = this.insertDate;
            shape.guid = this.guid;
            shape.Attribute = this.Attribute;
            shape.penColor = this.penColor;
            shape.penWidth = this.penWidth;
            shape.fillColor = this.fillColor;
            shape.fillType = this.fillType;
            shape.isLineObj = this.isLineObj;
            shape.rotation = this.rotation;
            shape.showBorder = this.showBorder;
            shape.isRotate = this.isRotate;
            shape.canEraser = this.canEraser;

			//シェイプ個別
			shape.workFilePath = this.workFilePath;
			shape.transparent = this.transparent;
			if (this.img != null)
			{
				shape.img = (Bitmap)this.img.Clone();
			}

			//何番目に入れた表示物か判別するための値
			shape.penID = this.penID;
            return shape;
        }

        #endregion

        /// <summary>
        /// 画像ファイルの参照
        /// </summary>
        /// <returns></returns>
        private string SelectFile()
        {
            // Returns the chosen path, or null when the dialog is cancelled or throws.
            try
            {
                using (System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog())
                {
                    ofd.Filter = "png (*.png)|*.png|jpg (*.jpg)|*.jpg|bmp (*.bmp)|*.bmp|All files (*.*)|*.*";
                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        return ofd.FileName;
                    }
                
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

		#region impl
		//派生クラスのコピー処理
		protected override void CopyFromImpl(ZShape from)
		{
			// Sources of any other type leave this shape unchanged. The image is rebuilt from the
			// source's bitmap, and the back buffer and cached zoom are dropped so the next Draw
			// renders the new image.
			if (from is ZImageRectangle)
			{
				this.transparent = (from as ZImageRectangle).transparent;
				//画像クリア
				if (this.img != null)
				{
					this.img.Dispose();
					this.img = null;
				}
				
				if ((from as ZImageRectangle).img != null)
				{
					this.img = new System.Drawing.Bitmap((from as ZImageRectangle).img);
				}

				this.workFilePath = (from as ZImageRectangle).workFilePath;

				this.m_zoom = -1f;
				if (this.m_backbuffer != null)
				{
					this.m_backbuffer.Dispose();
				}
				this.m_backbuffer = null;
			}
		}
		#endregion
	}
}
