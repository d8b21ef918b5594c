/*
 * Freehand pen strokes, plus a marker variant that draws them translucent. Each stroke keeps two
 * point lists. m_Stroke holds offsets from the shape's X and Y in logical units and feeds Draw.
 * m_baseStroke holds the same offsets multiplied by imageZoom100per and feeds DrawBase with baseX
 * and baseY. Adjust scales the m_Stroke points by the ratio of the current size to the start size,
 * BeforePointMoveResize finishes those zooms before the next gesture, and setImageZoom100per
 * rebuilds m_Stroke from m_baseStroke. ZMarker keeps all of this and changes only the pen's
 * transparency, the cap shape and the single-point mark.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGEControl
{
    #region ZPen
    [Serializable]
    public class ZPen : ZShape
    {
        /// <summary>
        /// Offsets relative to X and Y, in logical units, that Draw zooms to screen coordinates.
        /// </summary>
        protected List<ZPoint> m_Stroke = new List<ZPoint>();
        /// <summary>
        /// The same offsets in base units, used only by DrawBase and setImageZoom100per. Adjust
        /// does not change them.
        /// </summary>
        protected List<ZPoint> m_baseStroke = new List<ZPoint>();

        /// <summary>
        /// 開始位置が基本(X,Y)と異なる場合ON
        /// </summary>
        public bool IsAutoSize;

		/// <summary>
        /// ストローク移動
        /// </summary>
        public ZPen(int x, int y, int x1, int y1,float baseZoom,List<PointF> stroke, string pID, string pageAddr)
            : base(ZShapeType.Pen)
        {
            this.X = x;
            this.Y = y;
            this.X1 = x1;
            this.Y1 = y1;
			this.imageZoom100per = baseZoom;
            this.pageAddress = pageAddr;
            //フリーペンペンIDの登録
            this.penID = pID;

            // The base list is built after imageZoom100per is set. Example: a point (10,4) at zoom
            // 2.5 becomes (25,10).
            this.m_Stroke = stroke.ConvertAll<ZPoint>(pf => new ZPoint(pf));
            this.m_baseStroke = m_Stroke.ConvertAll<ZPoint>(pf => new ZPoint( new PointF(pf.X * this.imageZoom100per, pf.Y * this.imageZoom100per )));
			// This is called only after both lists exist, because it touches both.
			BeforePointMoveResize();

			this.isRotate = false;			//回転ハンドルで角度を付けるか
        }

		public override void setImageZoom100per(float zoom)
		{
			// A null base list is rebuilt from m_Stroke at the new zoom. Otherwise m_Stroke is
			// rederived from the base list.
			if ( this.m_baseStroke == null )
			{
				this.imageZoom100per = zoom;
				base.BeforePointMoveResize();

				this.m_baseStroke = new List<ZPoint>();
				this.m_baseStroke = this.m_Stroke.ConvertAll<ZPoint>(
																	pf => new ZPoint(new PointF(pf.X * this.imageZoom100per, pf.Y * this.imageZoom100per)));
				return;
			}
			base.setImageZoom100per(zoom);
			if (this.m_baseStroke.Count > 0)
			{
				// The base points are divided by imageZoom100per as it stands after the base call.
				// Example: (25,10) at zoom 5 gives (5,2). A zoom of 0 yields infinite coordinates.
				this.m_Stroke = this.m_baseStroke.ConvertAll<ZPoint>(
																	pf => new ZPoint(new PointF(pf.X / this.imageZoom100per, pf.Y / this.imageZoom100per)));
			}
		}

		/// <summary>
		/// Example point mapping: offset (5,2) with X 100, Y 50, dx and dy 0 and zoom 2 is drawn at
		/// (210,104). Two or more points give a curve with tension 0.3 when quality is 1, and
		/// straight segments otherwise. A single point gives a filled circle as wide as the scaled
		/// pen.
		/// </summary>
		public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            if (!this.Visible)
            {
                return;
            }

            if (this.m_Stroke.Count == 0)
            {
                return;
            }

			Pen pen;
			List<PointF> stroke;
            // Draw選択状態            
            if (this.Selected)
            {
				using (pen = new Pen(CommonProperties.SELECTCOLOR, CommonProperties.SELECTWIDTH))
				{
					pen.DashStyle = DashStyle.Dash;
					g.DrawRectangle(pen, (this.X + dx) * zoom, (this.Y + dy) * zoom, (this.X1 - this.X) * zoom, (this.Y1 - this.Y) * zoom);
				}
            }
			
			using (pen = new Pen(this.penColor, this.ScaledPenWidth(zoom)))
			{
				pen.DashStyle = this.penDashStyle;
				pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
				pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
				pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
				
				stroke = this.m_Stroke.ConvertAll<PointF>(
														srcP => new PointF((srcP.X + this.X + dx) * zoom,
																			(srcP.Y + this.Y + dy) * zoom));
				
				try
				{
					if (2 <= stroke.Count)
					{
						if (CommonProperties.quality == 1)
						{
							g.DrawCurve(pen, stroke.ToArray(), 0.3f);
						}
						else
						{
							g.DrawLines(pen, stroke.ToArray());
						}
					}
					else if (1 == stroke.Count)
					{
						PointF p = stroke[0];
						float r = ScaledPenWidth(zoom);
						g.FillEllipse(pen.Brush, p.X - r / 2, p.Y - r / 2, r, r);
					}
				}
				catch (Exception e)
				{
					// The early return on an empty stroke makes stroke[0] valid here. The fallback
					// is a 1x1 dot at the first point.
					Trace.WriteLine("ZPen DrawCurve :" + e.Message);
					g.FillEllipse(pen.Brush,
						stroke[0].X,
						stroke[0].Y,
						1,
						1);
				}
			} 
        }

        /// <summary>
        /// Uses m_baseStroke offset by baseX and baseY with no zoom. A lone point is drawn with the
        /// unscaled penWidth as its diameter, while lines use ScaledPenWidth(penZoom).
        /// </summary>
        public override void DrawBase(System.Drawing.Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
            if (this.m_Stroke.Count == 0)
            {
                return;
            }

			using (System.Drawing.Pen pen = new System.Drawing.Pen(this.penColor, ScaledPenWidth(penZoom)))
            {
                pen.DashStyle = penDashStyle;
                pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                List<PointF> stroke = this.m_baseStroke.ConvertAll<PointF>(
                                    srcP => new PointF(srcP.X + this.baseX,
                                                        srcP.Y + this.baseY));
                if (2 <= stroke.Count)
                {
                    if (CommonProperties.quality == 1)
                    {
                        g.DrawCurve(pen, stroke.ToArray(), 0.3f);
                    }
                    else
                    {
                        g.DrawLines(pen, stroke.ToArray());
                    }
                }
                else if (1 == stroke.Count)
                {
                    PointF p = stroke[0];
                    float r = penWidth;
                    g.FillEllipse(pen.Brush, p.X - r / 2, p.Y - r / 2, r, r);
                }
            }
        }

        public override RectangleF GetBounds(int dx, int dy, float zoom)
        {
            return this.getBounds(dx, dy, zoom, this.X, this.Y, this.X1, this.Y1);
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return this.getBounds(dx, dy, zoom, this.StartX, this.StartY, this.StartX1, this.StartY1);
        }

        private RectangleF getBounds(int dx, int dy, float zoom, int bX, int bY, int bX1, int bY1)
        {
            // Each value is truncated to int and the corners are not reordered, so X1 < X gives a
            // negative width. Example: (10,20)-(30,50) at zoom 1.5 gives 15,30 with size 30x45.
            return new RectangleF((int)((bX + dx) * zoom), (int)((bY + dy) * zoom), (int)((bX1 - bX) * zoom), (int)((bY1 - bY) * zoom));
        }

        public override void BeforePointMoveResize()
        {
            // Calls endZoom on every stroke point, then copies the first point's ZoomX and ZoomY
            // to each base point, so both lists carry the same factors. Index 0 is read only when
            // the stroke has points.
            base.BeforePointMoveResize();
            if (this.m_Stroke.Count > 0)
            {
                //現存するポイントは全部Zoom＝1に
                for (int i = 0; i < this.m_Stroke.Count; i++)
                {
                    m_Stroke[i].endZoom();
                }
                //なぜなら下のbaseがそれぞれでzoommoveらえてて、次は全部1としてextendしたい。
                float zooomX = m_Stroke[0].ZoomX;
                float zoomy = m_Stroke[0].ZoomY;
                for (int i = 0; i < m_baseStroke.Count; i++)
                {
                    m_baseStroke[i].ZoomX = zooomX;
                    m_baseStroke[i].ZoomY = zoomy;
                }
            }

        }

        public override void Adjust(float zoomX, float zoomY, ZHandle.Position pos)
        {
            base.Adjust( zoomX, zoomY , pos);

            // The ratio compares the current size with the start size, and is 1 when the start
            // edges are equal, to avoid dividing by zero. Example: a start width of 40 and a
            // current width of 60 give 1.5. The values are read after base.Adjust has run.
            float zX = (this.StartX1 == this.StartX) ? 1f : (float)(this.X1 - this.X) / (float)(this.StartX1 - this.StartX);
            float zY = (this.StartY1 == this.StartY) ? 1f : (float)(this.Y1 - this.Y) / (float)(this.StartY1 - this.StartY);

            for (int i = 0; i < this.m_Stroke.Count; i++)
            {
                // Every point gets the same factors, and m_baseStroke is left as it was.
                this.m_Stroke[i].Zoom(zX, zY);
            }

			//ストロークのベースポイントはリセットしない（何度もリサイズされないように）
        }
		
		//更新ボタン押下時の処理に使う
        public bool HasStroke() { return this.m_Stroke.Count > 0; }

        #region Copy
        /// <summary>
        /// コピー
        /// </summary>
        public override ZShape Copy()
        {
            // Only m_Stroke is passed on. The constructor derives the copy's base list from it and
            // imageZoom100per, and sets isRotate to false, which the initializer does not
            // override.
            List<PointF> s = this.m_Stroke.ConvertAll<PointF>(p => new PointF(p.X, p.Y));

			ZPen pen = new ZPen(X, Y, X1, Y1, this.imageZoom100per, s, this.penID, this.pageAddress)
            {
                ipAddress = ipAddress,
                insertDate = insertDate,
                guid = guid,
                Attribute = Attribute,

                penColor = penColor,
                penWidth = penWidth,
                penDashStyle = penDashStyle,
                fillColor = fillColor,
                fillType = fillType,
                fillHatchStyle = fillHatchStyle,
                isLineObj = isLineObj,
                rotation = rotation,
                showBorder = showBorder,

                //何番目のフリーペンか　
                penID = this.penID,
            };
            return pen;
        }

        #endregion
        #region Copy
		//派生クラスのコピー処理
		protected override void CopyFromImpl(ZShape from)
		{
			// Any ZPen source is accepted, including a ZMarker. Both lists are replaced by new
			// lists built from each point's Copy.
			if (from is ZPen)
			{
				ZPen p = from as ZPen;

				//リストのコピー
				this.m_Stroke.Clear();
				List<ZPoint> stroke =  new List<ZPoint>();
				foreach (ZPoint point in p.m_Stroke)
				{
					stroke.Add(point.Copy());
				}
				this.m_Stroke = stroke;

				//リストのコピー
				this.m_baseStroke.Clear();
				List<ZPoint> basestroke = new List<ZPoint>();
				foreach (ZPoint point in p.m_baseStroke)
				{
					basestroke.Add(point.Copy());
				}
				this.m_baseStroke = basestroke;
            }
		}
        #endregion
    }
    #endregion

    #region ZMarker
    /// <summary>
    /// Shares all storage, geometry and resizing with ZPen. Draw sets the colour's alpha to 120 and
    /// uses square caps; a lone point becomes a square on screen but stays a circle in DrawBase.
    /// </summary>
    [Serializable]
    public class ZMarker : ZPen
    {
        /// <summary>
        /// ストローク移動
        /// ZMarkerは色が半透明になるだけ
        /// </summary>
        public ZMarker(int x, int y, int x1, int y1, float baseZoom,List<PointF> stroke, string pID, string pageAddr)
            : base(x, y, x1, y1,baseZoom, stroke, pID, pageAddr)
        {
        }

		public override void Draw(Graphics g, int dx, int dy, float zoom)
		{
			if (!this.Visible)
			{
				return;
			}

			if (this.m_Stroke.Count == 0)
			{
				return;
			}

			Pen pen;
			List<PointF> stroke;
			// Draw選択状態            
			if (this.Selected)
			{
				using (pen = new Pen(CommonProperties.SELECTCOLOR, CommonProperties.SELECTWIDTH))
				{
					pen.DashStyle = DashStyle.Dash;
					g.DrawRectangle(pen, (this.X + dx) * zoom, (this.Y + dy) * zoom, (this.X1 - this.X) * zoom, (this.Y1 - this.Y) * zoom);
				}
			}
			
			// The colour is made translucent before anything is drawn, so both the curve and the
			// single-point square use it.
			using (pen = new Pen(this.penColor, this.ScaledPenWidth(zoom)))
			{
				//透過
				pen.Color = CommonProperties.Trasparency(pen.Color, 120);
				pen.DashStyle = this.penDashStyle;
				//透過したときは端が丸いと形悪いので矩形に
				pen.StartCap = System.Drawing.Drawing2D.LineCap.Square;
				pen.EndCap = System.Drawing.Drawing2D.LineCap.Square;
				pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
				
				stroke = this.m_Stroke.ConvertAll<PointF>(
														srcP => new PointF((srcP.X + this.X + dx) * zoom,
																			(srcP.Y + this.Y + dy) * zoom));
				try
				{
					if (2 <= stroke.Count)
					{
						if (CommonProperties.quality == 1)
						{
							g.DrawCurve(pen, stroke.ToArray(), 0.3f);
						}
						else
						{
							g.DrawLines(pen, stroke.ToArray());
						}
					}
					else if (1 == stroke.Count)
					{
						PointF p = stroke[0];
						float r = ScaledPenWidth(zoom);
						// A filled square as wide as the scaled pen, centred on the point.
						g.FillRectangle(pen.Brush, p.X - r / 2, p.Y - r / 2, r, r);
					}
				}
				catch (Exception e)
				{
					// The fallback is the same 1x1 dot as in ZPen.
					Trace.WriteLine("ZMarker DrawCurve :" + e.Message);
					g.FillEllipse(pen.Brush,
						stroke[0].X,
						stroke[0].Y,
						1,
						1);
				}
			} 
		}

        /// <summary>
        /// Same as the ZPen version, except for the translucent colour and the square caps.
        /// </summary>
        public override void DrawBase(System.Drawing.Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
            if (this.m_Stroke.Count == 0)
            {
                return;
            }

            using (System.Drawing.Pen pen = new System.Drawing.Pen(penColor, ScaledPenWidth(penZoom)))
            {
                pen.Color = CommonProperties.Trasparency(pen.Color, 120);
                pen.DashStyle = penDashStyle;
                //透過したときは端が丸いと形悪いので矩形に
                pen.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                pen.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                List<PointF> stroke = this.m_baseStroke.ConvertAll<PointF>(
                                    srcP => new PointF(srcP.X + this.baseX,
                                                        srcP.Y + this.baseY));

                if (2 <= stroke.Count)
                {
                    if (CommonProperties.quality == 1)
                    {
                        g.DrawCurve(pen, stroke.ToArray(), 0.3f);
                    }
                    else
                    {
                        g.DrawLines(pen, stroke.ToArray());
                    }
                }
                else if (1 == stroke.Count)
                {
                    PointF p = stroke[0];
                    float r = penWidth;
                    g.FillEllipse(pen.Brush, p.X - r / 2, p.Y - r / 2, r, r);
                }
            }
        }

		#region Copy
		/// <summary>
        /// コピー
        /// </summary>
        public override ZShape Copy()
        {
			List<PointF> s = this.m_Stroke.ConvertAll<PointF>(p => new PointF(p.X, p.Y));

            // A ZMarker is built so the copy keeps the translucent drawing. As in ZPen, the base
            // list is derived from the copied stroke.
            ZMarker marker = new ZMarker(X, Y, X1, Y1, imageZoom100per, s, this.penID, pageAddress)
            {
                ipAddress = ipAddress,
                insertDate = insertDate,
                guid = guid,
                Attribute = Attribute,

                penColor = penColor,
                penWidth = penWidth,
                penDashStyle = penDashStyle,
                fillColor = fillColor,
                fillType = fillType,
                fillHatchStyle = fillHatchStyle,
                isLineObj = isLineObj,
                rotation = rotation,
                showBorder = showBorder,

                //何番目のフリーペンか　
                penID = this.penID,
            };
            return marker;
        }

        #endregion

        #region Copy
		//派生クラスのコピー処理
		protected override void CopyFromImpl(ZShape from)
		{
			// Only ZMarker sources are copied, and ZPen's version is not called, so a plain ZPen
			// source leaves this marker unchanged.
			if (from is ZMarker)
			{
				ZMarker p = from as ZMarker;

				//リストのコピー
				this.m_Stroke.Clear();
				List<ZPoint> stroke = new List<ZPoint>();
				foreach (ZPoint point in p.m_Stroke)
				{
					stroke.Add(point.Copy());
				}
				this.m_Stroke = stroke;

				//リストのコピー
				this.m_baseStroke.Clear();
				List<ZPoint> basestroke = new List<ZPoint>();
				foreach (ZPoint point in p.m_baseStroke)
				{
					basestroke.Add(point.Copy());
				}
				this.m_baseStroke = basestroke;
			}
        }
        #endregion
    }
    #endregion
}
