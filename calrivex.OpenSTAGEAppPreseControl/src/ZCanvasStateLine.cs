/*
 * Line-drawing canvas state that shares its start point, pending point, pen and pressed button
 * with the base state: MouseUp turns the release point into a committed line through the
 * controller, and Draw previews the pending segment scaled by the zoom it is given.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class ZCanvasStateLine : ZCanvasState
    {
        public ZCanvasStateLine(int w, int h)
            : base(w, h)
        { }

        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            // Without a pen the state reports true and adds nothing.
            if (Pen == null) return true;
            mouseButton = mouse;
            isDrawn = true;

            if (mouseButton == MouseButtons.Left)
            {
                // Integer division truncates, so x = 251 with a stroke zoom of 2 gives 125.
                x /= ZCanvasProperties.strokeZoom;
                y /= ZCanvasProperties.strokeZoom;

                if (x < 0) x = 0;
                if (y < 0) y = 0;

                // The clamp is inclusive, so an end point may lie exactly on the canvas edge.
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
            // A pending point at the origin counts as not yet set, so nothing is drawn.
            if (tempX == 0 && tempY == 0) return;
            if (mouseButton == MouseButtons.Left)
            {
                using (Pen blackPen = new Pen(Color.Red, 1.5f))
                {
                    blackPen.DashStyle = DashStyle.Dot;
                    blackPen.StartCap = LineCap.DiamondAnchor;
                    g.DrawLine(blackPen, startX * zoom, startY * zoom, tempX * zoom, tempY * zoom);
                }
            }
        }

        public override ZCanvasState Copy()
        {
            // Only the canvas size carries over, not the start or pending points.
            ZCanvasStateLine zsl = new ZCanvasStateLine(canvasWidth, canvasHeight);
            return zsl;
        }
    }
}
