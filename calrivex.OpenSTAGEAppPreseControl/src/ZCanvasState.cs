/*
 * Abstract base for a mouse drawing tool on a zoomable canvas. MouseDown records the start point
 * and MouseMove records the current point, both divided by ZCanvasProperties.strokeZoom and so
 * kept in unzoomed canvas coordinates. getBounds scales those points by the drawing zoom to give
 * the screen area to repaint. Subclasses supply MouseUp, Draw and Copy.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public abstract class ZCanvasState
    {
        protected float canvasZoom = 1.0f;
        protected MouseButtons mouseButton;
        protected int canvasWidth;
        protected int canvasHeight;
        protected int startX;
        protected int startY;
        protected int tempX;
        protected int tempY;
        /// <summary>
        /// The last rectangle getBounds returned, kept so the next call can cover both the old and
        /// the new extent of the shape.
        /// </summary>
        protected Rectangle beforeBounds = new Rectangle();
        private ZCanvasPropertiesPen pen = null;
        /// <summary>
        /// False after a move that did not change the point, so getBounds can reuse beforeBounds.
        /// </summary>
        public bool isDrawn = true;
        public bool isDown = false;

        public ZCanvasState(int w, int h)
        {
            canvasWidth = w;
            canvasHeight = h;
        }
        public void SetCanvasSize(int w, int h)
        {
            canvasWidth = w;
            canvasHeight = h;
        }

        public abstract bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y);


        public abstract void Draw(Graphics g, float zoom);

        public float CanvasZoom { 
            set { canvasZoom = value; } 
        }

        public ZCanvasPropertiesPen Pen
        {
            get { return pen; }
            set { pen = value; }
        }

        public virtual Rectangle getBounds(float zoom) {
            if (!isDrawn) { 
                return beforeBounds; 
            }
            // No move has been recorded yet, so a 10x10 box centred on the start point is
            // returned.
            if (tempX == 0 && tempY == 0) {
                beforeBounds = new Rectangle((int)((float)startX * zoom) - 5, (int)((float)startY * zoom) - 5, 10, 10);
                return beforeBounds;
            }
            int x = startX;
            int y = startY;
            if (tempX < x) { x = tempX; }
            if (tempY < y) { y = tempY; }
            // Example: start (10,20), current (30,5), zoom 2 gives x=10, y=5 and the rectangle
            // (15, 5, 50, 40), with 5 pixels of margin on each side.
            Rectangle r = new Rectangle((int)((float)x*zoom) - 5, (int)((float)y*zoom) - 5, (int)(Math.Abs(tempX - startX) * zoom) + 10, (int)(Math.Abs(tempY - startY) * zoom) + 10);
            using (GraphicsPath gp = new GraphicsPath()) {
                gp.AddRectangle(beforeBounds);
                gp.AddRectangle(r);
                beforeBounds = r;
                // The path's bounds form the union of the previous and current rectangles, so the
                // area the shape just left is also repainted.
                return Rectangle.Round(gp.GetBounds());
            }
        }
        public virtual void MouseDown(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            mouseButton = mouse;
            if (mouseButton == MouseButtons.Left)
            {
                // Only the left button sets a start point, and the integer division discards any
                // remainder.
                startX = x/ZCanvasProperties.strokeZoom;
                startY = y/ZCanvasProperties.strokeZoom;
            }
        }
        public virtual Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x, int y)
        {           
            mouseButton = mouse;
            if (mouseButton == MouseButtons.Left)
            {
                x /= ZCanvasProperties.strokeZoom;
                y /= ZCanvasProperties.strokeZoom;
                // Keeps the point within 1..canvasWidth and 1..canvasHeight in unzoomed units.
                if (x < 1) { x = 1; }
                if (y < 1) { y = 1; }
                if (x > canvasWidth) { x = canvasWidth; }
                if (y > canvasHeight) { y = canvasHeight; }
                if (x == tempX && y == tempY)
                {
                    isDrawn = false;
                    return ZCanvasProperties.getShapeCursor();
                }
                isDrawn = true;
                tempX = x;
                tempY = y;
            }
            return ZCanvasProperties.getShapeCursor();
        }
        public abstract ZCanvasState Copy();
    }
}
