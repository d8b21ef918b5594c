/*
 * STAND-IN for the pen driver's COM server (PenManagerClass of EvlaZo) and the pen device behind it;
 * no COM and no Bluetooth pen exist on this machine. It raises the driver's events from a text feed
 * of pen actions that a person (or a test) appends to a file, and answers GetPenInfo and
 * SetPenHoverMode from the pens that the feed connected.
 *
 * The feed file is named by the environment variable EVLAZO_FEED (default: EvmetixBTStreamer.feed
 * in the temp folder). The device "runs" while the file exists. Start reads what the file already
 * holds to learn the pens connected before it (and reports each with PenConnected and PenInfo),
 * then follows every line appended after that, one action a line ('#' starts a comment):
 *   connect SERIAL [TYPE] [PRODUCT] [real=S] [hw=V] [sw=V] [bt=A] [vid=N] [pid=N]
 *                                     TYPE is a PenType name or number (default ADP_301)
 *   down SERIAL PAGE [TIP] [R G B]    pen down on a page address such as 1.2.3.4
 *   point SERIAL X Y [FORCE]          a coordinate of the open stroke (force default 100)
 *   up SERIAL
 *   hover SERIAL PAGE X Y             force-0 coordinate, only while the pen's hover mode is on
 *   battery SERIAL warning|critical
 *   congested|started|startsend SERIAL
 *   decoding SERIAL STATUS            a DecodingStatusType name or number
 *   actionarea SERIAL TYPE VALUE
 *   btdisconnected SERIAL REASON
 *   camera SERIAL RESTARTTIME
 *   error CODE                        a PenErrorCode name or number
 *   disconnect SERIAL
 * Events are raised on the UI thread of the WinForms program that called Start (as a COM object
 * created there delivers them), else on the feed reader's thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace EvlaZo
{
    public class PenManagerClass : _IPenManagerEvents_Event
    {
        public event _IPenManagerEvents_PenConnectedEventHandler PenConnected;
        public event _IPenManagerEvents_PenDisconnectedEventHandler PenDisconnected;
        public event _IPenManagerEvents_NewCoordinateEventHandler NewCoordinate;
        public event _IPenManagerEvents_PenUpEventHandler PenUp;
        public event _IPenManagerEvents_PenInfoEventHandler PenInfo;
        public event _IPenManagerEvents_PenBatteryCriticalEventHandler PenBatteryCritical;
        public event _IPenManagerEvents_PenBatteryWarningEventHandler PenBatteryWarning;
        public event _IPenManagerEvents_PenCongestedEventHandler PenCongested;
        public event _IPenManagerEvents_PenDecodingStatusEventHandler PenDecodingStatus;
        public event _IPenManagerEvents_PenActionAreaEventHandler PenActionArea;
        public event _IPenManagerEvents_PenDownEventHandler PenDown;
        public event _IPenManagerEvents_PenStartedEventHandler PenStarted;
        public event _IPenManagerEvents_PenStartSendEventHandler PenStartSend;
        public event _IPenManagerEvents_BtDisconnectedEventHandler BtDisconnected;
        public event _IPenManagerEvents_CameraRestartedEventHandler CameraRestarted;
        public event _IPenManagerEvents_PenErrorEventHandler PenError;
        public event _IPenManagerEvents_NewEraserCoordinateEventHandler NewEraserCoordinate;
        public event _IPenManagerEvents_ReportBufferStatusEventHandler ReportBufferStatus;
        public event _IPenManagerEvents_ReportSequenceStatusEventHandler ReportSequenceStatus;
        public event _IPenManagerEvents_RemainingBatteryCapacityEventHandler RemainingBatteryCapacity;
        public event _IPenManagerEvents_MemoryFillLevelEventHandler MemoryFillLevel;
        public event _IPenManagerEvents_ClearStrokesStatusEventHandler ClearStrokesStatus;

        /// <summary>A pen as the feed connected it.</summary>
        private class Pen
        {
            public PenType Type;
            public string Product, Real, Hw = "1.0", Sw = "1.0", Bt = "00:00:00:00:00:00";
            public ushort Vid, Pid;
            public bool Hover;
            public string Page;
            public byte DownSeq, ImgSeq;
        }

        private readonly Dictionary<string, Pen> pens = new Dictionary<string, Pen>();
        private System.Windows.Forms.WindowsFormsSynchronizationContext context;
        private Thread reader;
        private volatile bool running;

        /// <summary>The feed file of the stand-in device (setting EVLAZO_FEED).</summary>
        public static string FeedPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("EVLAZO_FEED");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "EvmetixBTStreamer.feed") : path;
            }
        }

        public virtual void GetPenInfo(string penSerial, out string pProductName, out string pReportVersion, out string pHwVersion, out string pSwVersion, out string pBtAddress, out ushort pVid, out ushort pPid, out byte pFrameRate)
        {
            Pen pen = Find(penSerial);
            pProductName = pen.Product;
            pReportVersion = pen.Sw;
            pHwVersion = pen.Hw;
            pSwVersion = pen.Sw;
            pBtAddress = pen.Bt;
            pVid = pen.Vid;
            pPid = pen.Pid;
            pFrameRate = 0;
        }

        public virtual void SetPenHoverMode(string penSerial, bool hoverMode)
        {
            Find(penSerial).Hover = hoverMode;
        }

        public virtual void Start()
        {
            string path = FeedPath;
            if (!File.Exists(path))
                throw new InvalidOperationException("The pen device (EvmetixBTStreamer) is not running: no feed " + path);
            if (running) return;
            context = SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
            long position = 0;
            string rest = "";
            foreach (string line in ReadNew(path, ref position, ref rest))
            {
                try { Apply(line, false); }
                catch (Exception) { }
            }
            running = true;
            reader = new Thread(() => Follow(path, position, rest)) { IsBackground = true, Name = "EvlaZo feed" };
            reader.Start();
        }

        public virtual void Stop()
        {
            running = false;
        }

        private Pen Find(string penSerial)
        {
            lock (pens)
            {
                Pen pen;
                if (penSerial == null || !pens.TryGetValue(penSerial, out pen))
                    throw new ArgumentException("pen not connected: " + penSerial);
                return pen;
            }
        }

        private void Follow(string path, long position, string rest)
        {
            List<string> connectedBefore;
            lock (pens) connectedBefore = new List<string>(pens.Keys);
            foreach (string serial in connectedBefore)
                Apply("connect " + serial, true);
            while (running)
            {
                if (!File.Exists(path))
                {
                    // The device stopped: its pens are gone.
                    List<string> connected;
                    lock (pens) connected = new List<string>(pens.Keys);
                    foreach (string serial in connected)
                        Apply("disconnect " + serial, true);
                    position = 0;
                    rest = "";
                }
                else
                {
                    foreach (string line in ReadNew(path, ref position, ref rest))
                    {
                        if (!running) return;
                        try { Apply(line, true); }
                        catch (Exception ex) { Console.Error.WriteLine("EvlaZo feed: " + line + ": " + ex.Message); }
                    }
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>Complete lines added to the file since position.</summary>
        private static List<string> ReadNew(string path, ref long position, ref string rest)
        {
            List<string> lines = new List<string>();
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    if (fs.Length < position) { position = 0; rest = ""; }
                    fs.Seek(position, SeekOrigin.Begin);
                    byte[] buffer = new byte[fs.Length - position];
                    int read = fs.Read(buffer, 0, buffer.Length);
                    position += read;
                    string text = rest + Encoding.UTF8.GetString(buffer, 0, read);
                    int end = text.LastIndexOf('\n');
                    rest = text.Substring(end + 1);
                    if (end >= 0)
                        lines.AddRange(text.Substring(0, end).Split('\n'));
                }
            }
            catch (IOException) { }
            return lines;
        }

        private static T Parse<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        private static ulong Now()
        {
            return (ulong)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        /// <summary>Applies one feed action to the pens; when live, raises the driver's event for it.</summary>
        private void Apply(string line, bool live)
        {
            int hash = line.IndexOf('#');
            string[] a = (hash >= 0 ? line.Substring(0, hash) : line).Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return;
            string action = a[0].ToLowerInvariant();
            if (action == "error")
            {
                PenErrorCode code = Parse<PenErrorCode>(a[1]);
                if (live) Raise(() => PenError?.Invoke(code));
                return;
            }
            string serial = a[1];
            ulong time = Now();
            if (action == "connect")
            {
                Pen pen;
                lock (pens)
                {
                    if (!pens.TryGetValue(serial, out pen))
                    {
                        pen = new Pen { Type = PenType.ADP_301 };
                        pens[serial] = pen;
                    }
                }
                int positional = 0;
                for (int i = 2; i < a.Length; i++)
                {
                    int eq = a[i].IndexOf('=');
                    string value = eq < 0 ? a[i] : a[i].Substring(eq + 1);
                    switch (eq < 0 ? (positional++ == 0 ? "type" : "product") : a[i].Substring(0, eq).ToLowerInvariant())
                    {
                        case "type": pen.Type = Parse<PenType>(value); break;
                        case "product": pen.Product = value; break;
                        case "real": pen.Real = value; break;
                        case "hw": pen.Hw = value; break;
                        case "sw": pen.Sw = value; break;
                        case "bt": pen.Bt = value; break;
                        case "vid": pen.Vid = ushort.Parse(value); break;
                        case "pid": pen.Pid = ushort.Parse(value); break;
                        default: throw new FormatException("unknown field " + a[i]);
                    }
                }
                if (pen.Product == null) pen.Product = pen.Type.ToString().Replace('_', '-');
                if (pen.Real == null) pen.Real = serial;
                if (live) Raise(() =>
                {
                    PenConnected?.Invoke(serial, pen.Type, time, pen.Product, pen.Pid);
                    PenInfo?.Invoke(serial, pen.Type, time, pen.Product, pen.Sw, pen.Real, pen.Hw, pen.Sw, pen.Bt, pen.Vid, pen.Pid);
                });
                return;
            }
            Pen p = Find(serial);
            PenType type = p.Type;
            switch (action)
            {
                case "disconnect":
                    lock (pens) pens.Remove(serial);
                    if (live) Raise(() => PenDisconnected?.Invoke(serial, type, time));
                    break;
                case "down":
                    p.Page = a[2];
                    byte seq = ++p.DownSeq;
                    PenTipType tip = a.Length > 3 ? Parse<PenTipType>(a[3]) : PenTipType.BALLPOINT;
                    bool color = a.Length > 6;
                    byte r = color ? byte.Parse(a[4]) : (byte)0, g = color ? byte.Parse(a[5]) : (byte)0, b = color ? byte.Parse(a[6]) : (byte)0;
                    if (live) Raise(() => PenDown?.Invoke(serial, type, time, seq, tip, color, r, g, b, false));
                    break;
                case "point":
                    if (p.Page == null) throw new InvalidOperationException("point without down");
                    string page = p.Page;
                    int x = int.Parse(a[2]), y = int.Parse(a[3]);
                    byte force = a.Length > 4 ? byte.Parse(a[4]) : (byte)100, img = ++p.ImgSeq;
                    if (live) Raise(() => NewCoordinate?.Invoke(serial, type, time, page, x, y, img, force));
                    break;
                case "up":
                    p.Page = null;
                    byte upSeq = p.DownSeq;
                    if (live) Raise(() => PenUp?.Invoke(serial, type, time, upSeq, false));
                    break;
                case "hover":
                    if (!p.Hover) break;
                    string hoverPage = a[2];
                    int hx = int.Parse(a[3]), hy = int.Parse(a[4]);
                    byte himg = ++p.ImgSeq;
                    if (live) Raise(() => NewCoordinate?.Invoke(serial, type, time, hoverPage, hx, hy, himg, 0));
                    break;
                case "battery":
                    bool critical = a[2].Equals("critical", StringComparison.OrdinalIgnoreCase);
                    if (!critical && !a[2].Equals("warning", StringComparison.OrdinalIgnoreCase)) throw new FormatException("battery warning|critical");
                    if (live) Raise(() => { if (critical) PenBatteryCritical?.Invoke(serial, type, time); else PenBatteryWarning?.Invoke(serial, type, time); });
                    break;
                case "congested":
                    if (live) Raise(() => PenCongested?.Invoke(serial, type, time));
                    break;
                case "started":
                    if (live) Raise(() => PenStarted?.Invoke(serial, type, time));
                    break;
                case "startsend":
                    if (live) Raise(() => PenStartSend?.Invoke(serial, type, time));
                    break;
                case "decoding":
                    DecodingStatusType status = Parse<DecodingStatusType>(a[2]);
                    byte dimg = p.ImgSeq;
                    if (live) Raise(() => PenDecodingStatus?.Invoke(serial, type, time, dimg, status));
                    break;
                case "actionarea":
                    byte areaType = byte.Parse(a[2]);
                    ushort areaValue = ushort.Parse(a[3]);
                    byte aseq = p.DownSeq;
                    if (live) Raise(() => PenActionArea?.Invoke(serial, type, time, aseq, areaType, areaValue));
                    break;
                case "btdisconnected":
                    byte reason = byte.Parse(a[2]);
                    if (live) Raise(() => BtDisconnected?.Invoke(serial, type, time, reason));
                    break;
                case "camera":
                    byte restart = byte.Parse(a[2]);
                    if (live) Raise(() => CameraRestarted?.Invoke(serial, type, time, restart));
                    break;
                default:
                    throw new FormatException("unknown action " + a[0]);
            }
        }

        private void Raise(Action raise)
        {
            if (context != null)
                context.Send(_ => raise(), null);
            else
                raise();
        }
    }
}
