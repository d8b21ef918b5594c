/*
 * One point of a pen stroke, relative to its shape. It keeps the point as first given and a
 * zoom factor per axis, so a stroke can be resized repeatedly without losing precision. During a
 * drag Zoom(x, y) scales from the zoom in force when the drag began; endZoom makes the current
 * zoom the new start. ZoomX and ZoomY are the total factors, and X and Y the scaled position.
 */
using System;
using System.Drawing;

namespace calrivex.OpenSTAGEControl
{
    [Serializable]
    public class ZPoint
    {
        private float baseX;
        private float baseY;
        private float startZoomX = 1;
        private float startZoomY = 1;

        /// <summary>X方向の拡大率</summary>
        public float ZoomX = 1;
        /// <summary>Y方向の拡大率</summary>
        public float ZoomY = 1;

        public ZPoint(PointF p)
        {
            this.baseX = p.X;
            this.baseY = p.Y;
        }

        public float X
        {
            get { return this.baseX * this.ZoomX; }
        }

        public float Y
        {
            get { return this.baseY * this.ZoomY; }
        }

        /// <summary>
        /// ドラッグ開始時の拡大率に対して拡大します。
        /// </summary>
        public void Zoom(float x, float y)
        {
            this.ZoomX = this.startZoomX * x;
            this.ZoomY = this.startZoomY * y;
        }

        /// <summary>
        /// 現在の拡大率を確定します。
        /// </summary>
        public void endZoom()
        {
            this.startZoomX = this.ZoomX;
            this.startZoomY = this.ZoomY;
        }

        public ZPoint Copy()
        {
            return (ZPoint)this.MemberwiseClone();
        }
    }
}
