namespace calrivex.OpenSTAGE.Core
{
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

    public delegate void PenDownEventHandler(string penSerial, string page, int x, int y);
    public delegate void PenMoveEventHandler(string penSerial, string page, int x, int y);
    public delegate void PenUpEventHandler(string penSerial, string page, int x, int y);
    public delegate void HoverEventHandler(string penSerial, string page, int x, int y);
}
