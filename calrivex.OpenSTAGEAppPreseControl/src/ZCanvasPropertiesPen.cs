/*
 * Groups the per-tool styling of one canvas pen into public fields that callers read and change
 * directly, all starting from shared defaults.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class ZCanvasPropertiesPen
    {
        #region general
        public string PenID;
        public bool Visible = true;
        /// <summary>
        /// These dash styles have no initializer, so each starts as DashStyle.Solid, the enum's
        /// zero value.
        /// </summary>
        public DashStyle PenDashStyle;
        public DashStyle MarkerDashStyle;
        public DashStyle ShapeDashStyle;
        #endregion

        #region colors
        public Color PenColor = ZCanvasProperties.DEFAULT_PENCOLOR;
        public Color MarkerColor = ZCanvasProperties.DEFAULT_MARKERCOLOR;
        public Color ShapeColor = ZCanvasProperties.DEFAULT_SHAPECOLOR;
        /// <summary>
        /// Each fill colour starts equal to its tool's outline colour, so fills match outlines
        /// until they are set separately.
        /// </summary>
        public Color FillPenColor = ZCanvasProperties.DEFAULT_PENCOLOR;
        public Color FillMarkerColor = ZCanvasProperties.DEFAULT_MARKERCOLOR;
        public Color FillShapeColor = ZCanvasProperties.DEFAULT_SHAPECOLOR;
        #endregion

        #region width
        public float PenWidth = ZCanvasProperties.DEFAULT_PENWIDTH;
        public float MarkerWidth = ZCanvasProperties.DEFAULT_MARKERWIDTH;
        public float ShapeWidth = ZCanvasProperties.DEFAULT_SHAPEWIDTH;
        #endregion

        /// <summary>
        /// Sets only identity and visibility, leaving colours, widths and dash styles at their
        /// field defaults.
        /// </summary>
        public ZCanvasPropertiesPen(string pID, bool visivled)
        {
            PenID = pID;
            Visible = visivled;
        }
    }
}
