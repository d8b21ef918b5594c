/*
 * Turns a left-button release into a triangle on the page, and draws a dotted red box that
 * previews the area it will fill. MouseUp converts screen coordinates to page coordinates, clamps
 * them to the page, orders the corners and hands them to the shape controller. Draw reads the
 * button, drawn flag and corner fields that MouseUp and the base state leave behind.
 */
using System;

using System.Windows.Forms;
using System.Drawing;



#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public class ZCanvasStateTriangle : ZCanvasState
    {
        public ZCanvasStateTriangle(int w, int h)
            : base(w, h)
        {

        }
        
        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            if (Pen == null)
            {
                return true;
            }
            else
            {
                this.mouseButton = mouse;
                this.isDrawn = true;
                if (this.mouseButton == MouseButtons.Left)
                {
                    // Dividing by the stroke zoom maps screen pixels to page units with integer
                    // division, so 250 at a zoom of 2 becomes 125 and -3 becomes -1 before it is
                    // clamped to 0.
                    x /= ZCanvasProperties.strokeZoom;
                    y /= ZCanvasProperties.strokeZoom;

                    if (x < 0)
                    {
                        x = 0;
                    }
                    if (y < 0)
                    {
                        y = 0;
                    }
                    if (x > canvasWidth)
                    {
                        x = canvasWidth;
                    }
                    if (y > canvasHeight)
                    {
                        y = canvasHeight;
                    }

                    // Swapping makes startX and startY the smaller edges, so the controller always
                    // gets the top-left corner first: a start of (100,80) released at (40,120)
                    // yields AddTriangle(40, 80, 100, 120).
                    if (x < startX)
                    {
                        this.tempX = startX;
                        startX = x;
                        x = tempX;
                    }
                    if (y < startY)
                    {
                        tempY = startY;
                        startY = y;
                        y = tempY;
                    }

                    controller.AddTriangle(startX, startY, x, y, Pen);
                }
                // Clearing the button stops Draw from painting the preview box once the triangle
                // has been added.
                this.mouseButton = MouseButtons.None;
                return false;
            }
        }

        public override void Draw(Graphics g, float zoom)
        {
            if (!this.isDrawn)
            {
                return;
            }

            if (tempX == 0 && tempY == 0)
            {
                return;
            }

            if (this.mouseButton == MouseButtons.Left)
            {
                using (Pen p = new Pen(Color.Red, 1.5f))
                {
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    p.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;

                    int x = startX;
                    int y = startY;
                    if (tempX < x) x = tempX;
                    if (tempY < y) y = tempY;
                    // The box is anchored at its smaller corner with absolute sizes and then
                    // scaled by zoom, so corners (10,20) and (4,30) at zoom 2 give a rectangle at
                    // (8,40) sized 12 by 20.
                    int w = Math.Abs(tempX - startX);
                    int h = Math.Abs(tempY - startY);

                    g.DrawRectangle(p, x * zoom, y * zoom, w * zoom, h * zoom);
                }
            }
        }

        public override ZCanvasState Copy()
        {
            ZCanvasStateTriangle c = new ZCanvasStateTriangle(canvasWidth, canvasHeight);
            return c;
        }

    }

}
