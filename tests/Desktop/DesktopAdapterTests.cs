/*
 * The desktop drawing adapter (001) as the core drives it: the main form runs on its own UI thread
 * under Xvfb, the core's calls and the pens arrive through the form's PenListener (its SDK
 * callbacks, raised here from the test thread like the SDK's remoting thread), a page comes from
 * the thumbnail window's real screen capture, and confirmation boxes are answered by a timer on
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using calrivex.DesktopAdapter;
using calrivex.OpenSTAGE.Common;
using Xunit;

namespace PenSuite.Tests
{
    public sealed class DesktopHost : IDisposable
    {
        public const string PROJECTOR = "264.0.30.2";
        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public MainDesktopForm Form;
        public DialogResult Answer = DialogResult.OK;
        public List<string> Boxes = new List<string>();
        private readonly Thread ui;

        public DesktopHost()
        {
            // Each program run starts without a work folder.
            ZCanvasProperties.WORK_DIR = null;
            ZCanvasProperties.IsUpdate = false;
            ZCanvasProperties.newPagesInit();
            ManualResetEvent ready = new ManualResetEvent(false);
            ui = UiLoop.Start(delegate
            {
                Form = new MainDesktopForm();
                Form.Load += delegate { ready.Set(); };
                return Form;
            }, () => Answer, Boxes);
            Assert.True(ready.WaitOne(60000));
            Ui(delegate { });
        }

        public void Ui(MethodInvoker action)
        {
            Form.Invoke(action);
        }

        public object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, ANY).Invoke(target, args);
        }

        public object Get(object target, string name)
        {
            return target.GetType().GetField(name, ANY).GetValue(target);
        }

        public CanvasView View { get { return (CanvasView)Get(Form, "canvasView"); } }
        public ZCanvas Canvas { get { return View.GetSelectedCanvas(); } }
        public object PenListener { get { return Get(Form, "_penListener"); } }

        /// <summary>The core's AppSelected without a file, then the thumbnail's new-capture tile.</summary>
        public void NewCapturePage()
        {
            int pages = View.CanvasList.Count;
            PenListenerCall("PenManager_AppSelected", null, IntPtr.Zero);
            Ui(delegate { Assert.True(Form.toolBox.thumbnail.Visible); });
            Ui(delegate
            {
                // Mono posts every WinForms context to the first UI thread of the process; the
                // capture worker reports back to this form's thread instead.
                SynchronizationContext.SetSynchronizationContext(new FormContext(Form));
                Thumbnail t = Form.toolBox.thumbnail;
                Call(t, "Capture_MouseUp", Get(t, "pbNewCapture"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            });
            Wait(delegate { return View.CanvasList.Count == pages + 1 && Form.Opacity == 1 && Form.Visible; });
        }

        public object PenListenerCall(string name, params object[] args)
        {
            return Call(PenListener, name, args);
        }

        /// <summary>A projector-pen stroke in screen coordinates, as the SDK delivers it.</summary>
        public void Stroke(string pen, params Point[] points)
        {
            PenListenerCall("PenManager_PenDown", pen, 0, 0UL, PROJECTOR, points[0].X, points[0].Y, (byte)0, (byte)0);
            for (int i = 1; i < points.Length; i++)
                PenListenerCall("PenManager_NewCoordinate", pen, 0, 0UL, PROJECTOR, points[i].X, points[i].Y, (byte)0, (byte)0);
            Point last = points[points.Length - 1];
            PenListenerCall("PenManager_PenUp", pen, 0, 0UL, PROJECTOR, last.X, last.Y, (byte)0, (byte)0);
            Ui(delegate { });
        }

        /// <summary>A stroke across the middle of the page on screen.</summary>
        public void StrokeOnPage()
        {
            Point o = Point.Empty;
            Ui(delegate { o = Canvas.PointToScreen(new Point(Canvas.Width / 4, Canvas.Height / 4)); });
            List<Point> points = new List<Point>();
            for (int i = 0; i <= 20; i++)
                points.Add(new Point(o.X + i * 10, o.Y + i * 5));
            Stroke("P1", points.ToArray());
        }

        public int ShapeCount(ZCanvas canvas)
        {
            string file = Path.GetTempFileName();
            Ui(delegate { canvas.SavePageData(file); });
            using (FileStream fs = File.OpenRead(file))
            {
                // No shapes: the page writes nothing.
                if (fs.Length == 0)
                    return 0;
                var list = (System.Collections.ICollection)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(fs);
                File.Delete(file);
                return list.Count;
            }
        }

        public void Wait(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            bool ok = false;
            while (!(ok = (bool)Form.Invoke(done)) && DateTime.Now < end)
                Thread.Sleep(100);
            Assert.True(ok, string.Join(" | ", Boxes));
        }

        /// <summary>Waits until the program's message loop has ended.</summary>
        public bool Ended()
        {
            return ui.Join(30000);
        }

        public void Dispose()
        {
            Answer = DialogResult.No;
            if (ui.IsAlive)
            {
                // closed as the core closes it: AppClosed stops the pen listener, then closes the form
                try { PenListenerCall("PenManager_AppClosed"); } catch (TargetInvocationException) { }
                ui.Join(30000);
            }
        }
    }

    internal sealed class FormContext : SynchronizationContext
    {
        private readonly Control owner;
        public FormContext(Control owner) { this.owner = owner; }
        public override void Post(SendOrPostCallback d, object state) { owner.BeginInvoke(d, state); }
        public override void Send(SendOrPostCallback d, object state) { owner.Invoke(d, state); }
    }

    public class DesktopAdapterTests
    {
        [Fact]
        public void CoreSelectsWithoutFile_NewCaptureGivesAPageInPenMode()
        {
            using (DesktopHost h = new DesktopHost())
            {
                // A capture whose work folder can't be made shows its error and ends the capture.
                string top = Path.Combine(Path.GetTempPath(), "DSTWork");
                if (Directory.Exists(top))
                    Directory.Delete(top);
                File.WriteAllText(top, "");
                h.PenListenerCall("PenManager_AppSelected", null, IntPtr.Zero);
                h.Ui(delegate
                {
                    Thumbnail t = h.Form.toolBox.thumbnail;
                    h.Call(t, "Capture_MouseUp", h.Get(t, "pbNewCapture"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                });
                File.Delete(top);
                Assert.Single(h.Boxes);
                Assert.False((bool)h.Get(h.Form, "_isNewCapture"));
                h.Boxes.Clear();

                h.NewCapturePage();
                h.Ui(delegate
                {
                    Assert.True(h.Form.Visible);
                    Assert.True(h.Form.toolBox.Visible);
                    Assert.IsType<ZCanvasStatePen>(ZCanvasProperties.CanvasState);
                    Assert.True(File.Exists(h.Canvas.OrgImagePath));
                });
                Assert.Empty(h.Boxes);
            }
        }

        [Fact]
        public void ProjectorPenStrokeThroughPenListener_LandsOnThePage()
        {
            using (DesktopHost h = new DesktopHost())
            {
                h.NewCapturePage();
                h.StrokeOnPage();
                Assert.Equal(1, h.ShapeCount(h.Canvas));
                h.Ui(delegate { Assert.True(h.Canvas.UndoEnabled()); });
                Assert.True(ZCanvasProperties.IsUpdate);

                // With no drawing state the stroke is dropped: its move and up find no controller.
                StringWriter traced = new StringWriter();
                System.Diagnostics.TextWriterTraceListener listener = new System.Diagnostics.TextWriterTraceListener(traced);
                System.Diagnostics.Trace.Listeners.Add(listener);
                h.Ui(delegate { ZCanvasProperties.CanvasState = null; });
                h.StrokeOnPage();
                System.Diagnostics.Trace.Listeners.Remove(listener);
                Assert.DoesNotContain("NewCoorException", traced.ToString());
                Assert.DoesNotContain("UpException", traced.ToString());
                Assert.Equal(1, h.ShapeCount(h.Canvas));
            }
        }

        [Fact]
        public void UndoRedoButtons_TakeBackAndRestoreTheStroke()
        {
            using (DesktopHost h = new DesktopHost())
            {
                h.NewCapturePage();
                h.StrokeOnPage();
                h.Ui(delegate { h.Call(h.Form.toolBox, "btnUndo_Click", null, EventArgs.Empty); });
                Assert.Equal(0, h.ShapeCount(h.Canvas));
                h.Ui(delegate { h.Call(h.Form.toolBox, "btnRedo_Click", null, EventArgs.Empty); });
                Assert.Equal(1, h.ShapeCount(h.Canvas));
            }
        }

        [Fact]
        public void SaveDstThenOpen_GivesBackTheSamePagesAndShapes()
        {
            string dst = Path.Combine(Path.GetTempPath(), "desktop_test_" + Guid.NewGuid().ToString("N") + ".dst");
            try
            {
                using (DesktopHost h = new DesktopHost())
                {
                    h.NewCapturePage();
                    h.StrokeOnPage();
                    h.NewCapturePage();
                    h.StrokeOnPage();
                    h.StrokeOnPage();
                    bool saved = false;
                    h.Ui(delegate { saved = (bool)h.Call(h.Form, "SaveDST", h.View, dst); });
                    Assert.True(saved);
                    // one adapter form per process: empty it, then open the saved file in it
                    h.Ui(delegate { h.Call(h.Form, "toolBox_DeletePageClick", null, EventArgs.Empty); });
                    h.Ui(delegate { h.Call(h.Form, "toolBox_DeletePageClick", null, EventArgs.Empty); });
                    h.Ui(delegate { Assert.Equal(0, h.View.CanvasList.Count); });
                    h.Boxes.Clear();
                    h.Answer = DialogResult.No;
                    h.PenListenerCall("PenManager_AppSelected", dst, IntPtr.Zero);
                    h.Wait(delegate { return h.View.CanvasList.Count == 2; });
                    Assert.Equal(1, h.ShapeCount(h.View.CanvasList[0]));
                    Assert.Equal(2, h.ShapeCount(h.View.CanvasList[1]));
                    Assert.False(ZCanvasProperties.IsUpdate);
                    Assert.Empty(h.Boxes);
                }
            }
            finally
            {
                File.Delete(dst);
            }
        }

        [Fact]
        public void OpenOfACorruptDst_KeepsTheOpenDrawing_WhichSavesAfterwards()
        {
            string dst = Path.Combine(Path.GetTempPath(), "desktop_test_" + Guid.NewGuid().ToString("N") + ".dst");
            string bogus = Path.Combine(Path.GetTempPath(), "bogus_" + Guid.NewGuid().ToString("N") + ".dst");
            File.WriteAllText(bogus, "not a drawing");
            try
            {
                using (DesktopHost h = new DesktopHost())
                {
                    h.NewCapturePage();
                    string title = null, workDir = ZCanvasProperties.WORK_DIR;
                    h.Ui(delegate { Assert.True((bool)h.Call(h.Form, "SaveDST", h.View, dst)); title = h.Form.Text; });
                    File.Delete(dst);
                    h.Answer = DialogResult.No;
                    h.PenListenerCall("PenManager_AppSelected", bogus, IntPtr.Zero);
                    // save? No, ZipFile's corrupted-file box, the adapter's read error
                    Assert.Equal(3, h.Boxes.Count);
                    h.Ui(delegate { Assert.Equal(title, h.Form.Text); });
                    Assert.Equal(workDir, ZCanvasProperties.WORK_DIR);
                    Assert.True(Directory.Exists(workDir));
                    h.Ui(delegate { Assert.True((bool)h.Call(h.Form, "SaveDST", h.View, dst)); });
                    Assert.True(File.Exists(dst));
                }
            }
            finally
            {
                File.Delete(dst);
                File.Delete(bogus);
            }
        }

        [Fact]
        public void DustBox_ClearsThePageThenDeletesIt()
        {
            using (DesktopHost h = new DesktopHost())
            {
                h.NewCapturePage();
                h.StrokeOnPage();
                h.Ui(delegate { h.Call(h.Form, "toolBox_ClearPageClick", null, EventArgs.Empty); });
                Assert.Equal(0, h.ShapeCount(h.Canvas));
                h.Ui(delegate { h.Call(h.Form, "toolBox_DeletePageClick", null, EventArgs.Empty); });
                h.Ui(delegate
                {
                    Assert.Equal(0, h.View.CanvasList.Count);
                    Assert.False(h.Form.Visible);
                });
                Assert.Equal(2, h.Boxes.Count);
            }
        }
        [Fact]
        public void CoreCalls_EmulationSavePromptShowMinimizeAndNotSelected()
        {
            using (DesktopHost h = new DesktopHost())
            {
                h.NewCapturePage();
                h.StrokeOnPage();
                Point onToolBox = Point.Empty, onCanvas = Point.Empty;
                h.Ui(delegate
                {
                    onToolBox = h.Form.toolBox.PointToScreen(new Point(10, 10));
                    onCanvas = h.Canvas.PointToScreen(new Point(h.Canvas.Width / 2, h.Canvas.Height / 2));
                });
                Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, h.PenListenerCall("PenManager_IsMouseEmulation", "P1", 0, 0UL, DesktopHost.PROJECTOR, onToolBox.X, onToolBox.Y, (byte)0, (byte)0));
                Assert.Equal(CommonProperties.REMOTING_RET_CANCEL, h.PenListenerCall("PenManager_IsMouseEmulation", "P1", 0, 0UL, DesktopHost.PROJECTOR, onCanvas.X, onCanvas.Y, (byte)0, (byte)0));

                // Unsaved strokes: the save prompt is answered "No", the core may go on.
                h.Answer = DialogResult.No;
                Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, h.PenListenerCall("PenManager_AppSaved"));
                Assert.Single(h.Boxes);
                h.Ui(delegate { Assert.False(h.Form.Visible); Assert.False(h.Form.toolBox.Visible); });

                h.PenListenerCall("PenManager_AppShown");
                h.Ui(delegate { Assert.True(h.Form.toolBox.Visible); });
                h.PenListenerCall("PenManager_Minimized");
                h.Ui(delegate { Assert.False(h.Form.Visible); Assert.False(h.Form.toolBox.Visible); });
                Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, h.PenListenerCall("PenManager_IsMouseEmulation", "P1", 0, 0UL, DesktopHost.PROJECTOR, onCanvas.X, onCanvas.Y, (byte)0, (byte)0));
                Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, h.PenListenerCall("PenManager_AppNotSelected"));
            }
        }

        [Fact]
        public void AppClosed_WritesTheToolboxLayoutBack()
        {
            string settings = Path.Combine(CommonProperties.Dir_AppInfo, CommonProperties.ADAPTER_FLDKEY + "3", "AppSettings_DD.xml");
            using (DesktopHost h = new DesktopHost())
            {
                FormType.ControlType before = FormType.ControlType.Horizontal_1_2pattern;
                h.Ui(delegate
                {
                    before = h.Form.toolBox.getCurrentControlType(before);
                    typeof(ToolBox).GetMethod("btnFormTypeChange_Click", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(EventArgs) }, null)
                        .Invoke(h.Form.toolBox, new object[] { null, EventArgs.Empty });
                });
                h.PenListenerCall("PenManager_AppClosed");
                Assert.True(h.Ended());
                string xml = File.ReadAllText(settings);
                Assert.DoesNotContain("btnftypechange=\"" + before + "\"", xml);
            }
            File.Delete(settings);
        }

        [Fact]
        public void PaperButtonTaps_SwitchToEraserWhichDeletesTheStroke_AndUndoRestoresIt()
        {
            using (DesktopHost h = new DesktopHost())
            {
                h.NewCapturePage();
                h.StrokeOnPage();
                Tap(h, 520, 1690);
                Assert.IsType<ZCanvasStateEraser>(ZCanvasProperties.CanvasState);
                h.StrokeOnPage();
                Assert.Equal(0, h.ShapeCount(h.Canvas));
                Tap(h, 690, 1690);
                Assert.Equal(1, h.ShapeCount(h.Canvas));
            }
        }

        /// <summary>A pen tap on the printed paper toolbox that ships with MouseControl (PAD units, 8 pen units each).</summary>
        private static void Tap(DesktopHost h, int x, int y)
        {
            const string PAPER = "264.0.30.1";
            x *= 8;
            y *= 8;
            h.PenListenerCall("PenManager_PenDown", "P2", 0, 0UL, PAPER, x, y, (byte)0, (byte)0);
            h.PenListenerCall("PenManager_PenUp", "P2", 0, 0UL, PAPER, x, y, (byte)0, (byte)0);
            h.Ui(delegate { });
        }

        [Fact]
        public void MagnifyAndReduce_StepTheZoom()
        {
            using (DesktopHost h = new DesktopHost())
            {
                h.NewCapturePage();
                h.Ui(delegate { h.Call(h.Form, "toolBox_MagnifyClick", null, EventArgs.Empty); });
                h.Wait(delegate { return h.View.Zoom == 1.5f; });
                h.Ui(delegate { h.Call(h.Form, "toolBox_ReduceClick", null, EventArgs.Empty); });
                h.Wait(delegate { return h.View.Zoom == 1.0f; });
            }
        }

        [Fact]
        public void PrintRendersEveryPage_AndCrashBackupWritesADst()
        {
            string backup = Path.Combine(Path.GetTempPath(), "OpenSTAGEBackUp.dst");
            File.Delete(backup);
            using (DesktopHost h = new DesktopHost())
            {
                h.NewCapturePage();
                h.StrokeOnPage();
                h.NewCapturePage();
                // No printer here: the print handler draws each page onto a bitmap page.
                int printed = 0;
                string title = null;
                h.Ui(delegate
                {
                    using (Bitmap paper = new Bitmap(827, 1169))
                    using (Graphics g = Graphics.FromImage(paper))
                    {
                        System.Drawing.Printing.PageSettings ps = new System.Drawing.Printing.PageSettings(new System.Drawing.Printing.PrinterSettings());
                        System.Drawing.Printing.PrintPageEventArgs e;
                        do
                        {
                            e = new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(0, 0, 827, 1169), new Rectangle(0, 0, 827, 1169), ps);
                            h.Call(h.Form, "pd_PrintPage", h.Form, e);
                            printed++;
                        } while (e.HasMorePages && printed < 10);
                    }
                    title = h.Form.Text;
                    h.Call(h.Form, "DSTSaveEvent", "page" + Environment.NewLine + "redraw error", EventArgs.Empty);
                    // the backup is no save of the drawing: it stays unsaved under its own title
                    Assert.Equal(title, h.Form.Text);
                });
                Assert.True(ZCanvasProperties.IsUpdate);
                Assert.Equal(2, printed);
                Assert.True(File.Exists(backup));
                using (ZipFile z = new ZipFile(backup))
                    Assert.Equal(3, z.Entries.Count);
            }
            File.Delete(backup);
        }
    }
}
