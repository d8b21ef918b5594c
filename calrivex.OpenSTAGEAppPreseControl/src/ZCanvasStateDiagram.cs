/*
 * Canvas mode that places a diagram on left-button release. It divides the pointer position by the
 * stroke zoom, clamps it into the canvas, and passes it with the canvas size to the shape
 * controller. Movement only shows a hand cursor. Copy carries DiagramPath into a new state of the
 * same size.
 */
using calrivex.OpenSTAGE.Common;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace calrivex.OpenSTAGEAppPreseControl {
    public class ZCanvasStateDiagram : ZCanvasState {

        private string _diagramPath = null;
        public string DiagramPath {
            get { return _diagramPath; }
            set {
                _diagramPath = value;
            }
        }

        public ZCanvasStateDiagram(int w, int h)
            : base(w, h) {
        }

        public override void MouseDown(MouseButtons mouse, ZShapeController controller, int x,
                int y) {
        }

        public override Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x,
                int y)
        {
            return Cursors.Hand;
        }

        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x,
                int y) {
            mouseButton = mouse;
            isDrawn = true;
            if (mouseButton == MouseButtons.Left) {
                // Integer division turns screen pixels into canvas units; for example, x=501 at
                // zoom 2 gives 250.
                x = x / ZCanvasProperties.strokeZoom;
                y = y / ZCanvasProperties.strokeZoom;

                // Clamps to 1..canvasWidth and 1..canvasHeight, so a release at x=-30 becomes 1.
                if (x < 1) { x = 1; }
                if (y < 1) { y = 1; }
                if (x > canvasWidth) { x = canvasWidth; }
                if (y > canvasHeight) { y = canvasHeight; }


                try
                {
                    controller.AddDiagram(_diagramPath, x, y, canvasWidth, canvasHeight);
                }
                catch (Exception ex)
                {
                    MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DRAWIMAGE) + Environment.NewLine + ex.Message);                
                }
            }
                // Runs for every button, so no button stays recorded between releases.
                mouseButton = MouseButtons.None;
                return false;
            
        }

        public override void Draw(Graphics g, float zoom) {
        }

        public override ZCanvasState Copy() {
            ZCanvasStateDiagram z = new ZCanvasStateDiagram(canvasWidth, canvasHeight);
            z._diagramPath = _diagramPath;
            return z;
        }


    }
}
