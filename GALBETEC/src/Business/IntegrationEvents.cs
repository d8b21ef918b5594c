/*
 * Forwards pen callbacks from the streaming SDK's PenManagerClass to the application through a
 * matching set of public events, and can switch pens into hover mode while HoverMode is on. Each
 * private penManagerClass_ handler passes its arguments to a protected virtual On method, which
 * raises the public event synchronously only when a subscriber is attached. On the way, the
 * boolean flags of pen up and pen down are turned into -1 or 0 integers, and a pen connection may
 * enable hover before PenConnected fires. The FuncCap callback, which carries a numeric pen ID, is
 * reported as a disconnection, and any failure in it is written to the log file.
 */
using System;
using System.Diagnostics;
using EvlaZo;
using GALBETEC.Common;
using GALBETEC.Common.Utility;
using GALBETEC.Presentation;

namespace GALBETEC.Business {
    /// <summary>Anotoレイヤから中継したイベントインテグレーション</summary>
    internal class IntegrationEvents {
        /// <summary>ログの左パディング</summary>
        private const int LEFT_PADDING = 23;

        /// <summary>ログフォルダ</summary>
        private string m_logFolder;

        /// <summary>Anotoペンマネージャ</summary>
        private PenManagerClass penManagerClass;

        /// <summary>新規座標イベントハンドラーのインテグレーション</summary>
        public event NewCoordinateEventHandler NewCoordinate;
        /// <summary>Anotoペン接続イベントハンドラーのインテグレーション</summary>
        public event PenConnectedEventHandler PenConnected;
        /// <summary>Anotoペン上げイベントハンドラーのインテグレーション</summary>
        public event PenUpEventHandler PenUp;
        /// <summary>Anotoペン切断イベントハンドラーのインテグレーション</summary>
        public event PenDisconnectedEventHandler PenDisconnected;
        /// <summary>Anotoペン情報イベントハンドラーのインテグレーション</summary>
        public event PenInfoEventHandler PenInfo;
        /// <summary>Anotoペン電池危険イベントハンドラーのインテグレーション</summary>
        public event PenBatteryCriticalEventHandler PenBatteryCritical;
        /// <summary>Anotoペン電池警告イベントハンドラーのインテグレーション</summary>
        public event PenBatteryWarningEventHandler PenBatteryWarning;
        /// <summary>Anotoペン符号化処理ストップイベントハンドラーのインテグレーション</summary>
        public event PenCongestedEventHandler PenCongested;
        /// <summary>Anotoペンデコード処理状態変更イベント</summary>
        public event PenDecodingStatusEventHandler PenDecodingStatus;
        /// <summary>Anotoペンアクションエリア情報イベント</summary>
        public event PenActionAreaEventHandler PenActionArea;
        /// <summary>Anotoペン起動イベント</summary>
        public event PenStartedEventHandler PenStarted;
        /// <summary>Anotoペンデータ送信開始イベント</summary>
        public event PenStartSendEventHandler PenStartSend;
        /// <summary>Anotoペン切断完了イベント</summary>
        public event BtDisconnectedEventHandler BtDisconnected;
        /// <summary>Anotoペンカメラ再起動完了イベント</summary>
        public event CameraRestartedEventHandler CameraRestarted;
        /// <summary>Anotoペンエラー通知</summary>
        public event PenErrorEventHandler PenError;
        /// <summary>Anotoペン描画開始イベントハンドラー</summary>
        public event PenDownEventHandler PenDown;

        /// <summary>
        /// Off by default, so neither OnPenConnected nor SetHoverMode touches a pen until HoverMode
        /// is set to true; both paths read this flag but neither changes it.
        /// </summary>
        private bool __hoverMode = false;
        /// <summary>
        /// Setting this only flips the flag; pens that are already connected are not switched until
        /// SetHoverMode is called for each of them.
        /// </summary>
        public bool HoverMode
        {
            get { return __hoverMode; }
            set { __hoverMode = value; }
        }

        /// <summary>
        /// Creates the pen manager, attaches the handlers below to its events and starts it.
        /// </summary>
        public IntegrationEvents() {
            m_logFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ixvono");
            penManagerClass = new PenManagerClass();
            penManagerClass.NewCoordinate += new _IPenManagerEvents_NewCoordinateEventHandler(penManagerClass_NewCoordinate);
            penManagerClass.PenConnected += new _IPenManagerEvents_PenConnectedEventHandler(penManagerClass_PenConnected);
            penManagerClass.PenUp += new _IPenManagerEvents_PenUpEventHandler(penManagerClass_PenUp);
            penManagerClass.PenDisconnected += new _IPenManagerEvents_PenDisconnectedEventHandler(penManagerClass_PenDisconnected);
            penManagerClass.PenInfo += new _IPenManagerEvents_PenInfoEventHandler(penManagerClass_PenInfo);
            penManagerClass.PenBatteryCritical += new _IPenManagerEvents_PenBatteryCriticalEventHandler(penManagerClass_PenBatteryCritical);
            penManagerClass.PenBatteryWarning += new _IPenManagerEvents_PenBatteryWarningEventHandler(penManagerClass_PenBatteryWarning);
            penManagerClass.PenCongested += new _IPenManagerEvents_PenCongestedEventHandler(penManagerClass_PenCongested);
            penManagerClass.PenDecodingStatus += new _IPenManagerEvents_PenDecodingStatusEventHandler(penManagerClass_PenDecodingStatus);
            penManagerClass.PenActionArea += new _IPenManagerEvents_PenActionAreaEventHandler(penManagerClass_PenActionArea);
            penManagerClass.PenDown += new _IPenManagerEvents_PenDownEventHandler(penManagerClass_PenDown);
            penManagerClass.PenStarted += new _IPenManagerEvents_PenStartedEventHandler(penManagerClass_PenStarted);
            penManagerClass.PenStartSend += new _IPenManagerEvents_PenStartSendEventHandler(penManagerClass_PenStartSend);
            penManagerClass.BtDisconnected += new _IPenManagerEvents_BtDisconnectedEventHandler(penManagerClass_BtDisconnected);
            penManagerClass.CameraRestarted += new _IPenManagerEvents_CameraRestartedEventHandler(penManagerClass_CameraRestarted);
            penManagerClass.PenError += new _IPenManagerEvents_PenErrorEventHandler(penManagerClass_PenError);
            penManagerClass.Start();
        }

        /// <summary>NewCoordinate</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="page"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force"></param>
        private void penManagerClass_NewCoordinate(string penSerial, PenType penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force) {
            // Coordinates pass through unchanged: page, x, y, imgSeqNbr and force reach
            // subscribers exactly as the SDK reported them.
            OnNewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        /// <summary>
        /// Builds an unsigned 64-bit value from the first eight bytes of A, most significant byte
        /// first. A must hold at least eight elements or indexing throws IndexOutOfRangeException,
        /// and any bytes after the eighth are ignored. Example: {0,0,0,0,0,0,0x01,0x02} gives
        /// 0x0102, which is 258.
        /// </summary>
        private ulong evmetixReadLongBigEndian(byte[] A) {
            // Each byte is shifted into its own 8-bit slot, so the additions below never carry
            // into each other and act like a bitwise OR.
            var Value = 0UL;

            // The cast to ulong happens before the shift; an int shift uses only the low five bits
            // of its count, so shifting an int by 56 would actually shift by 24.
            Value += (ulong)A[0] << 56;
            // Masking a byte with 0xFF leaves its value unchanged (0 to 255); the masked int is
            // then widened to ulong before shifting.
            Value += (ulong)(A[1] & 0xFF) << 48;
            Value += (ulong)(A[2] & 0xFF) << 40;
            Value += (ulong)(A[3] & 0xFF) << 32;
            Value += (ulong)(A[4] & 0xFF) << 24;
            Value += (ulong)(A[5] & 0xFF) << 16;
            Value += (ulong)(A[6] & 0xFF) << 8;
            // The lowest byte goes into bits 0 to 7 and needs no shift.
            Value += (ulong)(A[7] & 0xFF);
            return Value;
        }

        /// <summary>PenConnected</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        private void penManagerClass_PenConnected(string penSerial, PenType penType, ulong time, string productName, ushort pid) {
            // Goes through OnPenConnected, which may switch the pen into hover mode before
            // subscribers are told about the connection.
            OnPenConnected(penSerial, penType, time, productName, pid);
        }
        /// <summary>PenUp</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="isSpcdGenerated"></param>
        private void penManagerClass_PenUp(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, bool isSpcdGenerated) {
            // The SDK's bool becomes an int for subscribers: true is sent as -1 and false as 0, so
            // a handler that tests for 1 never matches.
            OnPenUp(penSerial, penType, time, penDownSeqNbr, isSpcdGenerated ? -1 : 0);
        }
        /// <summary>PenDisconnected</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        private void penManagerClass_PenDisconnected(string penSerial, PenType penType, ulong time) {
            // Passed on as reported; the FuncCap path below raises the same event with a zero
            // time.
            OnPenDisconnected(penSerial, penType, time);
        }
        
        /// <summary>FuncCap</summary>
        /// <param name="penID"></param>
        private void armadilloEventsClass_FuncCap(ulong penID) {
            // Any failure in the ID conversion or in a PenDisconnected subscriber is caught here
            // and logged rather than returned to the caller of this callback.
            try {
                // PenIDConverter turns the numeric ID into the serial string that the other events
                // carry.
                string penSerial = PenIDConverter.IDToSerial(penID);

                // This callback brings no timestamp, so zero is sent, the smallest value a ulong
                // can hold.
                ulong time = 0;
                // The pen type is not known here, so default(PenType), the enum's zero value, is
                // sent, and subscribers receive FuncCap as an ordinary PenDisconnected.
                OnPenDisconnected(penSerial, default(PenType), time);
            } catch (Exception ex) {
                // This ExecutionResult is used only to format the log text; its error level stays
                // at the constructor's default.
                GALBETEC.Business.Service.Result.ExecutionResult ret = new GALBETEC.Business.Service.Result.ExecutionResult();
                // The outline and detail texts are looked up by fixed keys through Program.helper.
                string outlineMessage = Program.helper.GetExceptionText("UNKNOWN_ERROR");
                string detailsMessage = Program.helper.GetExceptionText("UNKNOWN_ERROR_INFO");
                GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(outlineMessage, "");
                // The exception message is handed to ErrorInfo together with the detail text, so
                // the cause of the failure can reach the log line.
                errorInfo.setErrorInfo(detailsMessage, ex.Message);
                // LEFT_PADDING is 23, so each continuation line that setLogMessage adds after the
                // outline starts with 23 spaces and a tab.
                ret.setLogMessage(errorInfo, LEFT_PADDING);
                // The finished text is written through the PLSLogFile instance returned for
                // m_logFolder.
                PLSLogFile.getInstance(m_logFolder).writeLog(ret.LogMessage);
            }
        }

        /// <summary>PenInfo</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="productName"></param>
        /// <param name="reportDefinitionVersion"></param>
        /// <param name="penSerialReal"></param>
        /// <param name="hwVersion"></param>
        /// <param name="swVersion"></param>
        /// <param name="btAddress"></param>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        private void penManagerClass_PenInfo(string penSerial, PenType penType, ulong time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, ushort vid, ushort pid) {
            // All eleven values are forwarded unchanged; none is checked or converted here.
            OnPenInfo(penSerial, penType, time, productName, reportDefinitionVersion, penSerialReal, hwVersion, swVersion, btAddress, vid, pid);
        }
        /// <summary>PenBatteryCritical</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        private void penManagerClass_PenBatteryCritical(string penSerial, PenType penType, ulong time) {
            // Battery and congestion notices carry only pen identity and time and are passed on as
            // they are.
            OnPenBatteryCritical(penSerial, penType, time);
        }
        /// <summary>PenBatteryWarning</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        private void penManagerClass_PenBatteryWarning(string penSerial, PenType penType, ulong time) {
            OnPenBatteryWarning(penSerial, penType, time);
        }
        /// <summary>PenCongested</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        private void penManagerClass_PenCongested(string penSerial, PenType penType, ulong time) {
            OnPenCongested(penSerial, penType, time);
        }
        /// <summary>PenDecodingStatus</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="decodingStatusType"></param>
        private void penManagerClass_PenDecodingStatus(string penSerial, PenType penType, ulong time, byte imgSeqNbr, DecodingStatusType decodingStatusType) {
            // imgSeqNbr and the decoding status are forwarded without being interpreted.
            OnPenDecodingStatus(penSerial, penType, time, imgSeqNbr, decodingStatusType);
        }
        /// <summary>PenActionArea</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="areaType"></param>
        /// <param name="areaValue"></param>
        private void penManagerClass_PenActionArea(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue) {
            OnPenActionArea(penSerial, penType, time, penDownSeqNbr, areaType, areaValue);
        }
        /// <summary>PenStarted</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        private void penManagerClass_PenStarted(string penSerial, PenType penType, ulong time) {
            OnPenStarted(penSerial, penType, time);
        }
        /// <summary>PenStartSend</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        private void penManagerClass_PenStartSend(string penSerial, PenType penType, ulong time) {
            OnPenStartSend(penSerial, penType, time);
        }
        /// <summary>BtDisconnected</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="reason"></param>
        private void penManagerClass_BtDisconnected(string penSerial, PenType penType, ulong time, byte reason) {
            // The reason byte is forwarded without being interpreted; this event is separate from
            // PenDisconnected.
            OnBtDisconnected(penSerial, penType, time, reason);
        }
        /// <summary>CameraRestarted</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="restartTime"></param>
        private void penManagerClass_CameraRestarted(string penSerial, PenType penType, ulong time, byte restartTime) {
            // restartTime is forwarded as the raw byte the SDK supplied.
            OnCameraRestarted(penSerial, penType, time, restartTime);
        }
        /// <summary>PenError</summary>
        /// <param name="errorCode"></param>
        private void penManagerClass_PenError(PenErrorCode errorCode) {
            // Errors carry only a code and no pen serial, so subscribers cannot tell from this
            // event which pen it concerns.
            OnPenError(errorCode);
        }
        /// <summary>PenDown</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="penTipType"></param>
        /// <param name="isValidColor"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="isSpcdGenerated"></param>
        private void penManagerClass_PenDown(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, PenTipType penTipType, bool isValidColor, byte r, byte g, byte b, bool isSpcdGenerated) {
            // Both flags become ints, true as -1 and false as 0; r, g and b are forwarded even
            // when isValidColor is false, so subscribers must check that flag before using the
            // colour. Example: a valid colour on a generated stroke arrives as isValidColor -1 and
            // isSpcdGenerated -1.
            OnPenDown(penSerial, penType, time, penDownSeqNbr, penTipType, isValidColor ? -1 : 0, r, g, b, isSpcdGenerated ? -1 : 0);
        }

        /// <summary>Raises the NewCoordinate event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="page"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force"></param>
        protected virtual void OnNewCoordinate(string penSerial, PenType penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force) {
            // Subscribers run synchronously on the thread that raised the SDK callback. A handler
            // that throws stops the handlers after it, and the exception goes back to that
            // callback. An override that skips this body suppresses the event.
            if (this.NewCoordinate != null) {
                this.NewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
            }
        }

        /// <summary>Gets the product name of the pen.</summary>
        /// <param name="penSerial"></param>
        internal string GetPenProductName(string penSerial) {
            // Only the first out value of GetPenInfo is returned; the other eight are fetched
            // because the call requires them, then dropped.
            try {
                string fwVersion;
                string penSerialReal;
                string hwVersion;
                string unpairingTime;
                string btAddress;
                ushort vid;
                ushort pid;
                byte deviceType;
                penManagerClass.GetPenInfo(penSerial, out fwVersion, out penSerialReal, out hwVersion, out unpairingTime, out btAddress, out vid, out pid, out deviceType);
                // The value named fwVersion is what this method returns as the product name;
                // SetHoverMode compares the same value against a model string.
                return fwVersion;
            }
            catch (Exception ex) {
                // Any failure is written to the trace output with the serial and swallowed.
                System.Diagnostics.Trace.WriteLine("GetPenProductName:" + ex.Message + " " + penSerial);
            }
            // An empty string is the only failure signal, so callers cannot tell a failed lookup
            // from a pen that reported an empty value.
            return "";
        }
        /// <summary>
        /// Sets or clears hover for one pen, but only while HoverMode is on and the pen's first
        /// GetPenInfo value matches one fixed model string; in every other case the call does
        /// nothing. The mode argument is passed through as given, so with HoverMode on this can
        /// also turn hover off.
        /// </summary>
        internal void SetHoverMode(string penSerial, bool mode)
        {
            try
            {
                // With HoverMode off the pen is not queried at all and mode is ignored, even when
                // it asks to turn hover off.
                if (__hoverMode)
                {
                    string fwVersion;
                    string penSerialReal;
                    string hwVersion;
                    string unpairingTime;
                    string btAddress;
                    ushort vid;
                    ushort pid;
                    byte deviceType;
                    // Pen info is read fresh on every call; nothing is cached between calls.
                    penManagerClass.GetPenInfo(penSerial, out fwVersion, out penSerialReal, out hwVersion, out unpairingTime, out btAddress, out vid, out pid, out deviceType);

                    // The comparison is ordinal and ignores only letter case; a null first value
                    // throws NullReferenceException here, which the catch below traces.
                    if (fwVersion.Equals("ADP-301B", StringComparison.OrdinalIgnoreCase))
                    {
                        // This path checks only the model string; unlike OnPenConnected it does
                        // not look at PenType or DisableHoverPenList.
                        penManagerClass.SetPenHoverMode(penSerial, mode);
                        // The trace text reads "set hover mode" whether mode is true or false.
                        Trace.WriteLine(penSerial + " set hover mode");
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller gets no sign of failure; the serial and message go only to the trace
                // output.
                Trace.WriteLine("SetHoverMode:(" + penSerial + ")" + ex.Message);
            }
        }
        /// <summary>Raises the PenConnected event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="productName"></param>
        /// <param name="pid"></param>
        protected virtual void OnPenConnected(string penSerial, PenType penType, ulong time, string productName, ushort pid) {
            // Hover is turned on before subscribers run, and only for ADP_301 pens whose serial
            // DisableHoverPenList.HasPenID does not report; this path does not check the model
            // string that SetHoverMode requires.
            if (__hoverMode && penType == PenType.ADP_301 && !DisableHoverPenList.HasPenID(penSerial)) {
                // This call is outside any try block, so if it throws the exception leaves this
                // method and PenConnected is not raised for the pen.
                penManagerClass.SetPenHoverMode(penSerial, true);
                Trace.WriteLine(penSerial + " set hover mode");
            }

            // Raised after the hover step, so subscribers run once hover has already been
            // requested for the pen.
            if (this.PenConnected != null) {
                this.PenConnected(penSerial, penType, time, productName, pid);
            }
        }

        /// <summary>Raises the PenUp event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="isSpcdGenerated"></param>
        protected virtual void OnPenUp(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, int isSpcdGenerated) {
            // isSpcdGenerated arrives here already converted to -1 or 0 by penManagerClass_PenUp.
            if (this.PenUp != null) {
                this.PenUp(penSerial, penType, time, penDownSeqNbr, isSpcdGenerated);
            }
        }

        /// <summary>Raises the PenDisconnected event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        protected virtual void OnPenDisconnected(string penSerial, PenType penType, ulong time) {
            // Raised both for SDK disconnections and from the FuncCap path, which passes a zero
            // time and the default PenType.
            if (this.PenDisconnected != null) {
                this.PenDisconnected(penSerial, penType, time);
            }
        }
        /// <summary>Raises the PenInfo event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="productName"></param>
        /// <param name="reportDefinitionVersion"></param>
        /// <param name="penSerialReal"></param>
        /// <param name="hwVersion"></param>
        /// <param name="swVersion"></param>
        /// <param name="btAddress"></param>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        protected virtual void OnPenInfo(string penSerial, PenType penType, ulong time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, ushort vid, ushort pid) {
            if (this.PenInfo != null) {
                this.PenInfo(penSerial, penType, time, productName, reportDefinitionVersion, penSerialReal, hwVersion, swVersion, btAddress, vid, pid);
            }
        }

        /// <summary>Raises the PenBatteryCritical event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        protected virtual void OnPenBatteryCritical(string penSerial, PenType penType, ulong time) {
            // With no subscriber, battery notices are dropped without any logging.
            if (this.PenBatteryCritical != null) {
                this.PenBatteryCritical(penSerial, penType, time);
            }
        }

        /// <summary>Raises the PenBatteryWarning event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        protected virtual void OnPenBatteryWarning(string penSerial, PenType penType, ulong time) {
            if (this.PenBatteryWarning != null) {
                this.PenBatteryWarning(penSerial, penType, time);
            }
        }

        /// <summary>Raises the PenCongested event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        protected virtual void OnPenCongested(string penSerial, PenType penType, ulong time) {
            if (this.PenCongested != null) {
                this.PenCongested(penSerial, penType, time);
            }
        }

        /// <summary>Raises the PenDecodingStatus event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="decodingStatusType"></param>
        protected virtual void OnPenDecodingStatus(string penSerial, PenType penType, ulong time, byte imgSeqNbr, DecodingStatusType decodingStatusType) {
            if (this.PenDecodingStatus != null) {
                this.PenDecodingStatus(penSerial, penType, time, imgSeqNbr, decodingStatusType);
            }
        }

        /// <summary>Raises the PenActionArea event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="areaType"></param>
        /// <param name="areaValue"></param>
        protected virtual void OnPenActionArea(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue) {
            if (this.PenActionArea != null) {
                this.PenActionArea(penSerial, penType, time, penDownSeqNbr, areaType, areaValue);
            }
        }

        /// <summary>Raises the PenStarted event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        protected virtual void OnPenStarted(string penSerial, PenType penType, ulong time) {
            if (this.PenStarted != null) {
                this.PenStarted(penSerial, penType, time);
            }
        }

        /// <summary>Raises the PenStartSend event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        protected virtual void OnPenStartSend(string penSerial, PenType penType, ulong time) {
            if (this.PenStartSend != null) {
                this.PenStartSend(penSerial, penType, time);
            }
        }

        /// <summary>Raises the BtDisconnected event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="reason"></param>
        protected virtual void OnBtDisconnected(string penSerial, PenType penType, ulong time, byte reason) {
            // Separate from PenDisconnected; the two are raised from different SDK callbacks and
            // nothing here links them.
            if (this.BtDisconnected != null) {
                this.BtDisconnected(penSerial, penType, time, reason);
            }
        }

        /// <summary>Raises the CameraRestarted event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="restartTime"></param>
        protected virtual void OnCameraRestarted(string penSerial, PenType penType, ulong time, byte restartTime) {
            if (this.CameraRestarted != null) {
                this.CameraRestarted(penSerial, penType, time, restartTime);
            }
        }

        /// <summary>Raises the PenError event (synchronous).</summary>
        /// <param name="errorCode"></param>
        protected virtual void OnPenError(PenErrorCode errorCode) {
            // With no subscriber attached, pen errors are dropped and nothing is logged.
            if (this.PenError != null) {
                this.PenError(errorCode);
            }
        }

        /// <summary>Raises the PenDown event (synchronous).</summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="penTipType"></param>
        /// <param name="isValidColor"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="isSpcdGenerated"></param>
        protected virtual void OnPenDown(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, PenTipType penTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated) {
            // From penManagerClass_PenDown the two int flags are always -1 or 0; a subclass
            // calling this directly may pass other ints, which are forwarded unchanged.
            if (this.PenDown != null) {
                this.PenDown(penSerial, penType, time, penDownSeqNbr, penTipType, isValidColor, r, g, b, isSpcdGenerated);
            }
        }
        /// <summary>
        /// NewCoordinateEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="page"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="force"></param>
        public delegate void NewCoordinateEventHandler(string penSerial, PenType penType, ulong time, string page, int x, int y, byte imgSeqNbr, byte force);
        
        /// <summary>
        /// PenConnectedEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="productName"></param>
        /// <param name="pid"></param>
        public delegate void PenConnectedEventHandler(string penSerial, PenType penType, ulong time, string productName, ushort pid);
        
        /// <summary>
        /// PenUpEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="isSpcdGenerated"></param>
        public delegate void PenUpEventHandler(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, int isSpcdGenerated);
        
        /// <summary>
        /// PenDisconnectedEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        public delegate void PenDisconnectedEventHandler(string penSerial, PenType penType, ulong time);
        
        /// <summary>
        /// PenInfoEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="productName"></param>
        /// <param name="reportDefinitionVersion"></param>
        /// <param name="penSerialReal"></param>
        /// <param name="hwVersion"></param>
        /// <param name="swVersion"></param>
        /// <param name="btAddress"></param>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        public delegate void PenInfoEventHandler(string penSerial, PenType penType, ulong time, string productName, string reportDefinitionVersion, string penSerialReal, string hwVersion, string swVersion, string btAddress, ushort vid, ushort pid);
        
        /// <summary>
        /// PenBatteryCriticalEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        public delegate void PenBatteryCriticalEventHandler(string penSerial, PenType penType, ulong time);
        
        /// <summary>
        /// PenBatteryWarningEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        public delegate void PenBatteryWarningEventHandler(string penSerial, PenType penType, ulong time);
        
        /// <summary>
        /// PenCongestedEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        public delegate void PenCongestedEventHandler(string penSerial, PenType penType, ulong time);
        
        /// <summary>
        /// PenDecodingStatusEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="imgSeqNbr"></param>
        /// <param name="decodingStatusType"></param>
        public delegate void PenDecodingStatusEventHandler(string penSerial, PenType penType, ulong time, byte imgSeqNbr, DecodingStatusType decodingStatusType);
        
        /// <summary>
        /// PenActionAreaEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="areaType"></param>
        /// <param name="areaValue"></param>
        public delegate void PenActionAreaEventHandler(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, byte areaType, ushort areaValue);
        
        /// <summary>
        /// PenStartedEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        public delegate void PenStartedEventHandler(string penSerial, PenType penType, ulong time);
        
        /// <summary>
        /// PenStartSendEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        public delegate void PenStartSendEventHandler(string penSerial, PenType penType, ulong time);
        
        /// <summary>
        /// BtDisconnectedEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="reason"></param>
        public delegate void BtDisconnectedEventHandler(string penSerial, PenType penType, ulong time, byte reason);
        
        /// <summary>
        /// CameraRestartedEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="restartTime"></param>
        public delegate void CameraRestartedEventHandler(string penSerial, PenType penType, ulong time, byte restartTime);
        
        /// <summary>
        /// PenErrorEventHandler 
        /// </summary>
        /// <param name="errorCode"></param>
        public delegate void PenErrorEventHandler(PenErrorCode errorCode);
        
        /// <summary>
        /// PenDownEventHandler 
        /// </summary>
        /// <param name="penSerial"></param>
        /// <param name="penType"></param>
        /// <param name="time"></param>
        /// <param name="penDownSeqNbr"></param>
        /// <param name="penTipType"></param>
        /// <param name="isValidColor"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="isSpcdGenerated"></param>
        public delegate void PenDownEventHandler(string penSerial, PenType penType, ulong time, byte penDownSeqNbr, PenTipType penTipType, int isValidColor, byte r, byte g, byte b, int isSpcdGenerated); 
    }
}
