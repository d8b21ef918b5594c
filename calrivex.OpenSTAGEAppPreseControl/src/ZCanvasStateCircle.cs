/*
 * Draws circles from a mouse drag. When the left button is released, the point is divided by the
 * stroke zoom, clamped to the canvas and corner-ordered against startX/startY. It is then passed
 * with the pen to the controller's AddCircle. Draw previews the drag as a dotted rectangle using
 * the inherited startX/startY and tempX/tempY fields.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
	public class ZCanvasStateCircle : ZCanvasState
	{
		public ZCanvasStateCircle(int w, int h) : base(w, h) { }

		public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
		{
			// Without a pen, returns true and leaves every field untouched.
			if (Pen == null)
				return true;
			mouseButton = mouse;
			isDrawn = true;

			if (mouseButton == MouseButtons.Left)
			{
				x = x / ZCanvasProperties.strokeZoom;
				y = y / ZCanvasProperties.strokeZoom;

				// Clamp into 1..canvasWidth and 1..canvasHeight so the circle stays inside the
				// canvas.
				if (x < 1)
					x = 1;
				if (y < 1)
					y = 1;
				if (x > canvasWidth)
					x = canvasWidth;
				if (y > canvasHeight)
					y = canvasHeight;

				// Swap so startX <= x, using tempX as scratch; startX 9 and x 5 become startX 5
				// and x 9.
				if (x < startX)
				{
					tempX = startX;
					startX = x;
					x = tempX;
				}
				if (y < startY)
				{
					tempY = startY;
					startY = y;
					y = tempY;
				}

				controller.AddCircle(startX, startY, x, y, Pen);
			}

			mouseButton = MouseButtons.None;
			return false;
		}

		public override void Draw(Graphics g, float zoom)
		{
			if (!isDrawn)
				return;
			// Both zero means there is no drag position yet, so nothing is previewed.
			if (tempX == 0 && tempY == 0)
				return;

			if (mouseButton == MouseButtons.Left)
			{
				using (Pen p = new Pen(Color.Red, 1.5f))
				{
					p.DashStyle = DashStyle.Dot;
					p.StartCap = LineCap.DiamondAnchor;
					int minX = startX;
					int minY = startY;
					if (tempX < minX)
						minX = tempX;
					if (tempY < minY)
						minY = tempY;
					// Starting at the smaller corner and using absolute differences gives a
					// positive rectangle for any drag direction.
					g.DrawRectangle(p, (minX) * zoom, (minY) * zoom, (Math.Abs(tempX - startX)) * zoom, (Math.Abs(tempY - startY)) * zoom);
				}
			}
		}

		public override ZCanvasState Copy()
		{
			// Only the canvas size is passed on to the new state.
			return new ZCanvasStateCircle(canvasWidth, canvasHeight);
		}
	}
}
