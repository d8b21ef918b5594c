/*
 * Handles freehand drawing with the current pen. Mouse down starts a stroke, moves add points, and
 * mouse up turns the stroke into a shape handed to the controller. Points are stored divided by
 * ZCanvasProperties.strokeZoom and clamped to the canvas width and height, while getBounds and
 * Draw multiply by the zoom they are given. During a drag, getBounds and Draw cover only the last
 * segment, so each repaint adds one piece of line instead of redrawing the whole stroke. Every
 * handler returns early when Pen is null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    /// <summary>
    /// Holds one stroke at a time in currentStroke; bounds records the box of the last finished
    /// stroke.
    /// </summary>
    [Serializable()]
    public class ZCanvasStatePen : ZCanvasState
    {
        protected Rectangle bounds;
        protected ZEvmetixCoordinates currentStroke = new ZEvmetixCoordinates();
        /// <summary>
        /// This is the starting width, replaced by Pen.PenWidth on each mouse down.
        /// </summary>
        protected float penWidth = ZCanvasProperties.widthList[1];
        public string pageAddress;

        public ZCanvasStatePen(int w, int h)
            : base(w, h)
        {
            // The page is fixed when the state is built, so later changes to CurrentPage do not
            // reach strokes from this instance.
            pageAddress = ZCanvasProperties.CurrentPage;
        }

        public override Rectangle getBounds(float zoom)
        {
            if (Pen == null || currentStroke == null || currentStroke.Stroke.Count == 0)
                return new Rectangle();

            // A single point gives a square of side 2 * penWidth around it, scaled; point (10, 20)
            // with penWidth 2 and zoom 1.5 gives X 12, Y 27 and a width and height of 6.
            if (currentStroke.Stroke.Count == 1)
            {
                PointF pos = currentStroke.Stroke[0];
                return new Rectangle((int)((pos.X - penWidth) * zoom), (int)((currentStroke.Stroke[0].Y - penWidth) * zoom), (int)(penWidth * 2 * zoom), (int)(penWidth * 2 * zoom));
            }
            else
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    System.Collections.Generic.List<PointF> pts = new System.Collections.Generic.List<PointF>(2);
                    // Only the last two points are measured, matching the single segment Draw
                    // paints, and the box is padded by penWidth on every side before scaling.
                    pts.Add(currentStroke.Stroke[currentStroke.Stroke.Count - 2]); pts.Add(currentStroke.Stroke[currentStroke.Stroke.Count - 1]);
                    path.AddCurve(pts.ToArray());
                    Rectangle strokeBounds = Rectangle.Round(path.GetBounds());
                    Rectangle ret = new Rectangle((int)((strokeBounds.X - penWidth) * zoom), (int)((strokeBounds.Y - penWidth) * zoom), (int)((strokeBounds.Width + penWidth * 2) * zoom), (int)((strokeBounds.Height + penWidth * 2) * zoom));
                    return ret;
                }
            }
        }

        public override void MouseDown(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            if (Pen == null)
                return;

            penWidth = Pen.PenWidth;

            mouseButton = mouse;

            if (mouseButton == MouseButtons.Left)
            {
                // Dividing by strokeZoom stores the point in stroke units; at strokeZoom 2, a
                // click at (100, 60) is stored as (50, 30).
                float posX = (float)x / ZCanvasProperties.strokeZoom;
                float posY = (float)y / ZCanvasProperties.strokeZoom;

                // Each left press starts a fresh coordinate set, tagged with the pen's ID and this
                // state's page.
                currentStroke = new ZEvmetixCoordinates(Pen.PenID, pageAddress);
                currentStroke.addPoint(new PointF(posX, posY));
            }
        }

        public override Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            if (Pen == null)
                return ZCanvasProperties.getPenCursor();

            mouseButton = mouse;

            if (mouseButton == MouseButtons.Left)
            {
                float posX = (float)x / ZCanvasProperties.strokeZoom;
                float posY = (float)y / ZCanvasProperties.strokeZoom;

                // Reads the last stored point, so it relies on MouseDown having begun the stroke.
                PointF prevPos = currentStroke.Stroke[currentStroke.Stroke.Count - 1];
                if (posX == prevPos.X && posY == prevPos.Y)
                {
                    // A repeat of the last point sets isDrawn false, so Draw paints nothing for
                    // this move.
                    isDrawn = false;
                    return ZCanvasProperties.getPenCursor();
                }

                isDrawn = true;
                // Clamping keeps points within 0 to canvasWidth and 0 to canvasHeight; the first
                // point from MouseDown is not clamped.
                if (posX < 0)
                    posX = 0;
                if (posY < 0)
                    posY = 0;
                if (posX > canvasWidth)
                    posX = canvasWidth;
                if (posY > canvasHeight)
                    posY = canvasHeight;
                currentStroke.addPoint(new PointF(posX, posY));
            }
            return ZCanvasProperties.getPenCursor();
        }

        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            if (Pen == null)
                return true;

            mouseButton = mouse;
            isDrawn = true;

            if (mouseButton == MouseButtons.Left && currentStroke != null && currentStroke.Stroke.Count > 0)
            {
                float posX = (float)x / ZCanvasProperties.strokeZoom;
                float posY = (float)y / ZCanvasProperties.strokeZoom;

                PointF prevPos = currentStroke.Stroke[currentStroke.Stroke.Count - 1];
                // The release point is added only if it differs from the last one. The stroke
                // therefore holds one point only when press and release matched, and then posX and
                // posY equal that point, which the single-point branch relies on.
                if (posX != prevPos.X || posY != prevPos.Y)
                {
                    if (posX < 0)
                        posX = 0;
                    if (posY < 0)
                        posY = 0;
                    if (posX > canvasWidth)
                        posX = canvasWidth;
                    if (posY > canvasHeight)
                        posY = canvasHeight;
                    currentStroke.addPoint(new PointF(posX, posY));
                }

                using (GraphicsPath path = new GraphicsPath())
                {

                    Rectangle BoundRect = new Rectangle();

                    if (currentStroke.Stroke.Count == 1)
                    {
                        // A dot gets a minsize square centred on it.
                        BoundRect.X = (int)(posX - CommonProperties.minsize / 2);
                        BoundRect.Y = (int)(posY - CommonProperties.minsize / 2);
                        BoundRect.Width = CommonProperties.minsize;
                        BoundRect.Height = CommonProperties.minsize;
                    }
                    else
                    {
                        path.AddCurve(currentStroke.Stroke.ToArray());
                        BoundRect = Rectangle.Round(path.GetBounds());

                        // A thin stroke is widened to minsize and shifted left by half the extra;
                        // width 4 with minsize 10 moves X left by 3, and integer division rounds
                        // down when the extra is odd.
                        if (BoundRect.Width < CommonProperties.minsize)
                        {
                            BoundRect.X = BoundRect.X - (CommonProperties.minsize - BoundRect.Width) / 2;
                            BoundRect.Width = CommonProperties.minsize;
                        }
                        if (BoundRect.Height < CommonProperties.minsize)
                        {
                            BoundRect.Y = BoundRect.Y - (CommonProperties.minsize - BoundRect.Height) / 2;
                            BoundRect.Height = CommonProperties.minsize;
                        }
                    }

                    bounds = new Rectangle(BoundRect.X, BoundRect.Y, BoundRect.Width, BoundRect.Height);
                    Size offset = new Size(BoundRect.Location.X, BoundRect.Location.Y);

                    // Points are made relative to the box's top-left corner, so a point at that
                    // corner becomes (0, 0) before the stroke goes to the controller with the box.
                    currentStroke.Stroke = currentStroke.Stroke.ConvertAll<PointF>(delegate (PointF pos) { return PointF.Subtract(pos, offset); });

                    controller.AddPen(BoundRect.Left, BoundRect.Top, BoundRect.Right, BoundRect.Bottom, Pen, currentStroke);

                    // Emptying the stroke leaves Draw and getBounds nothing to paint until the
                    // next press.
                    currentStroke.Stroke.Clear();
                }
            }
            mouseButton = MouseButtons.None;
            return true;
        }

        public override void Draw(Graphics g, float zoom)
        {
            if (isDrawn == false)
                return;
            if (currentStroke == null)
                return;
            if (Pen == null)
                return;
            if (!Pen.Visible)
                return;

            // The pen width is scaled by zoom so line thickness follows the view.
            using (Pen p = new Pen(Pen.PenColor, Pen.PenWidth * zoom))
            {
                p.DashStyle = Pen.PenDashStyle;
                p.StartCap = LineCap.Round; p.EndCap = LineCap.Round; p.LineJoin = LineJoin.Round;

                // The state is saved so the anti-alias setting does not carry over to later
                // drawing on the same Graphics.
                GraphicsState saveState = g.Save();

                g.SmoothingMode = SmoothingMode.AntiAlias;

                // ToArray returns a new array, so scaling it leaves the stored stroke in unzoomed
                // units.
                PointF[] vector = currentStroke.Stroke.ToArray();

                for (int i = 0; i < vector.Length; i++)
                {
                    vector[i].X = vector[i].X * zoom;
                    vector[i].Y = vector[i].Y * zoom;
                }

                if (vector.Length > 1)
                {
                    // Only the newest segment is drawn, matching the area getBounds reports.
                    g.DrawLine(p, vector[vector.Length - 2], vector[vector.Length - 1]);
                }
                else if (vector.Length == 1)
                {
                    PointF pos = vector[0];
                    float width = Pen.PenWidth * zoom;
                    // A single point has no segment to draw, so it is filled as a circle of
                    // diameter PenWidth * zoom.
                    g.FillEllipse(p.Brush, pos.X - (width / 2), pos.Y - (width / 2), width, width);
                }
                g.Restore(saveState);

            }
        }
        public override ZCanvasState Copy()
        {
            // The copy starts with an empty stroke and takes its page from CurrentPage at the time
            // of copying.
            ZCanvasStatePen temp = new ZCanvasStatePen(canvasWidth, canvasHeight);
            return temp;
        }
    }
}
