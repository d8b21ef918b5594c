/*
 * Declares the managed side of a COM class that handles pens. Each method is a runtime-supplied
 * stub that forwards the call to the COM object and returns results through out parameters, with
 * strings marshalled as BSTRs. Most methods pick a device by its penSerial string. The events come
 * from two COM source interfaces and reach .NET handlers once a handler is attached. Creating the
 * class with new activates the COM object itself, so all state lives in that object and not in C#.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace EvlaZo
{
    /// <summary>
    /// ComImport with this Guid means the class has no managed body: new PenManagerClass() makes
    /// the runtime create the COM class with that CLSID. ClassInterfaceType.None means no class
    /// interface is generated, so callers work through the listed interfaces. The
    /// ComSourceInterfaces string names the two event source interfaces separated by a NUL and ends
    /// with a double NUL, which is the list format the string form of that attribute reads.
    /// </summary>
    [ComImport]
    [Guid("473278D2-92FC-428C-82AB-64E3F4569C2F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("EvlaZo._IPenManagerEvents" + "\0" + "EvlaZo._IPenManagerPerformanceEvents" + "\0" + "\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PenManagerClass : IPenManager, PenManager, _IPenManagerEvents_Event, _IPenManagerPerformanceEvents_Event
    {
        /// <summary>
        /// Every member below carries a DispId for late-bound calls through IDispatch. InternalCall
        /// with MethodCodeType.Runtime means the runtime supplies the body, so no C# code runs
        /// before the COM call. FHidden only hides the member from type library browsers and does
        /// not stop it being called.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public extern virtual void DisconnectBTStreamer();

        /// <summary>
        /// One call fills all eight outputs for the pen named by penSerial. The five strings come
        /// back as BSTRs that the marshaller turns into .NET strings, so the caller never frees
        /// them.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetPenInfo([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [MarshalAs(UnmanagedType.BStr)] out string pProductName, [MarshalAs(UnmanagedType.BStr)] out string pReportVersion, [MarshalAs(UnmanagedType.BStr)] out string pHwVersion, [MarshalAs(UnmanagedType.BStr)] out string pSwVersion, [MarshalAs(UnmanagedType.BStr)] out string pBtAddress, out ushort pVid, out ushort pPid, out byte pFrameRate);

        /// <summary>
        /// areaType is a raw byte selector, and the same byte goes to SetPenActionArea, so a value
        /// read here for one areaType can be written back for that areaType.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetPenActionArea([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte areaType, out ushort pAreaValue);

        /// <summary>
        /// timeOn and timeOff are ushort, so each is limited to 0 through 65535.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void SetPenMMI([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenMMIActionType")] PenMMIActionType mmiAction, [In] ushort timeOn, [In] ushort timeOff);

        /// <summary>
        /// Start and Stop take no pen serial, so they act on the manager as a whole rather than on
        /// one device.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void Start();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void Stop();

        /// <summary>
        /// Reads one ushort per PenTimeoutType for the pen, and SetPenTimeout writes the same kind.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetPenTimeout([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTimeoutType")] PenTimeoutType timeoutType, out ushort pTimeout);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void SetPenTimeout([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTimeoutType")] PenTimeoutType timeoutType, [In] ushort newValue);

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void SetPenActionArea([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte areaType, [In] ushort areaValue);

        /// <summary>
        /// Takes only the serial and returns nothing, so the call itself reports no outcome beyond
        /// a COM failure.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public extern virtual void ShutdownPen([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);

        /// <summary>
        /// Returns a ushort count for the pen and tip type. GetEraserVertex takes the same pen and
        /// tip type plus a ushort index, which is how the two calls read a vertex list together.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetEraserNbrOfVertices([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTipType")] PenTipType PenTipType, out ushort pNbrOfVertices);

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetEraserVertex([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTipType")] PenTipType PenTipType, [In] ushort index, out float pX, out float pY);

        /// <summary>
        /// hoverMode is a managed bool marshalled with the default rules for COM calls.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public extern virtual void SetPenHoverMode([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] bool hoverMode);

        /// <summary>
        /// Writes a raw report: reportId selects the report, paramId and paramValue give one ushort
        /// setting, and useControlChannel picks the channel it goes over.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public extern virtual void internalSetReport([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte reportId, [In] ushort paramId, [In] ushort paramValue, [In] bool useControlChannel);

        /// <summary>
        /// Reads a raw report into a single ushort, using the same reportId and useControlChannel
        /// choices as internalSetReport.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public extern virtual void internalGetReport([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte reportId, [In] bool useControlChannel, out ushort pReportData);

        /// <summary>
        /// Maps unsigned physical coordinates, from 0 through 4294967295, to a page string plus
        /// signed application coordinates.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void PhysicalToApplication([In] uint physX, [In] uint physY, [MarshalAs(UnmanagedType.BStr)] out string pPage, out int appX, out int appY);

        /// <summary>
        /// ApplicationToPhysical takes that page and those application coordinates, so a result of
        /// PhysicalToApplication can be passed straight back.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public extern virtual void ApplicationToPhysical([In] [MarshalAs(UnmanagedType.BStr)] string page, [In] int appX, [In] int appY, out uint physX, out uint physY);

        /// <summary>
        /// This is void with no out parameters, so the call returns no capacity value itself.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void RequestRemainingBatteryCapacity([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);

        /// <summary>
        /// Like RequestRemainingBatteryCapacity, this yields no data from the call.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void RequestMemoryFillLevel([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);

        /// <summary>
        /// Takes only the serial and returns nothing to the caller.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void ClearStrokes([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);

        /// <summary>
        /// These extern events are wired by the runtime: adding the first handler advises the COM
        /// connection point for _IPenManagerEvents, and removing handlers unadvises it.
        /// </summary>
        public virtual extern event _IPenManagerEvents_PenConnectedEventHandler PenConnected;

        public virtual extern event _IPenManagerEvents_PenDisconnectedEventHandler PenDisconnected;

        public virtual extern event _IPenManagerEvents_NewCoordinateEventHandler NewCoordinate;

        public virtual extern event _IPenManagerEvents_PenUpEventHandler PenUp;

        public virtual extern event _IPenManagerEvents_PenInfoEventHandler PenInfo;

        public virtual extern event _IPenManagerEvents_PenBatteryCriticalEventHandler PenBatteryCritical;

        public virtual extern event _IPenManagerEvents_PenBatteryWarningEventHandler PenBatteryWarning;

        public virtual extern event _IPenManagerEvents_PenCongestedEventHandler PenCongested;

        public virtual extern event _IPenManagerEvents_PenDecodingStatusEventHandler PenDecodingStatus;

        public virtual extern event _IPenManagerEvents_PenActionAreaEventHandler PenActionArea;

        public virtual extern event _IPenManagerEvents_PenDownEventHandler PenDown;

        public virtual extern event _IPenManagerEvents_PenStartedEventHandler PenStarted;

        public virtual extern event _IPenManagerEvents_PenStartSendEventHandler PenStartSend;

        public virtual extern event _IPenManagerEvents_BtDisconnectedEventHandler BtDisconnected;

        public virtual extern event _IPenManagerEvents_CameraRestartedEventHandler CameraRestarted;

        public virtual extern event _IPenManagerEvents_PenErrorEventHandler PenError;

        public virtual extern event _IPenManagerEvents_NewEraserCoordinateEventHandler NewEraserCoordinate;

        public virtual extern event _IPenManagerEvents_ReportBufferStatusEventHandler ReportBufferStatus;

        public virtual extern event _IPenManagerEvents_ReportSequenceStatusEventHandler ReportSequenceStatus;

        public virtual extern event _IPenManagerEvents_RemainingBatteryCapacityEventHandler RemainingBatteryCapacity;

        public virtual extern event _IPenManagerEvents_MemoryFillLevelEventHandler MemoryFillLevel;

        public virtual extern event _IPenManagerEvents_ClearStrokesStatusEventHandler ClearStrokesStatus;

        /// <summary>
        /// This event belongs to the second source interface, _IPenManagerPerformanceEvents, so it
        /// uses a separate connection point from the events above.
        /// </summary>
        public virtual extern event _IPenManagerPerformanceEvents_NewPerformanceCoordinateEventHandler NewPerformanceCoordinate;
    }
}
