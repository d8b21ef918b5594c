/*
 * Relays pen input in-process: code holding an IPenListener calls PenDown, PenMove, PenUp or
 * Hover, and the matching delegate is invoked with the same arguments. Each delegate field backs
 * both a public event and the explicit IPenListener event of the same name, so a handler attached
 * through either one is reached. Only the public accessors are synchronized.
 */
using System.Runtime.CompilerServices;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    /// <summary>
    /// Has no link to the pen-data SDK; its events fire only when the IPenListener methods are
    /// called.
    /// </summary>
    public class PresePenListener : IPenListener
    {
        /// <summary>
        /// Seeded with an empty delegate that outside code cannot reference or remove, so the field
        /// never becomes null and Invoke is always safe.
        /// </summary>
        private PenDownEventHandler m_penDownEvent = delegate(string penSerial, string page, int x, int y) { };
        private PenMoveEventHandler m_penMoveEvent = delegate(string penSerial, string page, int x, int y) { };
        private PenUpEventHandler m_penUpEvent = delegate(string penSerial, string page, int x, int y) { };
        private HoverEventHandler m_hoverEvent = delegate(string penSerial, string page, int x, int y) { };
        
        public PresePenListener()
        {
        }

        /// <summary>
        /// Subscribes to the same m_penDownEvent field that IPenListener.PenDownEvent uses.
        /// </summary>
        public event PenDownEventHandler PenDownEvent
        {
            // Synchronized takes a lock on this instance, so concurrent add/remove calls through
            // the public events do not lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_penDownEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_penDownEvent -= value;
            }
        }

        public event PenMoveEventHandler PenMoveEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_penMoveEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_penMoveEvent -= value;
            }
        }

        public event PenUpEventHandler PenUpEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_penUpEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_penUpEvent -= value;
            }
        }

        public event HoverEventHandler HoverEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_hoverEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_hoverEvent -= value;
            }
        }

        #region IPenListener 멤버

        /// <summary>
        /// Explicit interface events write the same fields without the Synchronized attribute.
        /// </summary>
        event PenDownEventHandler IPenListener.PenDownEvent
        {
            add
            {
                m_penDownEvent += value;
            }
            remove
            {
                m_penDownEvent -= value;
            }
        }

        event PenMoveEventHandler IPenListener.PenMoveEvent
        {
            add
            {
                m_penMoveEvent += value;
            }
            remove
            {
                m_penMoveEvent -= value;
            }
        }

        event PenUpEventHandler IPenListener.PenUpEvent
        {
            add
            {
                m_penUpEvent += value;
            }
            remove
            {
                m_penUpEvent -= value;
            }
        }

        event HoverEventHandler IPenListener.HoverEvent
        {
            add
            {
                m_hoverEvent += value;
            }
            remove
            {
                m_hoverEvent -= value;
            }
        }

        void IPenListener.PenDown(string penSerial, string page, int x, int y)
        {
            // Invokes every handler attached through either event, in the order they were added.
            m_penDownEvent.Invoke(penSerial, page, x, y);
        }

        void IPenListener.PenMove(string penSerial, string page, int x, int y)
        {
            m_penMoveEvent.Invoke(penSerial, page, x, y);
        }

        void IPenListener.PenUp(string penSerial, string page, int x, int y)
        {
            m_penUpEvent.Invoke(penSerial, page, x, y);
        }

        void IPenListener.Hover(string penSerial, string page, int x, int y)
        {
            // Runs synchronously on the caller's thread, like the other three methods.
            m_hoverEvent.Invoke(penSerial, page, x, y);
        }

        #endregion
    }
}
