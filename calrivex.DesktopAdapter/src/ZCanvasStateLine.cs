/*
 * A canvas state for drawing straight lines that shows a red dotted preview while the left button
 * is held. On release it adds a line from the start point to the release point to the controller.
 * The release point is scaled down by the stroke zoom and clamped to the canvas bounds first.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    public class ZCanvasStateLine : ZCanvasState
    {
        public ZCanvasStateLine(int w, int h) : base(w, h)
        {
        }
        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            // Without a pen, nothing is drawn and true is returned.
            if (this.Pen == null)
            {
                return true;
            }

            this.mouseButton = mouse;
            this.isDrawn = true;
            if (this.mouseButton == MouseButtons.Left)
            {
                // Divides by the stroke zoom with whole-number division and then clamps to
                // 0..canvas size; at zoom 2, a release at (250, -4) becomes (125, 0).
                x = x / ZCanvasProperties.strokeZoom; y = y / ZCanvasProperties.strokeZoom;
                if (x < 0)
                    x = 0;
                if (y < 0)
                    y = 0;
                if (x > this.canvasWidth)
                    x = this.canvasWidth;
                if (y > this.canvasHeight)
                    y = this.canvasHeight;
                controller.AddLine(this.startX, this.startY, x, y, this.Pen);
            }

            // Resetting the button stops Draw from showing the preview after release.
            this.mouseButton = MouseButtons.None;
            return false;
        }
        public override void Draw(System.Drawing.Graphics g, float zoom)
        {
            if (!this.isDrawn)
                return;
            // A temp point of exactly (0, 0) is treated as unset, so no preview is drawn there.
            if (this.tempX == 0 && this.tempY == 0)
                return;

            if (this.mouseButton == MouseButtons.Left)
            {
                using (Pen pen = new Pen(Color.Red, 1.5f))
                {
                    pen.DashStyle = DashStyle.Dot;
                    pen.StartCap = LineCap.DiamondAnchor;
                    g.DrawLine(pen, this.startX * zoom, this.startY * zoom, this.tempX * zoom, this.tempY * zoom);

                }
            }
        }

        public override ZCanvasState Copy()
        {
            // Keeps only the canvas size; the pen and the start and temp points are not carried
            // over.
            return new ZCanvasStateLine(canvasWidth, canvasHeight);
        }
    }
}
