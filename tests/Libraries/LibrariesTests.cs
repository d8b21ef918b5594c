using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PenSuite.Tests
{
    static class LibraryTestSupport
    {
        static IpcClientChannel client;

        // One client channel for the whole run, named apart from the servers' ("unix" on Mono).
        public static T Connect<T>(string url)
        {
            if (client == null)
            {
                IDictionary props = new Hashtable();
                props["name"] = "PenSuiteTestsClient";
                client = new IpcClientChannel(props, null);
                ChannelServices.RegisterChannel(client, false);
            }
            return (T)Activator.GetObject(typeof(T), url);
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pensuite-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    public class StreamingManagerTests
    {
        [Fact]
        public void RegistersAnApplicationWithSheetAndWildcardPagesThenDeletesIt()
        {
            string store = Path.Combine(LibraryTestSupport.TempDir(), "ApplicationInfo.xml");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\IXVONO\GALBETEC\settings"))
            {
                key.SetValue("AppInfoManageFilePath", store);
            }
            var manager = new GALBETEC.StreamingManager.ApplicationManager();

            Assert.False(manager.IsEntryApplication("DrawApp", "TestCo"));
            Assert.True(manager.RegisterApplication("DrawApp", "TestCo", "/opt/draw/DrawApp.exe", true));
            Assert.True(manager.IsEntryApplication("DrawApp", "TestCo"));
            Assert.False(manager.RegisterApplication("DrawApp", "TestCo", "/opt/draw/DrawApp.exe", true));
            Assert.True(manager.AddSheet("DrawApp", "TestCo", "Sheet1", "", ""));
            Assert.True(manager.AddPageAddress("DrawApp", "TestCo", "Sheet1", "1.2.*.*,3.4.5.6", false));

            var stored = new GALBETEC.StreamingManager.AppInfoManageLib.Integration.AppInfoManager();
            stored.Load();
            Assert.Equal("DrawApp", stored._ApplicationInfo.getAppInf("1.2.77.8").Name);
            Assert.Equal("DrawApp", stored._ApplicationInfo.getAppInf("3.4.5.6").Name);
            Assert.Null(stored._ApplicationInfo.getAppInf("3.4.5.7"));

            Assert.Throws<GALBETEC.StreamingSDK.Exception.DataFormatException>(
                () => manager.AddPageAddress("DrawApp", "TestCo", "Sheet1", "1.2.3", false));
            Assert.Throws<GALBETEC.StreamingSDK.Exception.DataFormatException>(
                () => manager.AddPageAddress("DrawApp", "TestCo", "Sheet1", "1.*.3.4", false));

            Assert.True(manager.DeleteApplication("DrawApp", "TestCo"));
            Assert.False(manager.IsEntryApplication("DrawApp", "TestCo"));
        }
    }

    public class PenDataSdkTests
    {
        [Fact]
        public void CallsOverIpcRaiseTheServerEventsWithTheSentValues()
        {
            string app = "App_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var server = new calrivex.PenDataSDK.OpenSTAGEGenericPenData("PenSuiteTest", app);
            var seen = new List<string>();
            server.PenDown += (s, t, time, page, x, y, seq, f) => seen.Add("down " + s + " " + page + " " + x + "," + y);
            server.NewCoordinate += (s, t, time, page, x, y, seq, f) => seen.Add("move " + x + "," + y + " " + f);
            server.PenUp += (s, t, time, page, x, y, seq, f) => seen.Add("up " + x + "," + y);
            server.IsMouseEmulation += (s, t, time, page, x, y, seq, f) => x > 100 ? 0 : 1;
            Assert.NotEqual(-1, server.Start());
            try
            {
                var remote = LibraryTestSupport.Connect<calrivex.PenDataSDK.PenDataMessage>("ipc://PenSuiteTest::" + app + "/message");
                remote.PenDown("AJX-1", 1, 10, "264.0.6.9", 120, 340, 1, 50);
                remote.NewCoordinate("AJX-1", 1, 11, "264.0.6.9", 130, 350, 2, 60);
                remote.PenUp("AJX-1", 1, 12, "264.0.6.9", 140, 360, 3, 0);
                Assert.Equal(new[] { "down AJX-1 264.0.6.9 120,340", "move 130,350 60", "up 140,360" }, seen);
                Assert.Equal(0, remote.IsMouseEmulation("AJX-1", 1, 13, "264.0.6.9", 200, 0, 0, 0));
                Assert.Equal(1, remote.IsMouseEmulation("AJX-1", 1, 13, "264.0.6.9", 50, 0, 0, 0));
                // a message object nobody listens to answers success, as a server without a handler
                Assert.Equal(0, new calrivex.PenDataSDK.PenDataMessage().IsMouseEmulation("AJX-1", 1, 13, "264.0.6.9", 50, 0, 0, 0));

                server.Pause();
                remote.PenDown("AJX-1", 1, 14, "264.0.6.9", 1, 1, 1, 1);
                Assert.Equal(3, seen.Count);
            }
            finally
            {
                server.Stop();
            }
        }
    }

    public class StreamingReceiverTests
    {
        [Fact]
        public void PenUpYieldsTheStrokeOfThatPenAndPage()
        {
            string app = "Recv" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var streamer = new GALBETEC.StreamingSDK.GALBETECGenericStreamer("PenSuiteTest", app);
            var downs = new List<string>();
            int[] strokeX = null, strokeY = null;
            string[] strokePages = null;
            streamer.PenDown += (s, t, time, seq, tip, valid, r, g, b, spcd, page) => downs.Add(s + "@" + page);
            streamer.NewStroke += (s, t, time, page, x, y, seq, f) => { strokeX = x; strokeY = y; strokePages = page; };
            Assert.NotEqual(-1, streamer.Start());
            try
            {
                var remote = LibraryTestSupport.Connect<GALBETEC.StreamingSDK.StreamingMessage>("ipc://PenSuiteTest::" + app + "/message");
                remote.PenDown("P1", 1, 1, 1, 0, 0, 0, 0, 0, 0, "1.2.3.4");
                remote.NewCoordinate("P1", 1, 2, "1.2.3.4", 10, 20, 0, 9);
                remote.NewCoordinate("P2", 1, 2, "1.2.3.4", 99, 99, 0, 9);
                remote.NewCoordinate("P1", 1, 3, "1.2.3.4", 11, 21, 0, 9);
                remote.PenUp("P1", 1, 4, 1, 0, "1.2.3.4");

                Assert.Equal(new[] { "P1@1.2.3.4" }, downs);
                Assert.Equal(new[] { 10, 11 }, strokeX);
                Assert.Equal(new[] { 20, 21 }, strokeY);
                Assert.Equal(new[] { "1.2.3.4", "1.2.3.4" }, strokePages);
            }
            finally
            {
                streamer.Stop();
            }
        }
    }

    public class PadAreaLookupTests
    {
        [Fact]
        public void FindsTheUserAreaUnderAPenPoint()
        {
            string pad = Path.Combine(LibraryTestSupport.TempDir(), "sheet.pad");
            File.WriteAllText(pad,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<pad comzoom=\"1\"><pages>" +
                "<page address=\"264.0.6.9\" name=\"p1\">" +
                "<layout width=\"2000\" height=\"3000\" image=\"p1.png\"><position name=\"area\" left=\"100\" top=\"200\" /></layout>" +
                "<drawing_area name=\"area\" left=\"0\" top=\"0\" width=\"1000\" height=\"1000\">" +
                "<user_area name=\"pen\" left=\"10\" top=\"20\" width=\"30\" height=\"40\"><application_info name=\"action\" value=\"pen\" /></user_area>" +
                "</drawing_area></page></pages></pad>");
            var areas = new calrivex.PADAreaManage.AreaManager();
            Assert.True(areas.Initialize(pad));
            Assert.False(areas.Initialize(pad + ".missing"));

            // pen coordinates are 8 units per PAD unit; the area lies at (110..140, 220..260) on the page
            var hit = areas.CheckUserAreas("264.0.6.9", 120 * 8, 230 * 8);
            Assert.Equal("pen", Assert.Single(hit).name);
            Assert.Empty(areas.CheckUserAreas("264.0.6.9", 20 * 8, 30 * 8));
            Assert.Empty(areas.CheckUserAreas("264.0.6.10", 120 * 8, 230 * 8));
            Assert.Single(areas.GetUserAreas("264.0.6.9"));
        }
    }

    public class IniTextTests
    {
        [Fact]
        public void IniCtrlWritesAndReadsBackTypedValues()
        {
            string file = Path.Combine(LibraryTestSupport.TempDir(), "settings.ini");
            var ini = new calrivex.IniCtrl.IniCtrl();
            ini.SetText("PEN", "Color", "red");
            ini.SetInt("PEN", "Width", 6);
            ini.SetBool("MODE", "Topmost", true);
            ini.WriteIniFile(file);

            var read = new calrivex.IniCtrl.IniCtrl();
            read.ReadIniFile(file);
            Assert.Equal("red", read.GetText("PEN", "Color"));
            Assert.Equal(6, read.GetInt("PEN", "Width"));
            Assert.True(read.GetBool("MODE", "Topmost"));
            Assert.Equal("none", read.GetText("PEN", "Missing", "none"));
        }

        [Fact]
        public void TextHelperReadsOnlyTheAskedSections()
        {
            string file = Path.Combine(LibraryTestSupport.TempDir(), "texts.ini");
            File.WriteAllText(file, "[LibTestA]\nGreeting=Hello\\nWorld\n[LibTestB]\nOther=x\n");
            calrivex.TextHelper.TextHelper.ReadIniFile(file, new[] { "LibTestA" });
            Assert.Equal("Hello" + Environment.NewLine + "World", calrivex.TextHelper.TextHelper.GetText("LibTestA", "Greeting"));
            Assert.Equal("fallback", calrivex.TextHelper.TextHelper.GetText("LibTestB", "Other", "fallback"));
        }
    }

    public class PaperInfoTests
    {
        [Fact]
        public void SavedPaperInfoReadsBack()
        {
            string file = Path.Combine(LibraryTestSupport.TempDir(), "paperinfo.xml");
            var info = new calrivex.PaperInfo.paperInfo();
            info.m_original.m_width = 1920;
            info.m_page.m_zoom = 1.5f;
            info.m_toolbar.m_tools = new[] { new calrivex.PaperInfo.Tool { m_name = "pen", m_x = 5, m_width = 40 } };
            calrivex.PaperInfo.paperInfoControl.savePaperInfo(file, info);

            var read = calrivex.PaperInfo.paperInfoControl.readPaperInfo(file);
            Assert.Equal(1920, read.m_original.m_width);
            Assert.Equal(1.5f, read.m_page.m_zoom);
            Assert.Equal("pen", Assert.Single(read.m_toolbar.m_tools).m_name);
        }
    }

    public class FormTextTests
    {
        class SampleDialog : calrivex.PrintFormEX.FormEX
        {
            public readonly Button okButton = new Button { Name = "okButton", Text = "?" };
            public readonly Label missingLabel = new Label { Name = "missingLabel", Text = "?" };
            public SampleDialog()
            {
                Name = "PenSuiteSampleDialog";
                Controls.Add(okButton);
                Controls.Add(missingLabel);
            }
        }

        [Fact]
        public void FormTextsComeFromItsDlgFile()
        {
            string dir = Path.Combine(Application.StartupPath, "settings", "res");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "PenSuiteSampleDialog.dlg"), "[form]\ntitle=Print settings\n[button]\nokButton=Print\n");
            using (var form = new SampleDialog())
            {
                form.Show();
                Assert.Equal("Print settings", form.Text);
                Assert.Equal("Print", form.okButton.Text);
                Assert.Equal("not found.", form.missingLabel.Text);
            }
        }
    }

    public class ImageControlTests
    {
        static byte[] JpegWithMarker(int width, int height, int[] marker)
        {
            byte[] jpeg;
            using (var bmp = new Bitmap(width, height))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.SteelBlue);
                bmp.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            if (marker == null) return jpeg;
            var result = new MemoryStream();
            result.Write(jpeg, 0, 2); // SOI
            result.Write(new byte[] { 0xFF, 0xE1, 0, (byte)(2 + 4 * marker.Length) }, 0, 4);
            foreach (int value in marker) result.Write(BitConverter.GetBytes(value), 0, 4);
            result.Write(jpeg, 2, jpeg.Length - 2);
            return result.ToArray();
        }

        [Fact]
        public void CropsAndRotatesByTheMarkerAndRefusesPlainJpegs()
        {
            string dir = LibraryTestSupport.TempDir();
            string input = Path.Combine(dir, "in.jpg"), output = Path.Combine(dir, "out", "checked.png");
            // rotation 2 (180 degrees), crop 20x10 at (5,5). (Quarter turns of a cropped image crash libgdiplus on Mono.)
            File.WriteAllBytes(input, JpegWithMarker(40, 30, new[] { 2, 5, 5, 20, 10, 1, 1 }));
            var control = new JPEGImageControl.ImageControl();
            Assert.True(control.CheckImage(input, output));
            using (var checkedImage = new Bitmap(output))
            {
                Assert.Equal(new Size(20, 10), checkedImage.Size);
            }

            File.WriteAllBytes(input, JpegWithMarker(40, 30, null));
            Assert.False(control.CheckImage(input, Path.Combine(dir, "plain.png")));
            File.WriteAllBytes(input, JpegWithMarker(40, 30, new[] { 4, 0, 0, 20, 10, 1, 1 }));
            Assert.False(control.CheckImage(input, Path.Combine(dir, "badrotation.png")));
        }
    }
}
