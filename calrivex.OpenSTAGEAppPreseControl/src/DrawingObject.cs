/*
 * Keeps a bounded undo/redo history of shape changes in two stacks of BufferObj entries. Each
 * entry pairs the live shape with snapshots taken before and after the change, plus a Status for
 * the kind of change. StoreDo pushes onto the undo stack and refreshes the shape's undoShape,
 * which the two-argument overload later uses as the before state. Undo and Redo only move entries
 * between the stacks and return them, leaving the shapes themselves untouched.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    /// <summary>
    /// One history entry: Current is the live shape object, Next the snapshot after the change,
    /// Prev the snapshot before it (null when there was none), and Status the kind of change.
    /// </summary>
    public class BufferObj
    {
        public calrivex.OpenSTAGEControl.ZShape Current;
        public calrivex.OpenSTAGEControl.ZShape Next;
        public calrivex.OpenSTAGEControl.ZShape Prev;
        public ZCanvasUndoRedoBuffer.Status Status;
		
        public BufferObj(calrivex.OpenSTAGEControl.ZShape current, calrivex.OpenSTAGEControl.ZShape newe, calrivex.OpenSTAGEControl.ZShape olde, ZCanvasUndoRedoBuffer.Status s)
        {
            this.Current = current;
            this.Next = newe;
            this.Prev = olde;
            this.Status = s;
        }		
    }
		
    public class ZCanvasUndoRedoBuffer
    {
        public enum Status
        {
            Add,
            Del,
            Change,
            Exchange

        }

        private Stack<BufferObj> undoBuffer;
        private Stack<BufferObj> redoBuffer;
        /// <summary>
        /// Applies to each stack separately. The constructor capacity is only a starting size; the
        /// trimming in StoreDo, Undo and Redo enforces the limit.
        /// </summary>
        private int maxUndoLevel = 10;

        public ZCanvasUndoRedoBuffer()
        {
            undoBuffer = new Stack<BufferObj>(maxUndoLevel);
            redoBuffer = new Stack<BufferObj>(maxUndoLevel);
        }

        public int getUndoBufferCount()
        {
            return undoBuffer.Count;
        }

        /// <summary>
        /// Records a change whose before state the caller supplies.
        /// </summary>
        public void StoreDo(calrivex.OpenSTAGEControl.ZShape olde, calrivex.OpenSTAGEControl.ZShape shape, Status status)
        {
            calrivex.OpenSTAGEControl.ZShape newe = shape.Copy();
            BufferObj mObj = new BufferObj(shape, newe, olde, status);
            // Stack.ToArray lists entries top first, so pushing u[maxUndoLevel-2] down to u[0]
            // rebuilds the newest nine in order and drops the oldest. With ten entries, u[9] is
            // lost, and the next push brings the count back to ten.
            if (undoBuffer.Count >= maxUndoLevel) 
            {
                BufferObj[] u = undoBuffer.ToArray();
                undoBuffer.Clear();
                for (int i = (maxUndoLevel - 2); i >= 0; i--)
                {
                    undoBuffer.Push(u[i]);
                }
            }
            undoBuffer.Push(mObj);
            // A new change starts a new branch: what was undone before can no longer be redone.
            redoBuffer.Clear();

            // The snapshot after this change becomes the before state for the next two-argument
            // StoreDo on this shape.
            shape.undoShape = shape.Copy();
        }

        /// <summary>
        /// Takes the before state from the shape's undoShape, so a shape's first recorded change
        /// has a null Prev.
        /// </summary>
        public void StoreDo(calrivex.OpenSTAGEControl.ZShape shape, Status status)
        {
            calrivex.OpenSTAGEControl.ZShape olde = null;
            if (shape.undoShape != null)
            {
                olde = shape.undoShape.Copy();
            }


            calrivex.OpenSTAGEControl.ZShape newe = shape.Copy();
            BufferObj mObj = new BufferObj(shape, newe, olde, status);
            if (undoBuffer.Count >= maxUndoLevel)
            {
                BufferObj[] u = undoBuffer.ToArray();
                undoBuffer.Clear();
                for (int i = (maxUndoLevel - 2); i >= 0; i--)
                {
                    undoBuffer.Push(u[i]);
                }
            }
            undoBuffer.Push(mObj);
            // A new change starts a new branch: what was undone before can no longer be redone.
            redoBuffer.Clear();

            shape.undoShape = shape.Copy();
        }

        public bool CanUndo()
        {
            return (undoBuffer.Count > 0);
        }

        public bool CanRedo()
        {
            return (redoBuffer.Count > 0);
        }

        /// <summary>
        /// Returns null when the undo stack is empty; otherwise it returns the newest entry after
        /// moving it to the redo stack.
        /// </summary>
        public BufferObj Undo() 
        {
            BufferObj mObj = null;
            if (undoBuffer.Count > 0) 
            {
                mObj = undoBuffer.Pop();
                // Trims the redo stack the same way StoreDo trims the undo stack.
                if (redoBuffer.Count >= maxUndoLevel) 
                {
                    BufferObj[] u = redoBuffer.ToArray();
                    redoBuffer.Clear();
                    for (int i = (maxUndoLevel - 2); i >= 0; i--)
                    {
                        redoBuffer.Push(u[i]);                    
                    }
                }
                redoBuffer.Push(mObj);
            }
            return mObj;
        }

        /// <summary>
        /// Mirrors Undo: it returns null when the redo stack is empty and otherwise moves the
        /// newest redo entry back onto the undo stack.
        /// </summary>
        public BufferObj Redo()
        {
            BufferObj mObj = null;
            if (redoBuffer.Count > 0)
            {
                mObj = redoBuffer.Pop();
                if (undoBuffer.Count >= maxUndoLevel) 
                {
                    BufferObj[] u = undoBuffer.ToArray();
                    undoBuffer.Clear();
                    for (int i = (maxUndoLevel - 2); i >= 0; i--)
                    {
                        undoBuffer.Push(u[i]);
                    }
                }
                undoBuffer.Push(mObj);
            }
            return mObj;
        }

        public void Clear()
        {
            while (undoBuffer.Count != 0) 
            {
                undoBuffer.Pop();
            }
            while (redoBuffer.Count != 0)
            {
                redoBuffer.Pop();
            }            
        }
    }
}
