/*
 * Implements a highlighter drawing mode on top of the pen state. Mouse-down and move use the base
 * pen logic. Mouse-up finishes a stroke and hands it to the shape controller as a marker, and Draw
 * shows the stroke in progress as a wide, semi-transparent line. Mouse coordinates are divided by
 * ZCanvasProperties.strokeZoom and clamped to the canvas size. Stroke points are shifted to be
 * relative to their bounding box before AddMarker gets them, and Draw scales them back up by its
 * zoom argument.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using calrivex.OpenSTAGE.Common;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
	public class ZCanvasStateMarker : ZCanvasStatePen
	{
		public ZCanvasStateMarker(int w, int h) : base(w, h) {
			// Default width, replaced by Pen.MarkerWidth at mouse-down whenever a pen is set.
			penWidth = ZCanvasProperties.widthList[3];
		}
		public override void MouseDown(MouseButtons mouse, ZShapeController controller, int x, int y)
		{
			base.MouseDown(mouse, controller, x, y);

			//zoom in/out을 위해서 Pen정보가 들어오면 처리하는 것
			if (Pen != null){
                penWidth = Pen.MarkerWidth;
            }
		}

		public override Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x, int y)
		{
			base.MouseMove(mouse, controller, x, y);
			return ZCanvasProperties.getMarkCursor();
		}

		public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
		{
			// With no pen, nothing is recorded and isDrawn is left unchanged.
			if (Pen == null)
				return true;

			mouseButton = mouse;
			isDrawn = true;

			if (this.mouseButton == MouseButtons.Left)
			{
				// Only a left-button stroke with at least one point recorded by the base pen is
				// finished.
				if(currentStroke != null && currentStroke.Stroke.Count > 0)
				{
					// 마우스가 빠르게 이동하면 마우스이벤트에서 튀는 좌표가 발생착각하여 보정하여 방지함
					float posX = (float)x / (float)ZCanvasProperties.strokeZoom;
					float posY = (float)y / (float)ZCanvasProperties.strokeZoom;

					PointF p = currentStroke.Stroke[currentStroke.Stroke.Count - 1];
					// The release point is added only if it differs from the last point, then
					// clamped. Example: x 2100 at strokeZoom 2 gives 1050, clamped to a
					// canvasWidth of 1000.
					if (posX != p.X || posY != p.Y)
					{
						if (posX < 0)
							posX = 0;
						if (posY < 0)
							posY = 0;

						if (posX > this.canvasWidth)
							posX = this.canvasWidth;
						if (posY > this.canvasHeight)
							posY = this.canvasHeight;

						currentStroke.addPoint(new PointF(posX, posY));

					}

					using (GraphicsPath gp = new GraphicsPath())
					{
						Rectangle size;

						// A single-point stroke gets a minsize square centred on the release
						// point.
						if (currentStroke.Stroke.Count == 1)
						{
							size = new Rectangle((int)(posX - CommonProperties.minsize / 2),
																	 (int)(posY - CommonProperties.minsize / 2),
																	 CommonProperties.minsize,
																	 CommonProperties.minsize);
						}
						else
						{
							gp.AddCurve(currentStroke.Stroke.ToArray());
							size = Rectangle.Round(gp.GetBounds());

							// Narrow bounds are widened around their centre. Example: width 4 with
							// minsize 10 moves X left by 3 and sets width 10.
							if (size.Width < CommonProperties.minsize)
							{
								size.X = size.X - (CommonProperties.minsize - size.Width) / 2;
								size.Width = CommonProperties.minsize;
							}
							if (size.Height < CommonProperties.minsize)
							{
								size.Y = size.Y - (CommonProperties.minsize - size.Height) / 2;
								size.Height = CommonProperties.minsize;
							}
						}

						bounds = new Rectangle(size.X, size.Y, size.Width, size.Height);

						Size offset = new Size(size.Location.X, size.Location.Y);
						// Points become relative to the box corner, matching the box passed to
						// AddMarker.
						currentStroke.Stroke = currentStroke.Stroke.ConvertAll<PointF>(pos => PointF.Subtract(pos, offset));

						controller.AddMarker(size.Left, size.Top, size.Right, size.Bottom, this.Pen, currentStroke);

						currentStroke.Stroke.Clear();
					}
				}
			}
			// Reset so later moves are not treated as a held button.
			this.mouseButton = MouseButtons.None;
			return true;
		}

        /// <summary>
        /// 두께있는 펜 그리기 (매직펜 흉내)
        /// </summary>
		public override void Draw(Graphics g, float zoom)
		{
			if (!isDrawn)
				return;

			if (currentStroke == null || Pen == null || !Pen.Visible)
				return;

			// Alpha 120 gives the see-through highlighter look; width scales with zoom.
			using (Pen markerpen = new Pen(ZCanvasProperties.Trasparency(this.Pen.MarkerColor, 120), this.Pen.MarkerWidth * zoom))
			{
				markerpen.DashStyle = Pen.MarkerDashStyle;
				markerpen.StartCap = LineCap.Square;
				markerpen.EndCap = LineCap.Square;
				markerpen.LineJoin = LineJoin.Round;
				
				// The graphics state is saved and restored so antialiasing does not leak to later
				// drawing.
				GraphicsState state = g.Save();
				g.SmoothingMode = SmoothingMode.AntiAlias;

				//zoom in/out을 위해 별도의 zoom정보를 받아 조정하여 그려준다
				PointF[] pts = currentStroke.Stroke.ToArray();
				for (int pi = 0; pi < pts.Length; pi++)
				{
					pts[pi].X = pts[pi].X * zoom;
					pts[pi].Y = pts[pi].Y * zoom;
				}
				// Only the newest segment is drawn per call; a lone point is shown as a
				// marker-width square.
				if (pts.Length > 1)
				{
					g.DrawLine(markerpen, pts[pts.Length - 2], pts[pts.Length - 1]);
				}
				else if (pts.Length == 1)
				{
					PointF pt = pts[0];
					float size = Pen.MarkerWidth * zoom;
					g.FillRectangle(markerpen.Brush, pt.X - size / 2, pt.Y - size / 2, size, size);
				}
				g.Restore(state);
			}
		}

		public override ZCanvasState Copy()
		{
			// Returns a fresh marker with the same canvas size, without the current stroke or pen.
			return new ZCanvasStateMarker(this.canvasWidth, this.canvasHeight);
		}
	}
}
