using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Collections;

using System.Runtime;


namespace calrivex.PenDataSDK
{
	public interface _IOpenSTAGEPenDataEvents
	{
		/// <summary>
		/// ペンの座標を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		void NewCoordinate( string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force );

		/// <summary>
		/// ストロークの座標を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		void NewStroke( string[] penSerial, int[] penType, ulong[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force );

		/// <summary>
		/// ペンの座標（PenUP時）を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		void PenUp(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

		/// <summary>
		/// ペンの座標（PenDown時）を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		void PenDown(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

		/// <summary>
		/// ペンの座標がマウス動作に振り替えるかどうか確認します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		/// <returns>0 true、false</returns>
		int IsMouseEmulation(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

		/// <summary>
		/// 最小化
		/// </summary>
		void Minimized();

		/// <summary>
		///テキスト入り　アプリケーションを終了
		/// </summary>
		void AppClosed();

		/// <summary>
		/// 手書きFormを最小化にする
		/// </summary>
		void Iconified();

		/// <summary>
		///ファイルを選択
		/// </summary>
		/// <param name="openFilePath">選択したファイルのパス</param>
		void AppSelected(string openFilePath, IntPtr handle);

		/// <summary>
		/// ファイルを選択しない場合、入力アイテム選択一覧を表示
		/// </summary>
		/// <returns>0 一覧を表示しない、1 一覧を表示</returns>
		int AppNotSelected();

		/// <summary>
		/// PenDataSDKが接続しているかどうか確認
		/// </summary>
		/// <returns>0 接続状態、1 未接続状態</returns>
		int IsConnected();

		/// <summary>
		/// レポートファイルへ保存する
		/// </summary>
		/// <returns>0 保存しない、1 保存する</returns>
		int AppSaved();

		/// <summary>
		/// 手書きForm（非表示）から表示へ
		/// </summary>
		void AppShown();

		/// <summary>
		/// Hover状態を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		void Hover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
	}

	public interface _IOpenSTAGEPenDataEvents_Events
	{
		/// <summary>
		/// ペンの座標（PenUP時）を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_PenUPEventHandler PenUp;

		/// <summary>
		/// ペンの座標を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_NewCoordinateEventHandler NewCoordinate;

		/// <summary>
		/// ストロークの座標を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_StrokeEventHandler NewStroke;

		/// <summary>
		/// ペンの座標（PenDown時）を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_PenDownEventHandler PenDown;

		/// <summary>
		/// ペンの座標がマウス動作に振り替えるかどうか確認します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		/// <returns>0 true、false</returns>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_IsMouseEmulationEventHandler IsMouseEmulation;

		/// <summary>
		/// 最小化
		/// </summary>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_MinimizedEventHandler Minimized;

		/// <summary>
		/// テキスト入り　アプリケーションを終了
		/// </summary>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppClosedEventHandler AppClosed;

		/// <summary>
		/// 手書きFormを最小化にする
		/// </summary>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_IconifiedEventHandler Iconified;

		/// <summary>
		/// ファイルを選択
		/// </summary>
		/// <param name="openFilePath">選択したファイルのパス</param>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppSelectedEventHandler AppSelected;

		/// <summary>
		/// ファイルを選択しない場合、入力アイテム選択一覧を表示
		/// </summary>
		/// <returns>0 一覧を表示しない、1 一覧を表示</returns>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppNotSelectedEventHandler AppNotSelected;

		/// <summary>
		/// PenDataSDKが接続しているかどうか確認
		/// </summary>
		/// <returns>0 接続状態、1 未接続状態</returns>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_IsConnectedEventHandler IsConnected;

		/// <summary>
		/// レポートファイルへ保存する
		/// </summary>
		/// <returns>0 保存しない、1 保存する</returns>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppSavedEventHandler AppSaved;

		/// <summary>
		/// 手書きForm（非表示）から表示へ
		/// </summary>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppShownEventHandler AppShown;

		/// <summary>
		/// Hover状態を受信します。
		/// </summary>
		/// <param name="penSerial">ペンのシリアル番号</param>
		/// <param name="penType">ペンのタイプ</param>
		/// <param name="time">ペンUPの時刻</param>
		/// <param name="page">ページ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="imgSeqNbr"></param>
		/// <param name="force">0:off 1:on</param>
		event OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_HoverEventHandler Hover;
	}

	/// <summary>
	/// OpenSTAGE VPAPIを通して、ペンの座標を通知とペンの接続状態を確認できます。\n
	/// PCに接続したペンデバイスによって入力された座標とペンの接続状態を確認するのに\n
	/// 使用されます（可能なだけのPCが同時に同一のペンデバイスに接続する）。\n
	/// しかし、同時に多数のペンデバイスに接続することは不可能です。\n
	/// </summary>
	public class OpenSTAGEGenericPenData : _IOpenSTAGEPenDataEvents , _IOpenSTAGEPenDataEvents_Events
	{
		private string m_CompanyName = "";

		private string m_ApplicationName = "";

		private PenDataMessage m_PenDataMsg;

		private IpcServerChannel servChannel;

		private const int REMOTING_RET_SUCCESS = 0;

		private const int REMOTING_RET_CANCEL = 1;

		private const int REMOTING_RET_ERROR = -1;

		private int m_StartFlag = 0;

		private static bool m_LifetimeSet = false;

		// For checking mutex deployment ............. 0x2022( 2006/3/17
		private Mutex mutex;
		// For checking mutex deployment ............. 0x2022( 2006/3/17

		// For processing error notifications ............. 0x2025 ( 2006/3/23
		private string m_ErrMessage = "";
		// For processing error notifications ............. 0x2025 ( 2006/3/23

        /// <summary>
        /// The default constructor.
        /// </summary>
        /// <param name="CompanyName">設定会社名</param>
        /// <param name="ApplicationName">設定アプリ名</param>
		public OpenSTAGEGenericPenData(string CompanyName, string ApplicationName)
		{
			if (CompanyName == null)
				throw new ArgumentNullException("CompanyName");
			if (ApplicationName == null)
				throw new ArgumentNullException("ApplicationName");

			m_CompanyName = CompanyName;
			m_ApplicationName = ApplicationName;

			// For checking mutex deployment ............. 0x2022( 2006/3/17
			mutex = new Mutex(false, CompanyName + "::" + ApplicationName);
			// For checking mutex deployment ............. 0x2022( 2006/3/17
		}

		/// <summary>
		/// リモートメッセージ受信の開始
		/// </summary>
		/// <returns>1 成功、-1 失敗</returns>
		public int Start()
		{
			int iRet = REMOTING_RET_ERROR;
			try
			{
				if (servChannel != null)
				{
					return iRet;
				}

				// For checking mutex deployment ............. 0x2022( 2006/3/17
				if (mutex.WaitOne(0, false) == false)
				{
					m_ErrMessage = "同一の会社名またはアプリケーション名が起動しています。\n\r設定名称を確認してください。";
					return iRet;
				}
				// For checking mutex deployment ............. 0x2022( 2006/3/17

				iRet = InitialIpcServerChannel();
				if ( iRet != REMOTING_RET_ERROR)
				{
					InitialPenDataMsg();
					m_StartFlag = 1	;

				}
				else
				{
					mutex.ReleaseMutex();
				}

			}
			catch(Exception err)
			{
				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23

				Stop();
			}
			return iRet;
		}

		/// <summary>
		/// リモートメッセージ受信を再稼働する
		/// </summary>
		public void Restart()
		{
			m_StartFlag = 1;
		}

		/// <summary>
		/// リモートメッセージ受信を一時停止する
		/// </summary>
		public void Pause()
		{
			m_StartFlag = 0;
		}

		// For processing error notifications ............. 0x2025 ( 2006/3/23
		/// <summary>
		/// エラーメッセージを取得する
		/// </summary>
		/// <returns>エラーメッセージ文字列</returns>
		public string GetErrMessage()
		{
			string message = m_ErrMessage;
			m_ErrMessage = "";
			return message;
		}
		// For processing error notifications ............. 0x2025 ( 2006/3/23

		/// <summary>
		/// リモートメッセージ受信を停止する
		/// </summary>
		public void Stop()
		{
			try
			{
				try
				{
					// For checking mutex deployment ............. 0x2022( 2006/3/17
					mutex.ReleaseMutex();
					mutex.Close();
					mutex = new Mutex(false, m_CompanyName + "::" + m_ApplicationName);
					// For checking mutex deployment ............. 0x2022( 2006/3/17
				}
				catch(Exception err)
				{
					System.Diagnostics.Trace.WriteLine("Stop : " + err.Message);
				}

				if (null == servChannel)
				{
					System.Diagnostics.Trace.WriteLine("servChannel : null");
					return;
				}

				servChannel.StopListening(null);
				RemotingServices.Disconnect(m_PenDataMsg);
				ChannelServices.UnregisterChannel(servChannel);

				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.ReRegisterForFinalize(servChannel);
				GC.ReRegisterForFinalize(m_PenDataMsg);
				servChannel = null;

				System.Diagnostics.Trace.WriteLine("servChannel success");
			}
			catch(Exception err)
			{
				m_ErrMessage = err.Message;
			}
		}

		/// <summary>
		/// 指定したチャンネルと識別子を使って、チャンネルを初期化します。
		/// </summary>
		/// <returns>1 成功、-1 失敗</returns>
		private int InitialIpcServerChannel()
		{
			int ret = REMOTING_RET_ERROR;
			if (!m_LifetimeSet)
			{
				LifetimeServices.LeaseTime = TimeSpan.FromMinutes(0);
				LifetimeServices.RenewOnCallTime  = TimeSpan.FromMinutes(1) ;
				m_LifetimeSet = true;
			}
			try
			{
				IDictionary properties = new Hashtable();
				properties["name"] = m_CompanyName + "::" + m_ApplicationName;
				properties["portName"] = m_CompanyName + "::" + m_ApplicationName;
				properties["exclusiveAddressUse"] = false;

				servChannel = new IpcServerChannel(properties,null);

				ChannelServices.RegisterChannel(servChannel,false);
				ret = REMOTING_RET_CANCEL;

			}
			catch(Exception err)
			{
				string errorMsg= err.Message;
				System.Diagnostics.Trace.WriteLine(errorMsg);
				m_ErrMessage = errorMsg;
				if (servChannel != null)
				{
					servChannel.StopListening(null);
					servChannel = null;
				}

			}
			return ret;
		}

        /// <summary>
        /// リモートメッセー受信のソース、インスタンスを初期化
        /// </summary>
		private void InitialPenDataMsg()
		{
			m_PenDataMsg = new PenDataMessage();


			m_PenDataMsg.RemotePenUp  
				+= new PenDataMessage._IPenDataMessageEvents_RemotePenUPHandler(m_PenDataMsg_RemotePenUp);
			m_PenDataMsg.RemoteNewCoordinate
				+= new PenDataMessage._IPenDataMessageEvents_RemoteCoordEventHandler(m_PenDataMsg_RemoteNewCoordinate);
			m_PenDataMsg.RemoteNewStroke
				+= new PenDataMessage._IPenDataMessageEvents_RemoteStrokeEventHandler(m_PenDataMsg_RemoteNewStroke);
			m_PenDataMsg.RemoteHover
				+= new PenDataMessage._IPenDataMessageEvents_RemoteHoverHandler(m_PenDataMsg_RemoteHover);
			m_PenDataMsg.RemotePenDown
				+= new PenDataMessage._IPenDataMessageEvents_RemotePenDownHandler(m_PenDataMsg_RemotePenDown);
			m_PenDataMsg.RemoteIsMouseEmulation
				+= new PenDataMessage._IPenDataMessageEvents_RemoteIsMouseEmulationHandler(m_PenDataMsg_RemoteIsMouseEmulation);
			m_PenDataMsg.RemoteMinimized
				+= new PenDataMessage._IPenDataMessageEvents_RemoteMinimizedHandler(m_PenDataMsg_RemoteMinimized);
			m_PenDataMsg.RemoteAppClosed
				+= new PenDataMessage._IPenDataMessageEvents_RemoteAppClosedHandler(m_PenDataMsg_RemoteAppClosed);
			m_PenDataMsg.RemoteIconified
				+= new PenDataMessage._IPenDataMessageEvents_RemoteIconifiedHandler(m_PenDataMsg_RemoteIconified);
			m_PenDataMsg.RemoteAppSelected
				+= new PenDataMessage._IPenDataMessageEvents_RemoteAppSelectedHandler(m_PenDataMsg_RemoteAppSelected);
			m_PenDataMsg.RemoteAppNotSelected
				+= new PenDataMessage._IPenDataMessageEvents_RemoteAppNotSelectedHandler(m_PenDataMsg_RemoteAppNotSelected);
			m_PenDataMsg.RemoteIsConnected
				+= new PenDataMessage._IPenDataMessageEvents_RemoteIsConnectedHandler(m_PenDataMsg_RemoteIsConnected);
			m_PenDataMsg.RemoteAppSaved
				+= new PenDataMessage._IPenDataMessageEvents_RemoteAppSavedHandler(m_PenDataMsg_RemoteAppSaved);
			m_PenDataMsg.RemoteAppShown
				+= new PenDataMessage._IPenDataMessageEvents_RemoteAppShownHandler(m_PenDataMsg_RemoteAppShown);

			RemotingServices.Marshal(m_PenDataMsg,"message",typeof(PenDataMessage));

		}

        /// <summary>
        /// OpenSTAGE VPAPIイベント　ペンUP時
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="page"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force"></param>
		private void m_PenDataMsg_RemotePenUp(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}

				if (PenUp != null)
				{	
					PenUp(penSerial, penType, time, page, x, y, imgSeqNbr, force);
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemotePenUp : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

        /// <summary>
        /// OpenSTAGE VPAPIイベント　ペンMove時
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="page"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force"></param>
		private void m_PenDataMsg_RemoteNewCoordinate(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}
				if (NewCoordinate != null)
				{	
					NewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteNewCoordinate : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

        /// <summary>
        /// OpenSTAGE VPAPIイベント　Stroke時
        /// </summary>
        /// <param name="penSerial">ストロークのシリアル番号</param>
        /// <param name="penType">ストロークのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		private void m_PenDataMsg_RemoteNewStroke(string[] penSerial, int[] penType, ulong[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force)
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}

				if (NewStroke != null)
				{	
					NewStroke(penSerial, penType, time, page, x, y, imgSeqNbr, force);
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteNewStroke : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

        /// <summary>
        /// OpenSTAGE VPAPIイベントHover時
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		private void m_PenDataMsg_RemoteHover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}
				if (Hover != null)
				{	
					Hover(penSerial, penType, time, page, x, y, imgSeqNbr, force);
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteHover : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

        /// <summary>
        /// OpenSTAGE VPAPIイベント　ペンDown時
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		private void m_PenDataMsg_RemotePenDown(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}
				if (PenDown != null)
				{	
					PenDown(penSerial, penType, time, page, x, y, imgSeqNbr, force);
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemotePenDown : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

        /// <summary>
        /// OpenSTAGE VPAPIイベント　ペンType請求
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		private int m_PenDataMsg_RemoteIsMouseEmulation(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			try
			{
				int ret = 0;
				if (m_StartFlag == 0)
				{
					return ret;
				}
				if (IsMouseEmulation != null)
				{
					ret = IsMouseEmulation(penSerial, penType, time, page, x, y, imgSeqNbr, force);
				}
				return ret;
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteIsMouseEmulation : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23

				return REMOTING_RET_ERROR;
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント 最小化
		/// </summary>
		private void m_PenDataMsg_RemoteMinimized()
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}

				if (Minimized != null)
				{	
					Minimized();
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteMinimized : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント テキスト入り　アプリケーションを終了
		/// </summary>
		private void m_PenDataMsg_RemoteAppClosed()
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}

				if (AppClosed != null)
				{
					AppClosed();
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteAppClosed : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント　手書きFormを最小化にする
		/// </summary>
		private void m_PenDataMsg_RemoteIconified()
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}

				if (Iconified != null)
				{
					Iconified();
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteIconified : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント　ファイルを選択
		/// </summary>
		private void m_PenDataMsg_RemoteAppSelected(string openFilePath, IntPtr handle)
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}

				if (AppSelected != null)
				{
					AppSelected(openFilePath, handle);
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteAppSelected : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント　ファイルを選択しない場合、入力アイテム選択一覧を表示
		/// </summary>
		/// <returns>0 一覧を表示しない、1 一覧を表示</returns>
		private int m_PenDataMsg_RemoteAppNotSelected()
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return 0;
				}

				if (AppNotSelected != null)
				{
					return AppNotSelected();
				}
				return 0;
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteAppNotSelected : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23

				return REMOTING_RET_ERROR;
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント　PenDataSDKが接続しているかどうか確認
		/// </summary>
		/// <returns>0 接続状態、1 未接続状態</returns>
		private int m_PenDataMsg_RemoteIsConnected()
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return 1;
				}

				if (IsConnected != null)
				{
					return IsConnected();
				}
				return 0;
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteIsConnected : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23

				return REMOTING_RET_ERROR;
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント　レポートファイルへ保存する
		/// </summary>
		/// <returns>0 保存しない、1 保存する</returns>
		private int m_PenDataMsg_RemoteAppSaved()
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return 0;
				}

				if (AppSaved != null)
				{
					return AppSaved() ;
				}
				return 0;
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteAppSaved : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23

				return REMOTING_RET_ERROR;
			}
		}

		/// <summary>
		/// OpenSTAGE VPAPIイベント　手書きForm（非表示）から表示へ
		/// </summary>
		private void m_PenDataMsg_RemoteAppShown()
		{
			try
			{
				if (m_StartFlag == 0)
				{
					return;
				}

				if (AppShown != null)
				{
					AppShown();
				}
			}
			catch(Exception err)
			{
				System.Diagnostics.Trace.WriteLine("Exception m_PenDataMsg_RemoteAppShown : " + err.Message);

				// For processing error notifications ............. 0x2025 ( 2006/3/23
				m_ErrMessage = System.DateTime.Now.ToString() + " " + err.Message;
				// For processing error notifications ............. 0x2025 ( 2006/3/23
			}
		}

		#region _IOpenSTAGEPenDataEvents_Events

        /// <summary>
        /// ペンの座標（PenUP時）を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		public event _IOpenSTAGEPenDataEvents_PenUPEventHandler PenUp;

        /// <summary>
        /// ペンの座標を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		public event _IOpenSTAGEPenDataEvents_NewCoordinateEventHandler NewCoordinate;

        /// <summary>
        /// ストロークの座標を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		public event _IOpenSTAGEPenDataEvents_StrokeEventHandler NewStroke;

        /// <summary>
        /// ペンの座標（PenDown時）を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		public event _IOpenSTAGEPenDataEvents_PenDownEventHandler PenDown;

        /// <summary>
        /// ペンの座標がマウス動作に振り替えるかどうか確認します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
        /// <returns>0 true、false</returns>
		public event _IOpenSTAGEPenDataEvents_IsMouseEmulationEventHandler IsMouseEmulation;

        /// <summary>
        /// 最小化
        /// </summary>
		public event _IOpenSTAGEPenDataEvents_MinimizedEventHandler Minimized;

        /// <summary>
        /// テキスト入り　アプリケーションを終了
        /// </summary>
		public event _IOpenSTAGEPenDataEvents_AppClosedEventHandler AppClosed;

        /// <summary>
        /// 手書きFormを最小化にする
        /// </summary>
		public event _IOpenSTAGEPenDataEvents_IconifiedEventHandler Iconified;
        
        /// <summary>
        /// ファイルを選択
        /// </summary>
        /// <param name="openFilePath">選択したファイルのパス</param>
		public event _IOpenSTAGEPenDataEvents_AppSelectedEventHandler AppSelected;

        /// <summary>
        /// ファイルを選択しない場合、入力アイテム選択一覧を表示
        /// </summary>
        /// <returns>0 一覧を表示しない、1 一覧を表示</returns>
		public event _IOpenSTAGEPenDataEvents_AppNotSelectedEventHandler AppNotSelected;

        /// <summary>
        /// PenDataSDKが接続しているかどうか確認
        /// </summary>
        /// <returns>0 接続状態、1 未接続状態</returns>
		public event _IOpenSTAGEPenDataEvents_IsConnectedEventHandler IsConnected;

        /// <summary>
        /// レポートファイルへ保存する
        /// </summary>
        /// <returns>0 保存しない、1 保存する</returns>
		public event _IOpenSTAGEPenDataEvents_AppSavedEventHandler AppSaved;

		/// <summary>
		/// 手書きForm（非表示）から表示へ
		/// </summary>
		public event _IOpenSTAGEPenDataEvents_AppShownEventHandler AppShown;

        /// <summary>
        /// Hover状態を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
        public event _IOpenSTAGEPenDataEvents_HoverEventHandler Hover;

		#endregion

		#region _IOpenSTAGEPenDataEvents メンバ

        public delegate void _IOpenSTAGEPenDataEvents_PenUPEventHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate void _IOpenSTAGEPenDataEvents_NewCoordinateEventHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate void _IOpenSTAGEPenDataEvents_StrokeEventHandler(string[] penSerial, int[] penType, ulong[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force);
        public delegate void _IOpenSTAGEPenDataEvents_PenDownEventHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate int _IOpenSTAGEPenDataEvents_IsMouseEmulationEventHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        public delegate void _IOpenSTAGEPenDataEvents_MinimizedEventHandler();
        public delegate void _IOpenSTAGEPenDataEvents_AppClosedEventHandler();
        public delegate void _IOpenSTAGEPenDataEvents_IconifiedEventHandler();
        public delegate void _IOpenSTAGEPenDataEvents_AppSelectedEventHandler(string openFilePath, IntPtr handle);
        public delegate int _IOpenSTAGEPenDataEvents_AppNotSelectedEventHandler();
        public delegate int _IOpenSTAGEPenDataEvents_IsConnectedEventHandler();
        public delegate int _IOpenSTAGEPenDataEvents_AppSavedEventHandler();
        public delegate void _IOpenSTAGEPenDataEvents_AppShownEventHandler();
        public delegate void _IOpenSTAGEPenDataEvents_HoverEventHandler(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);

        /// <summary>
        /// ペンの座標（PenUP時）を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		void _IOpenSTAGEPenDataEvents.PenUp(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			PenUp(penSerial, penType, time, page, x, y, imgSeqNbr, force);
		}

        /// <summary>
        /// ペンの座標を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		void _IOpenSTAGEPenDataEvents.NewCoordinate(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			NewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
		}

        /// <summary>
        /// ストロークの座標を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		void _IOpenSTAGEPenDataEvents.NewStroke(string[] penSerial, int[] penType, ulong[] time, string[] page, int[] x, int[] y, byte[] imgSeqNbr, byte[] force)
		{
			NewStroke(penSerial, penType, time, page, x, y, imgSeqNbr, force);
		}

        /// <summary>
        /// ペンの座標（PenDown時）を受信します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page">ページ</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
		void _IOpenSTAGEPenDataEvents.PenDown(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			PenDown(penSerial, penType, time, page, x, y, imgSeqNbr, force);
		}

        /// <summary>
        /// ペンの座標がマウス動作に振り替えるかどうか確認します。
        /// </summary>
        /// <param name="penSerial">ペンのシリアル番号</param>
        /// <param name="penType">ペンのタイプ</param>
        /// <param name="time">ペンUPの時刻</param>
        /// <param name="page"></param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force">0:off 1:on</param>
        /// <returns>0 true、false</returns>
		int _IOpenSTAGEPenDataEvents.IsMouseEmulation(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
		{
			return IsMouseEmulation(penSerial, penType, time, page, x, y, imgSeqNbr, force);
		}

        /// <summary>
        /// 最小化
        /// </summary>
		void _IOpenSTAGEPenDataEvents.Minimized()
		{
			Minimized();
		}

        /// <summary>
        /// テキスト入り　アプリケーションを終了
        /// </summary>
		void _IOpenSTAGEPenDataEvents.AppClosed()
		{
			AppClosed();
		}

        /// <summary>
        /// 手書きFormを最小化にする
        /// </summary>
		void _IOpenSTAGEPenDataEvents.Iconified()
		{
			Iconified();
		}

        /// <summary>
        /// ファイルを選択
        /// </summary>
        /// <param name="openFilePath">選択したファイルのパス</param>
		void _IOpenSTAGEPenDataEvents.AppSelected(string openFilePath, IntPtr handle)
		{
			AppSelected(openFilePath, handle);
		}

        /// <summary>
        /// ファイルを選択しない場合、入力アイテム選択一覧を表示
        /// </summary>
        /// <returns>0 一覧を表示しない、1 一覧を表示</returns>
		int _IOpenSTAGEPenDataEvents.AppNotSelected()
		{
			return AppNotSelected();
		}

        /// <summary>
        /// PenDataSDKが接続しているかどうか確認
        /// </summary>
        /// <returns>0 接続状態、1 未接続状態</returns>
		int _IOpenSTAGEPenDataEvents.IsConnected()
		{
			return IsConnected();
		}

        /// <summary>
        /// レポートファイルへ保存する
        /// </summary>
        /// <returns>0 保存しない、1 保存する</returns>
		int _IOpenSTAGEPenDataEvents.AppSaved()
		{
			return AppSaved();
		}

        /// <summary>
        /// 手書きForm（非表示）から表示へ
        /// </summary>
		void _IOpenSTAGEPenDataEvents.AppShown()
		{
			AppShown() ;
		}

        void _IOpenSTAGEPenDataEvents.Hover(string penSerial, int penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            Hover(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

		#endregion
	}
}
