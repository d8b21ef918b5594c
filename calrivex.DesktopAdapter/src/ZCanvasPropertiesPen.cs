/*
 * Keeps one pen's per-tool settings as public fields that callers read and change directly; only
 * the identifier and visibility are set at construction, everything else starts from the
 * ZCanvasProperties defaults.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    public class ZCanvasPropertiesPen
    {
        public string PenID;
        public Color PenColor = ZCanvasProperties.DEFAULT_PENCOLOR;
        public Color MarkerColor = ZCanvasProperties.DEFAULT_MARKERCOLOR;
        public Color ShapeColor = ZCanvasProperties.DEFAULT_SHAPECOLOR;

        /// <summary>
        /// Fill colours start from the same defaults as the outline colours above, so both agree
        /// until one is changed.
        /// </summary>
        public Color FillPenColor = ZCanvasProperties.DEFAULT_PENCOLOR;
        public Color FillMarkerColor = ZCanvasProperties.DEFAULT_MARKERCOLOR;
        public Color FillShapeColor = ZCanvasProperties.DEFAULT_SHAPECOLOR;

        public float PenWidth = ZCanvasProperties.DEFAULT_PENWIDTH;
        public float MarkerWidth = ZCanvasProperties.DEFAULT_MARKERWIDTH;
        public float ShapeWidth = ZCanvasProperties.DEFAULT_SHAPEWIDTH;

        /// <summary>
        /// Left uninitialised, so each dash style starts as the enum's zero value, DashStyle.Solid.
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle PenDashStyle;
        public System.Drawing.Drawing2D.DashStyle MarkerDashStyle;
        public System.Drawing.Drawing2D.DashStyle ShapeDashStyle;

        public bool Visible = true;

        public ZCanvasPropertiesPen(string pID, bool visivled)
        {
            PenID = pID;
            Visible = visivled;
        }
    }
}
