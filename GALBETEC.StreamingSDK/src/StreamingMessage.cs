/*
 * Turns calls that arrive one per pen event kind into .NET events: each public call method reads
 * the matching Remote* event's subscriber list and, if any handler is attached, invokes it with
 * the arguments unchanged. The class derives from MarshalByRefObject, so a caller in another
 * application domain or process can hold a proxy and make these calls, while local code subscribes
 * to the events on the same object. Apart from the subscriber lists the object keeps no state, so
 * calls may come in any order and nothing is checked, queued or buffered. Two internal interfaces
 * describe the call side and the event side.
 */
using System;

namespace GALBETEC.StreamingSDK
{
    /// <summary>
    /// Calls made through a proxy run here and raise the events synchronously on the calling
    /// thread, so a slow subscriber holds up the caller. An exception thrown by a subscriber leaves
    /// the call method, and any later subscribers in that event's list are not invoked.
    /// </summary>
    public class StreamingMessage : MarshalByRefObject, _IStreamingMessageEvents, _IStreamingMessageEvents_Events
    {
        // The receiver lives as long as its application: Mono reads the zero lease time that
        // GALBETECGenericStreamer sets as a lease that ends at once, so give no lease at all.
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Each delegate has the same parameters as its call method, so a subscriber receives
        /// exactly the values passed to that call, in the same order.
        /// </summary>
        public delegate void _IStreamingMessageEvents_RemoteBtDisconnectedHandler(string penSerial, int penType, ulong time, byte reason);
        public delegate void _IStreamingMessageEvents_RemoteCameraRestartedHandler(string penSerial, int penType, ulong time, byte restartTime);
        /// <summary>
        /// Coordinates and hover share one parameter shape; only the event that fires tells a
        /// subscriber whether the point was written or hovered.
        /// </summary>
        public delegate void _IStreamingMessageEvents_RemoteCoordEventHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate void _IStreamingMessageEvents_RemoteHoverHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate void _IStreamingMessageEvents_RemotePenActionAreaHandler(string penSerial, int penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue);
        public delegate void _IStreamingMessageEvents_RemotePenBatteryCriticalHandler(string penSerial, int penType, ulong time);
        public delegate void _IStreamingMessageEvents_RemotePenBatteryWarningHandler(string penSerial, int penType, ulong time);
        public delegate void _IStreamingMessageEvents_RemotePenCongestedHandler(string penSerial, int penType, ulong time);
        public delegate void _IStreamingMessageEvents_RemotePenConnectedHandler(string penSerial, int penType, ulong time, string productName, ushort pid);
        public delegate void _IStreamingMessageEvents_RemotePenDecodingStatusHandler(string penSerial, int penType, ulong time, byte imgSeqNbr, int DecodingStatusType);
        public delegate void _IStreamingMessageEvents_RemotePenDisconnectedHandler(string penSerial, int penType, ulong time);
        public delegate void _IStreamingMessageEvents_RemotePenDownHandler(string penSerial, int penType, ulong time, byte penDownSeqNbr, int PenTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated, string page);
        /// <summary>
        /// Unlike every other delegate here, this one carries no pen serial, pen type or time, so a
        /// subscriber cannot tell from it which pen the error belongs to.
        /// </summary>
        public delegate void _IStreamingMessageEvents_RemotePenErrorHandler(int errorCode);
        public delegate void _IStreamingMessageEvents_RemotePenInfoHandler(string penSerial, int penType, ulong time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, ushort vid, ushort pid);
        public delegate void _IStreamingMessageEvents_RemotePenStartSendHandler(string penSerial, int penType, ulong time);
        public delegate void _IStreamingMessageEvents_RemotePenStartedHandler(string penSerial, int penType, ulong time);
        public delegate void _IStreamingMessageEvents_RemotePenUPHandler(string penSerial, int penType, ulong time, byte penDownSeqNbr, int isSpcdGenerated, string page);

        /// <summary>
        /// Each event starts out null and stays null while it has no subscribers, which is why
        /// every call method tests for null before invoking.
        /// </summary>
        public event _IStreamingMessageEvents_RemoteCoordEventHandler RemoteNewCoordinate;
        public event _IStreamingMessageEvents_RemotePenUPHandler RemotePenUp;
        public event _IStreamingMessageEvents_RemotePenDownHandler RemotePenDown;
        public event _IStreamingMessageEvents_RemotePenConnectedHandler RemotePenConnected;
        public event _IStreamingMessageEvents_RemotePenDisconnectedHandler RemotePenDisconnected;
        public event _IStreamingMessageEvents_RemotePenInfoHandler RemotePenInfo;
        public event _IStreamingMessageEvents_RemotePenBatteryCriticalHandler RemotePenBatteryCritical;
        public event _IStreamingMessageEvents_RemotePenBatteryWarningHandler RemotePenBatteryWarning;
        public event _IStreamingMessageEvents_RemotePenCongestedHandler RemotePenCongested;
        public event _IStreamingMessageEvents_RemotePenDecodingStatusHandler RemotePenDecodingStatus;
        public event _IStreamingMessageEvents_RemotePenActionAreaHandler RemotePenActionArea;
        public event _IStreamingMessageEvents_RemotePenStartedHandler RemotePenStarted;
        public event _IStreamingMessageEvents_RemotePenStartSendHandler RemotePenStartSend;
        public event _IStreamingMessageEvents_RemoteBtDisconnectedHandler RemoteBtDisconnected;
        public event _IStreamingMessageEvents_RemoteCameraRestartedHandler RemoteCameraRestarted;
        public event _IStreamingMessageEvents_RemotePenErrorHandler RemotePenError;
        public event _IStreamingMessageEvents_RemoteHoverHandler RemoteHover;

        /// <summary>
        /// With no handlers attached yet, every call method returns without doing anything until
        /// someone subscribes.
        /// </summary>
        public StreamingMessage()
        {
        }

        public void NewCoordinate(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            // The event is copied to a local first because delegates are immutable: if another
            // thread removes the last subscriber after the null test, the local copy still holds
            // the old list and the call cannot throw NullReferenceException. With no subscribers
            // the handler is null and the method simply returns.
            var handler = RemoteNewCoordinate;
            if (handler != null)
                handler(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        /// <summary>
        /// Raises RemoteHover rather than RemoteNewCoordinate, using the same snapshot-then-invoke
        /// pattern as every call method in this class.
        /// </summary>
        public void Hover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            var handler = RemoteHover;
            if (handler != null)
                handler(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        /// <summary>
        /// penDownSeqNbr and page are forwarded as given, so any pairing of this pen-up with its
        /// pen-down is left to the subscriber.
        /// </summary>
        public void PenUp(string penSerial, int penType, ulong time, byte penDownSeqNbr, int isSpcdGenerated, string page)
        {
            var handler = RemotePenUp;
            if (handler != null)
                handler(penSerial, penType, time, penDownSeqNbr, isSpcdGenerated, page);
        }

        /// <summary>
        /// The colour bytes are passed on even when isValidColor says the colour is not valid, and
        /// the int flags are not turned into bools, so subscribers must read isValidColor
        /// themselves before using r, g and b.
        /// </summary>
        public void PenDown(string penSerial, int penType, ulong time, byte penDownSeqNbr, int PenTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated, string page)
        {
            var handler = RemotePenDown;
            if (handler != null)
                handler(penSerial, penType, time, penDownSeqNbr, PenTipType, isValidColor, r, g, b, isSpcdGenerated, page);
        }

        /// <summary>
        /// productName and pid go to subscribers unchanged, including null or empty names.
        /// </summary>
        public void PenConnected(string penSerial, int penType, ulong time, string productName, ushort pid)
        {
            var handler = RemotePenConnected;
            if (handler != null)
                handler(penSerial, penType, time, productName, pid);
        }

        /// <summary>
        /// Only the serial, type and time are forwarded; no pen is removed or tracked here, because
        /// the class keeps no per-pen state.
        /// </summary>
        public void PenDisconnected(string penSerial, int penType, ulong time)
        {
            var handler = RemotePenDisconnected;
            if (handler != null)
                handler(penSerial, penType, time);
        }

        /// <summary>
        /// All eleven values, including both penSerial and penSerialReal, are handed on in the same
        /// order the delegate declares, so reordering parameters here without changing the delegate
        /// would silently swap fields.
        /// </summary>
        public void PenInfo(string penSerial, int penType, ulong time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, ushort vid, ushort pid)
        {
            var handler = RemotePenInfo;
            if (handler != null)
                handler(penSerial, penType, time, productName, reportDefinitionVersion, penSerialReal, hwVersion, swVersion, btAddress, vid, pid);
        }

        /// <summary>
        /// Critical and warning battery levels go to separate events, so a subscriber to one does
        /// not see the other.
        /// </summary>
        public void PenBatteryCritical(string penSerial, int penType, ulong time)
        {
            var handler = RemotePenBatteryCritical;
            if (handler != null)
                handler(penSerial, penType, time);
        }

        /// <summary>
        /// This call method is public on the class but is not listed in _IStreamingMessageEvents.
        /// </summary>
        public void PenBatteryWarning(string penSerial, int penType, ulong time)
        {
            var handler = RemotePenBatteryWarning;
            if (handler != null)
                handler(penSerial, penType, time);
        }

        /// <summary>
        /// Same three-value form as the battery and start calls: serial, type and time only.
        /// </summary>
        public void PenCongested(string penSerial, int penType, ulong time)
        {
            var handler = RemotePenCongested;
            if (handler != null)
                handler(penSerial, penType, time);
        }

        /// <summary>
        /// DecodingStatusType is an int that is forwarded unchanged, so its meaning is left to
        /// subscribers.
        /// </summary>
        public void PenDecodingStatus(string penSerial, int penType, ulong time, byte imgSeqNbr, int DecodingStatusType)
        {
            var handler = RemotePenDecodingStatus;
            if (handler != null)
                handler(penSerial, penType, time, imgSeqNbr, DecodingStatusType);
        }

        /// <summary>
        /// areaType and areaValue reach subscribers raw; no action is taken here based on the area.
        /// </summary>
        public void PenActionArea(string penSerial, int penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue)
        {
            var handler = RemotePenActionArea;
            if (handler != null)
                handler(penSerial, penType, time, penDownSeqNbr, areaType, areaValue);
        }

        /// <summary>
        /// PenStarted and PenStartSend are separate events, so a subscriber must attach to each one
        /// it needs.
        /// </summary>
        public void PenStarted(string penSerial, int penType, ulong time)
        {
            var handler = RemotePenStarted;
            if (handler != null)
                handler(penSerial, penType, time);
        }

        public void PenStartSend(string penSerial, int penType, ulong time)
        {
            var handler = RemotePenStartSend;
            if (handler != null)
                handler(penSerial, penType, time);
        }

        /// <summary>
        /// The reason byte is forwarded as received.
        /// </summary>
        public void BtDisconnected(string penSerial, int penType, ulong time, byte reason)
        {
            var handler = RemoteBtDisconnected;
            if (handler != null)
                handler(penSerial, penType, time, reason);
        }

        /// <summary>
        /// Like PenBatteryWarning, this call method is public on the class but absent from
        /// _IStreamingMessageEvents.
        /// </summary>
        public void CameraRestarted(string penSerial, int penType, ulong time, byte restartTime)
        {
            var handler = RemoteCameraRestarted;
            if (handler != null)
                handler(penSerial, penType, time, restartTime);
        }

        /// <summary>
        /// The only call method without pen identity or time; it forwards the error code alone.
        /// </summary>
        public void PenError(int errorCode)
        {
            var handler = RemotePenError;
            if (handler != null)
                handler(errorCode);
        }
    }

    /// <summary>
    /// Internal, so code outside this assembly reaches the call methods only through
    /// StreamingMessage's public members. It lists 15 of the class's 17 call methods;
    /// PenBatteryWarning and CameraRestarted are not in it.
    /// </summary>
    internal interface _IStreamingMessageEvents
    {
        void NewCoordinate(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        void Hover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        void PenUp(string penSerial, int penType, ulong time, byte penDownSeqNbr, int isSpcdGenerated, string page);
        void PenDown(string penSerial, int penType, ulong time, byte penDownSeqNbr, int PenTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated, string page);
        void PenConnected(string penSerial, int penType, ulong time, string productName, ushort pid);
        void PenDisconnected(string penSerial, int penType, ulong time);
        void PenInfo(string penSerial, int penType, ulong time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, ushort vid, ushort pid);
        void PenBatteryCritical(string penSerial, int penType, ulong time);
        void PenCongested(string penSerial, int penType, ulong time);
        void PenDecodingStatus(string penSerial, int penType, ulong time, byte imgSeqNbr, int DecodingStatusType);
        void PenActionArea(string penSerial, int penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue);
        void PenStarted(string penSerial, int penType, ulong time);
        void PenStartSend(string penSerial, int penType, ulong time);
        void BtDisconnected(string penSerial, int penType, ulong time, byte reason);
        void PenError(int errorCode);
    }

    /// <summary>
    /// Lists all 17 Remote* events, each with the same delegate type the class declares, so the
    /// class's events satisfy this interface directly.
    /// </summary>
    internal interface _IStreamingMessageEvents_Events
    {
        /// <summary>
        /// The delegate types are nested in StreamingMessage, so this interface depends on that
        /// class for every event signature.
        /// </summary>
        event StreamingMessage._IStreamingMessageEvents_RemoteCoordEventHandler RemoteNewCoordinate;
        event StreamingMessage._IStreamingMessageEvents_RemotePenUPHandler RemotePenUp;
        event StreamingMessage._IStreamingMessageEvents_RemotePenDownHandler RemotePenDown;
        event StreamingMessage._IStreamingMessageEvents_RemotePenConnectedHandler RemotePenConnected;
        event StreamingMessage._IStreamingMessageEvents_RemotePenDisconnectedHandler RemotePenDisconnected;
        event StreamingMessage._IStreamingMessageEvents_RemotePenInfoHandler RemotePenInfo;
        event StreamingMessage._IStreamingMessageEvents_RemotePenBatteryCriticalHandler RemotePenBatteryCritical;
        event StreamingMessage._IStreamingMessageEvents_RemotePenBatteryWarningHandler RemotePenBatteryWarning;
        event StreamingMessage._IStreamingMessageEvents_RemotePenCongestedHandler RemotePenCongested;
        event StreamingMessage._IStreamingMessageEvents_RemotePenDecodingStatusHandler RemotePenDecodingStatus;
        event StreamingMessage._IStreamingMessageEvents_RemotePenActionAreaHandler RemotePenActionArea;
        event StreamingMessage._IStreamingMessageEvents_RemotePenStartedHandler RemotePenStarted;
        event StreamingMessage._IStreamingMessageEvents_RemotePenStartSendHandler RemotePenStartSend;
        event StreamingMessage._IStreamingMessageEvents_RemoteBtDisconnectedHandler RemoteBtDisconnected;
        event StreamingMessage._IStreamingMessageEvents_RemoteCameraRestartedHandler RemoteCameraRestarted;
        event StreamingMessage._IStreamingMessageEvents_RemotePenErrorHandler RemotePenError;
        /// <summary>
        /// RemoteHover is declared last here and in the class, but the call methods raise it
        /// second, after coordinates; the order of declaration has no effect on when events fire.
        /// </summary>
        event StreamingMessage._IStreamingMessageEvents_RemoteHoverHandler RemoteHover;
    }
}
