/*
 * Places and paints the small square grips on a shape's corners and edge midpoints. RePosition
 * reads the shape's corner points (X,Y and X1,Y1) and centres a square of side twice handleSize on
 * the point picked by the handle's position. Draw paints that square, offset and scaled for the
 * view. RePosition must run after the shape changes and before Draw, because Draw uses only the
 * stored coordinates.
 */
namespace calrivex.OpenSTAGEControl
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using calrivex.OpenSTAGE.Common;

    [Serializable]
    public class ZResizeHandle : ZHandle
    {
        /// <summary>
        /// Half the square's side length, copied from CommonProperties when the handle is created.
        /// </summary>
        private int handleSize = CommonProperties.handlesize;

        public ZResizeHandle(ZShape s, Position pos) : base(s, pos)
        {
            this.fillColor = Color.Black;
        }

        public override void RePosition(ZShape s)
        {
            switch (base.position)
            {
                case Position.TopLeft:
                    this.X = s.X - this.handleSize;
                    this.Y = s.Y - this.handleSize;
                    break;

                case Position.Top:
                    // Example: with shape X=10, X1=50 and handleSize=4, X becomes 10-4+20=26 and
                    // X1 becomes 34, centred on the midpoint 30.
                    this.X = (s.X - this.handleSize) + ((s.X1 - s.X) / 2);
                    this.Y = s.Y - this.handleSize;
                    break;

                case Position.TopRight:
                    this.X = s.X1 - this.handleSize;
                    this.Y = s.Y - this.handleSize;
                    break;

                case Position.Left:
                    this.X = s.X - this.handleSize;
                    this.Y = (s.Y - this.handleSize) + ((s.Y1 - s.Y) / 2);
                    break;

                case Position.Right:
                    this.X = s.X1 - this.handleSize;
                    this.Y = (s.Y - this.handleSize) + ((s.Y1 - s.Y) / 2);
                    break;

                case Position.BottomLeft:
                    this.X = s.X - this.handleSize;
                    this.Y = s.Y1 - this.handleSize;
                    break;

                case Position.BottomRight:
                    this.X = s.X1 - this.handleSize;
                    this.Y = s.Y1 - this.handleSize;
                    break;

                case Position.Bottom:
                    this.X = (s.X - this.handleSize) + ((s.X1 - s.X) / 2);
                    this.Y = s.Y1 - this.handleSize;
                    break;
            }
            // Computing both far edges after the switch gives every position the same size; a
            // position not listed keeps its old X,Y.
            this.X1 = this.X + (this.handleSize * 2);
            this.Y1 = this.Y + (this.handleSize * 2);
        }

        public override RectangleF GetBounds(int dx, int dy, float zoom)
        {
            return new RectangleF();
        }

        public override RectangleF GetStartBounds(int dx, int dy, float zoom)
        {
            return new RectangleF();
        }

        public override void Draw(Graphics g, int dx, int dy, float zoom)
        {
            using (SolidBrush brush = new SolidBrush(this.fillColor))
            {
                // Replaces the constructor's fillColor with what Trasparency returns for black and
                // 80.
                brush.Color = Trasparency(Color.Black, 80);
                using (Pen pen = new Pen(Color.White))
                {
                    RectangleF re = new RectangleF((this.X + dx) * zoom, (this.Y + dy) * zoom, (this.X1 - this.X) * zoom, (this.Y1 - this.Y) * zoom);
                    // At small zoom the square grows by handleSize/2 on each side: with handleSize
                    // 4 and zoom 0.25, width 2 becomes 6.
                    if (re.Width < this.handleSize)
                    {
                        re.Inflate(this.handleSize / 2, this.handleSize / 2);
                    }
                    g.FillRectangle(brush, re);
                    g.DrawRectangle(pen, Rectangle.Round(re));
                }
            }
        }

        public override void DrawBase(Graphics g, float penZoom, float scaleTransformH, float scaleTransformV)
        {
        }
    }
}
