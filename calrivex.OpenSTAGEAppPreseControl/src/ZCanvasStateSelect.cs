/*
 * Select tool. A left press on a handle of the selection frame resizes or rotates, a press on a
 * shape (or inside the frame) selects it and moves the selection, and a press on empty canvas
 * starts a rubber band that selects every shape lying fully inside it on release. All the work
 * goes through ZShapeController, whose EndMove records the change for undo. Coordinates arrive
 * multiplied by ZCanvasProperties.strokeZoom like in the other states.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using calrivex.OpenSTAGEControl;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public class ZCanvasStateSelect : ZCanvasState
    {
        /// <summary>Handle under the press; C moves, Unknown draws the rubber band.</summary>
        private ZHandle.Position handle = ZHandle.Position.Unknown;

        public ZCanvasStateSelect(int w, int h)
            : base(w, h)
        { }

        public override void MouseDown(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            base.MouseDown(mouse, controller, x, y);
            if (mouseButton != MouseButtons.Left) return;
            tempX = startX;
            tempY = startY;
            handle = ZHandle.Position.Unknown;
            Cursor cur = Cursors.Default;
            // The frame only counts while shapes are selected (saving page data deselects them).
            if (controller.sRec != null && controller.getSelectedShapesCount() > 0)
            {
                handle = controller.sRec.isOver(startX, startY, ref cur);
            }
            if (handle == ZHandle.Position.Unknown && controller.Click(startX, startY))
            {
                handle = ZHandle.Position.C;
            }
            if (controller.sRec != null)
            {
                controller.sRec.BeforePointMoveResize();
            }
        }

        public override Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            Cursor cur = Cursors.Default;
            if (mouse != MouseButtons.Left || mouseButton != MouseButtons.Left)
            {
                if (controller.sRec != null)
                {
                    controller.sRec.isOver(x / ZCanvasProperties.strokeZoom, y / ZCanvasProperties.strokeZoom, ref cur);
                }
                return cur;
            }
            base.MouseMove(mouse, controller, x, y);
            if (!isDrawn || handle == ZHandle.Position.Unknown || controller.sRec == null)
            {
                return cur;
            }
            ZShapeHandles frame = controller.sRec;
            int dx = tempX - startX;
            int dy = tempY - startY;
            if (handle == ZHandle.Position.C)
            {
                controller.Move(-dx, -dy);
                frame.Move(-dx, -dy);
                return Cursors.Hand;
            }
            if (handle == ZHandle.Position.Rotate)
            {
                int before = frame.rotation;
                frame.Rotate((float)tempX, (float)tempY);
                controller.Rotate(frame.rotation - before);
                return Cursors.SizeAll;
            }
            if (frame.isLineObj)
            {
                // A line's two handles are its end points.
                if (controller.SelectedShape != null)
                {
                    controller.SelectedShape.ResizeLine(dx, dy, handle);
                    frame.ResizeLine(dx, dy, handle);
                }
                return cur;
            }
            Resize(controller, frame, dx, dy);
            return cur;
        }

        private void Resize(ZShapeController controller, ZShapeHandles frame, int dx, int dy)
        {
            float w = Math.Abs(frame.StartX1 - frame.StartX);
            float h = Math.Abs(frame.StartY1 - frame.StartY);
            if (w <= 0 || h <= 0) return;
            float newW = w, newH = h;
            ZHandle.Position anchor = handle;
            switch (handle)
            {
                case ZHandle.Position.TopLeft: newW = w - dx; newH = h - dy; anchor = ZHandle.Position.BottomRight; break;
                case ZHandle.Position.Top: newH = h - dy; anchor = ZHandle.Position.Bottom; break;
                case ZHandle.Position.TopRight: newW = w + dx; newH = h - dy; anchor = ZHandle.Position.BottomLeft; break;
                case ZHandle.Position.Left: newW = w - dx; anchor = ZHandle.Position.Right; break;
                case ZHandle.Position.Right: newW = w + dx; anchor = ZHandle.Position.Left; break;
                case ZHandle.Position.BottomLeft: newW = w - dx; newH = h + dy; anchor = ZHandle.Position.TopRight; break;
                case ZHandle.Position.Bottom: newH = h + dy; anchor = ZHandle.Position.Top; break;
                case ZHandle.Position.BottomRight: newW = w + dx; newH = h + dy; anchor = ZHandle.Position.TopLeft; break;
                default: return;
            }
            if (newW <= 0 || newH <= 0) return;
            // Adjust scales the shapes and keeps the anchor (the side opposite the handle) in place.
            Rectangle resized;
            if (controller.Adjust(newW / w, newH / h, anchor, out resized, canvasWidth, canvasHeight))
            {
                frame.setSize(resized.Left, resized.Top, resized.Right, resized.Bottom);
            }
        }

        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            if (mouseButton == MouseButtons.Left)
            {
                if (handle == ZHandle.Position.Unknown)
                {
                    controller.MultiSelect(Math.Min(startX, tempX), Math.Min(startY, tempY), Math.Max(startX, tempX), Math.Max(startY, tempY));
                    if (controller.sRec != null && controller.getSelectedShapesCount() > 1)
                    {
                        // The frame of several shapes is a rectangle around all of them, whatever the
                        // last selected shape is (a line's frame would be a line).
                        Rectangle r = controller.getSelectedBounds();
                        controller.sRec = new ZResizeRotateHandles(new ZRectangle(r.Left, r.Top, r.Right, r.Bottom, 1f, null) { isRotate = controller.isSelectedShapesRotate() });
                    }
                }
                else if (controller.sRec != null)
                {
                    controller.EndMove();
                }
            }
            mouseButton = MouseButtons.None;
            handle = ZHandle.Position.Unknown;
            return false;
        }

        public override Rectangle getBounds(float zoom)
        {
            return new Rectangle(0, 0, (int)(canvasWidth * zoom) + 1, (int)(canvasHeight * zoom) + 1);
        }

        public override void Draw(Graphics g, float zoom)
        {
            if (mouseButton != MouseButtons.Left || handle != ZHandle.Position.Unknown) return;
            using (Pen pen = new Pen(Color.Red, 1.5f))
            {
                pen.DashStyle = DashStyle.Dot;
                g.DrawRectangle(pen, Math.Min(startX, tempX) * zoom, Math.Min(startY, tempY) * zoom,
                    Math.Abs(tempX - startX) * zoom, Math.Abs(tempY - startY) * zoom);
            }
        }

        public override ZCanvasState Copy()
        {
            return new ZCanvasStateSelect(canvasWidth, canvasHeight);
        }
    }
}
