/*
 * Receives callbacks from a pen-data SDK object and re-raises them as simpler events that carry
 * only the pen serial, page and coordinates. The constructor creates that object with an app id
 * taken from the calling assembly's folder name, attaches every SDK callback to a private handler,
 * and then starts it; PenListenerStop stops it. Down, move and up run under one shared lock, and
 * their exceptions are traced instead of rethrown. Down, move and hover are dropped while
 * isPenReceive is false, but up always passes through. App notifications are forwarded unchanged,
 * and int-returning callbacks hand the subscriber's return value back to the SDK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using calrivex.OpenSTAGE.Common;
using calrivex.OpenSTAGEControl;

using System.Reflection;
using calrivex.MouseControl;
using System.Diagnostics;
#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
        
{
    /// <summary>
    /// One instance owns one SDK connection, and that connection is live from construction until
    /// PenListenerStop is called.
    /// </summary>
    public class PenListener
    {
        /// <summary>
        /// Created and started in the constructor; every private handler below is attached to one
        /// of its callbacks.
        /// </summary>
        private calrivex.PenDataSDK.OpenSTAGEGenericPenData PenDataManager;
        //내부 Global 변수 선언 
        //필기 수신 true 일때 액션 수행, false일때 Pen 동작에 대해 행위 안함 
        public bool isPenReceive;
        /// <summary>
        /// The empty delegate initializers mean raising an event with no subscribers does nothing.
        /// </summary>
        public event PenDownEventHandler PenDownEvent = delegate(string penSerial, string page, int x, int y) { };
        public event PenMoveEventHandler PenMoveEvent = delegate(string penSerial, string page, int x, int y) { };
        public event PenUpEventHandler PenUpEvent = delegate(string penSerial, string page, int x, int y) { };
        public event HoverEventHandler HoverEvent = delegate(string penSerial, string page, int x, int y) { };
        /// <summary>
        /// The int returned by the subscriber becomes the answer to the SDK's IsMouseEmulation
        /// callback.
        /// </summary>
        public event IsMouseEmulationEventHandler IsMouseEmulationEvent;
        public event AppShownEventHandler AppShownEvent = delegate() { };
        public event MinimizedEventHandler MinimizedEvent = delegate() { };
        public event AppClosedEventHandler AppClosedEvent = delegate() { };
        public event IconifiedEventHandler IconifiedEvent = delegate() { };
        public event AppSelectedEventHandler AppSelectedEvent = delegate(string openFilePath, IntPtr handle) { };
        public event AppNotSelectedEventHandler AppNotSelectedEvent;
        public event AppSavedEventHandler AppSavedEvent;


        //필기 시 센서에서 받은 x,y 좌표를 에디터로 파라미터 전달 하지 못하는 Exception 처리 
        private object objLock = new object();

        //이전 X, Y 좌표 임시 저장 
        private Dictionary<string, Point> currentPoint = new Dictionary<string, Point>();

        /// <summary>
        /// 생성자 
        /// </summary>

        public PenListener()
        {
            
            // 에디터 App ID를 가져옴. 
            string strAssemblyLocation = System.Reflection.Assembly.GetCallingAssembly().Location;
            // The app id is the name of the folder holding the calling assembly, e.g.
            // ...\Apps\Prese\Editor.dll gives folder ...\Apps\Prese and id "Prese".
            string strAppId = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(strAssemblyLocation));
            
            ////RemotingService for Pen
            PenDataManager = new calrivex.PenDataSDK.OpenSTAGEGenericPenData(CommonProperties.COMPANYNAME, strAppId);

            ////Regiter the event handler
            PenDataManager.PenDown += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_PenDownEventHandler(PenManager_PenDown);

            // NewCoordinate is the callback for moves while the pen is down and is re-raised as
            // PenMoveEvent.
            PenDataManager.NewCoordinate += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_NewCoordinateEventHandler(PenManager_NewCoordinate);

            PenDataManager.PenUp += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_PenUPEventHandler(PenManager_PenUp);
            
            PenDataManager.Hover += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_HoverEventHandler(PenManager_Hover);
            
            
            PenDataManager.AppClosed += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppClosedEventHandler(PenManager_AppClosed);
            
            PenDataManager.AppNotSelected += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppNotSelectedEventHandler(PenManager_AppNotSelected);

            PenDataManager.IsConnected += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_IsConnectedEventHandler(PenManager_IsConnected);
            
            PenDataManager.AppSaved += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppSavedEventHandler(PenManager_AppSaved);
            
            PenDataManager.AppSelected += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppSelectedEventHandler(PenManager_AppSelected);
            
            PenDataManager.Iconified += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_IconifiedEventHandler(PenManager_Iconified);
            
            PenDataManager.Minimized += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_MinimizedEventHandler(PenManager_Minimized);

            PenDataManager.IsMouseEmulation += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_IsMouseEmulationEventHandler(PenManager_IsMouseEmulation);
            
            PenDataManager.AppShown += new calrivex.PenDataSDK.OpenSTAGEGenericPenData._IOpenSTAGEPenDataEvents_AppShownEventHandler(PenManager_AppShown);

            // Start is called only after every handler is attached, so callbacks raised once the
            // service runs already have a receiver.
            int nResult = PenDataManager.Start();
            string msgErr = PenDataManager.GetErrMessage();
            
            // Only a result of -1 is logged, together with the SDK's error text; other results
            // pass silently.
            if (nResult == -1)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + msgErr);
            }
        }

        //Stop Pen Remoting Service
        public void PenListenerStop()
        {
            // Stop returns no result code, so failure is judged only by a non-empty error message
            // from the SDK.
            PenDataManager.Stop();
            string strErrMsg = PenDataManager.GetErrMessage();
            if (strErrMsg != null && strErrMsg != "")
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_REMOTING) + strErrMsg);
            }
            
        }

        // 펜 Up Event 처리 
        private void PenManager_PenUp(System.String penSerial,  int penType, System.UInt64 time, System.String page, int x, int y, byte imgSeqNbr, byte force)
        {
            try
            {
                // The same lock guards down, move and up, so these three handlers never run their
                // subscribers at the same time.
                lock (objLock)
                {
                    System.Diagnostics.Trace.WriteLine("PenManager_PenUp");
                    // Up is not gated by isPenReceive, so a stroke started while reception was on
                    // still gets its end after reception is turned off.
                    PenUpEvent(penSerial, page, x, y);
                }
            }
            catch (Exception exc)
            {
                // The exception is traced with serial, page and stack trace and then swallowed, so
                // it never reaches the SDK.
                System.Diagnostics.Trace.WriteLine(penSerial + "\t" + page + "\tUpException\t" + exc.Message + Environment.NewLine + "\t\t" + exc.StackTrace);
            }
        }

         // 펜 Down Event 처리 
        private void PenManager_PenDown(System.String penSerial, int penType, System.UInt64 time, System.String page, int x, int y, byte imgSeqNbr, byte force)
        {
            try
            {
                lock (objLock)
                {
                    System.Diagnostics.Trace.WriteLine("PenManager_PenDown : " + isPenReceive.ToString());
                    // While reception is off the down is dropped and PenDownEvent is not raised.
                    if (isPenReceive == false)
                    {
                        return;
                    }

                    PenDownEvent(penSerial, page, x, y);
                }
            }
            catch (Exception exc )
            {
                System.Diagnostics.Trace.WriteLine(penSerial + "\t" + page + "\tDownException\t" + exc.Message + Environment.NewLine + "\t\t" + exc.StackTrace);
            }
        }

        // 펜 필기시 Move Event 처리 
        private void PenManager_NewCoordinate(System.String penSerial, int penType, System.UInt64 time, System.String page, int x, int y, byte imgSeqNbr, byte force)
        {
            try
            {
                lock (objLock)
                {
                    // Same gate as pen down, so with reception off no move events reach the
                    // editor.
                    if (isPenReceive == false)
                    {
                        return;
                    }
                    PenMoveEvent(penSerial, page, x, y);
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine(penSerial + "\t" + page + "\tNewCoorException\t" + exc.Message + Environment.NewLine + "\t\t" + exc.StackTrace);
            }
        }

        // Hover Event 처리     
        private void PenManager_Hover(System.String penSerial,  int penType, System.UInt64 time, System.String page, int x, int y, byte imgSeqNbr, byte force)
        {
            // Hover runs outside objLock and has no try/catch, so an exception from a subscriber
            // goes back to the SDK.
            if (isPenReceive == false)
            {
                return;
            }
            HoverEvent(penSerial, page, x, y);
        }

        private int PenManager_IsMouseEmulation(System.String penSerial, int penType, System.UInt64 time, System.String page, int x, int y, byte imgSeqNbr, byte force)
        {
            return IsMouseEmulationEvent(penSerial, page, x, y);
        }

        private void PenManager_AppShown()
        {
            AppShownEvent();
        }

        private void PenManager_Minimized()
        {
            MinimizedEvent();
        }

        private void PenManager_AppClosed()
        {
            AppClosedEvent();
        }

        private void PenManager_Iconified()
        {
            IconifiedEvent();
        }

        private void PenManager_AppSelected(System.String openFilePath, IntPtr handle)
        {
            AppSelectedEvent(openFilePath,handle);
        }

        private int PenManager_AppNotSelected()
        {
            return AppNotSelectedEvent();
        }

        // TPC에서 Pen 수신할 때, 펜DLL에서 IsConnected 호출 시 성공 값 리턴 
        private int PenManager_IsConnected()
        {
            // Always reports success without checking anything, and no event is raised.
            return CommonProperties.REMOTING_RET_SUCCESS;
        }

        private int PenManager_AppSaved()
        {
            // The subscriber's int result is passed back to the SDK unchanged.
            return AppSavedEvent();
        }
    }
}
