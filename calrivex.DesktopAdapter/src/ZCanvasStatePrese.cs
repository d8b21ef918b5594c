/*
 * Handles presentation mode. When the whole selected page fits inside the view, a left click
 * leaves the mode; otherwise a left-button drag pans the page by scrolling the canvas panel. A
 * containment flag is kept current by handlers on the view's resize and page change and on the
 * selected canvas's resize. MouseMove also recomputes the flag before returning the cursor that
 * shows which action a click will take.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    public class ZCanvasStatePrese : ZCanvasState
    {
        private CanvasView canvasView = null;
        private bool IsCanvasConatain = false;

        public bool getIsCanvasConatain()
        {
            return this.IsCanvasConatain;
        }

        /// <summary>
        /// Both rectangles are client rectangles with origin (0,0), so the test only checks that
        /// the canvas is no wider and no taller than the view.
        /// </summary>
        private void setIsCanvasConatain()
        {
            Rectangle boundaryRect = this.canvasView.GetSelectedCanvas().ClientRectangle;
            this.IsCanvasConatain = this.canvasView.ClientRectangle.Contains(boundaryRect);

        }

        public CanvasView CanvasView
        {
            get { return this.canvasView; }
            // Setting the view attaches the handlers and computes the flag at once, so the view
            // must be set before MouseMove runs, because MouseMove reads it on every call.
            set
            {
                this.canvasView = value;
                this.canvasView.Resize += new EventHandler(canvasView_Resize);
                this.canvasView.PageChanged += new ChangedEventHandler(canvasView_PageChanged);
                this.canvasView.GetSelectedCanvas().Resize += new EventHandler(CanvasViewStatePreseCursor_Resize);
                setIsCanvasConatain();
            }
        }

        private void CanvasViewStatePreseCursor_Resize(object sender, EventArgs e)
        {
            Rectangle boundaryRect = this.canvasView.GetSelectedCanvas().ClientRectangle;
            this.IsCanvasConatain = this.canvasView.ClientRectangle.Contains(boundaryRect);
        }

        private void canvasView_PageChanged()
        {
            Rectangle boundaryRect = this.canvasView.GetSelectedCanvas().ClientRectangle;
            this.IsCanvasConatain = this.canvasView.ClientRectangle.Contains(boundaryRect);
        }
        private void canvasView_Resize(object sender, EventArgs e)
        {
            Rectangle boundaryRect = this.canvasView.GetSelectedCanvas().ClientRectangle;
            this.IsCanvasConatain = this.canvasView.ClientRectangle.Contains(boundaryRect); 
        }

        public ZCanvasStatePrese(int w, int h)
            : base(w, h)
        {

        }
        public override Cursor MouseMove(MouseButtons mouse, ZShapeController controller, int x, int y)
        {

            this.mouseButton = mouse;
            setIsCanvasConatain();

            if (this.IsCanvasConatain)
            {
                return ZCanvasProperties.preseCorsor;
            }
            else
            {
                return Cursors.Hand;
            }
        }
        public override bool MouseUp(MouseButtons mouse, ZShapeController controller, int x, int y)
        {
            if (Pen == null)
            {
                return true;
            }
            else
            {
                this.mouseButton = mouse;
                this.isDrawn = true;
                if (this.mouseButton == MouseButtons.Left)
                {
                    // The mode is left only when the page fits and the view is in Prese mode; a
                    // click that arrives while the page fits in any other mode does nothing.
                    if (this.IsCanvasConatain)
                    {
                        if (canvasView.Mode == CanvasView.MODE.Prese)
                        {
                            canvasView.Mode = CanvasView.MODE.None;
                            return true;
                        }
                    }
                    else
                    {
                        x /= ZCanvasProperties.strokeZoom;
                        y /= ZCanvasProperties.strokeZoom;

                        // AutoScrollPosition reads back negative offsets, so negating it gives the
                        // current scroll, and adding the drag distance pans the page: scrolled to
                        // 200 with a start of 50 and a release at 30, it sets 220, scrolling 20
                        // units further.
                        this.canvasView.CanvasPanel.AutoScrollPosition = new Point(-this.canvasView.CanvasPanel.AutoScrollPosition.X + startX - x,
                                                                                   -this.canvasView.CanvasPanel.AutoScrollPosition.Y + startY - y);
                        this.canvasView.CanvasList[this.canvasView.SelectedCanvasIndex].CurrentScrollPoint = this.canvasView.CanvasPanel.AutoScrollPosition;
                    }
                }
                return true;
            }
        }

        public override void Draw(Graphics g, float zoom)
        {

        }

        public override ZCanvasState Copy()
        {
            // The copy sets the fields directly instead of going through the CanvasView property,
            // so it shares the view and the flag without attaching a second set of event handlers.
            return new ZCanvasStatePrese(canvasWidth, canvasHeight) { canvasView = canvasView, IsCanvasConatain = IsCanvasConatain };
        }
    }
}
