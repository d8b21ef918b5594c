/*
 * Turns a left-button drag into a straight line on the canvas. Draw previews the segment from the
 * start point to the temporary point, scaled by the zoom, but only while isDrawn is set and the
 * left button is recorded. MouseUp commits the line through the controller.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public class ZCanvasStateArrowLine : ZCanvasState
    {
        public ZCanvasStateArrowLine(int w, int h)
            : base(w, h)
        {
        }

        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            // With no pen, nothing is added and true is returned; every other path returns false.
            if (Pen == null)
            {
                return true;
            }

            mouseButton = mouse;
            isDrawn = true;

            if (mouseButton == MouseButtons.Left)
            {
                // Converts the screen point back to canvas units before clamping, so with a
                // strokeZoom of 2 a release at 600 becomes 300.
                x /= ZCanvasProperties.strokeZoom;
                y /= ZCanvasProperties.strokeZoom;

                if (x < 0) x = 0;
                if (y < 0) y = 0;
                if (x > canvasWidth) x = canvasWidth;
                if (y > canvasHeight) y = canvasHeight;

                controller.AddLine(startX, startY, x, y, Pen);
            }

            // Clearing the button stops Draw from showing the preview after release.
            mouseButton = MouseButtons.None;

            return false;
        }

        public override void Draw(Graphics g, float zoom)
        {
            if (!isDrawn) return;
            // A temporary point at the origin counts as no drag yet, so nothing is drawn.
            if (tempX == 0 && tempY == 0) return;

            if (mouseButton == MouseButtons.Left)
            {
                using (Pen p = new Pen(Color.Red, 1.5F))
                {
                    p.DashStyle = DashStyle.Dot;
                    p.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    g.DrawLine(p, (float)startX * zoom, (float)startY * zoom, (float)tempX * zoom, (float)tempY * zoom);
                }
            }
        }

        public override ZCanvasState Copy()
        {
            // The copy gets only the canvas size, not this instance's points or button.
            return new ZCanvasStateArrowLine(canvasWidth, canvasHeight);
        }
    }
}
