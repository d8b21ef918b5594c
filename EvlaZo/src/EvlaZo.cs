/*
 * Connects .NET handlers to a COM pen-manager event source through connection points. Each
 * subscription creates a sink object, advises it on the source's connection point, and records the
 * returned cookie so that exact sink can later be unadvised. The event provider finds the
 * connection point lazily on the first add, keeps every live sink in a list, and releases the
 * connection point once its last sink is removed. Sinks implement the COM event interfaces and
 * forward each callback, with its arguments unchanged, to the delegate stored in them. They do
 * nothing when the matching delegate field is null. Add and remove both lock on the provider
 * instance, so neither sees the list half-updated.
 */
namespace EvlaZo {
  using System;
  using System.Runtime.InteropServices;
  using System.Security;

[TypeLibType(TypeLibTypeFlags.FHidden)]
[ClassInterface(ClassInterfaceType.None)]
public sealed class _IPenManagerPerformanceEvents_SinkHelper : _IPenManagerPerformanceEvents
{
	/// <summary>
	/// Assigned by the provider right after Advise. While it is null, incoming performance
	/// coordinates are silently dropped.
	/// </summary>
	public _IPenManagerPerformanceEvents_NewPerformanceCoordinateEventHandler m_NewPerformanceCoordinateDelegate = null;
	/// <summary>
	/// Cookie returned by IConnectionPoint.Advise for this sink. Remove hands it back to Unadvise,
	/// so it must stay paired with the sink that was advised.
	/// </summary>
	public int m_dwCookie = 0;
	/// <summary>
	/// Invoked by the COM source for each performance coordinate; the eight arguments pass straight
	/// to the handler in the same order.
	/// </summary>
	public void NewPerformanceCoordinate(string a, PenType b, ulong c, string d, int e, int f, byte g, byte h)
	{
		if ((this.m_NewPerformanceCoordinateDelegate != null))
		{
			this.m_NewPerformanceCoordinateDelegate(a, b, c, d, e, f, g, h);
			return;
		}
	}

	/// <summary>
	/// Internal, so only this assembly can create sinks and the provider decides which ones get
	/// advised.
	/// </summary>
	internal _IPenManagerPerformanceEvents_SinkHelper()
	{
	}
}

internal sealed partial class _IPenManagerPerformanceEvents_EventProvider : _IPenManagerPerformanceEvents_Event, IDisposable
{
	/// <summary>
	/// Source object given to the constructor; Init asks it for the connection point.
	/// </summary>
	private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
	/// <summary>
	/// One sink per add call, in subscription order. It is null before the first add and again
	/// after the last remove.
	/// </summary>
	private System.Collections.ArrayList m_aEventSinkHelpers;
	private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
	/// <summary>
	/// Looks up the connection point for the event interface named by the GUID and starts an empty
	/// sink list. It is only called under the lock while no connection point is held. If
	/// FindConnectionPoint throws, the list is left unset.
	/// </summary>
	private void Init()
	{
		System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
		System.Guid eventsGuid = new Guid(new byte[] { 128, 26, 156, 56, 166, 221, 197, 66, 154, 175, 66, 26, 38, 153, 179, 40 });
		this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
		this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint));
		this.m_aEventSinkHelpers = new System.Collections.ArrayList();
	}

	/// <summary>
	/// Every call advises a new sink, even for a handler that is already registered, so adding the
	/// same handler twice makes it run twice per event.
	/// </summary>
	private void AddNewPerformanceCoordinate(_IPenManagerPerformanceEvents_NewPerformanceCoordinateEventHandler handler)
	{
		System.Threading.Monitor.Enter(this);
		try
		{
			if ((this.m_ConnectionPoint == null))
			{
				this.Init();
			}
			_IPenManagerPerformanceEvents_SinkHelper sinkHelper = new _IPenManagerPerformanceEvents_SinkHelper();
			int cookie = 0;
			// Advise runs before the sink is stored, so if it throws the list is unchanged.
			this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
			sinkHelper.m_dwCookie = cookie;
			sinkHelper.m_NewPerformanceCoordinateDelegate = handler;
			this.m_aEventSinkHelpers.Add(sinkHelper);
		}
		finally
		{
			System.Threading.Monitor.Exit(this);
		}
	}

	/// <summary>
	/// Scans for the first sink whose delegate equals the handler (same target and method) and
	/// unadvises only that one. An unknown handler, or a provider with no list, leaves everything
	/// as is.
	/// </summary>
	private void RemoveNewPerformanceCoordinate(_IPenManagerPerformanceEvents_NewPerformanceCoordinateEventHandler handler)
	{
		System.Threading.Monitor.Enter(this);
		try
		{
			if ((this.m_aEventSinkHelpers != null))
			{
				// The count is taken before any removal. The loop breaks right after RemoveAt, so
				// the stale count is never used to index the shrunken list.
				int count = this.m_aEventSinkHelpers.Count;
				int index = 0;
				if ((0 < count))
				{
					do
					{
						_IPenManagerPerformanceEvents_SinkHelper sinkHelper = ((_IPenManagerPerformanceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
						if (((sinkHelper.m_NewPerformanceCoordinateDelegate != null) 
									&& sinkHelper.m_NewPerformanceCoordinateDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							// The count holds the size before removal, so a value of 1 means the
							// last sink just went. The connection point is then released and both
							// fields are cleared, making the next add call Init again. For
							// example, after two adds, the first remove sees count 2 and keeps the
							// point, and the second sees count 1 and releases it.
							if ((count <= 1))
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index = (index + 1);
					}
					while ((index < count));
				}
			}
		}
		finally
		{
			System.Threading.Monitor.Exit(this);
		}
	}

	/// <summary>
	/// Only stores the container and makes no COM calls until the first add. The cast throws if the
	/// object does not implement IConnectionPointContainer.
	/// </summary>
	public _IPenManagerPerformanceEvents_EventProvider(object connectionPointContainer)
	{
		this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainer));
	}

	/// <summary>
	/// Runs the class's cleanup and then suppresses finalization, so that cleanup does not run
	/// again when the collector reclaims the provider.
	/// </summary>
	public void Dispose()
	{
		this.Release();
		GC.SuppressFinalize(this);
	}
}

/// <summary>
/// Sink for the main pen-manager event interface. Each callback checks only its own delegate field,
/// so a caller can fill any subset of the fields.
/// </summary>
[TypeLibType(TypeLibTypeFlags.FHidden)]
[ClassInterface(ClassInterfaceType.None)]
public sealed class _IPenManagerEvents_SinkHelper : _IPenManagerEvents
{
	public _IPenManagerEvents_PenConnectedEventHandler m_PenConnectedDelegate = null;
	public _IPenManagerEvents_PenDisconnectedEventHandler m_PenDisconnectedDelegate = null;
	public _IPenManagerEvents_NewCoordinateEventHandler m_NewCoordinateDelegate = null;
	public _IPenManagerEvents_PenUpEventHandler m_PenUpDelegate = null;
	public _IPenManagerEvents_PenInfoEventHandler m_PenInfoDelegate = null;
	public _IPenManagerEvents_PenBatteryCriticalEventHandler m_PenBatteryCriticalDelegate = null;
	public _IPenManagerEvents_PenBatteryWarningEventHandler m_PenBatteryWarningDelegate = null;
	public _IPenManagerEvents_PenCongestedEventHandler m_PenCongestedDelegate = null;
	public _IPenManagerEvents_PenDecodingStatusEventHandler m_PenDecodingStatusDelegate = null;
	public _IPenManagerEvents_PenActionAreaEventHandler m_PenActionAreaDelegate = null;
	public _IPenManagerEvents_PenDownEventHandler m_PenDownDelegate = null;
	public _IPenManagerEvents_PenStartedEventHandler m_PenStartedDelegate = null;
	public _IPenManagerEvents_PenStartSendEventHandler m_PenStartSendDelegate = null;
	public _IPenManagerEvents_BtDisconnectedEventHandler m_BtDisconnectedDelegate = null;
	public _IPenManagerEvents_CameraRestartedEventHandler m_CameraRestartedDelegate = null;
	public _IPenManagerEvents_PenErrorEventHandler m_PenErrorDelegate = null;
	public _IPenManagerEvents_NewEraserCoordinateEventHandler m_NewEraserCoordinateDelegate = null;
	public _IPenManagerEvents_ReportBufferStatusEventHandler m_ReportBufferStatusDelegate = null;
	public _IPenManagerEvents_ReportSequenceStatusEventHandler m_ReportSequenceStatusDelegate = null;
	public _IPenManagerEvents_RemainingBatteryCapacityEventHandler m_RemainingBatteryCapacityDelegate = null;
	public _IPenManagerEvents_MemoryFillLevelEventHandler m_MemoryFillLevelDelegate = null;
	public _IPenManagerEvents_ClearStrokesStatusEventHandler m_ClearStrokesStatusDelegate = null;
	/// <summary>
	/// Cookie from Advise for this sink, kept so the sink can be unadvised later.
	/// </summary>
	public int m_dwCookie = 0;
	public void PenConnected(string a, PenType b, ulong c, string d, ushort e)
	{
		if ((this.m_PenConnectedDelegate != null))
		{
			this.m_PenConnectedDelegate(a, b, c, d, e);
			return;
		}
	}

	public void PenDisconnected(string a, PenType b, ulong c)
	{
		if ((this.m_PenDisconnectedDelegate != null))
		{
			this.m_PenDisconnectedDelegate(a, b, c);
			return;
		}
	}

	public void NewCoordinate(string a, PenType b, ulong c, string d, int e, int f, byte g, byte h)
	{
		if ((this.m_NewCoordinateDelegate != null))
		{
			this.m_NewCoordinateDelegate(a, b, c, d, e, f, g, h);
			return;
		}
	}

	public void PenUp(string a, PenType b, ulong c, byte d, bool e)
	{
		if ((this.m_PenUpDelegate != null))
		{
			this.m_PenUpDelegate(a, b, c, d, e);
			return;
		}
	}

	public void PenInfo(string a, PenType b, ulong c, string d, string e, string f, string g, string h, string i, ushort j, ushort k)
	{
		if ((this.m_PenInfoDelegate != null))
		{
			this.m_PenInfoDelegate(a, b, c, d, e, f, g, h, i, j, k);
			return;
		}
	}

	public void PenBatteryCritical(string a, PenType b, ulong c)
	{
		if ((this.m_PenBatteryCriticalDelegate != null))
		{
			this.m_PenBatteryCriticalDelegate(a, b, c);
			return;
		}
	}

	public void PenBatteryWarning(string a, PenType b, ulong c)
	{
		if ((this.m_PenBatteryWarningDelegate != null))
		{
			this.m_PenBatteryWarningDelegate(a, b, c);
			return;
		}
	}

	public void PenCongested(string a, PenType b, ulong c)
	{
		if ((this.m_PenCongestedDelegate != null))
		{
			this.m_PenCongestedDelegate(a, b, c);
			return;
		}
	}

	public void PenDecodingStatus(string a, PenType b, ulong c, byte d, DecodingStatusType e)
	{
		if ((this.m_PenDecodingStatusDelegate != null))
		{
			this.m_PenDecodingStatusDelegate(a, b, c, d, e);
			return;
		}
	}

	public void PenActionArea(string a, PenType b, ulong c, byte d, byte e, ushort f)
	{
		if ((this.m_PenActionAreaDelegate != null))
		{
			this.m_PenActionAreaDelegate(a, b, c, d, e, f);
			return;
		}
	}

	public void PenDown(string a, PenType b, ulong c, byte d, PenTipType e, bool f, byte g, byte h, byte i, bool j)
	{
		if ((this.m_PenDownDelegate != null))
		{
			this.m_PenDownDelegate(a, b, c, d, e, f, g, h, i, j);
			return;
		}
	}

	public void PenStarted(string a, PenType b, ulong c)
	{
		if ((this.m_PenStartedDelegate != null))
		{
			this.m_PenStartedDelegate(a, b, c);
			return;
		}
	}

	public void PenStartSend(string a, PenType b, ulong c)
	{
		if ((this.m_PenStartSendDelegate != null))
		{
			this.m_PenStartSendDelegate(a, b, c);
			return;
		}
	}

	public void BtDisconnected(string a, PenType b, ulong c, byte d)
	{
		if ((this.m_BtDisconnectedDelegate != null))
		{
			this.m_BtDisconnectedDelegate(a, b, c, d);
			return;
		}
	}

	public void CameraRestarted(string a, PenType b, ulong c, byte d)
	{
		if ((this.m_CameraRestartedDelegate != null))
		{
			this.m_CameraRestartedDelegate(a, b, c, d);
			return;
		}
	}

	/// <summary>
	/// The only callback without the leading pen identification arguments; the handler gets just
	/// the error code.
	/// </summary>
	public void PenError(PenErrorCode a)
	{
		if ((this.m_PenErrorDelegate != null))
		{
			this.m_PenErrorDelegate(a);
			return;
		}
	}

	/// <summary>
	/// Unlike NewCoordinate, this ends with one byte and two float values, and all nine arguments
	/// go through in order.
	/// </summary>
	public void NewEraserCoordinate(string a, PenType b, ulong c, string d, int e, int f, byte g, float h, float i)
	{
		if ((this.m_NewEraserCoordinateDelegate != null))
		{
			this.m_NewEraserCoordinateDelegate(a, b, c, d, e, f, g, h, i);
			return;
		}
	}

	public void ReportBufferStatus(string a, PenType b, ulong c, byte d)
	{
		if ((this.m_ReportBufferStatusDelegate != null))
		{
			this.m_ReportBufferStatusDelegate(a, b, c, d);
			return;
		}
	}

	/// <summary>
	/// Mixed argument types (bool, two bytes, uint) are forwarded unchanged; the sink neither
	/// checks nor converts them.
	/// </summary>
	public void ReportSequenceStatus(string a, PenType b, ulong c, bool d, byte e, byte f, uint g)
	{
		if ((this.m_ReportSequenceStatusDelegate != null))
		{
			this.m_ReportSequenceStatusDelegate(a, b, c, d, e, f, g);
			return;
		}
	}

	public void RemainingBatteryCapacity(string a, PenType b, ulong c, byte d)
	{
		if ((this.m_RemainingBatteryCapacityDelegate != null))
		{
			this.m_RemainingBatteryCapacityDelegate(a, b, c, d);
			return;
		}
	}

	public void MemoryFillLevel(string a, PenType b, ulong c, byte d)
	{
		if ((this.m_MemoryFillLevelDelegate != null))
		{
			this.m_MemoryFillLevelDelegate(a, b, c, d);
			return;
		}
	}

	public void ClearStrokesStatus(string a, PenType b, ulong c, ClearStrokesStatusType d)
	{
		if ((this.m_ClearStrokesStatusDelegate != null))
		{
			this.m_ClearStrokesStatusDelegate(a, b, c, d);
			return;
		}
	}

	/// <summary>
	/// Every delegate starts null, so each callback does nothing until a caller assigns the
	/// matching field.
	/// </summary>
	internal _IPenManagerEvents_SinkHelper()
	{
	}
}
}
