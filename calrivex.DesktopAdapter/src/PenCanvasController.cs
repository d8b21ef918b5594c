/*
 * Routes one pen's down, move and up events either to synthesized mouse input or to strokes on a
 * ZCanvas, chosen by the public Mode field that the caller sets before each event. The abstract
 * base holds the pen id, the target canvas and a per-pen canvas state. It also supplies static
 * helpers that publish that state on the canvas and forward the event on the canvas's UI thread.
 * The projector subclass records the down point for PenUp and converts screen coordinates to
 * canvas coordinates in canvas mode.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Printing;

using calrivex.MouseControl;
using calrivex.TextHelper;
using calrivex.PenDataSDK;
using calrivex.OpenSTAGE.Common;

namespace calrivex.DesktopAdapter
{
    public abstract class PenCanvasController
    {
        /// <summary>
        /// Selects how each pen event is handled; with None, PenDown and PenUp do nothing while
        /// PenMove still moves the cursor.
        /// </summary>
        public enum MODE
        {
            None = 0,
            MouseLeft,
            MouseRight,
            OnToolBox,
            OnSubMenu,
            OnCanvas,
        }

        /// <summary>
        /// Key under which this pen's state is stored in the canvas's CanvasStates table and by
        /// which its pen is looked up.
        /// </summary>
        protected string penId;
        protected ZCanvas canvas;
        public MODE Mode;

        protected ZCanvasState canvasState;
        /// <summary>
        /// Position of the last PenDown; PenUp compares the release point against it in MouseRight
        /// mode.
        /// </summary>
        protected Point downPoint = new Point();
        public abstract void PenDown(int x, int y);
        public abstract void PenMove(int x, int y);
        public abstract void PenUp(int x, int y);

        public PenCanvasController(string penId, ZCanvas canvas, ZCanvasState canvasState)
        {
            this.penId = penId;
            this.canvas = canvas;
            // The state is taken from ZCanvasProperties.CanvasState.Copy() only when a canvas is
            // given; with no canvas, canvasState stays null.
            if (this.canvas != null)
            {
                this.canvasState = ZCanvasProperties.CanvasState.Copy();
            }
        }

        protected static void CanvasPenDown(string penId,ZCanvas targetCanvas, ZCanvasState canvasState, int x, int y)
        {
            // Each call refreshes the pen for this id, then stores the state under penId in the
            // canvas's shared table; the lock on SyncRoot keeps other code holding the same lock
            // from writing the table at the same time.
            canvasState.Pen = ZCanvasProperties.getPen(penId);
            lock (((System.Collections.ICollection)targetCanvas.CanvasStates).SyncRoot)
            {
                targetCanvas.CanvasStates[penId] = canvasState;
            }
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);
            // Invoke runs the handler on the canvas's UI thread and blocks the caller until it
            // returns, so strokes are applied in the order the pen events came in; the button is
            // always reported as Left.
            targetCanvas.Invoke(new MethodInvoker(delegate()
            {
                targetCanvas.CanvasMouseDown(canvasState, args);
            }));
        }
        protected static void CanvasPenMove(string penId, ZCanvas targetCanvas, ZCanvasState canvasState, int x, int y)
        {
            canvasState.Pen = ZCanvasProperties.getPen(penId);
            lock (((System.Collections.ICollection)targetCanvas.CanvasStates).SyncRoot)
            {
                targetCanvas.CanvasStates[penId] = canvasState;
            }
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);
            targetCanvas.Invoke(new MethodInvoker(delegate()
            {
                targetCanvas.CanvasMouseMove(canvasState, args);
            }));
        }
        protected static void CanvasPenUp(string penId,ZCanvas targetCanvas, ZCanvasState canvasState, int x, int y)
        {
            canvasState.Pen = ZCanvasProperties.getPen(penId);
            lock (((System.Collections.ICollection)targetCanvas.CanvasStates).SyncRoot)
            {
                targetCanvas.CanvasStates[penId] = canvasState;
            }
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);
            targetCanvas.Invoke(new MethodInvoker(delegate()
            {
                targetCanvas.CanvasMouseUp(canvasState, args);
            }));
        }
        /// <summary>
        /// Turns a screen point into unzoomed canvas units: PointToClient gives client pixels,
        /// which are divided by Zoom, e.g. client (300,150) at Zoom 1.5 gives (200,100).
        /// </summary>
        protected static PointF moveToCanvasPoint(ZCanvas canvas, int desktopX, int desktopY)
        {
            PointF p = canvas.PointToClient(new Point(desktopX, desktopY));
            p.X /= canvas.Zoom;
            p.Y /= canvas.Zoom;
            return p;
        }
    }

    public class ProjectorPenCanvasController : PenCanvasController
    {
        public ProjectorPenCanvasController(string penId, ZCanvas canvas, ZCanvasState canvasState)
            : base(penId, canvas, canvasState)
        {
        }

        public override void PenDown( int x, int y)
        {
            downPoint = new Point(x, y);

            if (Mode == MODE.MouseLeft || Mode == MODE.OnToolBox)
            {
                EmulationCtrl.LButtonDown(x, y);                 
            }
            else if (Mode == MODE.MouseRight)
            {
                // Right mode only moves the cursor here; the right click itself is sent from
                // PenUp.
                EmulationCtrl.MouseMove(x, y);
            }
            else if( Mode == MODE.OnCanvas)
            {
                // PointToClient has to run on the canvas's thread, hence the Invoke; the result is
                // then scaled by strokeZoom and truncated, e.g. (200,100) with strokeZoom 2
                // becomes (400,200).
                PointF p = (PointF)canvas.Invoke(new moveToCanvasPointDelegate(moveToCanvasPoint), canvas, x, y);
                CanvasPenDown( penId, canvas, canvasState, (int)(p.X * ZCanvasProperties.strokeZoom), (int)(p.Y * ZCanvasProperties.strokeZoom));
            }
        }
        public override void PenMove( int x, int y)
        {
            if( Mode != MODE.OnCanvas)
            {
                // Every mode other than OnCanvas, None included, just moves the cursor, so a left
                // button pressed in PenDown turns the motion into a drag.
                EmulationCtrl.MouseMove(x, y);
            }
            else if(Mode == MODE.OnCanvas )
            {
                PointF p = (PointF)canvas.Invoke(new moveToCanvasPointDelegate(moveToCanvasPoint), canvas, x, y);
                CanvasPenMove( penId, canvas, canvasState, (int)(p.X * ZCanvasProperties.strokeZoom), (int)(p.Y * ZCanvasProperties.strokeZoom));
            }
        }
        public override void PenUp( int x, int y)
        {
            if( Mode == MODE.MouseLeft || Mode == MODE.OnToolBox )
            {
                EmulationCtrl.LButtonUp(x, y);
            }
            else if( Mode == MODE.MouseRight )
            {
                if( Math.Abs(downPoint.X - x) < 3 && Math.Abs(downPoint.Y - y) < 3 )
                {
                    // The right click goes out as a press and release at the release point.
                    EmulationCtrl.RButtonDown(x, y);
                    EmulationCtrl.RButtonUp(x, y);
                }
            }
            else if (Mode == MODE.OnSubMenu)
            {
                // Sub-menu mode sends its whole left click on release, since PenDown sent nothing
                // for it.
                EmulationCtrl.LButtonDown(x, y);
                EmulationCtrl.LButtonUp(x, y);
            }
            else if (Mode == MODE.OnCanvas)
            {
                PointF p = (PointF)canvas.Invoke(new moveToCanvasPointDelegate(moveToCanvasPoint), canvas, x, y);
                CanvasPenUp(penId, canvas, canvasState, (int)(p.X * ZCanvasProperties.strokeZoom), (int)(p.Y * ZCanvasProperties.strokeZoom));
            }
        }
    }
}
