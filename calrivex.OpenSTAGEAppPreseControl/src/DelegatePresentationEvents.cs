/*
 * Delegate signatures for pen events, each carrying the pen serial, page address and coordinates.
 * An interface pairs each pen call with a matching event.
 */
namespace calrivex.OpenSTAGEAppPreseControl
{
    public delegate void PenDownEventHandler(string penSerial, string page, int x, int y);
    public delegate void PenMoveEventHandler(string penSerial, string page, int x, int y);
    public delegate void PenUpEventHandler(string penSerial, string page, int x, int y);
    public delegate void    HoverEventHandler(string penSerial, string page, int x, int y);

    /// <summary>
    /// Returns an int rather than void, so a handler can send a result back to whoever raises it.
    /// </summary>
    public delegate int IsMouseEmulationEventHandler(string penSerial, string page, int x, int y);

    public interface IPenListener
    {
        void PenDown(string penSerial, string page, int x, int y);
        void PenMove(string penSerial, string page, int x, int y);
        void PenUp(string penSerial, string page, int x, int y);
        void Hover(string penSerial, string page, int x, int y);

        event PenDownEventHandler PenDownEvent;
        event PenMoveEventHandler PenMoveEvent;
        event PenUpEventHandler PenUpEvent;
        event HoverEventHandler HoverEvent;

    }


}
