using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using calrivex.OpenSTAGE.Common;
using calrivex.OpenSTAGE.Core;
using calrivex.MouseControl;
using calrivex.PenDataSDK;
using GALBETEC.StreamingSDK;
using Microsoft.Win32;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace PenSuite.Tests
{
    public static class CoreEnv
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "pensuite-core-" + Process.GetCurrentProcess().Id);
        public static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;
        public const string PaperPage = "264.0.30.1";

        /// <summary>The registry value that the calibration store reads in its static constructor.</summary>
        public static void Init()
        {
            Directory.CreateDirectory(Dir);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders"))
                if (key.GetValue("Common Documents") == null) key.SetValue("Common Documents", Dir);
        }

        public static object Get(object o, string field) =>
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        public static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);

        /// <summary>Pen input as the pen driver sends it to the core: coordinates, then pen-up.</summary>
        public static void Stroke(string page, params Point[] points)
        {
            var msg = (StreamingMessage)Activator.GetObject(typeof(StreamingMessage), "ipc://" + CommonProperties.COMPANYNAME + "::" + CommonProperties.APPNAME + "/message");
            foreach (Point p in points) msg.NewCoordinate("PEN1", 0, 0, page, p.X, p.Y, 0, 100);
            msg.PenUp("PEN1", 0, 0, 0, 0, page);
        }

        /// <summary>A point inside a user area of the paper toolbox (SelectedButton.pad, pen units = 8 x PAD units).</summary>
        public static Point PaperButton(string name)
        {
            XElement area = XDocument.Load(Path.Combine(BinDir, "SelectedButton.pad")).Descendants("user_area").First(a => (string)a.Attribute("name") == name);
            return new Point(((int)area.Attribute("left") + (int)area.Attribute("width") / 2) * 8, ((int)area.Attribute("top") + (int)area.Attribute("height") / 2) * 8);
        }
    }

    /// <summary>The toolbar, started as myApplication starts it (MainCoreForm on a UI thread of its own).</summary>
    public sealed class CoreToolbar
    {
        public MainCoreForm Form;
        public readonly Thread Ui;

        public CoreToolbar()
        {
            CoreEnv.Init();
            var shown = new ManualResetEvent(false);
            Ui = new Thread(() =>
            {
                Form = new MainCoreForm();
                Form.Shown += delegate { shown.Set(); };
                Application.Run(Form);
            });
            Ui.SetApartmentState(ApartmentState.STA);
            Ui.IsBackground = true;
            Ui.Start();
            Assert.True(shown.WaitOne(60000), "the toolbar did not show");
        }

        public T OnUi<T>(Func<T> f) => (T)Form.Invoke(f);

        public bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                if (OnUi(condition)) return true;
                Thread.Sleep(100);
            }
            return false;
        }
    }

    public class ByNameOrderer : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase =>
            testCases.OrderBy(t => t.TestMethod.Method.Name);
    }

    /// <summary>The running toolbar's jobs, in an AppDomain of the toolbar's own: on Mono a domain has one IPC
    /// server channel and one "message" object, which the toolbar's pen listener takes (as in its own process).</summary>
    public class ToolbarSide : MarshalByRefObject
    {
        private CoreToolbar f;

        /// <summary>Runs a job by name on this side; null when it passed, else the failure.</summary>
        public string Run(string job)
        {
            try
            {
                if (f == null) f = new CoreToolbar();
                if (job != null) GetType().GetMethod(job).Invoke(this, null);
                return null;
            }
            catch (Exception e) { return (e is TargetInvocationException ? e.InnerException : e).ToString(); }
        }

        private Control Panel => (Control)CoreEnv.Get(f.Form, "flPanelNormal");

        public void A_Load_makes_one_button_per_application_folder()
        {
            string[] apps = Directory.GetDirectories(CoreEnv.BinDir, CommonProperties.ADAPTER_FLDKEY + "*").Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.NotEmpty(apps);
            string[] buttons = f.OnUi(() => Panel.Controls.Cast<Control>().Where(c => c.Tag is AppXml).Select(c => c.Name).OrderBy(n => n).ToArray());
            Assert.Equal(apps, buttons);
        }

        public void B_Pen_input_reaches_the_core_PenListener_as_down_move_up()
        {
            var seen = new List<string>();
            var listener = (PenListener)CoreEnv.Get(f.Form, "_penListener");
            PenDownEventHandler down = (s, p, x, y) => seen.Add("down " + p + " " + x + "," + y);
            PenMoveEventHandler move = (s, p, x, y) => seen.Add("move " + x + "," + y);
            PenUpEventHandler up = (s, p, x, y) => seen.Add("up " + x + "," + y);
            listener.PenDownEvent += down; listener.PenMoveEvent += move; listener.PenUpEvent += up;
            try
            {
                CoreEnv.Stroke("1.2.3.4", new Point(10, 20), new Point(12, 22));
                Assert.True(SpinWait.SpinUntil(() => seen.Count == 3, 5000));
                Assert.Equal(new[] { "down 1.2.3.4 10,20", "move 12,22", "up 12,22" }, seen);
            }
            finally { listener.PenDownEvent -= down; listener.PenMoveEvent -= move; listener.PenUpEvent -= up; }
        }

        public void C_Paper_button_tap_turns_the_toolbar_into_the_icon_and_a_click_brings_it_back()
        {
            var toolbox = (ToolBoxMinimize)CoreEnv.Get(f.Form, "_toolBoxMin");
            Point p = CoreEnv.PaperButton("minimizebox_this");
            CoreEnv.Stroke(CoreEnv.PaperPage, p, p);
            Assert.True(f.WaitFor(() => toolbox.Visible && !f.Form.Visible));

            f.OnUi(() =>
            {
                CoreEnv.Call(toolbox, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                CoreEnv.Call(toolbox, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                return 0;
            });
            Assert.True(f.WaitFor(() => !toolbox.Visible && f.Form.Visible));
        }

        public void D_Layout_toggle_switches_orientation_and_back()
        {
            Func<FormType.ControlType> current = () => ((FormType)CoreEnv.Get(f.Form, "_formType")).CurrentControlType;
            Func<bool> tall = () => f.Form.Height > f.Form.Width;
            Control toggle = f.OnUi(() => (Control)CoreEnv.Get(f.Form, "btnFormTypeChange"));
            FormType.ControlType start = f.OnUi(current);
            bool startTall = f.OnUi(tall);
            f.OnUi(() => CoreEnv.Call(f.Form, "btnFormTypeChange_Click", toggle, EventArgs.Empty));
            Assert.NotEqual(start, f.OnUi(current));
            Assert.Equal(!startTall, f.OnUi(tall));
            f.OnUi(() => CoreEnv.Call(f.Form, "btnFormTypeChange_Click", toggle, EventArgs.Empty));
            Assert.Equal(start, f.OnUi(current));
            Assert.Equal(startTall, f.OnUi(tall));
        }

        public void E_Window_messages_from_an_adapter_disable_and_enable_the_toolbar()
        {
            Func<int, bool> send = sc => f.OnUi(() =>
            {
                Message m = Message.Create(f.Form.Handle, 0x0112, (IntPtr)sc, (IntPtr)(-1));
                CoreEnv.Call(f.Form, "WndProc", m);
                return f.Form.Enabled;
            });
            Assert.False(send(0xF020));
            Assert.True(send(0xF120));

            // Mono's own pointer-enter message bears WM_BRING_TO_BACK's number, with the parameters of the
            // message before it (here an adapter's SC_RESTORE); only the adapters' one drops TopMost.
            foreach (int w in new[] { 0, 0xF120 })
            {
                f.OnUi(() => CoreEnv.Call(f.Form, "WndProc", Message.Create(f.Form.Handle, 0x0401, (IntPtr)w, (IntPtr)(w == 0 ? 0 : -1))));
                Assert.True(f.OnUi(() => f.Form.TopMost));
            }
            EmulationCtrl.SendMessageCoreBringToBack();
            Assert.True(f.WaitFor(() => !f.Form.TopMost));
            f.OnUi(() => CoreEnv.Call(f.Form, "WndProc", Message.Create(f.Form.Handle, 0x0112, (IntPtr)0xF120, IntPtr.Zero)));
            Assert.True(f.OnUi(() => f.Form.TopMost));
        }

        public void G_Tray_menu_toggles_auto_calibration_and_shows_the_version()
        {
            var strip = f.OnUi(() => (ContextMenuStrip)CoreEnv.Get(f.Form, "contextMenuStrip1"));
            Func<string, object> choose = name => f.OnUi(() =>
            {
                CoreEnv.Call(f.Form, "notifyIcon1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(strip.Visible, "the tray menu did not open");
                strip.Items[name].PerformClick();
                return 0;
            });
            bool before = CalibrationInfoManager.isAutoCaribration();
            for (int i = 0; i < 2; i++)
            {
                choose("MenuAutoCalib");
                Assert.Equal(i == 0 ? !before : before, CalibrationInfoManager.isAutoCaribration());
            }
            choose("MenuVersion");
            Assert.True(f.WaitFor(() => ((Form)CoreEnv.Get(f.Form, "_versionForm")).Visible));
            f.OnUi(() => { ((Form)CoreEnv.Get(f.Form, "_versionForm")).Close(); return 0; });
        }

        public void F_Calibrated_projector_tap_moves_the_OS_pointer_to_the_screen_point()
        {
            string page = f.OnUi(() => ((AdapterInfo_core)CoreEnv.Get(f.Form, "_adapterInfo")).ProjectorSheet[0]);
            var corners = new CalibrationInfo("A");
            corners.TopLeft = new PointF(1000, 1000); corners.BottomLeft = new PointF(1200, 9000);
            corners.TopRight = new PointF(15000, 1400); corners.BottomRight = new PointF(15200, 9400);
            CalibrationInfoManager.setCaribration(page, corners);
            CalibrationInfoManager.setAutoCaribraiton(false);
            CalibrationInfoManager.forcingCalibSatus = CalibrationInfoManager.FocingCalibration.None;

            CoreEnv.Stroke(page, new Point(8100, 5200), new Point(8100, 5200));
            Rectangle s = f.OnUi(() => Screen.AllScreens[0].Bounds);
            Point centre = new Point(s.Left + s.Width / 2, s.Top + s.Height / 2);
            Assert.True(f.WaitFor(() => Math.Abs(Cursor.Position.X - centre.X) <= 2 && Math.Abs(Cursor.Position.Y - centre.Y) <= 2), "pointer at " + f.OnUi(() => Cursor.Position));
        }

        public void H_A_failed_application_start_returns_false_twice()
        {
            string missing = Path.Combine(CoreEnv.Dir, "missing.exe");
            for (int i = 0; i < 2; i++)
            {
                object started = null;
                var pen = new Thread(() => { try { started = CoreEnv.Call(f.Form, "sendAppStartProcess", missing); } catch (Exception e) { started = e; } });
                pen.Start();
                Assert.True(pen.Join(20000), "the start did not return");
                Assert.Equal((object)false, started);
            }
        }

        public void Z_Exit_saves_the_layout_the_position_and_the_mode()
        {
            Control toggle = f.OnUi(() => (Control)CoreEnv.Get(f.Form, "btnFormTypeChange"));
            f.OnUi(() => CoreEnv.Call(f.Form, "btnFormTypeChange_Click", toggle, EventArgs.Empty));
            FormType.ControlType layout = f.OnUi(() => ((FormType)CoreEnv.Get(f.Form, "_formType")).CurrentControlType);
            Point location = f.OnUi(() => f.Form.Location);
            f.OnUi(() => CoreEnv.Call(f.Form, "splitContainer1_Panel1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            f.OnUi(() => CoreEnv.Call(f.Form, "btnClose_Click", null, EventArgs.Empty));
            Assert.True(f.Ui.Join(20000), "the toolbar did not close");

            var saved = new AdapterInfo_core(new Point(-1, -1), Path.Combine(CommonProperties.Dir_AppInfo, CommonProperties.PARENT_APPSETTINGS_FNAME));
            Assert.Equal(layout, saved.BtnFtypeChange);
            Assert.Equal(location, layout == FormType.ControlType.Horizontal_1_2pattern ? saved.FormVLocation : saved.FormHLocation);
            Assert.Equal(0, saved.Mode);
        }
    }

    public sealed class ToolbarDomain : IDisposable
    {
        private readonly AppDomain domain = AppDomain.CreateDomain("toolbar", null, AppDomain.CurrentDomain.SetupInformation);
        public readonly ToolbarSide Side;

        public ToolbarDomain()
        {
            Side = (ToolbarSide)domain.CreateInstanceAndUnwrap(typeof(ToolbarSide).Assembly.FullName, typeof(ToolbarSide).FullName);
            Assert.Null(Side.Run(null));
        }

        public void Dispose() { AppDomain.Unload(domain); }
    }

    /// <summary>Jobs of the running toolbar; the exit test runs last.</summary>
    [TestCaseOrderer("PenSuite.Tests.ByNameOrderer", "PenSuite.Tests")]
    public class CoreToolbarTests : IClassFixture<ToolbarDomain>
    {
        private readonly ToolbarSide side;
        public CoreToolbarTests(ToolbarDomain toolbar) { side = toolbar.Side; }

        [Fact]
        public void A_Load_makes_one_button_per_application_folder() { Assert.Null(side.Run(nameof(ToolbarSide.A_Load_makes_one_button_per_application_folder))); }

        [Fact]
        public void B_Pen_input_reaches_the_core_PenListener_as_down_move_up() { Assert.Null(side.Run(nameof(ToolbarSide.B_Pen_input_reaches_the_core_PenListener_as_down_move_up))); }

        [Fact]
        public void C_Paper_button_tap_turns_the_toolbar_into_the_icon_and_a_click_brings_it_back() { Assert.Null(side.Run(nameof(ToolbarSide.C_Paper_button_tap_turns_the_toolbar_into_the_icon_and_a_click_brings_it_back))); }

        [Fact]
        public void D_Layout_toggle_switches_orientation_and_back() { Assert.Null(side.Run(nameof(ToolbarSide.D_Layout_toggle_switches_orientation_and_back))); }

        [Fact]
        public void E_Window_messages_from_an_adapter_disable_and_enable_the_toolbar() { Assert.Null(side.Run(nameof(ToolbarSide.E_Window_messages_from_an_adapter_disable_and_enable_the_toolbar))); }

        [Fact]
        public void G_Tray_menu_toggles_auto_calibration_and_shows_the_version() { Assert.Null(side.Run(nameof(ToolbarSide.G_Tray_menu_toggles_auto_calibration_and_shows_the_version))); }

        [Fact]
        public void F_Calibrated_projector_tap_moves_the_OS_pointer_to_the_screen_point() { Assert.Null(side.Run(nameof(ToolbarSide.F_Calibrated_projector_tap_moves_the_OS_pointer_to_the_screen_point))); }

        [Fact]
        public void H_A_failed_application_start_returns_false_twice() { Assert.Null(side.Run(nameof(ToolbarSide.H_A_failed_application_start_returns_false_twice))); }

        [Fact]
        public void Z_Exit_saves_the_layout_the_position_and_the_mode() { Assert.Null(side.Run(nameof(ToolbarSide.Z_Exit_saves_the_layout_the_position_and_the_mode))); }
    }

    public class CoreTests
    {
        [Fact]
        public void Settings_are_written_back_and_read_again()
        {
            string path = Path.Combine(CoreEnv.BinDir, "settings-" + Guid.NewGuid() + ".xml");
            File.Copy(Path.Combine(CoreEnv.BinDir, CommonProperties.PARENT_APPSETTINGS_FNAME), path);
            try
            {
                var info = new AdapterInfo_core(new Point(7, 8), path);
                Assert.Equal(new Point(7, 8), info.FormVLocation);
                Assert.Contains("264.0.30.2", info.ProjectorSheet);
                info.FormHLocation = new Point(30, 40);
                info.updateXML(new Point(50, 60), 3, FormType.ControlType.Vertical2_3pattern);

                var again = new AdapterInfo_core(new Point(0, 0), path);
                Assert.Equal(new Point(30, 40), again.FormHLocation);
                Assert.Equal(new Point(7, 8), again.FormVLocation);
                Assert.Equal(new Point(50, 60), again.ToolboxMinLocation);
                Assert.Equal(3, again.Mode);
                Assert.Equal(FormType.ControlType.Vertical2_3pattern, again.BtnFtypeChange);
                Assert.Equal(info.RightClickInterVal, again.RightClickInterVal);
                Assert.Equal(info.ProjectorSheet, again.ProjectorSheet);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Four_corner_calibration_is_saved_per_page_and_maps_the_corners_to_the_screen()
        {
            CoreEnv.Init();
            string page = "264.0.30." + (100 + new Random().Next(800));
            var cali = new Calibration();
            cali.m_CalibrationMode = Calibration.CalibrationMode.TopLeft;
            // The paper as the pen's camera sees it: a parallelogram (a perfect rectangle leaves the coefficients singular).
            Point tl = new Point(1000, 1000), bl = new Point(1200, 9000), tr = new Point(15000, 1400), br = new Point(15200, 9400);
            Assert.Equal(Calibration.CalibrationMode.BottomLeft, cali.AddCalibrationPos(page, tl.X, tl.Y, "A"));
            Assert.Equal(Calibration.CalibrationMode.TopRight, cali.AddCalibrationPos(page, bl.X, bl.Y, "A"));
            Assert.Equal(Calibration.CalibrationMode.BottomRight, cali.AddCalibrationPos(page, tr.X, tr.Y, "A"));
            Assert.Equal(Calibration.CalibrationMode.None, cali.AddCalibrationPos(page, br.X, br.Y, "A"));

            CalibrationInfo stored = CalibrationInfoManager.getCalibratedPosition(page);
            Assert.Equal(new[] { tl, bl, tr, br }, new[] { stored.TopLeft, stored.BottomLeft, stored.TopRight, stored.BottomRight }.Select(Point.Round));

            Rectangle s = Screen.AllScreens[0].Bounds;
            Action<Point, double, double> at = (pen, fx, fy) =>
            {
                Point screen = cali.ConvertPosition(page, pen);
                Assert.InRange(screen.X, s.Left + s.Width * fx - 2, s.Left + s.Width * fx + 2);
                Assert.InRange(screen.Y, s.Top + s.Height * fy - 2, s.Top + s.Height * fy + 2);
            };
            at(tl, 0.075, 0.075);
            at(br, 0.925, 0.925);
            at(tr, 0.925, 0.075);
            at(new Point(8100, 5200), 0.5, 0.5);
            ((Form)CoreEnv.Get(cali, "m_MouseGuideForm")).Dispose();
            ((Form)CoreEnv.Get(cali, "m_ScreenIDForm")).Dispose();
        }

        [Fact]
        public void A_long_still_press_is_a_right_click_and_a_move_is_not()
        {
            var events = new List<string>();
            var pen = new PenMode(PenMode.MODE.OSMOUSE_OUTSIDE, new Point(100, 100), 300, 5);
            pen.RButtonDown += (s, e) => events.Add("down " + (Point)s);
            pen.RButtonMove += (s, e) => events.Add("move");
            pen.RButtonUp += (s, e) => events.Add("up " + (s == null));
            pen.CheckRightDown(101, 101);
            Thread.Sleep(400);
            pen.CheckRightDown(102, 101);
            pen.CheckRightDown(103, 101);
            pen.CheckRightUp(103, 101);
            Assert.Equal(new[] { "down " + new Point(102, 101), "move", "up True" }, events);

            var drag = new PenMode(PenMode.MODE.OSMOUSE_OUTSIDE, new Point(100, 100), 300, 5);
            drag.RButtonDown += (s, e) => events.Add("drag down");
            drag.CheckRightDown(120, 100);
            Thread.Sleep(400);
            drag.CheckRightDown(121, 100);
            drag.CheckRightUp(121, 100);
            Assert.Equal(3, events.Count);
        }

        /// <summary>The application side of the remoting (an adapter's 019 server), in an AppDomain of its own:
        /// on Mono every IPC server channel is named "unix", one per domain, and the toolbar's pen listener may hold this one.</summary>
        public class AppSide : MarshalByRefObject
        {
            private OpenSTAGEGenericPenData server;
            public string Selected;

            public int Start(string app)
            {
                server = new OpenSTAGEGenericPenData(CommonProperties.COMPANYNAME, app);
                server.IsConnected += () => 0;
                server.AppSelected += (file, handle) => Selected = file + "|" + handle;
                server.IsMouseEmulation += (s, t, time, page, x, y, seq, force) => x == 1 ? 1 : 0;
                server.AppSaved += () => CommonProperties.REMOTING_RET_CANCEL;
                return server.Start();
            }

            public void Stop() { server.Stop(); }
        }

        [Fact]
        public void Remote_events_reach_the_application_and_return_its_answers()
        {
            string app = "CoreTestApp" + Process.GetCurrentProcess().Id;
            AppDomain domain = AppDomain.CreateDomain("app", null, AppDomain.CurrentDomain.SetupInformation);
            var side = (AppSide)domain.CreateInstanceAndUnwrap(typeof(AppSide).Assembly.FullName, typeof(AppSide).FullName);
            Assert.NotEqual(-1, side.Start(app));
            if (ChannelServices.RegisteredChannels.All(c => !(c is IpcClientChannel)))
                ChannelServices.RegisterChannel(new IpcClientChannel(new System.Collections.Hashtable { { "name", "core-tests-client" } }, null), false);
            try
            {
                Type remote = typeof(MainCoreForm).Assembly.GetType("calrivex.OpenSTAGE.Core.RemoteEvents");
                object events = Activator.CreateInstance(remote, CommonProperties.COMPANYNAME + "::" + app);
                CoreEnv.Call(events, "remoting_AppSelected", "/tmp/a.dst", (IntPtr)42);
                Assert.Equal("/tmp/a.dst|42", side.Selected);
                Assert.Equal(1, CoreEnv.Call(events, "remoting_IsMouseEmulation", "PEN1", 0, 0UL, "1.1.1.1", 1, 2, (byte)0, (byte)0));
                Assert.Equal(0, CoreEnv.Call(events, "remoting_IsMouseEmulation", "PEN1", 0, 0UL, "1.1.1.1", 2, 2, (byte)0, (byte)0));
                Assert.Equal(CommonProperties.REMOTING_RET_CANCEL, CoreEnv.Call(events, "remoting_AppSaved"));
            }
            finally
            {
                side.Stop();
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Modes 1 and 3 of the core's start: register with the pen driver (pages from pagelist.txt), unregister.</summary>
        [Fact]
        public void Mode_1_registers_the_pages_of_pagelist_and_mode_3_removes_the_registration()
        {
            string dir = Path.Combine(CoreEnv.Dir, "driver-" + Guid.NewGuid());
            string keyDir = Path.Combine(dir, "registry", "LocalMachine", "software", "ixvono", "galbetec", "settings");
            string appInfo = Path.Combine(dir, "ApplicationInfo.ccf");
            Directory.CreateDirectory(keyDir);
            File.WriteAllText(Path.Combine(dir, "GALBETEC.exe"), "");
            File.WriteAllText(Path.Combine(keyDir, "values.xml"),
                "<values>\n<value name=\"AppInfoManageFilePath\" type=\"string\">" + appInfo + "</value>\n<value name=\"InstallDir\" type=\"string\">" + dir + "</value>\n</values>\n");

            Action<string> run = mode =>
            {
                var info = new ProcessStartInfo("mono", "\"" + Path.Combine(CoreEnv.BinDir, "calrivex.OpenSTAGE.Core.exe") + "\" " + mode) { UseShellExecute = false };
                info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
                info.EnvironmentVariables["TMPDIR"] = dir;
                using (Process p = Process.Start(info))
                    Assert.True(p.WaitForExit(60000), "mode " + mode + " did not end");
            };

            run("1");
            XElement entry = XDocument.Load(appInfo).Descendants("Application").Single(a => (string)a.Attribute("name") == CommonProperties.APPNAME);
            Assert.Equal(CommonProperties.COMPANYNAME, (string)entry.Attribute("company"));
            Assert.EndsWith(CommonProperties.APPSTARTERNAME + ".exe", (string)entry.Attribute("path"));
            string[] pages = File.ReadAllLines(Path.Combine(CoreEnv.BinDir, "pagelist.txt")).Where(l => l.Length > 0).ToArray();
            Assert.Equal(pages, entry.Descendants("Address").Select(a => a.Value).ToArray());

            run("3");
            Assert.Empty(XDocument.Load(appInfo).Descendants("Application").Where(a => (string)a.Attribute("name") == CommonProperties.APPNAME));
        }
    }
}
