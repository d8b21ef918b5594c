/*
 * Declares the pen-streaming notification contract twice: once as a COM dispatch interface whose
 * methods carry fixed DispIds, and once as a .NET-only interface that offers the same
 * notifications as events. Each interface has eighteen members, and the event names match the
 * method names. Every notification except PenError starts with the pen serial, the pen type and a
 * 64-bit time. The delegates that type the events are nested in GALBETECGenericStreamer, so this
 * file relies on that class.
 */
using System;
using System.Runtime.InteropServices;

namespace GALBETEC.StreamingSDK {

        /// <summary>
        /// TypeLibType(4096) is TypeLibTypeFlags.FDispatchable, so a COM sink binds each method by
        /// its DispId. Renumbering or reusing an id would send calls to the wrong method.
        /// </summary>
        [ComVisible(true), TypeLibType(4096), Guid("FE8B8AC9-F35C-4616-B0CF-CA22E28E1CA1")]
        public interface _IDSPDStreamingEvents
        {
            // Methods:
            [DispId(1)]
            void NewCoordinate(string penSerial, Int32 penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force);
            /// <summary>
            /// Takes NewCoordinate's parameters as arrays, so one call can carry many samples.
            /// </summary>
            [DispId(2)]
            void NewStroke(string[] penSerial, Int32[] penType, UInt64[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force);
            [DispId(3)]
            void PenUp(string penSerial, Int32 penType, UInt64 time, byte penDownSeqNbr, Int32 isSpcdGenerated, string page);
            /// <summary>
            /// penDownSeqNbr also appears on PenUp and PenActionArea. The colour flag and
            /// isSpcdGenerated are Int32 values rather than bool.
            /// </summary>
            [DispId(4)]
            void PenDown(string penSerial, Int32 penType, UInt64 time, byte penDownSeqNbr, Int32 PenTipType, Int32 isValidColor, byte r, byte g, byte b, Int32 isSpcdGenerated, string page);
            [DispId(5)]
            void PenConnected(string penSerial, Int32 penType, UInt64 time, string productName, UInt16 pid);
            [DispId(6)]
            void PenDisConnected(string penSerial, Int32 penType, UInt64 time);
            /// <summary>
            /// Carries both penSerial and penSerialReal as separate strings, plus vid and pid.
            /// PenConnected carries only pid.
            /// </summary>
            [DispId(7)]
            void PenInfo(string penSerial, Int32 penType, UInt64 time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, UInt16 vid, UInt16 pid);
            [DispId(8)]
            void PenBatteryCritical(string penSerial, Int32 penType, UInt64 time);
            [DispId(9)]
            void PenBatteryWarning(string penSerial, Int32 penType, UInt64 time);
            [DispId(10)]
            void PenCongested(string penSerial, Int32 penType, UInt64 time);
            [DispId(11)]
            void PenDecodingStatus(string penSerial, Int32 penType, UInt64 time, byte imgSeqNbr, Int32 DecodingStatusType);
            /// <summary>
            /// areaType and areaValue are passed through uninterpreted, tagged with penDownSeqNbr.
            /// </summary>
            [DispId(12)]
            void PenActionArea(string penSerial, Int32 penType, UInt64 time, byte penDownSeqNbr, byte areaType, UInt16 areaValue);
            [DispId(13)]
            void PenStarted(string penSerial, Int32 penType, UInt64 time);
            [DispId(14)]
            void PenStartSend(string penSerial, Int32 penType, UInt64 time);
            [DispId(15)]
            void BtDisconnected(string penSerial, Int32 penType, UInt64 time, byte reason);
            [DispId(16)]
            void CameraRestarted(string penSerial, Int32 penType, UInt64 time, byte restartTime);
            /// <summary>
            /// The only notification with no pen serial, pen type or time, so a handler cannot tell
            /// which pen it concerns.
            /// </summary>
            [DispId(17)]
            void PenError(Int32 errorCode);
            /// <summary>
            /// Same signature as NewCoordinate, but on its own DispId, so hover and written points
            /// stay separate.
            /// </summary>
            [DispId(18)]
            void Hover(string penSerial, Int32 penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force);
        }

        /// <summary>
        /// ComVisible(false) keeps this interface out of the type library, so only .NET code
        /// subscribes through it.
        /// </summary>
        [ComVisible(false)]
        public interface _IDSPDStreamingEvents_Events
        {
            #region IDSPDStreamingEvents_Event Members

            /// <summary>
            /// Declaration order differs from DispId order, which is harmless because .NET events
            /// bind by name. Delegate names such as PenUPEventHandler, StrokeEventHandler and
            /// PenBatterywarningEventHandler must be used exactly as spelled.
            /// </summary>
            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenUPEventHandler PenUp;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_NewCoordinateEventHandler NewCoordinate;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_StrokeEventHandler NewStroke;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenDownEventHandler PenDown;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenConnectedEventHandler PenConnected;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenDisConnectedEventHandler PenDisConnected;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenInfoEventHandler PenInfo;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenBatteryCriticalEventHandler PenBatteryCritical;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenBatterywarningEventHandler PenBatteryWarning;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenCongestedEventHandler PenCongested;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenDecodingStatusEventHandler PenDecodingStatus;
            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenActionAreaEventHandler PenActionArea;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenStartedEventHandler PenStarted;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenStartSendEventHandler PenStartSend;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_BtDisconnectedEventHandler BtDisconnected;

            event GALBETECGenericStreamer._IDSPDStreamingEvents_CameraRestartedEventHandler CameraRestarted;
            event GALBETECGenericStreamer._IDSPDStreamingEvents_PenErrorEventHandler PenError;
            event GALBETECGenericStreamer._IDSPDStreamingEvents_HoverEventHandler Hover;
            #endregion
        }
    }
