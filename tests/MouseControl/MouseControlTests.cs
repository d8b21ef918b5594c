/*
 * calrivex.MouseControl with the data files it ships (copied beside the tests): paper buttons of
 * the default operate settings, the operate-setting loader, and paper strokes through Screens
 * (OS mouse through the user32 stand-in, under Xvfb).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using calrivex.MouseControl;
using Xunit;

namespace PenSuite.Tests
{
    public class MouseControlTests
    {
        private const string PAGE = "264.0.30.1";
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Pen coordinates (PAD units x 8) of a PAD point in 1/10 mm.</summary>
        private static int Pen(int padUnits) { return padUnits * 8; }

        /// <summary>The desktop adapter's Load and its paper-toolbox pen listener.</summary>
        private static Actions DesktopActions(List<string> raised)
        {
            Assert.True(AppConfig.DefaultOperateSettingFileLoad(Path.Combine(Dir, "SelectedButton_DD.xml"), new List<string>()));
            Actions actions = new Actions();
            actions.DefaultUserAreaInfo = PADFileInfo.DeafultUserAreaInfo;
            actions.DefaultTarget = AppConfig.DefaultTargetApplication;
            actions.UserAreaInfo = PADFileInfo.UserAreaInfo;
            actions.ActionToolBoxEvent += delegate(object sender, EventArgs e) { raised.Add((string)sender); };
            return actions;
        }

        private static void Tap(Actions actions, int x, int y)
        {
            actions.CheckPreseEventUserAreaBefore(AppConfig.ActiveOperateSettingFile, PAGE, x, y);
            actions.CheckPreseEventUserAreaAfter(AppConfig.ActiveOperateSettingFile, PAGE, x, y);
        }

        [Fact]
        public void DesktopPaperButton_TapInsideRaisesItsAction_OutsideOrSlidingOffRaisesNothing()
        {
            List<string> raised = new List<string>();
            Actions actions = DesktopActions(raised);

            // "pen" is the 15th button of the first row: left 100 + 14 * 170, top 1600, 160 x 180.
            Tap(actions, Pen(2560), Pen(1690));
            Assert.Equal(new[] { "pen" }, raised);

            raised.Clear();
            Tap(actions, Pen(1000), Pen(2050));
            // Down on "pen", up on "marker" (the next button).
            actions.CheckPreseEventUserAreaBefore(AppConfig.ActiveOperateSettingFile, PAGE, Pen(2560), Pen(1690));
            actions.CheckPreseEventUserAreaAfter(AppConfig.ActiveOperateSettingFile, PAGE, Pen(2730), Pen(1690));
            Assert.Empty(raised);
        }

        [Fact]
        public void CorePaperButton_TapRaisesTheCoreAction()
        {
            // MainCoreForm's Load with SelectedButton.xml, and its presentation pen-down / pen-up.
            Assert.True(AppConfig.DefaultOperateSettingFileLoad(Path.Combine(Dir, "SelectedButton.xml"), new List<string>()));
            Actions actions = new Actions();
            List<string> raised = new List<string>();
            actions.ActionToolBoxEvent += delegate(object sender, EventArgs e) { raised.Add((string)sender); };
            actions.DefaultUserAreaInfo = PADFileInfo.DeafultUserAreaInfo;
            actions.DefaultTarget = AppConfig.DefaultTargetApplication;

            // "mousemode" is the third button: left 2600, top 400, 300 x 140.
            actions.CheckEventUserAreaBefore(AppConfig.DefaultTargetApplication, PAGE, Pen(2750), Pen(470));
            actions.CheckEventUserAreaAfter(AppConfig.DefaultTargetApplication, PAGE, Pen(2750), Pen(470));
            Assert.Equal(new[] { "mousemode" }, raised);
        }

        [Fact]
        public void OperateSettingFileLoad_ReturnsZeroOrTheSettingsOrPadError()
        {
            string settings = Path.Combine(Dir, "MouseCtrl", "OperateSettings", "Desktop.xml");
            string basePad = Path.Combine(Dir, "MouseCtrl", "Base.pad");
            string broken = Path.GetTempFileName();
            try
            {
                File.WriteAllText(broken, "<OperateSettingFileInfo>");
                Assert.Equal(-1, AppConfig.OperateSettingFileLoad(new[] { settings, broken }, basePad));
                Assert.Equal(-2, AppConfig.OperateSettingFileLoad(new[] { settings }, Path.Combine(Dir, "MouseCtrl", "Missing.pad")));
                Assert.Equal(0, AppConfig.OperateSettingFileLoad(new[] { settings }, basePad));
                Assert.Equal("Desktop", AppConfig.ActiveOperateSettingFile.m_TargetApps.name);
                Assert.Single(PADFileInfo.UserAreaInfo.GetUserAreas(PAGE));
            }
            finally
            {
                File.Delete(broken);
            }
        }

        /// <summary>The core's Load: base PAD, primary screen, DOWNUP.</summary>
        private static Screens CoreScreens(int rightClickInterVal)
        {
            Assert.True(PowerPointInfo.PPInfoFileLoad(Path.Combine(Dir, "MouseCtrl")));
            Assert.Null(PowerPointInfo.getTargetPowerPoint(OfficeInstallChecker.IsInstalled(OfficeInstallChecker.Microsoft.Office)));
            Assert.Equal(0, AppConfig.OperateSettingFileLoad(Directory.GetFiles(Path.Combine(Dir, "MouseCtrl", "OperateSettings"), "*.xml"), Path.Combine(Dir, "MouseCtrl", "Base.pad")));
            Screens screens = new Screens();
            screens.UserAreaInfo = PADFileInfo.UserAreaInfo;
            screens.ScreenBounds = Screen.PrimaryScreen.Bounds;
            screens.ButtonMode = MouseModes.DOWNUP;
            screens.RightClickInterVal = rightClickInterVal;
            screens.RightClickAcceptableLength = 10;
            return screens;
        }

        [Fact]
        public void PaperTapOnTheScreenArea_ClicksAtTheMappedScreenPoint()
        {
            Screens screens = CoreScreens(60000);
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            Point centre = new Point(bounds.Width / 2, bounds.Height / 2);
            List<Point> clicks = new List<Point>();
            using (Form form = new Form())
            {
                form.FormBorderStyle = FormBorderStyle.None;
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = bounds;
                form.MouseUp += delegate(object sender, MouseEventArgs e) { clicks.Add(form.PointToScreen(e.Location)); };
                form.Show();
                Pump(500);

                // The screen area is left 100, top 100, 2400 x 1350: its centre is (1300, 775).
                screens.DoScreenArea(AppConfig.ActiveOperateSettingFile, PAGE, Pen(1300), Pen(775), false);
                screens.MouseUp();
                Pump(500);
            }
            Assert.Equal(centre, Cursor.Position);
            Assert.Equal(new[] { centre }, clicks);
            Assert.NotEqual(0, EmulationCtrl.GetMessageExtraInfo());
        }

        [Fact]
        public void PaperLongPress_RaisesTheRightButtonEventsInsteadOfAClick()
        {
            Screens screens = CoreScreens(0);
            List<object> events = new List<object>();
            screens.RButtonDown += delegate(object sender, EventArgs e) { events.Add(sender); };
            screens.RButtonUp += delegate(object sender, EventArgs e) { events.Add("up"); };
            Rectangle bounds = Screen.PrimaryScreen.Bounds;

            screens.DoScreenArea(AppConfig.ActiveOperateSettingFile, PAGE, Pen(1300), Pen(775), false);
            screens.DoScreenArea(AppConfig.ActiveOperateSettingFile, PAGE, Pen(1300), Pen(775), false);
            screens.MouseUp();

            Assert.Equal(new object[] { new Point(bounds.Width / 2, bounds.Height / 2), "up" }, events);
        }

        /// <summary>A window marked the way MainCoreForm marks itself at WM_CREATE.</summary>
        private class CoreWindow : Form
        {
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            private static extern int SetProp(IntPtr hWnd, string lpString, IntPtr hData);

            public readonly List<string> Messages = new List<string>();

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 1)
                {
                    SetProp(m.HWnd, "OpenSTAGE_CORE_STARTED_WINDOW_PROPERTY", (IntPtr)1);
                }
                if (m.Msg == 0x0112 || (m.Msg == 0x0401 && m.WParam == IntPtr.Zero && m.LParam.ToInt32() == -1) || m.Msg == 0x8001)
                {
                    Messages.Add(string.Format("{0:X} {1:X} {2}", m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32()));
                    return;
                }
                base.WndProc(ref m);
            }
        }

        [Fact]
        public void AdapterMessages_ReachTheCoreWindow()
        {
            using (CoreWindow core = new CoreWindow())
            {
                core.Show();
                Pump(300);
                // The adapter finds the core by its window property, and gets its handle from AppSelected.
                EmulationCtrl.SendMessageLoad();
                EmulationCtrl.SendMessageCoreBringToBack();
                EmulationCtrl.SendMessageDisabled(core.Handle);
                EmulationCtrl.SendMessageEnabled(core.Handle);
                EmulationCtrl.SendMessageMinimize(core.Handle);
                EmulationCtrl.SendMessageRestore(core.Handle);
                EmulationCtrl.SendMessageClose(core.Handle);
                Pump(500);
                Assert.Equal(new[] { "8001 0 0", "401 0 -1", "112 F020 -1", "112 F120 -1", "112 F020 0", "112 F120 0", "112 10 -1" }, core.Messages);
            }
        }

        private static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
