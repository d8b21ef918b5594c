/*
 * Relays calls that arrive through _IPenDataMessageEvents to subscribers. Each method raises the
 * matching Remote event with its arguments unchanged, and the int-returning methods hand back what
 * the handler returned. Deriving from MarshalByRefObject lets another application domain or a
 * remoting client call this one instance, while the handlers run where they subscribed.
 * Subscribers should attach before calls arrive, because every method except Hover and
 * IsMouseEmulation invokes its event directly, and a direct invoke with no handler attached throws
 * NullReferenceException.
 */
namespace calrivex.PenDataSDK
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The events declared here also satisfy _IPenDataMessageEvents_Events implicitly, since the
    /// public event names and delegate types match that interface exactly.
    /// </summary>
    public class PenDataMessage : MarshalByRefObject, _IPenDataMessageEvents, _IPenDataMessageEvents_Events
    {
        public event _IPenDataMessageEvents_RemoteAppClosedHandler RemoteAppClosed;

        public event _IPenDataMessageEvents_RemoteAppNotSelectedHandler RemoteAppNotSelected;

        public event _IPenDataMessageEvents_RemoteAppSavedHandler RemoteAppSaved;

        public event _IPenDataMessageEvents_RemoteAppSelectedHandler RemoteAppSelected;

        public event _IPenDataMessageEvents_RemoteAppShownHandler RemoteAppShown;

        public event _IPenDataMessageEvents_RemoteCoordEventHandler RemoteNewCoordinate;

        public event _IPenDataMessageEvents_RemoteHoverHandler RemoteHover;

        public event _IPenDataMessageEvents_RemoteIconifiedHandler RemoteIconified;

        public event _IPenDataMessageEvents_RemoteIsConnectedHandler RemoteIsConnected;

        public event _IPenDataMessageEvents_RemoteIsMouseEmulationHandler RemoteIsMouseEmulation;

        public event _IPenDataMessageEvents_RemoteMinimizedHandler RemoteMinimized;

        public event _IPenDataMessageEvents_RemotePenDownHandler RemotePenDown;

        public event _IPenDataMessageEvents_RemotePenUPHandler RemotePenUp;

        public event _IPenDataMessageEvents_RemoteStrokeEventHandler RemoteNewStroke;

        // The message object lives as long as its application: Mono reads the zero lease time that
        // OpenSTAGEGenericPenData sets as a lease that ends at once, so give no lease at all.
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void AppClosed()
        {
            this.RemoteAppClosed();
        }

        /// <summary>
        /// With several handlers attached, only the return value of the last one invoked reaches
        /// the caller; the same holds for AppSaved, IsConnected and IsMouseEmulation.
        /// </summary>
        public int AppNotSelected()
        {
            return this.RemoteAppNotSelected();
        }

        public int AppSaved()
        {
            return this.RemoteAppSaved();
        }

        public void AppSelected(string openFilePath, IntPtr handle)
        {
            this.RemoteAppSelected(openFilePath, handle);
        }

        public void AppShown()
        {
            this.RemoteAppShown();
        }

        /// <summary>
        /// NewCoordinate, Hover, IsMouseEmulation, PenDown and PenUp share the same eight-value
        /// signature, so one handler method can be attached to several of these events.
        /// </summary>
        public void NewCoordinate(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            this.RemoteNewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public void Hover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            // The null-conditional invoke makes hover optional: with no RemoteHover subscriber the
            // call simply does nothing.
            this.RemoteHover?.Invoke(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public void Iconified()
        {
            this.RemoteIconified();
        }

        public int IsConnected()
        {
            // The int comes straight from the handler; no meaning for its value is fixed in this
            // class.
            return this.RemoteIsConnected();
        }

        public int IsMouseEmulation(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            // With no subscriber the invoke yields null and ?? turns it into 0, so the caller gets
            // 0 rather than an exception.
            return this.RemoteIsMouseEmulation?.Invoke(penSerial, penType, time, page, x, y, imgSeqNbr, force) ?? 0;
        }

        public void Minimized()
        {
            this.RemoteMinimized();
        }

        public void PenDown(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            this.RemotePenDown(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public void PenUp(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            this.RemotePenUp(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        /// <summary>
        /// This method is not a member of _IPenDataMessageEvents, so it is reachable only through a
        /// PenDataMessage reference. The eight arrays go to RemoteNewStroke as received, and their
        /// lengths are not compared here.
        /// </summary>
        public void NewStroke(string[] penSerial, int[] penType, ulong[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force)
        {
            this.RemoteNewStroke(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        /// <summary>
        /// These nested delegates give each event its own signature. The int-returning ones
        /// (AppNotSelected, AppSaved, IsConnected, IsMouseEmulation) let a subscriber's result flow
        /// back to the caller.
        /// </summary>
        public delegate void _IPenDataMessageEvents_RemoteAppClosedHandler();

        public delegate int _IPenDataMessageEvents_RemoteAppNotSelectedHandler();

        public delegate int _IPenDataMessageEvents_RemoteAppSavedHandler();

        public delegate void _IPenDataMessageEvents_RemoteAppSelectedHandler(string openFilePath, IntPtr handle);

        public delegate void _IPenDataMessageEvents_RemoteAppShownHandler();

        public delegate void _IPenDataMessageEvents_RemoteCoordEventHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

        public delegate void _IPenDataMessageEvents_RemoteHoverHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

        public delegate void _IPenDataMessageEvents_RemoteIconifiedHandler();

        public delegate int _IPenDataMessageEvents_RemoteIsConnectedHandler();

        public delegate int _IPenDataMessageEvents_RemoteIsMouseEmulationHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

        public delegate void _IPenDataMessageEvents_RemoteMinimizedHandler();

        public delegate void _IPenDataMessageEvents_RemotePenDownHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

        public delegate void _IPenDataMessageEvents_RemotePenUPHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

        public delegate void _IPenDataMessageEvents_RemoteStrokeEventHandler(string[] penSerial, int[] penType, ulong[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force);
    }
}
