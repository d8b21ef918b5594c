/*
 * Turns a left-button drag into a rectangle on the canvas. MouseUp converts the release point to
 * canvas coordinates, orders the corners and passes them with the current Pen to the shape
 * controller. Draw previews the drag as a red dotted outline between the start point and
 * tempX/tempY.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    public class ZCanvasStateRectangle : ZCanvasState
    {
        public ZCanvasStateRectangle(int w, int h)
            : base(w, h)
        {
        }

        //x, y=display coordinate
        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            // With no pen nothing is added and true is returned instead of false.
            if (Pen == null) return true;

            mouseButton = mouse;

            isDrawn = true;
            if (mouseButton == MouseButtons.Left)
            {
                x /= ZCanvasProperties.strokeZoom;
                y /= ZCanvasProperties.strokeZoom;

                // Clamps the release point into 1..canvasWidth and 1..canvasHeight.
                if (x < 1) x = 1;
                if (y < 1) y = 1;
                if (x > canvasWidth) x = canvasWidth;
                if (y > canvasHeight) y = canvasHeight;

                // Swaps so startX is the smaller edge: start 50 and release 20 give startX 20 and
                // x 50.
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

                controller.AddRectangle(startX,startY, x, y, Pen);
            }

            // Clearing the button stops Draw from previewing after release.
            mouseButton = MouseButtons.None;
            return false;
        }

        public override void Draw(Graphics g, float zoom)
        {
            if (!isDrawn)
                return;

            if (tempX == 0 && tempY == 0)
                return;

            if (mouseButton == MouseButtons.Left)
            {
                using (Pen p = new Pen(Color.Red, 1.5f))
                {
                    p.DashStyle = DashStyle.Dot;
                    p.StartCap = LineCap.DiamondAnchor;

                    int x = startX, y = startY;
                    // Start (10,30) and temp (40,5) draw from (10,5) with size 30 by 25, each
                    // times zoom.
                    if (tempX < x) x = tempX;
                    if (tempY < y) y = tempY;

                    g.DrawRectangle(
                        p,
                        x * zoom,
                        y * zoom,
                        Math.Abs(tempX - startX) * zoom,
                        Math.Abs(tempY - startY) * zoom);
                }
            }
        }

        public override ZCanvasState Copy()
        {
            // Only the canvas size carries over to the copy, not any drag state.
            return new ZCanvasStateRectangle(canvasWidth, canvasHeight);
        }
    }
}
