/*
 * Lists the calls a sender makes on a PenDataMessage: application window changes, connection and
 * mouse-emulation queries, and single pen samples with serial, type, time, page, position, image
 * sequence number and force.
 */
namespace calrivex.PenDataSDK
{
    using System;

    /// <summary>
    /// PenDataMessage implements each member by raising the matching Remote event. NewStroke is not
    /// listed, so callers typed to this interface cannot send whole strokes.
    /// </summary>
    public interface _IPenDataMessageEvents
    {
        void AppClosed();
        int AppNotSelected();
        int AppSaved();
        void AppSelected(string openFilePath, IntPtr handle);
        void AppShown();
        void NewCoordinate(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        void Hover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        void Iconified();
        int IsConnected();
        int IsMouseEmulation(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        void Minimized();
        void PenDown(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        void PenUp(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
    }
}
