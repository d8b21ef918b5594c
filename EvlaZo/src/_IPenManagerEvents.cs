/*
 * Event side of the pen manager's interop: the delegate of each callback (parameters as the sinks in
 * EvlaZo.cs receive them), the two source interfaces the sinks implement, their event views, and the
 * coclass interface PenManager. The interface identities (IIDs, DISPIDs) of the event interfaces are
 * not in this repo, so the runtime derives them.
 */
namespace EvlaZo {
  using System;
  using System.Runtime.InteropServices;

public delegate void _IPenManagerEvents_PenConnectedEventHandler(string penSerial, PenType penType, ulong time, string productName, ushort pid);
public delegate void _IPenManagerEvents_PenDisconnectedEventHandler(string penSerial, PenType penType, ulong time);
public delegate void _IPenManagerEvents_NewCoordinateEventHandler(string penSerial, PenType penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
public delegate void _IPenManagerEvents_PenUpEventHandler(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, bool isSpcdGenerated);
public delegate void _IPenManagerEvents_PenInfoEventHandler(string penSerial, PenType penType, ulong time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, ushort vid, ushort pid);
public delegate void _IPenManagerEvents_PenBatteryCriticalEventHandler(string penSerial, PenType penType, ulong time);
public delegate void _IPenManagerEvents_PenBatteryWarningEventHandler(string penSerial, PenType penType, ulong time);
public delegate void _IPenManagerEvents_PenCongestedEventHandler(string penSerial, PenType penType, ulong time);
public delegate void _IPenManagerEvents_PenDecodingStatusEventHandler(string penSerial, PenType penType, ulong time, byte imgSeqNbr, DecodingStatusType decodingStatusType);
public delegate void _IPenManagerEvents_PenActionAreaEventHandler(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue);
public delegate void _IPenManagerEvents_PenDownEventHandler(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, PenTipType penTipType, bool isValidColor, byte r, byte g, byte b, bool isSpcdGenerated);
public delegate void _IPenManagerEvents_PenStartedEventHandler(string penSerial, PenType penType, ulong time);
public delegate void _IPenManagerEvents_PenStartSendEventHandler(string penSerial, PenType penType, ulong time);
public delegate void _IPenManagerEvents_BtDisconnectedEventHandler(string penSerial, PenType penType, ulong time, byte reason);
public delegate void _IPenManagerEvents_CameraRestartedEventHandler(string penSerial, PenType penType, ulong time, byte restartTime);
public delegate void _IPenManagerEvents_PenErrorEventHandler(PenErrorCode errorCode);
public delegate void _IPenManagerEvents_NewEraserCoordinateEventHandler(string penSerial, PenType penType, ulong time, string page, int x, int y, byte imgSeqNbr, float width, float height);
public delegate void _IPenManagerEvents_ReportBufferStatusEventHandler(string penSerial, PenType penType, ulong time, byte status);
public delegate void _IPenManagerEvents_ReportSequenceStatusEventHandler(string penSerial, PenType penType, ulong time, bool status, byte first, byte last, uint count);
public delegate void _IPenManagerEvents_RemainingBatteryCapacityEventHandler(string penSerial, PenType penType, ulong time, byte capacity);
public delegate void _IPenManagerEvents_MemoryFillLevelEventHandler(string penSerial, PenType penType, ulong time, byte level);
public delegate void _IPenManagerEvents_ClearStrokesStatusEventHandler(string penSerial, PenType penType, ulong time, ClearStrokesStatusType status);
public delegate void _IPenManagerPerformanceEvents_NewPerformanceCoordinateEventHandler(string penSerial, PenType penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _IPenManagerEvents
{
	void PenConnected(string a, PenType b, ulong c, string d, ushort e);
	void PenDisconnected(string a, PenType b, ulong c);
	void NewCoordinate(string a, PenType b, ulong c, string d, int e, int f, byte g, byte h);
	void PenUp(string a, PenType b, ulong c, byte d, bool e);
	void PenInfo(string a, PenType b, ulong c, string d, string e, string f, string g, string h, string i, ushort j, ushort k);
	void PenBatteryCritical(string a, PenType b, ulong c);
	void PenBatteryWarning(string a, PenType b, ulong c);
	void PenCongested(string a, PenType b, ulong c);
	void PenDecodingStatus(string a, PenType b, ulong c, byte d, DecodingStatusType e);
	void PenActionArea(string a, PenType b, ulong c, byte d, byte e, ushort f);
	void PenDown(string a, PenType b, ulong c, byte d, PenTipType e, bool f, byte g, byte h, byte i, bool j);
	void PenStarted(string a, PenType b, ulong c);
	void PenStartSend(string a, PenType b, ulong c);
	void BtDisconnected(string a, PenType b, ulong c, byte d);
	void CameraRestarted(string a, PenType b, ulong c, byte d);
	void PenError(PenErrorCode a);
	void NewEraserCoordinate(string a, PenType b, ulong c, string d, int e, int f, byte g, float h, float i);
	void ReportBufferStatus(string a, PenType b, ulong c, byte d);
	void ReportSequenceStatus(string a, PenType b, ulong c, bool d, byte e, byte f, uint g);
	void RemainingBatteryCapacity(string a, PenType b, ulong c, byte d);
	void MemoryFillLevel(string a, PenType b, ulong c, byte d);
	void ClearStrokesStatus(string a, PenType b, ulong c, ClearStrokesStatusType d);
}

[ComEventInterface(typeof(_IPenManagerEvents), typeof(_IPenManagerEvents_EventProvider))]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _IPenManagerEvents_Event
{
	event _IPenManagerEvents_PenConnectedEventHandler PenConnected;
	event _IPenManagerEvents_PenDisconnectedEventHandler PenDisconnected;
	event _IPenManagerEvents_NewCoordinateEventHandler NewCoordinate;
	event _IPenManagerEvents_PenUpEventHandler PenUp;
	event _IPenManagerEvents_PenInfoEventHandler PenInfo;
	event _IPenManagerEvents_PenBatteryCriticalEventHandler PenBatteryCritical;
	event _IPenManagerEvents_PenBatteryWarningEventHandler PenBatteryWarning;
	event _IPenManagerEvents_PenCongestedEventHandler PenCongested;
	event _IPenManagerEvents_PenDecodingStatusEventHandler PenDecodingStatus;
	event _IPenManagerEvents_PenActionAreaEventHandler PenActionArea;
	event _IPenManagerEvents_PenDownEventHandler PenDown;
	event _IPenManagerEvents_PenStartedEventHandler PenStarted;
	event _IPenManagerEvents_PenStartSendEventHandler PenStartSend;
	event _IPenManagerEvents_BtDisconnectedEventHandler BtDisconnected;
	event _IPenManagerEvents_CameraRestartedEventHandler CameraRestarted;
	event _IPenManagerEvents_PenErrorEventHandler PenError;
	event _IPenManagerEvents_NewEraserCoordinateEventHandler NewEraserCoordinate;
	event _IPenManagerEvents_ReportBufferStatusEventHandler ReportBufferStatus;
	event _IPenManagerEvents_ReportSequenceStatusEventHandler ReportSequenceStatus;
	event _IPenManagerEvents_RemainingBatteryCapacityEventHandler RemainingBatteryCapacity;
	event _IPenManagerEvents_MemoryFillLevelEventHandler MemoryFillLevel;
	event _IPenManagerEvents_ClearStrokesStatusEventHandler ClearStrokesStatus;
}

[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _IPenManagerPerformanceEvents
{
	void NewPerformanceCoordinate(string a, PenType b, ulong c, string d, int e, int f, byte g, byte h);
}

[ComEventInterface(typeof(_IPenManagerPerformanceEvents), typeof(_IPenManagerPerformanceEvents_EventProvider))]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _IPenManagerPerformanceEvents_Event
{
	event _IPenManagerPerformanceEvents_NewPerformanceCoordinateEventHandler NewPerformanceCoordinate;
}

/// <summary>
/// Coclass interface: what `new PenManager()` creates, the pen manager's methods and its main events.
/// </summary>
[ComImport]
[Guid("BE4C7A62-9822-4FB5-9AE6-B6A89D110AD0")]
[CoClass(typeof(PenManagerClass))]
public interface PenManager : IPenManager, _IPenManagerEvents_Event
{
}
}
