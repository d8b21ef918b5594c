/*
 * Draws line, rectangle and ellipse shapes and their resize and rotate handles on a Windows Forms
 * canvas, and limits which types page data may deserialize into. Each shape keeps two corner
 * points (X,Y) and (X1,Y1) in image units. Draw maps each point to the screen as (coordinate + dx)
 * * zoom, and GetBounds returns the screen box for the same mapping. GetStartBounds does the same
 * for the Start coordinates. DrawBase draws from the separate baseX..baseY1 fields with no offset
 * or zoom. ZResizeRotateHandles wraps a shape and builds its handle list from the shape's
 * isLineObj and isRotate flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;

using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGEControl
{
    #region ZLine
    /// <summary>
    /// A straight segment from (X,Y) to (X1,Y1). A zero-length segment is drawn as a small circle,
    /// and its end caps can be arrows.
    /// </summary>
    [Serializable]
    public class ZLine : ZShape
    {
        #region public field

        /// <summary>
        /// Cap style for the start and end point. The constructor sets both to Custom. Draw and
        /// DrawBase replace ArrowAnchor with a 3x3 unfilled AdjustableArrowCap, and getBounds uses
        /// a wider band unless both caps are Flat.
        /// </summary>
        public LineCap starCap;
        public LineCap endCap;
        #endregion

        #region constructor

        /// <summary>
        /// Setting isLineObj to true makes ZResizeRotateHandles give this shape only its two end
        /// handles. isRotate is false, so no rotate handle is built for it.
        /// </summary>
        public ZLine(int x, int y, int x1, int y1, float baseZoom, string pageAddr)
            : base(ZShape.ZShapeType.Line)
        {
            X = x;
            Y = y;
            X1 = x1;
            Y1 = y1;
            imageZoom100per = baseZoom;
            pageAddress = pageAddr;
            isLineObj = true;
            starCap = LineCap.Custom;
            endCap = LineCap.Custom;
            BeforePointMoveResize();
            isRotate = false;
        }
        #endregion

        #region implementation public method

        #region GetBounds

        public override RectangleF GetBounds(int dx, int dy, float zoom)
        {
            return getBounds(dx, dy, zoom, X, Y, X1, Y1);
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return getBounds(dx, dy, zoom, StartX, StartY, StartX1, StartY1);
        }

        /// <summary>
        /// Builds the segment, turns it flat by rotating it by its negative angle about the
        /// midpoint, and adds a band around it sized from penWidth. It then rotates back, offsets
        /// and scales, and returns the box of the result. Worked example: (0,0)-(10,0) with
        /// penWidth 2 and non-Flat caps gives band points (0,-4) to (12,4), so a box of x 0..12, y
        /// -4..4. With dx 5 and zoom 2 this becomes x 10..34, y -8..8.
        /// </summary>
        private RectangleF getBounds(int dx, int dy, float zoom, int bX, int bY, int bX1, int bY1)
        {
            float minX, maxX, minY, maxY;
            minX = bX;
            maxX = bX1;
            minY = bY;
            maxY = bY1;

            if (bX > bX1)
            {
                minX = bX1;
                maxX = bX;
            }
            if (bY > bY1)
            {
                minY = bY1;
                maxY = bY;
            }

            float dRotationAngle;
            // Atan2 gives the direction of the segment in degrees from the unsorted points. Screen
            // y grows downward, so a positive angle means the line points down and to the right.
            dRotationAngle = (float)(Math.Atan2(bY1 - bY, bX1 - bX) * 180.0 / Math.PI);

            // The half spans use integer division before the cast, so odd spans truncate: 0 to 5
            // gives a midpoint of 2.
            PointF rotationPoint = new PointF((float)(bX + (bX1 - bX) / 2), (float)(bY + (bY1 - bY) / 2));

            using (GraphicsPath path = new GraphicsPath())
            {
                using (Matrix mtx = new System.Drawing.Drawing2D.Matrix())
                {
                    path.AddLine(minX, minY, maxX, maxY);
                    mtx.RotateAt(-dRotationAngle, rotationPoint);
                    path.Transform(mtx);
                    // PathPoints[0] and [1] stay at the flattened segment's ends, because later
                    // AddLine calls only append. With any non-Flat cap the band reaches penWidth*2
                    // to each side and one penWidth past the end. With Flat caps it reaches half
                    // the pen width plus one unit.
                    if (starCap != LineCap.Flat || endCap != LineCap.Flat)
                    {
                        path.AddLine(path.PathPoints[0].X, path.PathPoints[0].Y - penWidth * 2, path.PathPoints[1].X + penWidth, path.PathPoints[1].Y + penWidth * 2);
                        path.AddLine(path.PathPoints[0].X, path.PathPoints[0].Y + penWidth * 2, path.PathPoints[1].X + penWidth, path.PathPoints[1].Y - penWidth * 2);
                    }
                    else
                    {
                        path.AddLine(path.PathPoints[0].X, path.PathPoints[0].Y - penWidth / 2, path.PathPoints[1].X + 1, path.PathPoints[1].Y + penWidth / 2 + 1);
                        path.AddLine(path.PathPoints[0].X, path.PathPoints[0].Y + penWidth / 2, path.PathPoints[1].X + 1, path.PathPoints[1].Y - penWidth / 2 - 1);
                    }
                }

                using (Matrix mtx2 = new Matrix())
                {
                    mtx2.RotateAt(dRotationAngle, rotationPoint);
                    // With Append order the path is rotated back, then shifted by dx,dy, and only
                    // then scaled. This gives (p + d) * zoom, the same mapping Draw uses.
                    mtx2.Translate(dx, dy, MatrixOrder.Append);
                    mtx2.Scale(zoom, zoom, MatrixOrder.Append);
                    path.Transform(mtx2);
                    return path.GetBounds();

                }
            }
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the segment with the scaled pen, dash style and caps. When Selected, a dashed
        /// outline goes underneath and the segment is redrawn lighter through Trasparency(…,120)
        /// and one unit wider.
        /// </summary>
        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            if (!Visible) return;
            using (Pen p = new Pen(penColor, ScaledPenWidth(zoom)))
            {
                // One cap object serves both ends. It and the pen are disposed when the using
                // blocks end, after drawing.
                using (AdjustableArrowCap cp = new AdjustableArrowCap(3, 3, false))
                {

                    if (starCap == LineCap.ArrowAnchor)
                    {
                        p.StartCap = LineCap.Custom;
                        p.CustomStartCap = cp;
                    }
                    else
                    {
                        p.StartCap = this.starCap;
                    }

                    if (endCap == LineCap.ArrowAnchor)
                    {
                        p.EndCap = LineCap.Custom;
                        p.CustomEndCap = cp;
                    }
                    else
                    {
                        p.EndCap = this.endCap;
                    }
                    p.Color = penColor;
                    p.DashStyle = penDashStyle;

                    // When both points are the same, a line has no length, so a 3x3 ellipse at the
                    // point stands in for it. That size is not multiplied by zoom.
                    if (X == X1 && Y == Y1)
                    {
                        if (Selected)
                        {
                            using (Pen p2 = new Pen(CommonProperties.SELECTCOLOR, CommonProperties.SELECTWIDTH))
                            {
                                p2.DashStyle = DashStyle.Dash;
                                g.DrawEllipse(p2, (X + dx) * zoom, (Y + dy) * zoom, 3, 3);
                            }
                            p.Color = Trasparency(p.Color, 120);
                            p.Width += 1;
                        }
                        g.DrawEllipse(p, (X + dx) * zoom, (Y + dy) * zoom, 3, 3);
                    }
                    else
                    {
                        if (Selected)
                        {
                            // The outline for a selected segment uses a fixed blue 1.5 pen, unlike
                            // the SELECTCOLOR pen used for the zero-length case.
                            using (Pen p2 = new Pen(Color.Blue, 1.5f))
                            {
                                p2.DashStyle = DashStyle.Dash;
                                g.DrawLine(p2, (X + dx) * zoom, (Y + dy) * zoom, (X1 + dx) * zoom, (Y1 + dy) * zoom);
                            }
                            p.Color = Trasparency(p.Color, 120);
                            p.Width += 1;
                        }
                        // If GDI+ throws on DrawLine, the message is traced and the line is drawn
                        // again with its end nudged by one unit along the shorter axis. For
                        // (0,0)-(0,10) the horizontal span 0 is <= 10, so ax = 1 and the end x
                        // moves by one.
                        try
                        {
                            g.DrawLine(p, (X + dx) * zoom, (Y + dy) * zoom, (X1 + dx) * zoom, (Y1 + dy) * zoom);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine("DrawLine :" + ex.Message);
                            int ay = 0;
                            int ax = 0;
                            if (Math.Abs(this.X1 - this.X) <= Math.Abs(this.Y1 - this.Y))
                                ax = 1;
                            else
                                ay = 1;
                            g.DrawLine(p, (X + dx) * zoom, (Y + dy) * zoom, (X1 + dx) * zoom + ax, (Y1 + dy) * zoom + ay);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the same segment from the base coordinates as given, with no offset, zoom or
        /// selection styling. The pen width is scaled by penZoom.
        /// </summary>
        public override void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
            using (Pen p = new Pen(penColor, ScaledPenWidth(penZoom)))
            {
                using (AdjustableArrowCap cp = new AdjustableArrowCap(3, 3, false))
                {
                    if (starCap == LineCap.ArrowAnchor)
                    {
                        p.StartCap = LineCap.Custom;
                        p.CustomStartCap = cp;
                    }
                    else
                    {
                        p.StartCap = this.starCap;
                    }

                    if (endCap == LineCap.ArrowAnchor)
                    {
                        p.EndCap = LineCap.Custom;
                        p.CustomEndCap = cp;
                    }
                    else
                    {
                        p.EndCap = this.endCap;
                    }

                    p.Color = this.penColor;
                    p.DashStyle = this.penDashStyle;

                    if (baseX == baseX1 && baseY == baseY1)
                        g.DrawEllipse(p, baseX, baseY, 3, 3);
                    else
                        g.DrawLine(p, baseX, baseY, baseX1, baseY1);
                }
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Copies through the constructor, so the constructor's defaults and its
        /// BeforePointMoveResize call run first. The initializer then overwrites them, and the copy
        /// keeps the same guid as the source.
        /// </summary>
        public override ZShape Copy()
        {
            return new ZLine(this.X, this.Y, this.X1, this.Y1, imageZoom100per, pageAddress)
            {
                ipAddress = ipAddress,
                insertDate = insertDate,
                guid = guid,
                Attribute = Attribute,
                penDashStyle = penDashStyle,
                penColor = penColor,
                penWidth = penWidth,
                fillColor = fillColor,
                fillType = fillType,
                isLineObj = isLineObj,
                showBorder = showBorder,
                starCap = starCap,
                endCap = endCap,
                penID=penID
            };
        }
        #endregion
        #endregion

        /// <summary>
        /// Only another ZLine supplies caps. For any other source the caps stay as they were.
        /// </summary>
        protected override void CopyFromImpl(ZShape from)
        {
            if (from is ZLine)
            {
                starCap = (from as ZLine).starCap;
                endCap = (from as ZLine).endCap;
            }
        }
    }
    #endregion

    #region ZRotateHandle
    /// <summary>
    /// Rotate handle for a shape. Its box sits 25 units from the shape centre, in the direction
    /// given by the shape's rotation, with a circle and dashed line drawn back to the centre.
    /// </summary>
    [Serializable]
    class ZRotateHandle : ZHandle
    {
        /// <summary>
        /// Half the side of the handle box, taken from CommonProperties when the object is created.
        /// RePosition makes the box 2 * handleSize square.
        /// </summary>
        private int handleSize = CommonProperties.handlesize;

        public ZRotateHandle(ZShape s)
            : base(s, ZHandle.Position.Rotate)
        {
        }

        /// <summary>
        /// Rotates p about the origin by RotAng degrees using the standard sin/cos formula. Because
        /// screen y grows downward, positive angles turn clockwise on screen. Example: (0,-25) at
        /// 90 degrees becomes (25,0).
        /// </summary>
        protected PointF RotatePoint(PointF p, int RotAng)
        {
            // 角度ラジアンに変換
            double rad = RotAng * Math.PI / (double)180;
            // 回転変換後の座標を求める
            double sin = Math.Sin(rad);
            double cos = Math.Cos(rad);
            float resultX = (float)((double)p.X * cos - (double)p.Y * sin);
            float resultY = (float)((double)p.Y * cos + (double)p.X * sin);
            return new PointF(resultX, resultY);
        }

        /// <summary>
        /// Places the handle box so that its centre is the shape's centre plus (0,-25) rotated by
        /// the shape's angle. Worked example: shape (0,0)-(100,50) at rotation 0 gives x = 50 and y
        /// = 25 - 25 = 0. So X = 50 - handleSize and Y = -handleSize, which centres the box on the
        /// top edge at (50,0). The half spans are integer divisions.
        /// </summary>
        public override void RePosition(ZShape s)
        {
            float x;
            float y = 0;

            x = (s.X1 - s.X) / 2;
            y = (s.Y1 - s.Y) / 2;
            PointF p = new PointF(0, -25);
            PointF p2 = RotatePoint(p, s.GetRotation());
            x += p2.X;
            y += p2.Y;
            X = s.X + (int)x - handleSize;
            Y = s.Y + (int)y - handleSize;

            // The angle is stored so that Draw can rotate its offset the same way without the
            // shape.
            rotation = s.GetRotation();

            this.X1 = this.X + handleSize * 2;
            this.Y1 = this.Y + handleSize * 2;
        }

        #region GetBounds

        /// <summary>
        /// Both methods return an empty rectangle at the origin, not the area of the handle box.
        /// </summary>
        public override RectangleF GetBounds(int dx, int dy, float zoom)
        {
            return new RectangleF();
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return new RectangleF();
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the box as a translucent black square with a white border. It then draws a circle
        /// at the box centre plus (0,25) rotated by the stored angle, and a dashed line from the
        /// box centre to that circle. Since RePosition used (0,-25), the two offsets cancel and the
        /// circle lands on the shape centre. With the 90-degree example, the box centre (75,25)
        /// minus 25 in x gives (50,25).
        /// </summary>
        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            using (SolidBrush b = new SolidBrush(Color.Black))
            {
                b.Color = Trasparency(Color.Black, 80);
                using (Pen p = new Pen(Color.White))
                {
                    using (Pen p2 = new Pen(Color.Blue, 1.5f))
                    {
                        p2.DashStyle = DashStyle.Dash;

                        RectangleF rotateBounds = new RectangleF((X + dx) * zoom, (Y + dy) * zoom, (X1 - X) * zoom, (Y1 - Y) * zoom);
                        // The box is 2 * handleSize * zoom wide, so at zoom 0.5 or less it is
                        // enlarged by handleSize / 2 on each side. That value uses integer
                        // division.
                        if (rotateBounds.Width <= handleSize)
                            rotateBounds.Inflate(handleSize / 2, handleSize / 2);

                        g.FillRectangle(b, rotateBounds);
                        g.DrawRectangle(p, System.Drawing.Rectangle.Round(rotateBounds));

                        //中心から25点離れたところの点を回転した後の点
                        float x = 0;
                        float y = 0;

                        // These are half the box size, which equals handleSize, so (X + x, Y + y)
                        // is the box centre.
                        x = (X1 - X) / 2;
                        y = (Y1 - Y) / 2;
                        PointF fp = new PointF(0, 25);
                        PointF rotatePosition = RotatePoint(fp, this.rotation);
                        rotatePosition.X += X - handleSize;
                        rotatePosition.Y += Y - handleSize;

                        g.FillEllipse(b, (rotatePosition.X + x + dx) * zoom, (rotatePosition.Y + y + dy) * zoom, handleSize * 2 * zoom, handleSize * 2 * zoom);
                        g.DrawEllipse(p, (rotatePosition.X + x + dx) * zoom, (rotatePosition.Y + y + dy) * zoom, handleSize * 2 * zoom, handleSize * 2 * zoom);
                        g.DrawLine(p2, (X + x + dx) * zoom, (Y + y + dy) * zoom, (rotatePosition.X + x + handleSize + dx) * zoom, (rotatePosition.Y + y + handleSize + dy) * zoom);
                    }
                }
            }
        }

        public override void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
        }
        #endregion
    }
    #endregion

    #region ZRectangle
    /// <summary>
    /// An axis-aligned rectangle between the two corners, rotated on screen about its centre by
    /// Rotation. It can be filled with a solid or hatch brush.
    /// </summary>
    [Serializable]
    public class ZRectangle : ZShape
    {
        /// <summary>
        /// Angle in degrees passed to Matrix.RotateAt, with the rectangle's centre as the pivot.
        /// The same value is shown to property grids through the Description attribute.
        /// </summary>
        [Description("回転角度")]
        public int Rotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }

        #region constructor

        /// <summary>
        /// Setting isRotate to true makes ZResizeRotateHandles add a rotate handle. The rectangle
        /// starts unrotated and with its border shown.
        /// </summary>
        public ZRectangle(int x, int y, int x1, int y1, float baseZoom, string pageAddr)
            : base(ZShape.ZShapeType.Rectangle)
        {
            X = x;
            Y = y;
            X1 = x1;
            Y1 = y1;

            imageZoom100per = baseZoom;
            pageAddress = pageAddr;
            BeforePointMoveResize();


            isRotate = true;

            Rotation = 0;
            showBorder = true;
        }
        #endregion

        #region implementation public method

        #region GetBounds

        public override RectangleF GetBounds(int dx, int dy, float zoom)
        {
            return getBounds(dx, dy, zoom, X, Y, X1, Y1);
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return getBounds(dx, dy, zoom, StartX, StartY, StartX1, StartY1);
        }

        /// <summary>
        /// Sorts the corners, maps the box to the screen and, when rotation is positive, adds a
        /// rotated copy so that the result covers both. An angle of zero or below returns the
        /// unrotated box. Example: (0,0)-(100,50) at 90 degrees, dx = dy = 0 and zoom 1 rotates
        /// about (50,25) to x 25..75, y -25..75, so the result is x 0..100, y -25..75.
        /// </summary>
        private RectangleF getBounds(int dx, int dy, float zoom, int bX, int bY, int bX1, int bY1)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                float fX, fY;
                fX = bX;
                fY = bY;

                if (bX > bX1)
                {
                    fX = bX1;
                }
                if (bY > bY1)
                {
                    fY = bY1;
                }

                path.AddRectangle(new RectangleF((fX + dx) * zoom, (fY + dy) * zoom, Math.Abs(bX1 - bX) * zoom, Math.Abs(bY1 - bY) * zoom));

                if (rotation > 0)
                {

                    using (GraphicsPath path2 = new GraphicsPath())
                    {
                        using (Matrix mtx = new Matrix())
                        {

                            path2.AddRectangle(new RectangleF((fX + dx) * zoom, (fY + dy) * zoom, Math.Abs(bX1 - bX) * zoom, Math.Abs(bY1 - bY) * zoom));
                            // The pivot uses the unsorted corners plus half the signed span, so
                            // reversed corners still give the centre. The integer halving drops
                            // the odd unit.
                            mtx.RotateAt(Rotation, new PointF((bX + dx + (bX1 - bX) / 2) * zoom, (bY + dy + (bY1 - bY) / 2) * zoom));
                            path2.Transform(mtx);
                            path.AddPath(path2, false);
                        }
                    }
                }

                return path.GetBounds();
            }
        }
        #endregion

        #region Draw

        /// <summary>
        /// The dashed selection outline is the unrotated box, while the shape itself is rotated.
        /// fillType 0 draws only the border, and 1 fills with GetFillBrush. Any other value fills
        /// with the hatch brush, and in both fill cases the border is drawn on top only when
        /// showBorder is set.
        /// </summary>
        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            if (!Visible) return;
            using (Pen p = new Pen(penColor, ScaledPenWidth(zoom)))
            {
                p.DashStyle = this.penDashStyle;
                if (Selected)
                {
                    using (Pen p2 = new Pen(CommonProperties.SELECTCOLOR, CommonProperties.SELECTWIDTH))
                    {
                        p2.DashStyle = DashStyle.Dash;
                        g.DrawRectangle(p2, (X + dx) * zoom, (Y + dy) * zoom, (X1 - X) * zoom, (Y1 - Y) * zoom);
                    }
                    p.Color = Trasparency(p.Color, 120);
                    p.Width += 1;
                }
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddRectangle(new RectangleF((X + dx) * zoom, (Y + dy) * zoom, (X1 - X) * zoom, (Y1 - Y) * zoom));
                    using (Matrix mtx = new System.Drawing.Drawing2D.Matrix())
                    {
                        // Rotating about the centre keeps the shape in place as the angle changes.
                        // This pivot uses integer halving, unlike DrawBase.
                        mtx.RotateAt(Rotation, new PointF((X + dx + (X1 - X) / 2) * zoom, (Y + dy + (Y1 - Y) / 2) * zoom));
                        path.Transform(mtx);
                    }

                    if (fillType == 0)
                        g.DrawPath(p, path);
                    else if (fillType == 1)
                    {
                        using (System.Drawing.Brush fillBrush = GetFillBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                    else
                    {
                        using (HatchBrush fillBrush = this.getFillHatchBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws from the base coordinates with no offset, zoom or selection styling. It uses the
        /// same fill rules as Draw and halves the spans in float for the pivot.
        /// </summary>
        public override void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
            using (Pen p = new Pen(penColor, ScaledPenWidth(penZoom)))
            {
                p.DashStyle = this.penDashStyle;
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddRectangle(new RectangleF(baseX, baseY, baseX1 - baseX, baseY1 - baseY));
                    using (Matrix mtx = new System.Drawing.Drawing2D.Matrix())
                    {
                        mtx.RotateAt(Rotation, new PointF(baseX + (baseX1 - baseX) / 2f, baseY + (baseY1 - baseY) / 2f));
                        path.Transform(mtx);
                    }

                    if (fillType == 0)
                        g.DrawPath(p, path);
                    else if (fillType == 1)
                    {
                        using (System.Drawing.Brush fillBrush = GetFillBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                    else
                    {
                        using (HatchBrush fillBrush = this.getFillHatchBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                }
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Unlike the line copy, this also carries the rotation and the hatch style and
        /// transparency.
        /// </summary>
        public override ZShape Copy()
        {
            return new ZRectangle(this.X, this.Y, this.X1, this.Y1, imageZoom100per, pageAddress)
            {
                ipAddress = ipAddress,
                insertDate = insertDate,
                guid = guid,
                Attribute = Attribute,
                penColor = penColor,
                penWidth = penWidth,
                penDashStyle = penDashStyle,
                fillColor = fillColor,
                fillType = fillType,
                fillHatchStyle = fillHatchStyle,
                hatchTransparency = hatchTransparency,
                isLineObj = isLineObj,
                Rotation = Rotation,
                showBorder = showBorder,
                penID=penID
            };
        }
        #endregion
        #endregion

        /// <summary>
        /// Adds nothing beyond what the caller of CopyFromImpl copies.
        /// </summary>
        protected override void CopyFromImpl(ZShape from)
        {
        }
    }
    #endregion

    #region ZResizeRotateHandles

    /// <summary>
    /// Shape that holds the handles of another shape and draws them with a red outline of that
    /// shape. Its handles are built once, in the constructor.
    /// </summary>
    [Serializable]
    public class ZResizeRotateHandles : ZShapeHandles
    {
        /// <summary>
        /// Captured from the wrapped shape at construction. Later visibility changes on that shape
        /// do not reach this object.
        /// </summary>
        private bool hVisible = true;

        public ZResizeRotateHandles(ZShape s)
            : base(s)
        {
            Init();
            hVisible = s.Visible;
        }

        /// <summary>
        /// Reads isLineObj and isRotate on this object, so the values taken through base(s) decide
        /// the handle set. A line gets only TopLeft and BottomRight, and its type is changed to
        /// LineHandles. Any other shape gets eight resize handles, with the rotate handle inserted
        /// after Top when isRotate is true.
        /// </summary>
        private void Init()
        {
            if (this.isLineObj)
            {
                shapeType = ZShape.ZShapeType.LineHandles;
            }

            handles.Add((new ZResizeHandle(this, ZHandle.Position.TopLeft)));
            handles.Add((new ZResizeHandle(this, ZHandle.Position.BottomRight)));

            if (!this.isLineObj)
            {
                handles.Add((new ZResizeHandle(this, ZHandle.Position.Top)));
                if (isRotate)
                    handles.Add((new ZRotateHandle(this)));
                handles.Add((new ZResizeHandle(this, ZHandle.Position.TopRight)));
                handles.Add((new ZResizeHandle(this, ZHandle.Position.Right)));
                handles.Add((new ZResizeHandle(this, ZHandle.Position.Bottom)));
                handles.Add((new ZResizeHandle(this, ZHandle.Position.BottomLeft)));
                handles.Add((new ZResizeHandle(this, ZHandle.Position.Left)));
            }
        }

        #region GetBounds

        public override RectangleF GetBounds(int dx, int dy, float zoom)
        {
            return new RectangleF();
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return new RectangleF();
        }
        #endregion

        #region Draw

        /// <summary>
        /// base.Draw runs first, then a 4-unit translucent red outline follows. A line gets its
        /// segment, and any other shape gets its sorted, unrotated bounding box.
        /// </summary>
        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            if (!hVisible) return;
            base.Draw(g, dx, dy, zoom);

            using (Pen p = new Pen(Color.FromArgb(120, Color.Red), 4))
            {
                if (this.isLineObj)
                {
                    g.DrawLine(p, (X + dx) * zoom, (Y + dy) * zoom, (X1 + dx) * zoom, (Y1 + dy) * zoom);
                }
                else
                {
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        int minX, minY;
                        minX = X;
                        minY = Y;
                        if (X > X1)
                        {
                            minX = X1;
                        }
                        if (Y > Y1)
                        {
                            minY = Y1;
                        }
                        path.AddRectangle(new RectangleF((minX + dx) * zoom, (minY + dy) * zoom, Math.Abs(X1 - X) * zoom, Math.Abs(Y1 - Y) * zoom));
                        g.DrawPath(p, path);
                    }
                }
            }
        }

        public override void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
        }
        #endregion
    }
    #endregion

    #region ZCircle
    /// <summary>
    /// Ellipse inscribed in the box between the two corners and rotated about its centre by
    /// rotation. Its bounds, fill and copy rules match ZRectangle.
    /// </summary>
    [Serializable]
    public class ZCircle : ZShape
    {
        #region constructor

        /// <summary>
        /// Sets isRotate to true, so the handle set includes a rotate handle. The border is shown
        /// by default.
        /// </summary>
        public ZCircle(int x, int y, int x1, int y1, float baseZoom, string pageAddr)
            : base(ZShape.ZShapeType.Circle)
        {
            X = x;
            Y = y;
            X1 = x1;
            Y1 = y1;

            imageZoom100per = baseZoom;
            pageAddress = pageAddr;
            BeforePointMoveResize();

            isRotate = true;
            showBorder = true;
        }
        #endregion

        #region implementation public method

        #region GetBounds

        public override RectangleF GetBounds(int dx, int dy, float zoom)
        {
            return getBounds(dx, dy, zoom, X, Y, X1, Y1);
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return getBounds(dx, dy, zoom, StartX, StartY, StartX1, StartY1);
        }

        /// <summary>
        /// Uses the rectangle's box, not the ellipse outline, so the result can be larger than the
        /// ellipse. A positive rotation adds the rotated box and returns the union of both.
        /// </summary>
        private RectangleF getBounds(int dx, int dy, float zoom, int bX, int bY, int bX1, int bY1)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                float fX, fY;
                fX = bX;
                fY = bY;

                if (bX > bX1)
                {
                    fX = bX1;
                }
                if (bY > bY1)
                {
                    fY = bY1;
                }

                path.AddRectangle(new RectangleF((fX + dx) * zoom, (fY + dy) * zoom, Math.Abs(bX1 - bX) * zoom, Math.Abs(bY1 - bY) * zoom));

                if (rotation > 0)
                {
                    using (GraphicsPath path2 = new GraphicsPath())
                    {
                        using (Matrix mtx = new Matrix())
                        {
                            path2.AddRectangle(new RectangleF((fX + dx) * zoom, (fY + dy) * zoom, Math.Abs(bX1 - bX) * zoom, Math.Abs(bY1 - bY) * zoom));
                            mtx.RotateAt(rotation, new PointF((bX + dx + (bX1 - bX) / 2) * zoom, (bY + dy + (bY1 - bY) / 2) * zoom));
                            path2.Transform(mtx);
                            path.AddPath(path2, false);
                        }
                    }

                }

                return path.GetBounds();
            }
        }
        #endregion

        #region Draw
        /// <summary>
        /// Same flow as the rectangle's Draw, with AddEllipse building the path. The selection
        /// outline is still the unrotated box.
        /// </summary>
        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            if (!Visible) return;
            using (Pen p = new Pen(penColor, ScaledPenWidth(zoom)))
            {
                p.DashStyle = this.penDashStyle;
                if (Selected)
                {
                    using (Pen p2 = new Pen(CommonProperties.SELECTCOLOR, CommonProperties.SELECTWIDTH))
                    {
                        p2.DashStyle = DashStyle.Dash;
                        g.DrawRectangle(p2, (X + dx) * zoom, (Y + dy) * zoom, (X1 - X) * zoom, (Y1 - Y) * zoom);
                    }
                    p.Color = Trasparency(p.Color, 120);
                    p.Width += 1;
                }
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddEllipse(new RectangleF((X + dx) * zoom, (Y + dy) * zoom, (X1 - X) * zoom, (Y1 - Y) * zoom));
                    using (Matrix mtx = new System.Drawing.Drawing2D.Matrix())
                    {
                        mtx.RotateAt(rotation, new PointF((X + dx + (X1 - X) / 2) * zoom, (Y + dy + (Y1 - Y) / 2) * zoom));
                        path.Transform(mtx);
                    }

                    if (fillType == 0)
                        g.DrawPath(p, path);
                    else if (fillType == 1)
                    {
                        using (System.Drawing.Brush fillBrush = GetFillBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                    else
                    {
                        using (HatchBrush fillBrush = this.getFillHatchBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ellipse from the base coordinates, with a float pivot and the same fillType and
        /// showBorder rules as Draw.
        /// </summary>
        public override void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
            using (Pen p = new Pen(penColor, ScaledPenWidth(penZoom)))
            {
                p.DashStyle = this.penDashStyle;
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddEllipse(new RectangleF(baseX, baseY, baseX1 - baseX, baseY1 - baseY));
                    using (Matrix mtx = new System.Drawing.Drawing2D.Matrix())
                    {
                        mtx.RotateAt(rotation, new PointF(baseX + (baseX1 - baseX) / 2f, baseY + (baseY1 - baseY) / 2f));
                        path.Transform(mtx);
                    }

                    if (fillType == 0)
                        g.DrawPath(p, path);
                    else if (fillType == 1)
                    {
                        using (System.Drawing.Brush fillBrush = GetFillBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                    else
                    {
                        using (HatchBrush fillBrush = this.getFillHatchBrush())
                        {
                            g.FillPath(fillBrush, path);
                            if (showBorder)
                                g.DrawPath(p, path);
                        }
                    }
                }
            }
        }
        #endregion

        #region Copy

        /// <summary>
        /// 指定したオブジェクトのコピーを作成します。
        /// </summary>
        public override ZShape Copy()
        {
            // Copies rotation through the field, since ZCircle has no Rotation property of its
            // own.
            return new ZCircle(this.X, this.Y, this.X1, this.Y1, imageZoom100per, pageAddress)
            {
                ipAddress = ipAddress,
                insertDate = insertDate,
                guid = guid,
                Attribute = Attribute,
                penColor = penColor,
                penWidth = penWidth,
                penDashStyle = penDashStyle,
                fillColor = fillColor,
                fillType = fillType,
                fillHatchStyle = fillHatchStyle,
                hatchTransparency = hatchTransparency,
                isLineObj = isLineObj,
                rotation = rotation,
                showBorder = showBorder,
                penID=penID
            };
        }
        #endregion

        #endregion

        protected override void CopyFromImpl(ZShape from)
        {
        }
    }
    #endregion

    /// <summary>
    /// Limits the types a serialization formatter may create to shape data. Resolving a name
    /// outside that set throws, which stops the whole deserialization.
    /// </summary>
    public class ShapeListDeserializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type retType = null;
            // Type.GetType returns null when the assembly-qualified name cannot be resolved. That
            // case is refused the same way as a disallowed type.
            retType = Type.GetType(
                string.Format("{0}, {1}", typeName, assemblyName));
            // Page data holds only shapes, their drawing values and lists of them; any other type
            // is refused instead of being created.
            if (retType == null || !IsShapeDataType(retType))
            {
                throw new SerializationException("Not shape data: " + typeName);
            }
            return retType;
        }

        /// <summary>
        /// Accepts a type from ZShape's assembly or from the assembly that holds Color, any enum,
        /// or a value type from the core library such as int, float or Guid. Example:
        /// List&lt;ZLine&gt; is checked through ZLine, which is in ZShape's assembly, so it is
        /// accepted.
        /// </summary>
        private static bool IsShapeDataType(Type type)
        {
            // Checks List<T> through its element type, so nested lists are checked all the way
            // down and a list of a refused type is refused.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                return IsShapeDataType(type.GetGenericArguments()[0]);
            }
            return type.Assembly == typeof(ZShape).Assembly || type.Assembly == typeof(Color).Assembly
                || type.IsEnum || (type.IsValueType && type.Assembly == typeof(object).Assembly);
        }
    }
}
