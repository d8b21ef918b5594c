/*
 * Declares the managed view of a COM dual interface so that .NET code can call an object that
 * manages pens. The methods have no bodies: with ComImport the runtime forwards each call to the
 * COM object, passes strings as BSTR and fills the out parameters from the callee's results. Most
 * methods pick a pen by its serial string, and several settings come as get/set pairs that share a
 * key. No method uses PreserveSig, so a failing HRESULT from the callee reaches the caller as an
 * exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace EvlaZo
{
    /// <summary>
    /// The GUID is how COM finds this interface. Because it is dual, late-bound callers reach
    /// methods by DispId and early-bound calls by declaration order, so changing the GUID, a DispId
    /// or the member order breaks calls.
    /// </summary>
    [ComImport]
    [Guid("BE4C7A62-9822-4FB5-9AE6-B6A89D110AD0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IPenManager
    {
        /// <summary>
        /// FHidden only hides a member from type-library browsers; it can still be called, here and
        /// on ShutdownPen, SetPenHoverMode, both internal report methods and ApplicationToPhysical.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void DisconnectBTStreamer();

        /// <summary>
        /// One call returns all nine values, and the marshaller turns each returned BSTR into a
        /// managed string.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPenInfo([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [MarshalAs(UnmanagedType.BStr)] out string pProductName, [MarshalAs(UnmanagedType.BStr)] out string pReportVersion, [MarshalAs(UnmanagedType.BStr)] out string pHwVersion, [MarshalAs(UnmanagedType.BStr)] out string pSwVersion, [MarshalAs(UnmanagedType.BStr)] out string pBtAddress, out ushort pVid, out ushort pPid, out byte pFrameRate);

        /// <summary>
        /// areaType is a raw byte rather than an enum, so the callee decides which values are
        /// valid; SetPenActionArea takes the same key.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPenActionArea([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte areaType, out ushort pAreaValue);

        /// <summary>
        /// timeOn and timeOff are ushort, so each is limited to 0 to 65535.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetPenMMI([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenMMIActionType")] PenMMIActionType mmiAction, [In] ushort timeOn, [In] ushort timeOff);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Start();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Stop();

        /// <summary>
        /// Reads a ushort value keyed by serial and PenTimeoutType; SetPenTimeout writes a value
        /// under the same two keys.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPenTimeout([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTimeoutType")] PenTimeoutType timeoutType, out ushort pTimeout);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetPenTimeout([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTimeoutType")] PenTimeoutType timeoutType, [In] ushort newValue);

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetPenActionArea([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte areaType, [In] ushort areaValue);

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void ShutdownPen([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);

        /// <summary>
        /// Returns the vertex count as a ushort, and GetEraserVertex takes a ushort index under the
        /// same serial and tip type. The parameter named PenTipType shares its type's name.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetEraserNbrOfVertices([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTipType")] PenTipType PenTipType, out ushort pNbrOfVertices);

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetEraserVertex([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] [ComAliasName("EvlaZo.PenTipType")] PenTipType PenTipType, [In] ushort index, out float pX, out float pY);

        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void SetPenHoverMode([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] bool hoverMode);

        /// <summary>
        /// Passes raw report and parameter ids with no enum checks, and useControlChannel selects
        /// the channel; internalGetReport mirrors this and returns one ushort.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void internalSetReport([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte reportId, [In] ushort paramId, [In] ushort paramValue, [In] bool useControlChannel);

        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void internalGetReport([In] [MarshalAs(UnmanagedType.BStr)] string penSerial, [In] byte reportId, [In] bool useControlChannel, out ushort pReportData);

        /// <summary>
        /// Physical coordinates are unsigned, while application coordinates are signed and come
        /// with a page string; ApplicationToPhysical takes the same three values as input.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void PhysicalToApplication([In] uint physX, [In] uint physY, [MarshalAs(UnmanagedType.BStr)] out string pPage, out int appX, out int appY);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void ApplicationToPhysical([In] [MarshalAs(UnmanagedType.BStr)] string page, [In] int appX, [In] int appY, out uint physX, out uint physY);

        /// <summary>
        /// Returns void with no out parameter, so this call gives the caller no result, and
        /// RequestMemoryFillLevel behaves the same way.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RequestRemainingBatteryCapacity([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);

        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RequestMemoryFillLevel([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);

        /// <summary>
        /// Returns no status value, even though a ClearStrokesStatusType enum exists.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ClearStrokes([In] [MarshalAs(UnmanagedType.BStr)] string penSerial);
    }
}
