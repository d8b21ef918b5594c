/*
 * Receives pen events from the SDK wrapper and turns them into calls on RemoteEvents objects, one
 * for each target application. ExecuteEvents must run first, because it creates the shared
 * dictionaries, attaches one handler for each SDK event and registers the IPC client channel.
 * Strokes follow a fixed path. The SDK pen down is only stored; the first coordinate on an owned
 * page sends that pen down and opens a stroke keyed by serial; later coordinates follow it; and
 * pen up closes it. All of these are routed by page address to one application. Connection,
 * battery, status and error events go to every registered application name instead, and every
 * forwarded timestamp comes from the local clock. Problems are written through PLSLogFile or, for
 * most delivery failures, swallowed.
 */
using System;
using System.Collections.Generic;
using EvlaZo;

using GALBETEC.Business.Service.Result;
using GALBETEC.StreamingSDK.Exception;
using GALBETEC.Presentation;
using System.Diagnostics;


using System.Windows.Forms;
using System.Runtime.Remoting.Channels.Ipc;


using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using GALBETEC.Common;
using GALBETEC.Common.Utility;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;


namespace GALBETEC.Business.Service
{
    /// <summary>
    /// The constructor only stores the folder, and nothing is tracked or forwarded until
    /// ExecuteEvents has built the dictionaries and attached the SDK handlers. Every handler reads
    /// and writes the dictionaries below with no locking.
    /// </summary>
    sealed internal class PLSService : BaseService
    {
        
        #region Field
        /// <summary>
        /// Prefix for the per-pen key in PenEventsDict; for SDK serial "P1" the key is "CoordP1".
        /// While the key exists, the pen has an open stroke whose pen down has already been
        /// forwarded, and its value is the page the stroke is routed to.
        /// </summary>
        const string EVT_COORD = "Coord";

        /// <summary>
        /// Padding value passed to every setLogMessage call in this class, so all log entries here
        /// are built with the same value.
        /// </summary>
        const int LEFT_PADDING = 23;

        /// <summary>
        /// SDK wrapper created in ExecuteEvents and null until then, which is what
        /// isIntegrationEvents reports. SetHoverMode and GetPenProductName dereference it, so they
        /// must not be called before ExecuteEvents.
        /// </summary>
        private IntegrationEvents integrationEvents = null;

        /// <summary>
        /// List of Pen related events
        /// </summary>
        private Dictionary<string, string> PenEventsDict = null;
        /// <summary>
        /// List of Pen Connection Events
        /// </summary>
        private Dictionary<string, string> PenConnEventsDict = null;

        /// <summary>
        /// Maps the serial the SDK passes to each handler onto the serial that is sent to
        /// applications and used as the key in PenConnEventsDict and PenConnBatteryDict.
        /// PenConnected maps a serial to itself, PenInfo replaces the value with the reported real
        /// serial, and PenDisconnected removes the entry. Most handlers ignore a pen that has no
        /// entry here.
        /// </summary>
        private Dictionary<string, string> PenConnEventsRealDict = null;

        

        /// <summary>
        /// Copy of the arguments of one SDK pen-down callback. It is kept until the first
        /// coordinate of the stroke arrives, because only then is the page address, and with it the
        /// target application, known.
        /// </summary>
        private struct _penDownStruct
        {
            public string penSerial;
            public EvlaZo.PenType penType;
            public ulong time;
            public byte penDownSeqNbr;
            public EvlaZo.PenTipType penTipType;
            public int isValidColor;
            public byte r;
            public byte g;
            public byte b;
            public int isSpcdGenerated;

        }
        /// <summary>
        /// Pending pen-down copies keyed by SDK serial. integrationEvents_PenDown adds them and
        /// integrationEvents_PenUp removes them; events_PenDown sends nothing for a pen with no
        /// entry.
        /// </summary>
        private Dictionary<string, PLSService._penDownStruct> PenDownEventsStructDict = null;
        /// <summary>
        /// Pens that have had a battery warning or critical event, keyed by mapped serial, with the
        /// battery-warning text as value. An entry makes the pen's status text carry that suffix
        /// and stops batteryWarningEvent from being raised again for the same pen; PenDisconnected
        /// clears it.
        /// </summary>
        private Dictionary<string, string> PenConnBatteryDict = null;

        /// <summary>
        /// Client IPC channel that carries every RemoteEvents call; registered in ExecuteEvents and
        /// unregistered by the finalizer.
        /// </summary>
        private IpcClientChannel ipcClientChannel;

        /// <summary>
        /// Raised the first time a connected pen gets a battery warning or critical event; later
        /// ones for the same pen do not raise it until the pen has disconnected.
        /// </summary>
        public event EventHandler batteryWarningEvent;
        /// <summary>
        /// Raised at the end of every SDK disconnect callback, after the pen's state is cleared,
        /// whether or not the pen was tracked.
        /// </summary>
        public event EventHandler disconnectPenEvent;
        #endregion

        #region Property
        /// <summary>
        /// Write-only. When true, zero-force coordinates from a hover-type pen are forwarded as
        /// hover instead of starting a stroke, and failed-decoding events from such pens are
        /// dropped.
        /// </summary>
        public bool HoverMode
        {
            set
            {
                __hoverMode = value;
                if (integrationEvents != null)
                {
                    integrationEvents.HoverMode = value;
                }
            }
        }
        /// <summary>
        /// Hover mode is on by default.
        /// </summary>
        private bool __hoverMode = true;


        #region Set Pen Hover / Normal
        /// <summary>
        /// Call HP SDK : Set Hover or Pen Mode 
        /// </summary>
        /// <param name="penSerial">Target Pen Serial</param>
        /// <param name="mode">true: hover mode, false: pen mode</param>
        internal void SetHoverMode(string penSerial, bool mode)
        {
            // Delegates straight to the SDK wrapper; it does not touch __hoverMode, which only the
            // HoverMode property sets.
            this.integrationEvents.SetHoverMode(penSerial, mode);
        }
        #endregion


         /// <summary>
         /// Passes the SDK serial straight to the wrapper, so it needs ExecuteEvents to have
         /// created integrationEvents first.
         /// </summary>
         internal string GetPenProductName(string penSerial)
        {
            return this.integrationEvents.GetPenProductName(penSerial);
        }
        #endregion

        /// <summary>
        /// The folder goes to the base class and is also kept here, because every log write opens
        /// the PLSLogFile instance for this folder.
        /// </summary>
        public PLSService(string exeFolder)
            : base(exeFolder)
        {
            this.exeFolder = exeFolder;
            
        }

        /// <summary>
        /// Folder passed to PLSLogFile.getInstance on every log write in this class.
        /// </summary>
        private string exeFolder;

        /// <summary>
        /// Unregisters the IPC client channel when the service is finalized; it does nothing if
        /// ExecuteEvents never got as far as registering the channel.
        /// </summary>
        ~PLSService()
        {
            if (ipcClientChannel != null && Array.IndexOf(ChannelServices.RegisteredChannels, ipcClientChannel) >= 0)
            {
                ChannelServices.UnregisterChannel(ipcClientChannel);

            }
        }

        /// <summary>
        /// Milliseconds from 1970-01-01 00:00 to the current local time, with the fraction cut off
        /// by the cast. Because DateTime.Now is local, the result differs from a UTC epoch value by
        /// the machine's offset. For example, 09:00:00.250 local on 1970-01-02 gives 86,400,000 +
        /// 32,400,000 + 250 = 118,800,250 in any time zone. Every forwarded event uses this value
        /// in place of the time the SDK supplied.
        /// </summary>
        private ulong GetLongTM()
        {
            System.DateTime current = System.DateTime.Now;
            System.DateTime basedate = new System.DateTime(1970, 1, 1);
            TimeSpan ts = current - basedate;
            ulong time = (ulong)ts.TotalMilliseconds;

            return time;

        }

        #region Initialize

        /// <summary>
        /// PLS 초기 수행 함수 
        /// Hpar SDK Initilaize and PenListener run
        /// </summary>
        /// <returns>ExecutionResult</returns>
        public ExecutionResult ExecuteEvents()
        {
            // The result keeps its default state on success; a log message is written into it only
            // when setup fails.
            ExecutionResult result = new ExecutionResult();
            try
            {
                // Every handler indexes these dictionaries, so they are created before any handler
                // is attached. Calling this method again replaces them all and drops every tracked
                // pen and open stroke.
                PenEventsDict = new Dictionary<string, string>();
                PenConnEventsDict = new Dictionary<string, string>();
                PenConnEventsRealDict = new Dictionary<string, string>();
                PenDownEventsStructDict = new Dictionary<string, _penDownStruct>();
                PenConnBatteryDict = new Dictionary<string, string>();


                // One handler is attached for each SDK event. integrationEvents_PenDown only
                // stores data; the pen down is actually forwarded later from
                // integrationEvents_NewCoordinate.
                integrationEvents = new IntegrationEvents();
                integrationEvents.HoverMode = __hoverMode;
                integrationEvents.NewCoordinate += new IntegrationEvents.NewCoordinateEventHandler(integrationEvents_NewCoordinate);
                integrationEvents.PenConnected += new IntegrationEvents.PenConnectedEventHandler(integrationEvents_PenConnected);
                integrationEvents.PenUp += new IntegrationEvents.PenUpEventHandler(integrationEvents_PenUp);
                integrationEvents.PenDisconnected += new IntegrationEvents.PenDisconnectedEventHandler(integrationEvents_PenDisconnected);
                integrationEvents.PenInfo += new IntegrationEvents.PenInfoEventHandler(integrationEvents_PenInfo);
                integrationEvents.PenBatteryCritical += new IntegrationEvents.PenBatteryCriticalEventHandler(integrationEvents_PenBatteryCritical);
                integrationEvents.PenBatteryWarning += new IntegrationEvents.PenBatteryWarningEventHandler(integrationEvents_PenBatteryWarning);
                integrationEvents.PenCongested += new IntegrationEvents.PenCongestedEventHandler(integrationEvents_PenCongested);
                integrationEvents.PenDecodingStatus += new IntegrationEvents.PenDecodingStatusEventHandler(integrationEvents_PenDecodingStatus);
                integrationEvents.PenActionArea += new IntegrationEvents.PenActionAreaEventHandler(integrationEvents_PenActionArea);
                integrationEvents.PenStarted += new IntegrationEvents.PenStartedEventHandler(integrationEvents_PenStarted);
                integrationEvents.PenStartSend += new IntegrationEvents.PenStartSendEventHandler(integrationEvents_PenStartSend);
                integrationEvents.BtDisconnected += new IntegrationEvents.BtDisconnectedEventHandler(integrationEvents_BtDisconnected);
                integrationEvents.CameraRestarted += new IntegrationEvents.CameraRestartedEventHandler(integrationEvents_CameraRestarted);
                integrationEvents.PenError += new IntegrationEvents.PenErrorEventHandler(integrationEvents_PenError);
                integrationEvents.PenDown += new IntegrationEvents.PenDownEventHandler(integrationEvents_PenDown);

                // The second argument of RegisterChannel leaves channel security off (Mono's IPC
                // channel is not securable); this channel serves all RemoteEvents calls that the
                // handlers make.
                ipcClientChannel = new IpcClientChannel();
                ChannelServices.RegisterChannel(ipcClientChannel, false);

            }
            catch (System.Exception ex)
            {
                // Any failure during setup is logged as an unknown error with the exception
                // message and then swallowed. The caller gets the result back either way, and
                // handlers attached before the failure stay attached.
                string ErrName = Program.helper.GetExceptionText("UNKNOWN_ERROR");
                string ErrDetail = Program.helper.GetExceptionText("UNKNOWN_ERROR_LOOKUP");
                string ErrMessage = Program.helper.GetExceptionText("UNKNOWN_ERROR_INFO");
                ErrorInfo err = new ErrorInfo(ErrName, ErrDetail);
                err.setErrorInfo(ErrMessage, ex.Message);
                result.setLogMessage(err, LEFT_PADDING);
                PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                
            }

            return result;
        }

        
        #endregion

        #region Hpar Inner Event handler

        /// <summary>
        /// Sends the stored pen-down copy for this pen to the application registered for
        /// pageAddress. It is called only from integrationEvents_NewCoordinate on the first
        /// non-hover coordinate of a stroke, because the SDK pen-down callback carries no page
        /// address. If the pen has no entry in PenConnEventsRealDict, the first lookup throws
        /// KeyNotFoundException, which the outer general catch logs.
        /// </summary>
        private void events_PenDown(string penSerial, string pageAddress)
        {
            AppInfTO aTO = null; 
            try
            {
                // The pen's status text becomes pen-down, and the battery-warning text is appended
                // if the pen is in PenConnBatteryDict; getPenConnEventsDict exposes this text.
                PenConnEventsDict[PenConnEventsRealDict[penSerial]] = Program.helper.GetApplicationText("EvtPenDown");
                
                if (PenConnBatteryDict.ContainsKey(PenConnEventsRealDict[penSerial]))
                {
                    PenConnEventsDict[PenConnEventsRealDict[penSerial]] += Program.helper.GetApplicationText("EvtBatteryWarn");
                }

                // With no stored copy, integrationEvents_PenDown did not run for this stroke. The
                // status is still updated, but nothing is sent.
                if (!PenDownEventsStructDict.ContainsKey(penSerial))
                {
                    return;
                }
                
                // The page address selects the single target application; null means no registered
                // application owns the page.
                aTO = getAppInf().getAppInf(pageAddress);

                if (aTO != null)
                {
                    // Page-routed calls name the target as Company and Name joined by "::", for
                    // example "Co::App". Broadcast handlers instead pass the strings from
                    // GetAllApplicationName unchanged.
                    RemoteEvents remoteEvents = new RemoteEvents(aTO.Company + "::" + aTO.Name);
                    
                    try
                    {
                        
                        // The time sent is the local clock at forwarding, not the stored SDK time;
                        // every other field comes from the stored copy.
                        remoteEvents.remoting_PenDown(
                            PenConnEventsRealDict[penSerial], 
                            (int)PenDownEventsStructDict[penSerial].penType, 
                            GetLongTM(), PenDownEventsStructDict[penSerial].penDownSeqNbr, (int)PenDownEventsStructDict[penSerial].penTipType, PenDownEventsStructDict[penSerial].isValidColor, 
                            PenDownEventsStructDict[penSerial].r, PenDownEventsStructDict[penSerial].g, PenDownEventsStructDict[penSerial].b, PenDownEventsStructDict[penSerial].isSpcdGenerated, pageAddress);
                    }
                    catch (RemotingException rex)
                    {
                        // A RemotingException means the application could not be reached. When its
                        // Option flag is set, the service checks for a running process at its Path
                        // and starts one if none is found, writing to the log if the start fails
                        // or if a process was already running. The pen down itself is not sent
                        // again.
                        if (aTO.Option)
                        {
                            ProcessUtil procUtil = new ProcessUtil(aTO.Path);
                            if (!procUtil.IsProcess())
                            {
                                bool flag = procUtil.startProcess();
                                if (!flag)
                                {
                                    // The log entry lists the application name, path, page and
                                    // mapped serial, so the failed start can be traced to a
                                    // stroke.
                                    ExecutionResult result = new ExecutionResult();
                                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR"), Program.helper.GetExceptionText("PROC_START_ERROR_MSG"));
                                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_NAME"), aTO.Name);
                                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PATH"), aTO.Path);
                                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PAGEADDRESS"), pageAddress);
                                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                                    result.setLogMessage(err, LEFT_PADDING);
                                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                                }
                            }
                            else
                            {
                                ExecutionResult result = new ExecutionResult();
                                ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_STARTED"), Program.helper.GetExceptionText("PROC_START_ERROR_MSG"));
                                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_NAME"), aTO.Name);
                                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PATH"), aTO.Path);
                                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PAGEADDRESS"), pageAddress);
                                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                                result.setLogMessage(err, LEFT_PADDING);
                                PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any other error from the remote call is logged as an unknown error with
                        // the exception message, and the stroke carries on.
                        System.Diagnostics.Trace.WriteLine("PenDown event1");
                        ExecutionResult result = new ExecutionResult();

                        string ErrName = Program.helper.GetExceptionText("UNKNOWN_ERROR");
                        string ErrDetail = Program.helper.GetExceptionText("UNKNOWN_ERROR_LOOKUP");
                        string ErrMessage = Program.helper.GetExceptionText("UNKNOWN_ERROR_INFO");
                        ErrorInfo err = new ErrorInfo(ErrName, ErrDetail);
                        err.setErrorInfo(ErrMessage, ex.Message);
                        result.setLogMessage(err, LEFT_PADDING);
                        PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                    }
                    // Puts the RemoteEvents object back on the finalization queue after use; every
                    // handler does the same after its calls.
                    GC.ReRegisterForFinalize(remoteEvents);
                }
                else
                {
                    // No application owns the page, so the event is logged with the page and
                    // mapped serial and nothing is sent.
                    ExecutionResult result = new ExecutionResult();
                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_NOTFOUND"), Program.helper.GetExceptionText("PROC_START_ERROR_MSG_CHECKAPP"));
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PAGEADDRESS"), pageAddress);
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                    result.setLogMessage(err, LEFT_PADDING);
                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                }
            }
            catch (RemotingException rex)
            {
                ExecutionResult result = new ExecutionResult();
                ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_SEND_ERROR"), Program.helper.GetExceptionText("PROC_START_ERROR_MSG_CHECKSTART"));
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_NAME"), aTO.Name);
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PATH"), aTO.Path);
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PAGEADDRESS"), pageAddress);
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                result.setLogMessage(err, LEFT_PADDING);
                PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
            }
            catch (System.Exception ex)
            {
                // Errors outside the remote call, such as an untracked pen serial, are logged here
                // as unknown errors.
                System.Diagnostics.Trace.WriteLine("PenDown event 2");
                ExecutionResult result = new ExecutionResult();
                
                string ErrName = Program.helper.GetExceptionText("UNKNOWN_ERROR");
                string ErrDetail = Program.helper.GetExceptionText("UNKNOWN_ERROR_LOOKUP");
                string ErrMessage = Program.helper.GetExceptionText("UNKNOWN_ERROR_INFO");
                ErrorInfo err = new ErrorInfo(ErrName, ErrDetail);
                err.setErrorInfo(ErrMessage, ex.Message);
                result.setLogMessage(err, LEFT_PADDING);
                PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
            }
        }

        /// <summary>
        /// Sends pen up to the application that owns pageAddress. integrationEvents_PenUp passes
        /// the page recorded for the stroke, so the pen up reaches the same application that got
        /// the pen down and coordinates. The time argument is not used, because GetLongTM supplies
        /// the timestamp.
        /// </summary>
        private void events_PenUp(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, int isSpcdGenerated, string pageAddress)
        {
            try
            {
                // The status text returns to pen-up, again with the battery-warning suffix when
                // the pen is flagged.
                PenConnEventsDict[PenConnEventsRealDict[penSerial]] = Program.helper.GetApplicationText("EvtPenUp");
                if (PenConnBatteryDict.ContainsKey(PenConnEventsRealDict[penSerial]))
                {
                    PenConnEventsDict[PenConnEventsRealDict[penSerial]] += Program.helper.GetApplicationText("EvtBatteryWarn");
                }



                // Unlike events_PenDown, a null lookup here is not logged; the pen up is simply
                // not sent.
                AppInfTO aTO = getAppInf().getAppInf(pageAddress);

                if (aTO != null)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(aTO.Company + "::" + aTO.Name);
                    try
                    {

                        remoteEvents.remoting_PenUp(PenConnEventsRealDict[penSerial], (int)penType, GetLongTM(), penDownSeqNbr, isSpcdGenerated, pageAddress);
                    }
                    catch (RemotingException rex)
                    {
                        getAppInf().getAppInf(pageAddress);
                        // An unreachable application is logged with name, path, page and serial;
                        // unlike in events_PenDown, no process is started here.
                        ExecutionResult result = new ExecutionResult();
                        ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_SEND_ERROR"), Program.helper.GetExceptionText("PROC_START_ERROR_MSG_CHECKSTART"));
                        err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_NAME"), aTO.Name);
                        err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PATH"), aTO.Path);
                        err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PAGEADDRESS"), pageAddress);
                        err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                        result.setLogMessage(err, LEFT_PADDING);
                        PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                    }
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
            catch (RemotingException rex)
            {
                AppInfTO aTO = getAppInf().getAppInf(pageAddress);
                ExecutionResult result = new ExecutionResult();
                ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_SEND_ERROR"), Program.helper.GetExceptionText("PROC_START_ERROR_MSG_CHECKSTART"));
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_NAME"), aTO.Name);
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PATH"), aTO.Path);
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PAGEADDRESS"), pageAddress);
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                result.setLogMessage(err, LEFT_PADDING);
                PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Handles every SDK coordinate and drives the stroke state. For a pen with no open stroke,
        /// a zero-force coordinate from a hover-type pen in hover mode produces only a hover call.
        /// Any other coordinate first triggers events_PenDown and then opens the stroke by
        /// recording its page. Each stroke coordinate is then forwarded with the local timestamp,
        /// and the SDK time argument is not used.
        /// </summary>
        private void integrationEvents_NewCoordinate(string penSerial, PenType penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force)
        {
            try
            {
                string pageAddress = page;

                //Pen Event
                string EventKey = EVT_COORD + penSerial;


                // Coordinates on a page that no application owns are dropped without a log entry,
                // and no stroke is opened, so a later pen up for this pen sends nothing.
                AppInfTO aTO = getAppInf().getAppInf(pageAddress);
                if (aTO == null)
                {
                    return;
                }



                RemoteEvents remoteEvents = new RemoteEvents(aTO.Company + "::" + aTO.Name);

                // Only the first coordinate of a stroke, or any hover coordinate, takes this
                // branch; later stroke coordinates go straight to forwarding.
                if (!PenEventsDict.ContainsKey(EventKey))
                {
                    // Because force is a byte, force <= 0 holds only at 0. With hover mode on and
                    // a hover-type pen, force 0 gives a hover call, while the same pen at force 12
                    // starts a stroke.
                    if (__hoverMode && force <= 0 && PenType.ADP_301 == penType)
                    {
                        try
                        {
                            // Pens in DisableHoverPenList get no hover calls, but their zero-force
                            // hover coordinates still return below without opening a stroke.
                            if (!DisableHoverPenList.HasPenID(penSerial))
                            {

                                remoteEvents.remoting_Hover(
                                    PenConnEventsRealDict[penSerial],
                                    (int)penType, GetLongTM(),
                                    pageAddress,
                                    x, y, imgSeqNbr, force
                                );
                            }
                        }
                        catch (System.Exception ex)
                        {
                        }
                        // No stroke is opened here, so each hover coordinate is tested again by
                        // this branch.
                        return;
                    }

                    // Pen down is sent before the first coordinate is forwarded, so the
                    // application receives the stroke start ahead of its points.
                    this.events_PenDown(penSerial, pageAddress);
                }

                // Recording the page opens the stroke, and integrationEvents_PenUp routes the pen
                // up by it. Each later coordinate overwrites it with its own page, so if the page
                // changes mid-stroke the value follows the newest page and no new pen down is
                // sent.
                PenEventsDict[EventKey] = pageAddress;


                try
                {
                    // A failure to deliver one coordinate is swallowed, so the stroke carries on
                    // with its next points.
                    remoteEvents.remoting_NewCoordinate(
                        PenConnEventsRealDict[penSerial],
                        (int)penType, GetLongTM(),
                        pageAddress,
                        x, y, imgSeqNbr, force
                    );
                }
                catch (System.Exception ex)
                {
                }
                GC.ReRegisterForFinalize(remoteEvents);

            }
            catch (RemotingException rex)
            {
                System.Diagnostics.Trace.WriteLine("NewCoordinate event remo" + rex.Message);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// PenUp Event의 Type은 해당 Type으로 결정됨
        /// </summary>
        private void integrationEvents_PenUp(
            string penSerial,
            PenType penType,
            ulong time,
            byte penDownSeqNbr,
            int isSpcdGenerated)
        {
            // Closes the stroke. If one is open, pen up goes to the page recorded for it and the
            // stroke key is removed. The stored pen-down copy is then dropped, so events_PenDown
            // sends nothing again until a new SDK pen down arrives.
            try
            {
                //Pen Event
                string EventKey = EVT_COORD + penSerial;


                // With no open stroke, as after a hover-only pass or on an unowned page, no pen up
                // is sent.
                if (PenEventsDict.ContainsKey(EventKey))
                {
                    this.events_PenUp(
                        penSerial,
                        penType,
                        time,
                        penDownSeqNbr,
                        isSpcdGenerated,
                        PenEventsDict[EventKey]);
                    PenEventsDict.Remove(EventKey);
                }

                if (PenDownEventsStructDict.ContainsKey(penSerial))
                {
                    PenDownEventsStructDict.Remove(penSerial);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Starts tracking the pen by mapping its SDK serial to itself and setting its status to
        /// pen-up; PenInfo may later replace the mapping with the real serial. Only Standard and
        /// HP990 pen types are announced here, to every registered application name, with the local
        /// clock in place of the SDK time.
        /// </summary>
        private void integrationEvents_PenConnected(string penSerial, PenType penType, ulong time, string productName, ushort pid)
        {
            PenConnEventsRealDict[penSerial] = penSerial;

            PenConnEventsDict[PenConnEventsRealDict[penSerial]] = Program.helper.GetApplicationText("EvtPenUp");
                
            if (penType == PenType.DP_201 || penType == PenType.DP_301)
            {
                if (!PenConnEventsRealDict.ContainsKey(penSerial))
                {
                    return;
                }
                
                ApplicationInfo appInf =  getAppInf();
                if (appInf == null)
                {
                    return;
                }

                // One timestamp is taken before the loop, so every application receives the same
                // value.
                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                // Applications are called one by one, and an exception from one is swallowed so
                // the rest are still notified.
                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenConnected(PenConnEventsRealDict[penSerial], (int)penType, curTime, productName, pid);
                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }

            }
        }

        /// <summary>
        /// Announces the disconnect to every registered application using the mapped serial, and
        /// only then removes the battery flag, status text and mapping, because the announcement
        /// needs the mapping. Untracked pens are not announced, but disconnectPenEvent is still
        /// raised unless an exception occurs first.
        /// </summary>
        private void integrationEvents_PenDisconnected(string penSerial, PenType penType, ulong time)
        {
            try
            {
                if (PenConnEventsRealDict.ContainsKey(penSerial))
                {
                    ApplicationInfo appInf = getAppInf();
                    if (appInf != null)
                    {
                        ulong curTime = GetLongTM();
                        List<string> appNameList = appInf.GetAllApplicationName();

                        foreach (string appName in appNameList)
                        {
                            RemoteEvents remoteEvents = new RemoteEvents(appName);
                            try
                            {
                                remoteEvents.remoting_PenDisconnected(PenConnEventsRealDict[penSerial], (int)penType, curTime);

                            }
                            catch (RemotingException rex) { }
                            catch (System.Exception ex)
                            {
                            }
                            GC.ReRegisterForFinalize(remoteEvents);
                        }
                    }
                }

                if (PenConnEventsRealDict.ContainsKey(penSerial))
                {
                    //Clear Battery State
                    if (PenConnBatteryDict.ContainsKey(PenConnEventsRealDict[penSerial]))
                    {
                        PenConnBatteryDict.Remove(PenConnEventsRealDict[penSerial]);
                    }
                    if (PenConnEventsDict.ContainsKey(PenConnEventsRealDict[penSerial]))
                    {
                        PenConnEventsDict.Remove(PenConnEventsRealDict[penSerial]);
                    }
                    // Entries made under the device serial before PenInfo mapped the pen to its real serial.
                    if (PenConnEventsDict.ContainsKey(penSerial))
                    {
                        PenConnEventsDict.Remove(penSerial);
                    }
                    if (PenConnBatteryDict.ContainsKey(penSerial))
                    {
                        PenConnBatteryDict.Remove(penSerial);
                    }

                    PenConnEventsRealDict.Remove(penSerial);
                }

                if (disconnectPenEvent != null)
                {
                    disconnectPenEvent(this, EventArgs.Empty);
                }

            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Replaces the pen's mapping with penSerialReal, so from then on applications, status text
        /// and battery flags use the reported serial. Each application then receives a
        /// pen-connected call followed by a pen-info call, both with the new serial. This also
        /// reaches applications for pen types that integrationEvents_PenConnected does not
        /// announce.
        /// </summary>
        private void integrationEvents_PenInfo(
                        string penSerial,
                        PenType penType,
                        ulong time,
                        string productName,
                        string reportDefinitionVersion,
                        string penSerialReal,
                        string hwVersion,
                        string swVersion,
                        string btAddress,
                        ushort vid,
                        ushort pid)
        {
            // The mapping is written before any lookup, so the calls below already use the real
            // serial; it also creates the entry if PenConnected never ran for this serial.
            PenConnEventsRealDict[penSerial] = penSerialReal;
            if (!PenConnEventsRealDict.ContainsKey(penSerial))
            {
                return;
            }

            ApplicationInfo appInf = getAppInf();
            if (appInf == null)
            {
                return;
            }

            ulong curTime = GetLongTM();
            List<string> appNameList = appInf.GetAllApplicationName();

            foreach (string appName in appNameList)
            {
                RemoteEvents remoteEvents = new RemoteEvents(appName);
                try
                {
                    remoteEvents.remoting_PenConnected(PenConnEventsRealDict[penSerial], (int)penType, curTime, productName, pid);
                    remoteEvents.remoting_PenInfo(PenConnEventsRealDict[penSerial], (int)penType, curTime, productName, reportDefinitionVersion, penSerialReal, hwVersion, swVersion, btAddress, vid, pid);
                }
                catch(RemotingException rex){}
                    catch (System.Exception ex)
                {
                    }
                GC.ReRegisterForFinalize(remoteEvents);
            }
        }


        /// <summary>
        /// For a tracked pen, flags low battery on the first occurrence and raises
        /// batteryWarningEvent with the SDK serial string as sender. Every occurrence is then
        /// logged as an emergency battery event and broadcast to all applications.
        /// </summary>
        private void integrationEvents_PenBatteryCritical(string penSerial, PenType penType, ulong time)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                if (!PenConnBatteryDict.ContainsKey(PenConnEventsRealDict[penSerial]))
                {
                    PenConnBatteryDict.Add(PenConnEventsRealDict[penSerial], Program.helper.GetApplicationText("EvtBatteryWarn"));
                    if (batteryWarningEvent != null)
                    {
                        batteryWarningEvent(penSerial, EventArgs.Empty);
                    }
                }


               
                // With no application information, the event is neither logged nor forwarded,
                // although the battery flag above has already been set.
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                try
                {
                    ExecutionResult result = new ExecutionResult();
                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("BATTERY_ERROR"), Program.helper.GetExceptionText("BATTERY_ERROR_MSG"));
                    err.setErrorInfo(Program.helper.GetExceptionText("LOG_EVENT_NAME"), Program.helper.GetExceptionText("BATTERY_ERROR_EMERGENCY"));
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                    result.setLogMessage(err, LEFT_PADDING);
                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                }
                catch (System.Exception ex)
                {
                }

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenBatteryCritical(PenConnEventsRealDict[penSerial], (int)penType, curTime);

                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// Same flow as integrationEvents_PenBatteryCritical, but the event is logged as low
        /// battery. Both handlers share
        /// PenConnBatteryDict, so once either has fired for a pen, neither raises
        /// batteryWarningEvent for it again until disconnect.
        /// </summary>
        private void integrationEvents_PenBatteryWarning(string penSerial, PenType penType, ulong time)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                if (!PenConnBatteryDict.ContainsKey(PenConnEventsRealDict[penSerial]))
                {
                    PenConnBatteryDict.Add(PenConnEventsRealDict[penSerial], Program.helper.GetApplicationText("EvtBatteryWarn"));
                    if (batteryWarningEvent != null)
                    {
                        batteryWarningEvent(penSerial, EventArgs.Empty);
                    }
                }

                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                try
                {
                    ExecutionResult result = new ExecutionResult();
                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("BATTERY_ERROR"), Program.helper.GetExceptionText("BATTERY_ERROR_MSG"));
                    err.setErrorInfo(Program.helper.GetExceptionText("LOG_EVENT_NAME"), Program.helper.GetExceptionText("BATTERY_ERROR_LOWBATTERY"));
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                    result.setLogMessage(err, LEFT_PADDING);
                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                }
                catch (System.Exception ex)
                {
                }

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenBatteryWarning(PenConnEventsRealDict[penSerial], (int)penType, curTime);


                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// For a tracked pen, logs the congestion and then forwards it to every registered
        /// application.
        /// </summary>
        private void integrationEvents_PenCongested(string penSerial, PenType penType, ulong time)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                try
                {
                    ExecutionResult result = new ExecutionResult();
                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("EVENT_OCCURED"), Program.helper.GetExceptionText("EVENT_OCCURED_CHECK"));
                    err.setErrorInfo(Program.helper.GetExceptionText("LOG_EVENT_NAME"), Program.helper.GetExceptionText("EVENT_CONGESTED"));
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                    result.setLogMessage(err, LEFT_PADDING);
                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                }
                catch (System.Exception ex)
                {
                }

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenCongested(PenConnEventsRealDict[penSerial], (int)penType, curTime);
                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// Every decoding status from a tracked pen is logged under the decode-failed event name,
        /// together with the status value, and is then forwarded to every application as an int.
        /// </summary>
        private void integrationEvents_PenDecodingStatus(string penSerial, PenType penType, ulong time, byte imgSeqNbr, DecodingStatusType decodingStatusType)
        {
            // synbol 문서에서 hover 강제 이벤트를 Pen Event로 만들기 위해 Decoding Failed Event 사용
            if (__hoverMode && PenType.ADP_301 == penType && DecodingStatusType.DECODE_FAILED == decodingStatusType)
            {
                // The event is dropped before logging or forwarding; with hover mode off, the same
                // event is handled like any other status.
                return;
            }

            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                try
                {
                    ExecutionResult result = new ExecutionResult();
                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("EVENT_OCCURED"), Program.helper.GetExceptionText("EVENT_OCCURED_CHECK"));
                    err.setErrorInfo(Program.helper.GetExceptionText("LOG_EVENT_NAME"), Program.helper.GetExceptionText("EVENT_DECODE_FAILED"));
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                    // The status is logged by its enum member name through ToString.
                    err.setErrorInfo(Program.helper.GetExceptionText("EVENT_ERROR_STATUS"), decodingStatusType.ToString());
                    result.setLogMessage(err, LEFT_PADDING);
                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                }
                catch (System.Exception ex){};

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenDecodingStatus(PenConnEventsRealDict[penSerial], (int)penType, curTime, imgSeqNbr, (int)decodingStatusType);
                    }
                    catch (RemotingException rex) { }
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// Forwards action-area events from tracked pens to every application, with area type and
        /// value unchanged; nothing is logged.
        /// </summary>
        private void integrationEvents_PenActionArea(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenActionArea(PenConnEventsRealDict[penSerial], (int)penType, curTime, penDownSeqNbr, areaType, areaValue);
                    }
                    catch (RemotingException rex) { }
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// Forwards pen-started to every application for tracked pens only, without a log entry.
        /// </summary>
        private void integrationEvents_PenStarted(string penSerial, PenType penType, ulong time)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenStarted(PenConnEventsRealDict[penSerial], (int)penType, curTime);

                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// Forwards start-send to every application for tracked pens only, without a log entry.
        /// </summary>
        private void integrationEvents_PenStartSend(string penSerial, PenType penType, ulong time)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_PenStartSend(PenConnEventsRealDict[penSerial], (int)penType, curTime);
                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// Logs the Bluetooth disconnect with its reason byte written in decimal and forwards it.
        /// Pen state is not changed here; only PenDisconnected clears it.
        /// </summary>
        private void integrationEvents_BtDisconnected(string penSerial, PenType penType, ulong time, byte reason)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }


                try
                {
                    ExecutionResult result = new ExecutionResult();
                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("EVENT_OCCURED"), Program.helper.GetExceptionText("EVENT_OCCURED_CHECK"));
                    err.setErrorInfo(Program.helper.GetExceptionText("LOG_EVENT_NAME"), Program.helper.GetExceptionText("EVENT_BT_DISCONNECTED"));
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                    err.setErrorInfo(Program.helper.GetExceptionText("EVENT_BT_DISCONNECT_REASION"), reason.ToString());
                    result.setLogMessage(err, LEFT_PADDING);
                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                }
                catch (System.Exception ex){}

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_BtDisconnected(PenConnEventsRealDict[penSerial], (int)penType, curTime, reason);

                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// Logs the camera restart without its restartTime, then forwards restartTime unchanged to
        /// every application.
        /// </summary>
        private void integrationEvents_CameraRestarted(string penSerial, PenType penType, ulong time, byte restartTime)
        {
            if (PenConnEventsRealDict.ContainsKey(penSerial))
            {
                ApplicationInfo appInf = getAppInf();
                if (appInf == null)
                {
                    return;
                }

                try
                {
                    ExecutionResult result = new ExecutionResult();
                    ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("EVENT_OCCURED"), Program.helper.GetExceptionText("EVENT_OCCURED_CHECK"));
                    err.setErrorInfo(Program.helper.GetExceptionText("LOG_EVENT_NAME"), Program.helper.GetExceptionText("EVENT_RESTART_CAMERA"));
                    err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), PenConnEventsRealDict[penSerial]);
                    result.setLogMessage(err, LEFT_PADDING);
                    PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
                }
                catch (System.Exception ex){}

                ulong curTime = GetLongTM();
                List<string> appNameList = appInf.GetAllApplicationName();

                foreach (string appName in appNameList)
                {
                    RemoteEvents remoteEvents = new RemoteEvents(appName);
                    try
                    {
                        remoteEvents.remoting_CameraRestarted(PenConnEventsRealDict[penSerial], (int)penType, curTime, restartTime);
                    }
                    catch(RemotingException rex){}
                    catch (System.Exception ex)
                    {
                    }
                    GC.ReRegisterForFinalize(remoteEvents);
                }
            }
        }

        /// <summary>
        /// The SDK error callback carries no serial, so the log entry uses the unknown-serial text
        /// and each application receives only the error code as an int. Unlike the other handlers,
        /// there is no tracked-pen check and no timestamp is sent.
        /// </summary>
        private void integrationEvents_PenError(PenErrorCode errorCode)
        {
            ApplicationInfo appInf = getAppInf();
            
            if (appInf == null)
            {
                return;
            }

            try
            {
                ExecutionResult result = new ExecutionResult();
                ErrorInfo err = new ErrorInfo(Program.helper.GetExceptionText("EVENT_OCCURED"), Program.helper.GetExceptionText("EVENT_OCCURED_CHECK"));
                err.setErrorInfo(Program.helper.GetExceptionText("LOG_EVENT_NAME"), Program.helper.GetExceptionText("EVENT_PEN_ERROR"));
                err.setErrorInfo(Program.helper.GetExceptionText("PROC_START_ERROR_PENSERIAL"), Program.helper.GetExceptionText("EVENT_PENSERIAL_UNKNOWN"));
                result.setLogMessage(err, LEFT_PADDING);
                PLSLogFile.getInstance(exeFolder).writeLog(result.LogMessage);
            }
            catch (System.Exception ex){}
            
            
            List<string> appNameList = appInf.GetAllApplicationName();

            foreach (string appName in appNameList)
            {
                RemoteEvents remoteEvents = new RemoteEvents(appName);
                try
                {
                    remoteEvents.remoting_PenError((int)errorCode);
                }
                catch(RemotingException rex){}
                catch (System.Exception ex)
                {
                }
                GC.ReRegisterForFinalize(remoteEvents);
            }
        }

        /// <summary>
        /// Stores the pen-down arguments for events_PenDown to send later; nothing reaches an
        /// application from this handler.
        /// </summary>
        private void integrationEvents_PenDown(string penSerial,
        PenType penType,
        ulong time,
        byte penDownSeqNbr,
        PenTipType penTipType,
        int isValidColor,
        byte r, byte g, byte b,
        int isSpcdGenerated)
        {
            try
            {
                // The local struct is filled field by field, because C# requires every field to be
                // assigned before the value is used.
                _penDownStruct eventParameters;
                eventParameters.penSerial = penSerial;
                eventParameters.penType = penType;
                eventParameters.time = time;
                eventParameters.penDownSeqNbr = penDownSeqNbr;
                eventParameters.penTipType = penTipType;
                eventParameters.isValidColor =isValidColor;
                eventParameters.r = r;
                eventParameters.g = g;
                eventParameters.b = b;
                eventParameters.isSpcdGenerated = isSpcdGenerated;

                // Add throws ArgumentException if a copy for this pen is still stored, as when two
                // pen downs arrive with no pen up between them. The exception is swallowed, and
                // the older copy is kept.
                PenDownEventsStructDict.Add(penSerial, eventParameters);
            }
            catch (System.Exception ex)
            {
            }
        }
        

        #endregion
        #region Helper


        /// <summary>
        /// True once ExecuteEvents has created the SDK wrapper, even if a later setup step then
        /// failed.
        /// </summary>
        public bool isIntegrationEvents()
        {
            bool result = false;
            if (integrationEvents != null)
            { 
                result = true;
            }
            return result;

        }

        /// <summary>
        /// Returns the live status dictionary keyed by mapped serial, not a copy, so callers see
        /// every later handler update. It is null until ExecuteEvents runs.
        /// </summary>
        public Dictionary<string,string> getPenConnEventsDict()
        {
            return PenConnEventsDict;
        }
        #endregion
    }
}
