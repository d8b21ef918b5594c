/*
 * Turns a left-button drag into a rectangle shape on the canvas. MouseUp maps the release point to
 * canvas units, clamps and orders it against the base state's drag start, and passes both corners
 * to the controller; Draw previews the rectangle between the start and tempX/tempY.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class ZCanvasStateRectangle : ZCanvasState
    {
        public ZCanvasStateRectangle(int w, int h)
            : base(w, h)
        { }

        public override bool MouseUp(System.Windows.Forms.MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            // Without a pen nothing is added and true is returned; otherwise the method returns
            // false.
            if (Pen == null) return true;

            mouseButton = mouse;
            isDrawn = true;

            if (mouseButton == MouseButtons.Left)
            {
                // Dividing by the stroke zoom maps screen to canvas units, e.g. 300 at zoom 2
                // gives 150.
                x /= ZCanvasProperties.strokeZoom;
                y /= ZCanvasProperties.strokeZoom;

                // Clamps the corner to 1 through the canvas width and height.
                if (x < 1) x = 1;
                if (y < 1) y = 1;
                if (x > canvasWidth) x = canvasWidth;
                if (y > canvasHeight) y = canvasHeight;

                // Swaps so start holds the smaller value, e.g. startX 80 and x 20 become 20 and
                // 80.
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

                controller.AddRectangle(startX, startY, x, y, Pen);
            }

            // With the button cleared, Draw shows no preview after release.
            mouseButton = MouseButtons.None;

            return false;
        }

        public override void Draw(System.Drawing.Graphics g, float zoom)
        {
            if (!isDrawn)
                return;

            if (tempX == 0 && tempY == 0)
                return;

            if (mouseButton == MouseButtons.Left)
            {
                using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.Red, 1.5f))
                {
                    pen.DashStyle = DashStyle.Dot;

                    pen.StartCap = LineCap.DiamondAnchor;

                    int x, y;

                    x = startX;
                    y = startY;


                    // Top-left takes the smaller coordinates, e.g. start (50,40) and temp (20,60)
                    // draw 30 by 20 at (20,40), before zoom.
                    if (tempX < x)
                        x = tempX;

                    if (tempY < y)
                        y = tempY;

                    g.DrawRectangle(pen, x * zoom, y * zoom, Math.Abs(tempX - startX) * zoom, Math.Abs(tempY - startY) * zoom);
                }
            }
        }

        public override ZCanvasState Copy()
        {
            // Only the canvas size is carried over, not drag state.
            return new ZCanvasStateRectangle(canvasWidth, canvasHeight);
        }
    }
}
