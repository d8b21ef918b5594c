/*
 * Implements IPenListener as a pass-through: every pen-down, move, up and hover is re-raised with
 * the same serial, page and unconverted coordinates. The explicit interface events forward
 * subscriptions to the public events, so subscribers reached through either view share one
 * invocation list.
 */
namespace calrivex.OpenSTAGE.Core
{
    /// <summary>
    /// プレゼン用のPenListener
    /// </summary>
    public class PresePenListener : IPenListener
    {
        /// <summary>
        /// Empty default delegates let the events be raised with no subscribers and no null check.
        /// </summary>
        public event PenDownEventHandler PenDownEvent = delegate { };
        public event PenMoveEventHandler PenMoveEvent = delegate { };
        public event PenUpEventHandler PenUpEvent = delegate { };
        public event HoverEventHandler HoverEvent = delegate { };

        public PresePenListener()
        {
        }
#region IPenListener メンバ

        void IPenListener.PenDown(string penSerial, string page, int x, int y)
        {
            // No calibration or gating applies here, unlike CalibrationPenListener, so every event
            // reaches subscribers.
            this.PenDownEvent(penSerial, page, x, y);
        }

        void IPenListener.PenMove(string penSerial, string page, int x, int y)
        {
            this.PenMoveEvent(penSerial, page, x, y);
        }

        void IPenListener.PenUp(string penSerial, string page, int x, int y)
        {
            this.PenUpEvent(penSerial, page, x, y);
        }

        void IPenListener.Hover(string penSerial, string page, int x, int y)
        {
            this.HoverEvent(penSerial, page, x, y);
        }
#endregion

#region IPenListener メンバー

        event PenDownEventHandler IPenListener.PenDownEvent
        {
            add { PenDownEvent += value; }
            remove { PenDownEvent -= value; }
        }

        event PenMoveEventHandler IPenListener.PenMoveEvent
        {
            add { PenMoveEvent += value; }
            remove { PenMoveEvent -= value; }
        }

        event PenUpEventHandler IPenListener.PenUpEvent
        {
            add { PenUpEvent += value; }
            remove { PenUpEvent -= value; }
        }

        event HoverEventHandler IPenListener.HoverEvent
        {
            add { HoverEvent += value; }
            remove { HoverEvent -= value; }
        }
#endregion
    }
}
