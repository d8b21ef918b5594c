using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using GALBETEC.StreamingSDK;

namespace GALBETEC.StreamingSDK
{
	public class GALBETECGenericStreamer : GALBETEC.StreamingSDK._IDSPDStreamingEvents, GALBETEC.StreamingSDK._IDSPDStreamingEvents_Events
	{
		/// <summary>
		/// Object published through remoting at the URI "message"; its remote events are wired to
		/// the m_StreamingMsg_* handlers in InitialStreamingMsg.
		/// </summary>
		private StreamingMessage m_StreamingMsg = null;
		/// <summary>
		/// Non-null only between a successful Start and Stop; Start returns -1 at once while it is
		/// set, and Stop skips channel teardown while it is null.
		/// </summary>
		private IpcServerChannel servChannel = null;
		private String m_CompanyName ="";
		private String m_ApplicationName="";
		/// <summary>
		/// Holds only the latest error, since each failure overwrites it; GetErrMessage reads it
		/// and then clears it.
		/// </summary>
		String m_ErrMessage="";
		/// <summary>
		/// 1 means remote events are forwarded, 0 means every handler returns at once, so events
		/// and coordinates that arrive while paused are dropped rather than queued.
		/// </summary>
		int m_StartFlag = 0;
		/// <summary>
		/// Named system mutex shared by every process on the machine, so only one instance per
		/// company and application pair can be started at a time.
		/// </summary>
		Mutex mutex              = null;
		/// <summary>
		/// Static, so the AppDomain-wide remoting lifetime settings are applied only by the first
		/// channel set up in the process.
		/// </summary>
		static bool m_LifetimeSet = false;
		/// <summary>
		/// Buffer of coordinates received since each pen's last pen-up; Stop does not clear it.
		/// </summary>
		private StrokeEventData strokedata = new StrokeEventData();

		public GALBETECGenericStreamer(String CompanyName,String ApplicationName)
		{
			// Both names are needed because they are joined into the mutex name and the IPC port
			// name; for example "Co" and "App" give "Co::App".
			if( null == CompanyName )
				throw( new ArgumentNullException("CompanyName") );
			if( null == ApplicationName )
				throw( new ArgumentNullException("ApplicationName") );
			this.m_CompanyName  = CompanyName;
			this.m_ApplicationName = ApplicationName;
			// Created unowned (false); ownership is taken only in Start with a zero-timeout wait.
			this.mutex = new Mutex( false, CompanyName + "::" + ApplicationName);
		}

		~GALBETECGenericStreamer()
		{
			// Stop tolerates being called when Start never ran: the mutex release fails into an
			// empty catch and the channel part returns early.
			Stop();
		}


		public int Start()
		{
			// Returns -1 on failure, including when already started, and 1 on success (the value
			// from InitialIpcServerChannel); details of a failure are read with GetErrMessage.
			int					ret = -1;

			try
			{
				if( null != servChannel )
					return( ret );

				// A zero-timeout wait tries to take the mutex without blocking; it fails when
				// another instance already holds the same company and application name.
				if( false == mutex.WaitOne(0,false) )
				{
					// No channel has been created yet, so returning here needs no cleanup; the
					// message is left for GetErrMessage.
					m_ErrMessage = "同一の会社名またはアプリケーション名が起動しています。\n\r設定名称を確認してください。";
					return ret;
				}

				// Opens the channel before the StreamingMessage object exists; the object is
				// published on the registered channel only after registration succeeded.
				ret = InitialIpcServerChannel();
				if( -1 != ret )
				{
					InitialStreamingMsg();
					// Forwarding is switched on only after the object is published, so a
					// successful Start leaves the streamer unpaused.
					m_StartFlag = 1;
				}
				else
				{
					// Gives the mutex back when the channel could not be registered, so a later
					// Start by this or another process can take it.
					mutex.ReleaseMutex();
				}
			}
			catch(System.Exception ex)
			{
				m_ErrMessage = ex.Message;
				// Stop releases the mutex and, if the channel got as far as being created,
				// unregisters it, so a half-finished Start does not hold the name.
				this.Stop();
			}
			return( ret );
		}

		public void Restart()
		{
			// Only resumes forwarding; it does not reopen a channel closed by Stop, so after Stop
			// the streamer must be started again with Start.
			m_StartFlag = 1;
		}

		public void Pause()
		{
			// The channel keeps listening while paused; coordinates received now are not buffered,
			// so a stroke that ends after Restart holds only the points received while running.
			m_StartFlag = 0;
		}


		public string GetErrMessage()
		{
			// Read-once: a second call returns an empty string until another error is recorded.
			String strTemp = m_ErrMessage;
			m_ErrMessage = "";
			return( strTemp );
		}

		public void Stop()
		{
			try
			{
				// A mutex is owned by the thread that took it, so ReleaseMutex throws here when
				// called on another thread or when this instance never took it; the empty catch
				// then skips the Close and re-creation too.
				mutex.ReleaseMutex();
				mutex.Close();
				// A fresh unowned mutex with the same name lets a later Start call WaitOne again
				// on a handle that is still open.
				mutex = new Mutex( false, m_CompanyName + "::" + m_ApplicationName);
			}
            catch (System.Exception){}
			try
			{
				// Nothing was registered when the channel is null, so there is nothing more to
				// tear down.
				if( null == servChannel )
					return;

				// Stops accepting calls first, then disconnects the published object so remote
				// clients can no longer reach it, then unregisters the channel so the same port
				// name can be registered by a later Start.
				servChannel.StopListening(null);
				RemotingServices.Disconnect(m_StreamingMsg);
				ChannelServices.UnregisterChannel(servChannel);
				// Forces a collection and waits for finalizers, then re-registers the channel and
				// message object for finalization.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.ReRegisterForFinalize(servChannel);
				GC.ReRegisterForFinalize(m_StreamingMsg);
				// Clearing the field marks the streamer as stopped, which is what lets Start
				// proceed on its next call.
				servChannel = null;
			}
			catch (System.Exception ex)
			{
				m_ErrMessage = ex.Message;
			}

		}

		private int InitialIpcServerChannel()
		{

			// Returns 1 when the channel is created and registered, -1 otherwise with the
			// exception text stored in m_ErrMessage.
			int					ret = -1;
			if( !m_LifetimeSet )
			{
				// In .NET Remoting a lease time of zero gives published objects an unlimited
				// lifetime, so the StreamingMessage object is not collected while clients are
				// idle; the renew-on-call value applies to each remote call.
				System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseTime = System.TimeSpan.FromMinutes(0);
				System.Runtime.Remoting.Lifetime.LifetimeServices.RenewOnCallTime = System.TimeSpan.FromMinutes(1);
				m_LifetimeSet = true;
			}

			try
			{
				System.Collections.IDictionary propProvider = new System.Collections.Hashtable();
				propProvider["name"] = m_CompanyName + "::" + m_ApplicationName;
				propProvider["portName"] = m_CompanyName + "::" + m_ApplicationName;
				propProvider["exclusiveAddressUse"] = false ; //同じポート名をアプリケーション間で使用できるようにする

				// A null sink provider makes the channel use its default formatter sinks.
				this.servChannel = new IpcServerChannel(propProvider, null);
				// The false argument registers the channel without requiring secure (authenticated
				// and encrypted) communication.
				ChannelServices.RegisterChannel(this.servChannel, false);
				ret = 1;
			}
			catch (System.Exception ex)
			{
				m_ErrMessage = ex.Message;
				if( null != this.servChannel )
				{
					// Only the constructor can have succeeded here, so the channel is stopped and
					// dropped without unregistering it.
					this.servChannel.StopListening(null);
					this.servChannel = null;
				}
			}
			return( ret );
		}

		private void InitialStreamingMsg()
		{
			// A new object is created on each Start, so handlers attached to an earlier one are
			// not carried over.
			this.m_StreamingMsg = new StreamingMessage();
			this.m_StreamingMsg.RemotePenUp               += new StreamingMessage._IStreamingMessageEvents_RemotePenUPHandler(m_StreamingMsg_RemotePenUp);
			this.m_StreamingMsg.RemoteNewCoordinate       += new StreamingMessage._IStreamingMessageEvents_RemoteCoordEventHandler(m_StreamingMsg_RemoteNewCoordinate);
			this.m_StreamingMsg.RemoteHover               += new StreamingMessage._IStreamingMessageEvents_RemoteHoverHandler(m_StreamingMsg_RemoteHover);
			this.m_StreamingMsg.RemotePenDown             += new StreamingMessage._IStreamingMessageEvents_RemotePenDownHandler(m_StreamingMsg_RemotePenDown);
			this.m_StreamingMsg.RemotePenConnected        += new StreamingMessage._IStreamingMessageEvents_RemotePenConnectedHandler(m_StreamingMsg_RemotePenConnected);
		    this.m_StreamingMsg.RemotePenDisconnected     += new StreamingMessage._IStreamingMessageEvents_RemotePenDisconnectedHandler(m_StreamingMsg_RemotePenDisconnected);
		    this.m_StreamingMsg.RemotePenInfo             += new StreamingMessage._IStreamingMessageEvents_RemotePenInfoHandler(m_StreamingMsg_RemotePenInfo);
			this.m_StreamingMsg.RemotePenBatteryCritical  += new StreamingMessage._IStreamingMessageEvents_RemotePenBatteryCriticalHandler(m_StreamingMsg_RemotePenBatteryCritical);
			this.m_StreamingMsg.RemotePenBatteryWarning   += new StreamingMessage._IStreamingMessageEvents_RemotePenBatteryWarningHandler(m_StreamingMsg_RemotePenBatteryWarning);
		    this.m_StreamingMsg.RemotePenCongested        += new StreamingMessage._IStreamingMessageEvents_RemotePenCongestedHandler(m_StreamingMsg_RemotePenCongested);
			this.m_StreamingMsg.RemotePenDecodingStatus   += new StreamingMessage._IStreamingMessageEvents_RemotePenDecodingStatusHandler(m_StreamingMsg_RemotePenDecodingStatus);
			this.m_StreamingMsg.RemotePenActionArea       += new StreamingMessage._IStreamingMessageEvents_RemotePenActionAreaHandler(m_StreamingMsg_RemotePenActionArea);
			this.m_StreamingMsg.RemotePenStarted          += new StreamingMessage._IStreamingMessageEvents_RemotePenStartedHandler(m_StreamingMsg_RemotePenStarted);
			this.m_StreamingMsg.RemotePenStartSend        += new StreamingMessage._IStreamingMessageEvents_RemotePenStartSendHandler(m_StreamingMsg_RemotePenStartSend);
			this.m_StreamingMsg.RemoteBtDisconnected      += new StreamingMessage._IStreamingMessageEvents_RemoteBtDisconnectedHandler(m_StreamingMsg_RemoteBtDisconnected);
			this.m_StreamingMsg.RemoteCameraRestarted     += new StreamingMessage._IStreamingMessageEvents_RemoteCameraRestartedHandler(m_StreamingMsg_RemoteCameraRestarted);
			this.m_StreamingMsg.RemotePenError            += new StreamingMessage._IStreamingMessageEvents_RemotePenErrorHandler(m_StreamingMsg_RemotePenError);

			// Publishing comes after all handlers are attached, so calls that arrive as soon as
			// the object is reachable already find their handlers in place.
			RemotingServices.Marshal(this.m_StreamingMsg, "message",typeof(StreamingMessage));
		}

		/// <summary>
		/// Ends a stroke: raises PenUp, then gathers this pen's buffered points on this page into
		/// parallel lists, raises NewStroke with them as arrays, and removes those points from the
		/// buffer.
		/// </summary>
		private void m_StreamingMsg_RemotePenUp(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, int isSpcdGenerated, string page)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenUp != null )
					PenUp(penSerial, penType, time, penDownSeqNbr, isSpcdGenerated, page);
				// Strokeイベント発生処理（アクションエリア以外）
				if(0 <= strokedata.Count)
				{
					// One list per NewStroke argument; index i in every list describes the same
					// point, in the order the points arrived.
					List<string> penSerials = new List<string>();
					List<int> penTypes = new List<int>();
					List<UInt64> times = new List<UInt64>();
					List<string> pages = new List<string>();
					List<int> xs = new List<int>();
					List<int> ys = new List<int>();
					List<byte> imgSeqNbrs = new List<byte>();
					List<byte> forces = new List<byte>();
					// Example: with three points buffered for pen A on page p1 and two for pen B
					// on p1, a pen-up for A on p1 yields arrays of length 3, and only B's two
					// points remain afterwards; if none match, NewStroke gets empty arrays.
					strokedata.FindListData(penSerial, page, ref penSerials, ref penTypes, ref times, ref pages, ref xs, ref ys, ref imgSeqNbrs, ref forces);
					if (NewStroke != null)
						NewStroke(penSerials.ToArray(), penTypes.ToArray(), times.ToArray(), pages.ToArray(), xs.ToArray(), ys.ToArray(), imgSeqNbrs.ToArray(), forces.ToArray());
				}
				// Runs only when no exception was thrown earlier; if a PenUp or NewStroke
				// subscriber throws, the catch is reached first and this pen's points stay
				// buffered, joining its next stroke on that page.
				strokedata.ClearPenAddrData(penSerial, page);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenUp : " + ex.Message);
				// Errors are stored, not rethrown, so a subscriber's exception never travels back
				// to the remote caller.
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}

		}

		/// <summary>
		/// Raises NewCoordinate and buffers the point for the NewStroke raised at this pen's next
		/// pen-up on the same page.
		/// </summary>
		private void m_StreamingMsg_RemoteNewCoordinate(string penSerial, int penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( NewCoordinate != null )
					NewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
				// Strokeイベント発生用データ追加（アクションエリア以外）
				strokedata.AddStrokeData(penSerial, penType, time, page, x, y, imgSeqNbr, force);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemoteNewCoordinate : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}

		/// <summary>
		/// Hover points are forwarded only; unlike NewCoordinate they are never buffered, so they
		/// never appear in NewStroke.
		/// </summary>
		private void m_StreamingMsg_RemoteHover(string penSerial, int penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( Hover != null )
					Hover(penSerial, penType, time, page, x, y, imgSeqNbr, force);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemoteHover : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}

		/// <summary>
		/// Each of the remaining handlers follows one pattern: return while paused, raise the
		/// matching public event if it has subscribers, and store any exception with a timestamp
		/// for GetErrMessage.
		/// </summary>
		private void m_StreamingMsg_RemotePenDown(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, int PenTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated, string page)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenDown != null )
					PenDown(penSerial, penType, time, penDownSeqNbr, PenTipType, isValidColor, r, g, b, isSpcdGenerated, page);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenDown : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}

		private void m_StreamingMsg_RemotePenConnected(string penSerial, int penType, UInt64 time, string productName, UInt16 pid)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenConnected != null )
					PenConnected(penSerial, penType, time, productName, pid);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenConnected : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}

		private void m_StreamingMsg_RemotePenDisconnected(string penSerial, int penType, UInt64 time)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenDisConnected != null )
					PenDisConnected(penSerial, penType, time);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenDisconnected : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}

		private void m_StreamingMsg_RemotePenInfo(string penSerial, int penType, UInt64 time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, UInt16 vid, UInt16 pid)
	    {
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenInfo != null )
					PenInfo(penSerial, penType, time, productName, reportDefinitionVersion, penSerialReal, hwVersion, swVersion, btAddress, vid, pid);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenInfo : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}

		private void m_StreamingMsg_RemotePenBatteryCritical(string penSerial, int penType, UInt64 time)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenBatteryCritical != null )
					PenBatteryCritical(penSerial, penType, time);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenBatteryCritical : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}

		}

		private void m_StreamingMsg_RemotePenBatteryWarning(string penSerial, int penType, UInt64 time)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenBatteryWarning != null )
					PenBatteryWarning(penSerial, penType, time);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenBatteryWarning : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}

		}

		private void m_StreamingMsg_RemotePenCongested(string penSerial, int penType, UInt64 time)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenCongested != null )
					PenCongested(penSerial, penType, time);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenCongested : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}

		}

		private void m_StreamingMsg_RemotePenDecodingStatus(string penSerial, int penType, UInt64 time, byte imgSeqNbr, int DecodingStatusType)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenDecodingStatus != null )
					PenDecodingStatus(penSerial, penType, time, imgSeqNbr, DecodingStatusType);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenDecodingStatus : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}

		}


		/// <summary>
		/// The action-area event is forwarded only and does not touch the stroke buffer.
		/// </summary>
		private void m_StreamingMsg_RemotePenActionArea(string penSerial,
													 int penType, 
													 UInt64 time, 
													 byte penDownSeqNbr,
													 byte areaType , 
													 UInt16 areaValue)		  
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenActionArea != null )
					PenActionArea(penSerial, penType, time, penDownSeqNbr ,  areaType , areaValue);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenActionArea : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}


		private void m_StreamingMsg_RemotePenStarted(string penSerial,
			int penType, 
			UInt64 time)		  
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenStarted != null )
					PenStarted(penSerial, penType, time);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenStarted : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}
		private void m_StreamingMsg_RemotePenStartSend(string penSerial,
			int penType, 
			UInt64 time)		  
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenStartSend != null )
					PenStartSend(penSerial, penType, time);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenStartSend : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}


		private void m_StreamingMsg_RemoteBtDisconnected(string penSerial,
			int penType,
			UInt64 time,
			byte reason)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( BtDisconnected != null )
					BtDisconnected(penSerial, penType, time, reason);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemoteBtDisconnected : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}
		private void m_StreamingMsg_RemoteCameraRestarted(string penSerial,
			int penType,
			UInt64 time,
			byte restartTime)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( CameraRestarted != null )
					CameraRestarted(penSerial, penType, time, restartTime);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemoteCameraRestarted : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}
		/// <summary>
		/// The only handler without a pen serial; the error code is passed through unchanged.
		/// </summary>
		private void m_StreamingMsg_RemotePenError(int errorCode)
		{
			try
			{
				if( 0 == m_StartFlag )
					return;

				if( PenError != null )
					PenError(errorCode);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_StreamingMsg_RemotePenError : " + ex.Message);
				m_ErrMessage = System.DateTime.Now.ToString() + " " + ex.Message;
			}
		}

        /// <summary>
        /// Raised by the private handlers while m_StartFlag is 1; each is null until the host
        /// subscribes.
        /// </summary>
        public event _IDSPDStreamingEvents_PenUPEventHandler PenUp;
        public event _IDSPDStreamingEvents_NewCoordinateEventHandler NewCoordinate;
        public event _IDSPDStreamingEvents_StrokeEventHandler NewStroke;
        public event _IDSPDStreamingEvents_PenDownEventHandler PenDown;
        public event _IDSPDStreamingEvents_PenConnectedEventHandler PenConnected;
        public event _IDSPDStreamingEvents_PenDisConnectedEventHandler PenDisConnected;
        public event _IDSPDStreamingEvents_PenInfoEventHandler PenInfo;
        public event _IDSPDStreamingEvents_PenBatteryCriticalEventHandler PenBatteryCritical;
        public event _IDSPDStreamingEvents_PenBatterywarningEventHandler PenBatteryWarning;
        public event _IDSPDStreamingEvents_PenCongestedEventHandler PenCongested;
        public event _IDSPDStreamingEvents_PenDecodingStatusEventHandler PenDecodingStatus;
        public event _IDSPDStreamingEvents_PenActionAreaEventHandler PenActionArea;
        public event _IDSPDStreamingEvents_PenStartedEventHandler PenStarted;
        public event _IDSPDStreamingEvents_PenStartSendEventHandler PenStartSend;
        public event _IDSPDStreamingEvents_BtDisconnectedEventHandler BtDisconnected;
        public event _IDSPDStreamingEvents_CameraRestartedEventHandler CameraRestarted;
        public event _IDSPDStreamingEvents_PenErrorEventHandler PenError;
        public event _IDSPDStreamingEvents_HoverEventHandler Hover;

        #region _IDSPDStreamingEvents メンバ
        /// <summary>
        /// The explicit interface members raise the events directly, with no pause check and no
        /// stroke buffering.
        /// </summary>
        void _IDSPDStreamingEvents.PenUp(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, int isSpcdGenerated, string page)
        {
            PenUp(penSerial, penType, time, penDownSeqNbr, isSpcdGenerated, page);
        }

        void _IDSPDStreamingEvents.NewCoordinate(string penSerial, int penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            NewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        /// <summary>
        /// Passes the eight parallel arrays through unchanged.
        /// </summary>
        void _IDSPDStreamingEvents.NewStroke(string[] penSerial, int[] penType, UInt64[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force)
        {
            NewStroke(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        void _IDSPDStreamingEvents.PenDown(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, int PenTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated, string page)
        {
            PenDown(penSerial, penType, time, penDownSeqNbr, PenTipType, isValidColor, r, g, b, isSpcdGenerated, page);
        }

        void _IDSPDStreamingEvents.PenConnected(string penSerial, int penType, UInt64 time, string productName, UInt16 pid)
        {
            PenConnected(penSerial, penType, time, productName, pid);
        }

        void _IDSPDStreamingEvents.PenDisConnected(string penSerial, int penType, UInt64 time)
        {
            PenDisConnected(penSerial, penType, time);
        }

        void _IDSPDStreamingEvents.PenInfo(string penSerial, int penType, UInt64 time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, UInt16 vid, UInt16 pid)
        {
            PenInfo(penSerial, penType, time, productName, reportDefinitionVersion, penSerialReal, hwVersion, swVersion, btAddress, vid, pid);
        }

        void _IDSPDStreamingEvents.PenBatteryCritical(string penSerial, int penType, UInt64 time)
        {
            PenBatteryCritical(penSerial, penType, time);
        }

        void _IDSPDStreamingEvents.PenBatteryWarning(string penSerial, int penType, UInt64 time)
        {
            PenBatteryWarning(penSerial, penType, time);
        }

        void _IDSPDStreamingEvents.PenCongested(string penSerial, int penType, UInt64 time)
        {
            PenCongested(penSerial, penType, time);
        }

        void _IDSPDStreamingEvents.PenDecodingStatus(string penSerial, int penType, UInt64 time, byte imgSeqNbr, int DecodingStatusType)
        {
            PenDecodingStatus(penSerial, penType, time, imgSeqNbr, DecodingStatusType);
        }

        void _IDSPDStreamingEvents.PenActionArea(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, byte areaType, UInt16 areaValue)
        {
            PenActionArea(penSerial, penType, time, penDownSeqNbr, areaType, areaValue);
        }

        void _IDSPDStreamingEvents.PenStarted(string penSerial, int penType, UInt64 time)
        {
            PenStarted(penSerial, penType, time);
        }

        void _IDSPDStreamingEvents.PenStartSend(string penSerial, int penType, UInt64 time)
        {
            PenStartSend(penSerial, penType, time);
        }

        void _IDSPDStreamingEvents.BtDisconnected(string penSerial, int penType, UInt64 time, byte reason)
        {
            BtDisconnected(penSerial, penType, time, reason);
        }

        void _IDSPDStreamingEvents.CameraRestarted(string penSerial, int penType, UInt64 time, byte restartTime)
        {
            CameraRestarted(penSerial, penType, time, restartTime);
        }

        void _IDSPDStreamingEvents.PenError(int errorCode)
        {
            PenError(errorCode);
        }

        void _IDSPDStreamingEvents.Hover(string penSerial, int penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            Hover(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        #endregion

        // Strokeイベント用クラス
        private class CoordData
        {
            #region private変数

            // ペンシリアル番号。

            private string m_penSerial;

            // ペンの機種コード。

            private int m_penType;

            // UInt64タイム スタンプ値。

            private UInt64 m_time;

            // ページ アドレス。

            private string m_page;

            // x 座標。

            private int m_x;

            // y 座標。

            private int m_y;

            // 画像取得順序番号。

            private byte m_imgSeqNbr;

            // ペン先にかかる重さ。

            private byte m_force;

            #endregion
            /***************************************************************************************************************
             *テキスト座標取得プロパティ
             **************************************************************************************************************/
            public string PenSerial
            {
                get
                {
                    return m_penSerial;
                }
            }

            public int PenType
            {
                get
                {
                    return m_penType;
                }
            }

            public UInt64 Time
            {
                get
                {
                    return m_time;
                }
            }

            public string PageAddress
            {
                get
                {
                    return m_page;
                }
            }
            // x軸座標
            public int X
            {
                get
                {
                    return m_x;
                }
            }

            // y軸座標
            public int Y
            {
                get
                {
                    return m_y;
                }
            }

            public byte imgSeqNbr
            {
                get
                {
                    return m_imgSeqNbr;
                }
            }

            public byte force
            {
                get
                {
                    return m_force;
                }
            }
            /***************************************************************************************************************
             *コンストラクタ
             **************************************************************************************************************/
            public CoordData(string new_penSerial, int new_penType, UInt64 new_time, string new_page, int new_x, int new_y, byte new_imgSeqNbr, byte new_force)
            {
                // Stores every value as given; with only getters, a point never changes once
                // buffered.
                m_penSerial = new_penSerial;
                m_penType = new_penType;
                m_time = new_time;
                m_page = new_page;
                m_x = new_x;
                m_y = new_y;
                m_imgSeqNbr = new_imgSeqNbr;
                m_force = new_force;
            }

        }


        // Strokeイベント用クラス
        private class StrokeEventData
        {
            /// <summary>
            /// NewCoordinate　にてStrokeデータ格納
            /// </summary>
            /// <param name="penSerial"></param>
            /// <param name="penType"></param>
            /// <param name="time"></param>
            /// <param name="page"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="imgSeqNbr"></param>
            /// <param name="force"></param>
            public void AddStrokeData(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
            {
                // Appends in arrival order with no size limit; points accumulate until a pen-up
                // for their pen and page removes them.
                this.Coords.Add(new CoordData(penSerial, penType, time, page, x, y, imgSeqNbr, force));
            }
            /// <summary>
            /// 対象ペンIDの破棄
            /// </summary>
            /// <param name="penSerial">ペンシリアル番号</param>
            /// <param name="page">ページ番号</param>
            public void ClearPenAddrData(string penSerial, string page)
            {
                // Builds a new list of the points to keep rather than removing in place, then
                // swaps it in; points of other pens or other pages keep their order.
                var searchResults = new List<CoordData>();

                foreach (CoordData dat in this.Coords)
                {
                    // A point is kept when either its serial or its page differs, so only exact
                    // matches on both are dropped.
                    if ((dat.PenSerial != penSerial) || (dat.PageAddress != page))
                    {
                        //条件なしの要素を取得する
                        searchResults.Add(dat);
                    }
                }
                this.Coords = searchResults;
            }

            /// <summary>
            /// データ全消去
            /// </summary>
            public void ClearData()
            {
                // Empties the current list without replacing it.
                this.Coords.Clear();
            }
            /// <summary>
            /// 要素数
            /// </summary>
            public int Count
            {
                get
                {
                    // Counts every buffered point across all pens and pages.
                    return this.Coords.Count;
                }
            }
            /// <summary>
            /// 指定したページのStorokeデータ
            /// </summary>
            /// <param name="page">ページ番号</param>
            /// <returns></returns>
            public List<CoordData> FindTargetPageAddress(string page)
            {
                //PageAddressが指定した単語に一致する要素を取得する
                return this.Coords.FindAll(cd => cd.PageAddress == page);
            }
            /// <summary>
            /// 対象ページ番号を持つペンのIDを取り出す
            /// </summary>
            /// <param name="page">ページ番号</param>
            /// <returns></returns>
            public List<string> ConvertPenIDTargetPageAddress(string page)
            {
                // Returns one entry per buffered point, so its length always equals Count; for
                // example, points on pages p1, p2, p1 and a request for p1 give {serial, "0",
                // serial}.
                return this.Coords.ConvertAll(cd => ((cd.PageAddress == page) ? cd.PenSerial : "0"));
            }
            /// <summary>
            /// 指定したページのStorokeデータを破棄
            /// </summary>
            /// <param name="page">ページ番号</param>
            /// <returns></returns>
            public int RemoveTargetPageAddress(string page)
            {
                // Returns how many points were removed, 0 when the page has none buffered.
                return this.Coords.RemoveAll(cd => cd.PageAddress == page);
            }
            /// <summary>
            /// すべての座標を返す
            /// </summary>
            public List<CoordData> FindCoords()
            {
                // Returns the internal list itself, so a caller's changes alter the buffer.
                return this.Coords;
            }
            /// <summary>
            /// NewStrokeでやり取りする配列群に格納する
            /// </summary>
            /// <param name="penSerial"></param>
            /// <param name="page"></param>
            public int FindListData(string penSerial,
                                    string page,
                                    ref List<string> penSerials,
                                    ref List<int> penTypes,
                                    ref List<ulong> times,
                                    ref List<string> pages,
                                    ref List<int> xs,
                                    ref List<int> ys,
                                    ref List<byte> imgSeqNbrs,
                                    ref List<byte> forces)
            {
                // Appends matches to the caller's lists without clearing them first, so the caller
                // must pass empty lists to get only this stroke.
                if (this.Coords.Count > 0)
                {
                    for (int i = 0; i < this.Coords.Count; i++)
                    {
                        // Both page and serial must match; points from another pen on the same
                        // page belong to that pen's stroke.
                        if ((this.Coords[i].PageAddress==page)
                            && (this.Coords[i].PenSerial== penSerial))
                        {
                            penSerials.Add(this.Coords[i].PenSerial);
                            penTypes.Add(this.Coords[i].PenType);
                            times.Add(this.Coords[i].Time);
                            pages.Add(this.Coords[i].PageAddress);
                            xs.Add(this.Coords[i].X);
                            ys.Add(this.Coords[i].Y);
                            imgSeqNbrs.Add(this.Coords[i].imgSeqNbr);
                            forces.Add(this.Coords[i].force);
                        }
                    }

                }
                // Always returns 1; callers read the result from the filled lists.
                return 1;
            }
            /***************************************************************************************************************
             *private変数
             **************************************************************************************************************/
            private List<CoordData> Coords = new List<CoordData>();

        }

        /// <summary>
        /// Delegate types for the public events; each handler's parameters match the remote event
        /// it forwards.
        /// </summary>
        public delegate void _IDSPDStreamingEvents_BtDisconnectedEventHandler(string penSerial, int penType, UInt64 time, byte reason);
        public delegate void _IDSPDStreamingEvents_CameraRestartedEventHandler(string penSerial, int penType, UInt64 time, byte restartTime);
        public delegate void _IDSPDStreamingEvents_HoverEventHandler(string penSerial, int penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate void _IDSPDStreamingEvents_NewCoordinateEventHandler(string penSerial, int penType, UInt64 time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate void _IDSPDStreamingEvents_PenActionAreaEventHandler(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, byte areaType, UInt16 areaValue);
        public delegate void _IDSPDStreamingEvents_PenBatteryCriticalEventHandler(string penSerial, int penType, UInt64 time);
        public delegate void _IDSPDStreamingEvents_PenBatterywarningEventHandler(string penSerial, int penType, UInt64 time);
        public delegate void _IDSPDStreamingEvents_PenCongestedEventHandler(string penSerial, int penType, UInt64 time);
        public delegate void _IDSPDStreamingEvents_PenConnectedEventHandler(string penSerial, int penType, UInt64 time, string productName, UInt16 pid);
        public delegate void _IDSPDStreamingEvents_PenDecodingStatusEventHandler(string penSerial, int penType, UInt64 time, byte imgSeqNbr, int DecodingStatusType);
        public delegate void _IDSPDStreamingEvents_PenDisConnectedEventHandler(string penSerial, int penType, UInt64 time);
        public delegate void _IDSPDStreamingEvents_PenDownEventHandler(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, int PenTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated, string page);
        public delegate void _IDSPDStreamingEvents_PenErrorEventHandler(int errorCode);
        public delegate void _IDSPDStreamingEvents_PenInfoEventHandler(string penSerial, int penType, UInt64 time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, UInt16 vid, UInt16 pid);
        public delegate void _IDSPDStreamingEvents_PenStartSendEventHandler(string penSerial, int penType, UInt64 time);
        public delegate void _IDSPDStreamingEvents_PenStartedEventHandler(string penSerial, int penType, UInt64 time);
        public delegate void _IDSPDStreamingEvents_PenUPEventHandler(string penSerial, int penType, UInt64 time, byte penDownSeqNbr, int isSpcdGenerated, string page);
        /// <summary>
        /// The stroke delegate takes parallel arrays of equal length, where index i across all
        /// eight arrays is one buffered point.
        /// </summary>
        public delegate void _IDSPDStreamingEvents_StrokeEventHandler(string[] penSerial, int[] penType, UInt64[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force);
	}

}
	//**************************************************************************
	//	GALBETECGenericStreamer終了
	//**************************************************************************
