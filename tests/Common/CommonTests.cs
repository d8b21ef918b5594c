using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;
using calrivex.OpenSTAGEControl;
using Xunit;

namespace PenSuite.Tests
{
    public class CommonTests
    {
        private static ZPen NewPen()
        {
            ZPen pen = new ZPen(0, 0, 50, 50, 1f, new List<PointF> { new PointF(0, 0), new PointF(50, 50) }, "pen1", "page1");
            pen.penColor = Color.Black;
            pen.penWidth = 3;
            return pen;
        }

        private static Bitmap Draw(ZShape shape)
        {
            Bitmap bmp = new Bitmap(120, 120);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                shape.Draw(g, 0, 0, 1f);
            }
            return bmp;
        }

        private static int CountColor(Bitmap bmp, Color c)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == c.ToArgb()) n++;
            return n;
        }

        [Fact]
        public void SelectedShapeIsOutlinedInSelectionColour()
        {
            ZPen pen = NewPen();
            Assert.Equal(0, CountColor(Draw(pen), CommonProperties.SELECTCOLOR));
            pen.Selected = true;
            Assert.True(CountColor(Draw(pen), CommonProperties.SELECTCOLOR) > 20);
        }

        [Fact]
        public void ResizedStrokeIsSavedAndLoadedThroughBinaryFormatter()
        {
            ZPen pen = NewPen();
            pen.BeforePointMoveResize();
            pen.Adjust(2f, 2f, ZHandle.Position.BottomRight);

            byte[] data;
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, new List<ZShape> { pen });
                data = ms.ToArray();
            }
            List<ZShape> loaded;
            using (MemoryStream ms = new MemoryStream(data))
            {
                BinaryFormatter f = new BinaryFormatter();
                f.Binder = new ShapeListDeserializationBinder();
                loaded = (List<ZShape>)f.Deserialize(ms);
            }

            Bitmap bmp = Draw(loaded[0]);
            Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(95, 95).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(30, 80).ToArgb());

            // Page data of another type is refused, not created.
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, new System.Collections.ArrayList { "page1" });
                ms.Position = 0;
                BinaryFormatter f = new BinaryFormatter();
                f.Binder = new ShapeListDeserializationBinder();
                Assert.Throws<System.Runtime.Serialization.SerializationException>(() => f.Deserialize(ms));
            }
        }

        [Fact]
        public void GetMessageReadsShippedTextAndFallsBackToKey()
        {
            Assert.Equal("*MOUSE*", MessageProperties.GetMessage(MessageProperties.MSG_KEYMOUSE_NAME));
            Assert.Equal("NO_SUCH_KEY", MessageProperties.GetMessage("NO_SUCH_KEY"));
        }

        [Fact]
        public void WriteLogAppendsTimestampedLines()
        {
            string name = "CommonTests_" + Guid.NewGuid().ToString("N");
            MessageProperties.writeLog(name, "first");
            MessageProperties.writeLog(name, "second");
            string[] logs = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CommonProperties.APPNAME, "Log"), name + "_*.log");
            string[] lines = File.ReadAllLines(logs[0]);
            File.Delete(logs[0]);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("\tfirst", lines[0]);
            Assert.EndsWith("\tsecond", lines[1]);
        }

        [Fact]
        public void ToolTipTextsAreReadBySection()
        {
            FormToolTip.ReadIniFile(FormToolTip_dd.TT_DD_FNAME);
            Assert.Equal("Desktop Drawing", FormToolTip.GetTopMessage(FormToolTip_dd.TT_DD_KEY_MAINWINTITLE));
            Assert.Equal("Pen", FormToolTip.GetMiddleMessage(FormToolTip_dd.TT_DD_KEY_PEN));
            Assert.Equal("", FormToolTip.GetBottomMessage(FormToolTip_dd.TT_DD_KEY_PEN));
        }

        [Fact]
        public void BtnEnabledSwitchesIcon()
        {
            ChangedIconButton btn = new ChangedIconButton();
            btn.EnabledIcon = new Bitmap(4, 4);
            btn.DisabledIcon = new Bitmap(4, 4);
            btn.SelectedIcon = new Bitmap(4, 4);

            btn.BtnEnabled = false;
            Assert.False(btn.Enabled);
            Assert.Same(btn.DisabledIcon, btn.BackgroundImage);
            btn.BtnEnabled = true;
            Assert.Same(btn.EnabledIcon, btn.BackgroundImage);
            btn.BackColor = CommonProperties.btnBGColorSelect;
            Assert.Same(btn.SelectedIcon, btn.BackgroundImage);
        }

        [Fact]
        public void FormTypeTogglesLayoutAndKeepsToolbarInWorkingArea()
        {
            FormType ft = new FormType(25, 3, 4);
            Size tall = ft.getFormSize(ft.CurrentControlType);
            Assert.Equal(FormType.ControlType.Vertical1_2pattern, ft.getNextformType_2pattern());
            Size wide = ft.getFormSize(ft.CurrentControlType);
            Assert.True(tall.Height > tall.Width && wide.Width > wide.Height);
            Assert.Equal(FormType.ControlType.Horizontal_1_2pattern, ft.getNextformType_2pattern());

            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Assert.Equal(new Point(area.Right - tall.Width, area.Bottom - tall.Height),
                ft.getFormLocation(new Rectangle(new Point(area.Right + 500, area.Bottom + 500), tall)));
            Assert.Equal(area.Location, ft.getFormLocation(new Rectangle(new Point(area.Left - 500, area.Top - 500), tall)));
        }

        [Fact]
        public void ProcessUtilFindsProgramItStarted()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ProcessUtilTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string prog = Path.Combine(dir, "waiter.sh");
            File.WriteAllText(prog, "#!/bin/sh\nsleep 30\n");
            Process.Start("chmod", "+x \"" + prog + "\"").WaitForExit();

            ProcessUtil util = new ProcessUtil(prog);
            Assert.False(util.IsProcess());
            Assert.True(util.startProcess(new List<string> { null }), util.ErrMessage);
            bool found = false;
            for (int i = 0; i < 50 && !found; i++)
            {
                System.Threading.Thread.Sleep(100);
                found = util.IsProcess();
            }
            using (Process proc = util.GetProcess())
            {
                if (proc != null) proc.Kill();
            }
            Directory.Delete(dir, true);
            Assert.True(found);
        }
    }
}
