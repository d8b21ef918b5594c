/*
 * Turns pen events into drawing on a ZCanvas, with one controller per pen. The abstract base holds
 * the pen id, the target canvas, a per-pen canvas state and a mode. Its static helpers store that
 * state in the canvas's CanvasStates table under a lock, then replay the pen event as a
 * left-button mouse event on the UI thread. ProjectorPenCanvasController takes desktop
 * coordinates, converts them through the canvas's client area and zoom, and moves the mouse
 * pointer instead when it is not in OnCanvas mode. PresePenCanvasController scales page
 * coordinates by the canvas resolution and global offsets, and it always draws.
 */
using System.Drawing;
using System.Windows.Forms;

using calrivex.OpenSTAGEControl;
using calrivex.MouseControl;

namespace calrivex.OpenSTAGEAppPreseControl
{
    /// <summary>
    /// Matches moveToCanvasPoint, so the conversion can be passed to Control.Invoke and run on the
    /// canvas's UI thread.
    /// </summary>
    internal delegate PointF moveToCanvasPointDelegate(ZCanvas canvas, int desktopX, int desktopY);

    public abstract class PenCanvasController
    {
        /// <summary>
        /// MODE
        /// </summary>
        public enum MODE
        {
            None,
            OnCanvas
        }

        protected string penId = null;
        protected ZCanvas canvas = null;
        /// <summary>
        /// ProjectorPenCanvasController draws only in OnCanvas mode and otherwise lets moves drive
        /// the pointer; PresePenCanvasController does not read it.
        /// </summary>
        public MODE Mode = MODE.None;


        /// <summary>
        /// Drawing state passed with every canvas event for this pen; it stays unset when the
        /// controller is built without a canvas.
        /// </summary>
        protected ZCanvasState canvasState;

        public abstract void PenDown(int x, int y);
        public abstract void PenMove(int x, int y);
        public abstract void PenUp(int x, int y);

        /// <summary>
        /// ProjectorPenCanvasController.PenDown sets this to the raw down coordinates in every
        /// mode.
        /// </summary>
        protected Point downPoint = new Point();

        public PenCanvasController(string penId, ZCanvas canvas, ZCanvasState canvasState)
        {
            this.penId = penId;
            this.canvas = canvas;
            if (this.canvas != null)
            {
                // The state comes from ZCanvasProperties.CanvasState.Copy(); with a null canvas it
                // stays null, and the draw helpers would then fail on canvasState.Pen.
                this.canvasState = ZCanvasProperties.CanvasState.Copy();
            }
        }

        /// <summary>
        /// All three helpers share these steps: refresh the state's pen from
        /// ZCanvasProperties.getPen, store the state in CanvasStates under the pen id, then forward
        /// the event. Coordinates must already be in stroke space.
        /// </summary>
        protected static void CanvasPenDown(string penId, ZCanvas targetCanvas, ZCanvasState canvasState, int x, int y)
        {
            canvasState.Pen = ZCanvasProperties.getPen(penId);
            // The lock on CanvasStates.SyncRoot keeps writers on different threads from racing;
            // each event from a pen replaces that pen's entry.
            lock (((System.Collections.ICollection)targetCanvas.CanvasStates).SyncRoot)
            {
                targetCanvas.CanvasStates[penId] = canvasState;
            }


            // Left button, zero clicks and zero wheel delta, so the canvas treats the pen like a
            // mouse press at the converted point.
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);

            // Control.Invoke runs the handler on the canvas's UI thread and blocks the calling
            // thread until it returns, so one pen's events reach the canvas in order.
            targetCanvas.Invoke
            (
                new MethodInvoker
                (
                    delegate()
                    {
                        targetCanvas.CanvasMouseDown(canvasState, args);
                    }
                )
            );
        }


        /// <summary>
        /// Follows the same steps as CanvasPenDown, ending in CanvasMouseMove.
        /// </summary>
        protected static void CanvasPenMove(string penId, ZCanvas targetCanvas, ZCanvasState canvasState, int x, int y)
        {
            canvasState.Pen = ZCanvasProperties.getPen(penId);
            lock (((System.Collections.ICollection)targetCanvas.CanvasStates).SyncRoot)
            {
                targetCanvas.CanvasStates[penId] = canvasState;
            }


            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);


            targetCanvas.Invoke
            (
                new MethodInvoker
                (
                    delegate()
                    {
                        targetCanvas.CanvasMouseMove(canvasState, args);
                    }
                )
            );
        }

        /// <summary>
        /// Follows the same steps as CanvasPenDown, ending in CanvasMouseUp.
        /// </summary>
        protected static void CanvasPenUp(string penId, ZCanvas targetCanvas, ZCanvasState canvasState, int x, int y)
        {
            canvasState.Pen = ZCanvasProperties.getPen(penId);
            lock (((System.Collections.ICollection)targetCanvas.CanvasStates).SyncRoot)
            {
                targetCanvas.CanvasStates[penId] = canvasState;
            }


            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);

            targetCanvas.Invoke
            (
                new MethodInvoker
                (
                    delegate()
                    {
                        targetCanvas.CanvasMouseUp(canvasState, args);
                    }
                )
            );
        }

        /// <summary>
        /// Calls the control's window through PointToClient, which is why the projector controller
        /// marshals it onto the UI thread.
        /// </summary>
        protected static PointF moveToCanvasPoint(ZCanvas canvas, int desktopX, int desktopY)
        {
            PointF result = canvas.PointToClient(new Point(desktopX, desktopY));

            // PointToClient subtracts the canvas's screen origin, and dividing by Zoom removes
            // display zoom. Example: canvas at screen (100, 50), Zoom 2, pen at (300, 250) gives
            // client (200, 200) and canvas point (100, 100).
            result.X = result.X / canvas.Zoom;
            result.Y = result.Y / canvas.Zoom;

            return result;
        }
    }

    /// <summary>
    /// Handles pens whose coordinates arrive as desktop screen pixels.
    /// </summary>
    public class ProjectorPenCanvasController : PenCanvasController
    {
        public ProjectorPenCanvasController(string penId, ZCanvas canvas, ZCanvasState canvasState)
            : base(penId, canvas, canvasState)
        {}

        public override void PenDown(int x, int y)
        {
            downPoint = new System.Drawing.Point(x, y);
                        
            if (this.Mode == PenCanvasController.MODE.OnCanvas)
            {
                PointF P = (PointF)this.canvas.Invoke(new moveToCanvasPointDelegate(moveToCanvasPoint), new object[] { this.canvas, x, y });
                // The canvas point is scaled by strokeZoom, and the int cast truncates toward
                // zero, so 100.7 at strokeZoom 1 becomes 100.
                PenCanvasController.CanvasPenDown(this.penId, this.canvas, this.canvasState, (int)(P.X * ZCanvasProperties.strokeZoom), (int)(P.Y * ZCanvasProperties.strokeZoom));
            }
        }

        public override void PenMove(int x, int y)
        {
            if (this.Mode != PenCanvasController.MODE.OnCanvas)
            {
                // Off the canvas, the raw desktop position moves the pointer; PenDown and PenUp
                // draw nothing in this mode.
                EmulationCtrl.MouseMove(x, y);
            }
            else if (this.Mode == PenCanvasController.MODE.OnCanvas)
            {
                PointF P = (PointF)this.canvas.Invoke(new moveToCanvasPointDelegate(moveToCanvasPoint), new object[] { this.canvas, x, y });
                PenCanvasController.CanvasPenMove(this.penId, this.canvas, this.canvasState, (int)(P.X * ZCanvasProperties.strokeZoom), (int)(P.Y * ZCanvasProperties.strokeZoom));
            }
        }

        public override void PenUp(int x, int y)
        {
            if (this.Mode == PenCanvasController.MODE.OnCanvas)
            {
                PointF P = (PointF)this.canvas.Invoke(new moveToCanvasPointDelegate(moveToCanvasPoint), new object[] { this.canvas, x, y });
                PenCanvasController.CanvasPenUp(this.penId, this.canvas, this.canvasState, (int)(P.X * ZCanvasProperties.strokeZoom), (int)(P.Y * ZCanvasProperties.strokeZoom));
            }
        }
    }

    /// <summary>
    /// Handles pens whose coordinates are page units, mapped linearly onto the canvas whatever the
    /// Mode.
    /// </summary>
    public class PresePenCanvasController : PenCanvasController
    {
        /// <summary>
        /// Per-axis factors from pen units to canvas units, fixed when the controller is
        /// constructed.
        /// </summary>
        float Resolution_W;
        float Resolution_H;

        public PresePenCanvasController(string penId, ZCanvas canvas, ZCanvasState canvasState)
            : base(penId, canvas, canvasState)
        {
            // Reads canvas directly, so a null canvas throws here even though the base constructor
            // accepts it.
            this.Resolution_W = canvas.ResolutionW / 677.28f;
            this.Resolution_H = canvas.ResolutionH / 677.28f;
        }

        public override void PenDown(int x, int y)
        {
            // Each axis maps as (pen × factor + offset) × strokeZoom, then truncates. Example:
            // factor 2, offsetX 10, strokeZoom 1.5 and x = 100 give (200 + 10) × 1.5 = 315.
            PenCanvasController.CanvasPenDown(this.penId, this.canvas, this.canvasState, (int)((x * this.Resolution_W + ZCanvasProperties.offsetX) * ZCanvasProperties.strokeZoom), (int)((y * this.Resolution_H + ZCanvasProperties.offsetY) * ZCanvasProperties.strokeZoom));
        }

        public override void PenMove(int x, int y)
        {
            PenCanvasController.CanvasPenMove(this.penId, this.canvas, this.canvasState, (int)((x * this.Resolution_W + ZCanvasProperties.offsetX) * ZCanvasProperties.strokeZoom), (int)((y * this.Resolution_H + ZCanvasProperties.offsetY) * ZCanvasProperties.strokeZoom));
        }

        public override void PenUp(int x, int y)
        {
            PenCanvasController.CanvasPenUp(this.penId, this.canvas, this.canvasState, (int)((x * this.Resolution_W + ZCanvasProperties.offsetX) * ZCanvasProperties.strokeZoom), (int)((y * this.Resolution_H + ZCanvasProperties.offsetY) * ZCanvasProperties.strokeZoom));
        }
    }
}
