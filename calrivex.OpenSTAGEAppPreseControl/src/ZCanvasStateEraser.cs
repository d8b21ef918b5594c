/*
 * Eraser tool: while the left button is down, the shape under the pointer is selected through the
 * controller and deleted, one undo entry per erased shape. Coordinates arrive multiplied by
 * ZCanvasProperties.strokeZoom like in the other states.
 */
using System.Drawing;
using System.Windows.Forms;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public class ZCanvasStateEraser : ZCanvasState
    {
        public ZCanvasStateEraser(int w, int h)
            : base(w, h)
        { }

        private bool Erase(ZShapeController controller, int x, int y)
        {
            if (!controller.Click(x / ZCanvasProperties.strokeZoom, y / ZCanvasProperties.strokeZoom))
            {
                return false;
            }
            controller.DeleteSelected();
            return true;
        }

        public override void MouseDown(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            mouseButton = mouse;
            if (mouseButton == MouseButtons.Left)
            {
                Erase(controller, x, y);
            }
        }

        public override Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            mouseButton = mouse;
            // Only a move that erased something asks the canvas to repaint.
            isDrawn = mouseButton == MouseButtons.Left && Erase(controller, x, y);
            return ZCanvasProperties.eraserCorsor;
        }

        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            mouseButton = MouseButtons.None;
            return false;
        }

        public override Rectangle getBounds(float zoom)
        {
            return new Rectangle(0, 0, (int)(canvasWidth * zoom) + 1, (int)(canvasHeight * zoom) + 1);
        }

        public override void Draw(Graphics g, float zoom)
        {
        }

        public override ZCanvasState Copy()
        {
            return new ZCanvasStateEraser(canvasWidth, canvasHeight);
        }
    }
}
