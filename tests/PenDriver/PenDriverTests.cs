using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EvlaZo;
using GALBETEC.Business;
using GALBETEC.Business.Service;
using GALBETEC.Presentation;
using GALBETEC.StreamingManager;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;
using GALBETEC.StreamingSDK;
using Microsoft.Win32;
using Xunit;

namespace PenSuite.Tests
{
    // The pen driver 002 as its tray form joins it: a PLSService reading the registered applications
    // (through the Mono registry), its IntegrationEvents on the stand-in pen device fed from a file,
    // and two receiving applications (GALBETECGenericStreamer) with unique IPC names. Mono names every
    // IPC channel "unix", one per application domain, so the driver and each receiver get their own
    // domain, as they would get their own process.
    public class PenDriverFixture : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pendriver-" + Guid.NewGuid().ToString("N"));
        public readonly string CompanyA = "PenCoA" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly string CompanyB = "PenCoB" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly string CompanyC = "PenCoC" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public const string App = "PenApp";
        public string FeedPath { get { return Path.Combine(Dir, "feed"); } }
        public string Marker { get { return Path.Combine(Dir, "started.marker"); } }
        public readonly ReceiverHost A, B;
        public readonly DriverHost Driver;
        public readonly ApplicationInfo AppInfo;
        public readonly Stopwatch Age = Stopwatch.StartNew();

        public PenDriverFixture()
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllText(FeedPath, "");
            Environment.SetEnvironmentVariable("EVLAZO_FEED", FeedPath);
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            object before;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\IXVONO\GALBETEC\settings"))
            {
                before = key.GetValue("AppInfoManageFilePath");
                key.SetValue("AppInfoManageFilePath", Path.Combine(Dir, "ApplicationInfo.xml"));
            }
            try
            {
                // C is registered with the start option and no receiver: its program is a script that leaves a marker.
                string script = Path.Combine(Dir, "startme.sh");
                File.WriteAllText(script, "#!/bin/sh\ntouch '" + Marker + "'\n");
                Process.Start("chmod", "+x '" + script + "'").WaitForExit();
                ApplicationManager manager = new ApplicationManager();
                Register(manager, CompanyA, typeof(PenDriverFixture).Assembly.Location, false, "7.1.1.*");
                Register(manager, CompanyB, typeof(PenDriverFixture).Assembly.Location, false, "7.2.1.1");
                Register(manager, CompanyC, script, true, "7.3.1.1");
                AppInfoManager appInfoManager = new AppInfoManager();
                appInfoManager.Load();
                AppInfo = appInfoManager._ApplicationInfo;

                A = InDomain<ReceiverHost>("receiver-A");
                A.Start(CompanyA);
                B = InDomain<ReceiverHost>("receiver-B");
                B.Start(CompanyB);
                Driver = InDomain<DriverHost>("pen-driver");
                Driver.Start(Dir);
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\IXVONO\GALBETEC\settings"))
                {
                    if (before != null) key.SetValue("AppInfoManageFilePath", before);
                }
            }
        }

        static T InDomain<T>(string name)
        {
            AppDomain domain = AppDomain.CreateDomain(name + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        static void Register(ApplicationManager manager, string company, string path, bool start, string page)
        {
            Assert.True(manager.RegisterApplication(App, company, path, start));
            Assert.True(manager.AddSheet(App, company, "Sheet", "", ""));
            Assert.True(manager.AddPageAddress(App, company, "Sheet", page, true));
        }

        public void Feed(params string[] lines)
        {
            File.AppendAllText(FeedPath, string.Join("\n", lines) + "\n");
        }

        public void Dispose()
        {
            A.Stop();
            B.Stop();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    // The pen driver's service as PLSForm.Initialize builds it.
    public class DriverHost : MarshalByRefObject
    {
        PLSService service;
        readonly List<string> batterySenders = new List<string>();

        public void Start(string dir)
        {
            // The pen manager delivers its events on the UI thread only where a form's message loop runs.
            SynchronizationContext.SetSynchronizationContext(null);
            service = new PLSService(dir);
            service.batteryWarningEvent += (sender, e) => { lock (batterySenders) batterySenders.Add((string)sender); };
            Assert.True(service.ExecuteReadAppInfoManageFile().IsSuccess);
            Assert.True(service.ExecuteEvents().IsSuccess);
        }

        public void SetHoverMode(string serial, bool mode)
        {
            service.SetHoverMode(serial, mode);
        }

        public string[] StatusSerials()
        {
            return service.getPenConnEventsDict().Keys.ToArray();
        }

        public string[] BatterySenders()
        {
            lock (batterySenders) return batterySenders.ToArray();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    // A receiving application: records each event it gets as one line of text.
    public class ReceiverHost : MarshalByRefObject
    {
        GALBETECGenericStreamer streamer;
        readonly BlockingCollection<string> events = new BlockingCollection<string>();

        public void Start(string company)
        {
            streamer = new GALBETECGenericStreamer(company, PenDriverFixture.App);
            streamer.PenDown += (s, type, time, seq, tip, color, r, g, b, spcd, page) => events.Add("PenDown " + s + " " + page + " " + tip + " " + color + " " + r + "," + g + "," + b);
            streamer.NewCoordinate += (s, type, time, page, x, y, img, force) => events.Add("NewCoordinate " + s + " " + page + " " + x + " " + y + " " + force);
            streamer.Hover += (s, type, time, page, x, y, img, force) => events.Add("Hover " + s + " " + page + " " + x + " " + y);
            streamer.PenUp += (s, type, time, seq, spcd, page) => events.Add("PenUp " + s + " " + page);
            streamer.NewStroke += (s, type, time, page, x, y, img, force) => events.Add("NewStroke " + s[0] + " " + string.Join(";", x.Select((v, i) => v + "," + y[i])));
            streamer.PenConnected += (s, type, time, product, pid) => events.Add("PenConnected " + s + " " + type + " " + product);
            streamer.PenInfo += (s, type, time, product, rv, real, hw, sw, bt, vid, pid) => events.Add("PenInfo " + s + " " + real);
            streamer.PenBatteryWarning += (s, type, time) => events.Add("PenBatteryWarning " + s);
            streamer.PenDisConnected += (s, type, time) => events.Add("PenDisconnected " + s);
            int started = streamer.Start();
            Assert.True(started == 1, streamer.GetErrMessage());
        }

        // The next event, or a text saying that none came within 10 s.
        public string Next()
        {
            string e;
            return events.TryTake(out e, 10000) ? e : "(no event within 10 s)";
        }

        public void Stop()
        {
            streamer.Stop();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public class PenDriverTests : IClassFixture<PenDriverFixture>
    {
        readonly PenDriverFixture f;

        public PenDriverTests(PenDriverFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void FedStroke_RaisesPenDownCoordinatesAndPenUp_ThroughIntegrationEvents()
        {
            string feed = Path.Combine(f.Dir, "integration.feed");
            File.WriteAllText(feed, "");
            Environment.SetEnvironmentVariable("EVLAZO_FEED", feed);
            IntegrationEvents events;
            SynchronizationContext.SetSynchronizationContext(null);
            try { events = new IntegrationEvents(); }
            finally { Environment.SetEnvironmentVariable("EVLAZO_FEED", f.FeedPath); }
            BlockingCollection<string> got = new BlockingCollection<string>();
            events.PenConnected += (s, type, time, product, pid) => got.Add("PenConnected " + s + " " + type + " " + product);
            events.PenDown += (s, type, time, seq, tip, color, r, g, b, spcd) => got.Add("PenDown " + s + " " + tip + " " + color + " " + r + "," + g + "," + b + " " + spcd);
            events.NewCoordinate += (s, type, time, page, x, y, img, force) => got.Add("NewCoordinate " + s + " " + page + " " + x + " " + y + " " + force);
            events.PenUp += (s, type, time, seq, spcd) => got.Add("PenUp " + s + " " + seq);
            File.AppendAllText(feed, "connect S9 DP_201\ndown S9 1.2.3.4 MARKER 255 0 0\npoint S9 10 20 40\npoint S9 11 22\nup S9\n");
            string e;
            List<string> seen = new List<string>();
            while (seen.Count < 5 && got.TryTake(out e, 10000)) seen.Add(e);
            Assert.Equal(new[] {
                "PenConnected S9 DP_201 DP-201",
                "PenDown S9 MARKER -1 255,0,0 0",
                "NewCoordinate S9 1.2.3.4 10 20 40",
                "NewCoordinate S9 1.2.3.4 11 22 100",
                "PenUp S9 1" }, seen);
        }

        [Fact]
        public void FedStrokeOnRegisteredPage_ReachesThatApplicationOnly()
        {
            f.Feed("connect P1 DP_201", "down P1 7.1.1.5", "point P1 100 200", "point P1 110 210", "up P1", "disconnect P1");
            Assert.Equal(new[] {
                "PenConnected P1 0 DP-201", "PenConnected P1 0 DP-201", "PenInfo P1 P1",
                "PenDown P1 7.1.1.5 1 0 0,0,0",
                "NewCoordinate P1 7.1.1.5 100 200 100",
                "NewCoordinate P1 7.1.1.5 110 210 100",
                "PenUp P1 7.1.1.5",
                "NewStroke P1 100,200;110,210",
                "PenDisconnected P1" }, Until(f.A, "PenDisconnected", "P1"));
            Assert.Equal(new[] { "PenConnected P1 0 DP-201", "PenConnected P1 0 DP-201", "PenInfo P1 P1", "PenDisconnected P1" }, Until(f.B, "PenDisconnected", "P1"));
        }

        [Fact]
        public void HoverPen_HoverIsRelayed_UntilThePenListTurnsItOff()
        {
            f.Feed("connect H1 ADP_301 ADP-301B", "hover H1 7.1.1.9 30 40");
            Assert.Contains("Hover H1 7.1.1.9 30 40", Until(f.A, "Hover", "H1"));

            f.Driver.SetHoverMode("H1", false);  // the pen list's hover item, through PLSForm
            f.Feed("hover H1 7.1.1.9 31 41", "down H1 7.1.1.9", "point H1 5 6", "up H1", "disconnect H1");
            Assert.Equal(new[] { "PenDown H1 7.1.1.9 1 0 0,0,0", "NewCoordinate H1 7.1.1.9 5 6 100", "PenUp H1 7.1.1.9", "NewStroke H1 5,6", "PenDisconnected H1" },
                Until(f.A, "PenDisconnected", "H1"));
        }

        [Fact]
        public void PenStatus_IsBroadcastToEveryApplication_AndLowBatteryNamesThePen()
        {
            f.Feed("connect P2 DP_301 real=REAL-2", "battery P2 warning", "disconnect P2");
            foreach (ReceiverHost r in new[] { f.A, f.B })
            {
                Assert.Equal(new[] { "PenConnected P2 1 DP-301", "PenConnected REAL-2 1 DP-301", "PenInfo REAL-2 REAL-2", "PenBatteryWarning REAL-2", "PenDisconnected REAL-2" },
                    Until(r, "PenDisconnected", "P2", "REAL-2"));
            }
            Assert.Contains("P2", f.Driver.BatterySenders());
            Assert.True(SpinWait.SpinUntil(() => !f.Driver.StatusSerials().Contains("P2"), 5000), "the pen list keeps P2");
        }

        [Fact]
        public void StrokeOnThePageOfARegisteredApplicationThatIsNotRunning_StartsIt()
        {
            string cwd = Directory.GetCurrentDirectory();
            try
            {
                f.Feed("connect P3 DP_201", "down P3 7.3.1.1", "point P3 1 2", "up P3", "disconnect P3");
                Stopwatch watch = Stopwatch.StartNew();
                while (!File.Exists(f.Marker) && watch.ElapsedMilliseconds < 10000) Thread.Sleep(100);
                Assert.True(File.Exists(f.Marker));
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);  // ProcessUtil moves into the program's folder
            }
        }

        [Fact]
        public void Program_WaitsForTheStreamerService_RelaysAStroke_AndExitsOnTheExitFile()
        {
            // GALBETEC.exe in its own process, on its own stand-in device, with the fixture's applications.
            string dir = Path.Combine(f.Dir, "program"), feed = Path.Combine(dir, "feed");
            string settings = Path.Combine(dir, "registry", "LocalMachine", "software", "ixvono", "galbetec", "settings");
            Directory.CreateDirectory(settings);
            File.WriteAllText(Path.Combine(settings, "values.xml"), "<values>\n<value name=\"AppInfoManageFilePath\" type=\"string\">"
                + System.Security.SecurityElement.Escape(Path.Combine(f.Dir, "ApplicationInfo.xml")) + "</value>\n</values>\n");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALBETEC.exe") + "\"");
            start.UseShellExecute = false;
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
            start.EnvironmentVariables["EVLAZO_FEED"] = feed;
            start.EnvironmentVariables["HOME"] = dir;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(dir, ".config");
            start.EnvironmentVariables["TMPDIR"] = Path.GetTempPath();  // where the receivers' IPC sockets are
            string data = Path.Combine(dir, ".config", "ixvono");  // made by the tray form as it starts
            using (Process program = Process.Start(start))
            {
                try
                {
                    Thread.Sleep(2500);
                    Assert.False(program.HasExited);
                    Assert.False(Directory.Exists(data));  // still waiting for EvmetixBTStreamer

                    // The receivers have to answer for longer than Mono's remoting lease poll (10 s).
                    while (f.Age.ElapsedMilliseconds < 12000) Thread.Sleep(100);
                    File.WriteAllText(feed, "connect R1 DP_201\n");  // the pen device starts, with a pen connected
                    Assert.Equal(new[] { "PenConnected R1 0 DP-201", "PenConnected R1 0 DP-201", "PenInfo R1 R1" }, Until(f.B, "PenInfo", "R1"));
                    Assert.True(Directory.Exists(data));
                    File.AppendAllText(feed, "down R1 7.2.1.1\npoint R1 8 9\nup R1\ndisconnect R1\n");
                    Assert.Equal(new[] { "PenDown R1 7.2.1.1 1 0 0,0,0", "NewCoordinate R1 7.2.1.1 8 9 100", "PenUp R1 7.2.1.1", "NewStroke R1 8,9", "PenDisconnected R1" },
                        Until(f.B, "PenDisconnected", "R1"));

                    // A stroke for an application that doesn't answer is logged with the program's texts (settings\res\GALBETEC.ini).
                    File.AppendAllText(feed, "connect R2 DP_201\ndown R2 7.3.1.1\npoint R2 1 1\nup R2\n");
                    string log = "";
                    for (Stopwatch watch = Stopwatch.StartNew(); !log.Contains("R2]") && watch.ElapsedMilliseconds < 10000; Thread.Sleep(100))
                        log = string.Join("\n", Directory.GetFiles(data, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
                    Assert.Contains("The pen event could not be sent to the application.", log);
                    Assert.Contains("[PenApp, " + Path.Combine(f.Dir, "startme.sh") + ", 7.3.1.1, R2]", log);

                    File.WriteAllText(Path.Combine(Path.GetTempPath(), "GALBETEC.exit"), "");
                    Assert.True(program.WaitForExit(20000));
                    Assert.Equal(0, program.ExitCode);
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                }
            }
        }

        [Fact]
        public void TrayAppList_ShowsTheRegisteredApplicationsWithTheirPages()
        {
            using (AppListForm form = new AppListForm(f.AppInfo))
            {
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                List<string> rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
                Assert.Contains(rows, r => r.Contains(f.CompanyA) && r.Contains("7.1.1.*"));
                Assert.Contains(rows, r => r.Contains(f.CompanyB) && r.Contains("7.2.1.1"));
            }
        }

        [Fact]
        public void TrayPenList_SavesTheReloadTime_AndTogglesHoverPerPen()
        {
            // The setting is kept beside the application information file that the registry names.
            string config = Path.Combine(Path.GetDirectoryName(new AppInfoManager().ApplicationInfoFilePath), Path.GetFileName(Application.ExecutablePath) + ".config");
            File.Delete(config);
            Dictionary<string, string> pens = new Dictionary<string, string> { { "Q1", "Connected" } };
            PenListForm form = new PenListForm(pens);
            ComboBox combo = form.Controls.OfType<ComboBox>().Single();
            List<string> toggled = new List<string>();
            form._disableHoveringModeEvent += (s, e) => toggled.Add("off " + s);
            form._enableHoveringModeEvent += (s, e) => toggled.Add("on " + s);
            form.Show();
            try
            {
                combo.SelectedIndex = 4;
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                grid.Rows[0].Selected = true;
                ToolStripMenuItem hover = (ToolStripMenuItem)grid.RowTemplate.ContextMenuStrip.Items[0];
                hover.PerformClick();
                Assert.True(GALBETEC.Common.DisableHoverPenList.HasPenID("Q1"));
                hover.PerformClick();
                Assert.False(GALBETEC.Common.DisableHoverPenList.HasPenID("Q1"));
                Assert.Equal(new[] { "off Q1", "on Q1" }, toggled);
            }
            finally
            {
                form.Close();
            }
            Assert.Contains("key=\"ReloadTime\" value=\"5\"", File.ReadAllText(config));
        }

        [Fact]
        public void TrayVersion_ShowsTheProgramVersion()
        {
            using (VersionForm form = new VersionForm())
                Assert.Contains("GALBETEC  Version 1.0.0.0", form.Controls.OfType<Label>().Single().Text);
        }

        // The events of the given pens, up to and including the first one that starts with last.
        static List<string> Until(ReceiverHost r, string last, params string[] serials)
        {
            List<string> got = new List<string>();
            string e;
            do
            {
                e = r.Next();
                if (e.StartsWith("(") || serials.Contains(e.Split(' ')[1])) got.Add(e);
            } while (!e.StartsWith("(") && !(e.StartsWith(last) && serials.Contains(e.Split(' ')[1])));
            return got;
        }
    }
}
