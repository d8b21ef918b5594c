/*
 * Connection-point event providers (see the header of EvlaZo.cs): the event and the finalizer of
 * the performance provider, and the provider of the main event interface, which advises one sink
 * per added handler and unadvises the sink holding an equal delegate on remove.
 */
namespace EvlaZo {
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;

internal sealed partial class _IPenManagerPerformanceEvents_EventProvider
{
	public event _IPenManagerPerformanceEvents_NewPerformanceCoordinateEventHandler NewPerformanceCoordinate
	{
		add { this.AddNewPerformanceCoordinate(value); }
		remove { this.RemoveNewPerformanceCoordinate(value); }
	}

	~_IPenManagerPerformanceEvents_EventProvider()
	{
		this.Release();
	}

	/// <summary>Unadvises every sink still advised and releases the connection point.</summary>
	private void Release()
	{
		lock (this)
		{
			try
			{
				if (this.m_ConnectionPoint == null) return;
				foreach (_IPenManagerPerformanceEvents_SinkHelper sink in this.m_aEventSinkHelpers)
					this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
				Marshal.ReleaseComObject(this.m_ConnectionPoint);
				this.m_ConnectionPoint = null;
			}
			catch (Exception) { }
		}
	}
}

internal sealed class _IPenManagerEvents_EventProvider : _IPenManagerEvents_Event, IDisposable
{
	private IConnectionPointContainer m_ConnectionPointContainer;
	private ArrayList m_aEventSinkHelpers;
	private IConnectionPoint m_ConnectionPoint;

	public _IPenManagerEvents_EventProvider(object connectionPointContainer)
	{
		this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
	}

	private void Add(Action<_IPenManagerEvents_SinkHelper> setDelegate)
	{
		lock (this)
		{
			if (this.m_ConnectionPoint == null)
			{
				Guid eventsGuid = typeof(_IPenManagerEvents).GUID;
				this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out this.m_ConnectionPoint);
				this.m_aEventSinkHelpers = new ArrayList();
			}
			_IPenManagerEvents_SinkHelper sinkHelper = new _IPenManagerEvents_SinkHelper();
			this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
			setDelegate(sinkHelper);
			this.m_aEventSinkHelpers.Add(sinkHelper);
		}
	}

	private void Remove(Func<_IPenManagerEvents_SinkHelper, Delegate> getDelegate, Delegate handler)
	{
		lock (this)
		{
			if (this.m_aEventSinkHelpers == null) return;
			foreach (_IPenManagerEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
			{
				Delegate d = getDelegate(sinkHelper);
				if (d == null || !d.Equals(handler)) continue;
				this.m_aEventSinkHelpers.Remove(sinkHelper);
				this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				if (this.m_aEventSinkHelpers.Count == 0)
				{
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
				return;
			}
		}
	}

	public event _IPenManagerEvents_PenConnectedEventHandler PenConnected { add { Add(s => s.m_PenConnectedDelegate = value); } remove { Remove(s => s.m_PenConnectedDelegate, value); } }
	public event _IPenManagerEvents_PenDisconnectedEventHandler PenDisconnected { add { Add(s => s.m_PenDisconnectedDelegate = value); } remove { Remove(s => s.m_PenDisconnectedDelegate, value); } }
	public event _IPenManagerEvents_NewCoordinateEventHandler NewCoordinate { add { Add(s => s.m_NewCoordinateDelegate = value); } remove { Remove(s => s.m_NewCoordinateDelegate, value); } }
	public event _IPenManagerEvents_PenUpEventHandler PenUp { add { Add(s => s.m_PenUpDelegate = value); } remove { Remove(s => s.m_PenUpDelegate, value); } }
	public event _IPenManagerEvents_PenInfoEventHandler PenInfo { add { Add(s => s.m_PenInfoDelegate = value); } remove { Remove(s => s.m_PenInfoDelegate, value); } }
	public event _IPenManagerEvents_PenBatteryCriticalEventHandler PenBatteryCritical { add { Add(s => s.m_PenBatteryCriticalDelegate = value); } remove { Remove(s => s.m_PenBatteryCriticalDelegate, value); } }
	public event _IPenManagerEvents_PenBatteryWarningEventHandler PenBatteryWarning { add { Add(s => s.m_PenBatteryWarningDelegate = value); } remove { Remove(s => s.m_PenBatteryWarningDelegate, value); } }
	public event _IPenManagerEvents_PenCongestedEventHandler PenCongested { add { Add(s => s.m_PenCongestedDelegate = value); } remove { Remove(s => s.m_PenCongestedDelegate, value); } }
	public event _IPenManagerEvents_PenDecodingStatusEventHandler PenDecodingStatus { add { Add(s => s.m_PenDecodingStatusDelegate = value); } remove { Remove(s => s.m_PenDecodingStatusDelegate, value); } }
	public event _IPenManagerEvents_PenActionAreaEventHandler PenActionArea { add { Add(s => s.m_PenActionAreaDelegate = value); } remove { Remove(s => s.m_PenActionAreaDelegate, value); } }
	public event _IPenManagerEvents_PenDownEventHandler PenDown { add { Add(s => s.m_PenDownDelegate = value); } remove { Remove(s => s.m_PenDownDelegate, value); } }
	public event _IPenManagerEvents_PenStartedEventHandler PenStarted { add { Add(s => s.m_PenStartedDelegate = value); } remove { Remove(s => s.m_PenStartedDelegate, value); } }
	public event _IPenManagerEvents_PenStartSendEventHandler PenStartSend { add { Add(s => s.m_PenStartSendDelegate = value); } remove { Remove(s => s.m_PenStartSendDelegate, value); } }
	public event _IPenManagerEvents_BtDisconnectedEventHandler BtDisconnected { add { Add(s => s.m_BtDisconnectedDelegate = value); } remove { Remove(s => s.m_BtDisconnectedDelegate, value); } }
	public event _IPenManagerEvents_CameraRestartedEventHandler CameraRestarted { add { Add(s => s.m_CameraRestartedDelegate = value); } remove { Remove(s => s.m_CameraRestartedDelegate, value); } }
	public event _IPenManagerEvents_PenErrorEventHandler PenError { add { Add(s => s.m_PenErrorDelegate = value); } remove { Remove(s => s.m_PenErrorDelegate, value); } }
	public event _IPenManagerEvents_NewEraserCoordinateEventHandler NewEraserCoordinate { add { Add(s => s.m_NewEraserCoordinateDelegate = value); } remove { Remove(s => s.m_NewEraserCoordinateDelegate, value); } }
	public event _IPenManagerEvents_ReportBufferStatusEventHandler ReportBufferStatus { add { Add(s => s.m_ReportBufferStatusDelegate = value); } remove { Remove(s => s.m_ReportBufferStatusDelegate, value); } }
	public event _IPenManagerEvents_ReportSequenceStatusEventHandler ReportSequenceStatus { add { Add(s => s.m_ReportSequenceStatusDelegate = value); } remove { Remove(s => s.m_ReportSequenceStatusDelegate, value); } }
	public event _IPenManagerEvents_RemainingBatteryCapacityEventHandler RemainingBatteryCapacity { add { Add(s => s.m_RemainingBatteryCapacityDelegate = value); } remove { Remove(s => s.m_RemainingBatteryCapacityDelegate, value); } }
	public event _IPenManagerEvents_MemoryFillLevelEventHandler MemoryFillLevel { add { Add(s => s.m_MemoryFillLevelDelegate = value); } remove { Remove(s => s.m_MemoryFillLevelDelegate, value); } }
	public event _IPenManagerEvents_ClearStrokesStatusEventHandler ClearStrokesStatus { add { Add(s => s.m_ClearStrokesStatusDelegate = value); } remove { Remove(s => s.m_ClearStrokesStatusDelegate, value); } }

	~_IPenManagerEvents_EventProvider()
	{
		this.Release();
	}

	private void Release()
	{
		lock (this)
		{
			try
			{
				if (this.m_ConnectionPoint == null) return;
				foreach (_IPenManagerEvents_SinkHelper sink in this.m_aEventSinkHelpers)
					this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
				Marshal.ReleaseComObject(this.m_ConnectionPoint);
				this.m_ConnectionPoint = null;
			}
			catch (Exception) { }
		}
	}

	public void Dispose()
	{
		this.Release();
		GC.SuppressFinalize(this);
	}
}
}
