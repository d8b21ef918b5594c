/*
 * The presentation adapter (028 hosting 024) as the core drives it: the form runs on its own UI
 * thread under Xvfb, the core's calls come over the pen-data SDK's IPC channel, pens write through
 * the form's pen handlers (called from a non-UI thread, like the SDK's), and paper-button taps
 * land on the shipped paper toolbox. Confirmation boxes are answered by a timer on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using calrivex.MouseControl;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;
using calrivex.OpenSTAGEAppPreseControl;
using calrivex.OpenSTAGEControl;
using calrivex.PenDataSDK;
using calrivex.PresentationAdapter;
using Xunit;

namespace PenSuite.Tests
{
    /// <summary>The adapter's form on its own UI thread, opened on the blank sheet.</summary>
    public sealed class PreseHost : IDisposable
    {
        public const string PAGE = "264.0.6.1";
        public PresentationForm Form;
        private readonly Thread ui;
        public DialogResult Answer = DialogResult.OK;

        public PreseHost()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            ui = UiLoop.Start(delegate
            {
                Form = new PresentationForm();
                Form.Shown += delegate { ready.Set(); };
                return Form;
            }, () => Answer, null);
            if (!ready.WaitOne(60000)) throw new TimeoutException("the adapter's form did not show");
        }

        public void Ui(MethodInvoker action)
        {
            Form.Invoke(action);
        }

        /// <summary>Opens the shipped blank sheet as AppSelected does without a file.</summary>
        public void OpenBlank()
        {
            Ui(delegate
            {
                ZCanvasProperties.IsUpdate = false;
                Form.AppSelected(null, IntPtr.Zero);
                Form.OpenFile(ZCanvasProperties.SAMPLEPPG_PATH);
                Form.toolBox.btnPreseMode_Click(null, null);
                Form.toolBox.setDefaultButtonSelect();
            });
        }

        public ZCanvas Canvas
        {
            get { return Form.canvasView.GetSelectedCanvas(); }
        }

        /// <summary>Page units (1/677.28 inch) of a canvas point at zoom 1.</summary>
        public Point PagePoint(ZCanvas c, float x, float y)
        {
            return new Point((int)Math.Round(x * 677.28f / c.ResolutionW), (int)Math.Round(y * 677.28f / c.ResolutionH));
        }

        /// <summary>A pen stroke from the pen-data SDK, in page units.</summary>
        public void Stroke(string page, Point from, Point to)
        {
            Form.penListener_PenDownEvent("P1", page, from.X, from.Y);
            for (int i = 1; i <= 10; i++)
                Form.penListener_PenMoveEvent("P1", page, from.X + (to.X - from.X) * i / 10, from.Y + (to.Y - from.Y) * i / 10);
            Form.penListener_PenUpEvent("P1", page, to.X, to.Y);
        }

        public void Stroke(float x0, float y0, float x1, float y1)
        {
            ZCanvas c = Canvas;
            Stroke(c.PageName, PagePoint(c, x0, y0), PagePoint(c, x1, y1));
        }

        /// <summary>A pen tap on a button of the shipped paper toolbox (SelectedButton_Prese.pad).</summary>
        public void Tap(string button)
        {
            XElement sheet = XDocument.Load(PresentationForm.Path_PreseTBXml.Replace(".xml", ".pad")).Descendants("page").First();
            XElement area = sheet.Descendants("user_area").First(a => (string)a.Attribute("name") == button);
            int x = ((int)area.Attribute("left") + (int)area.Attribute("width") / 2) * 8;
            int y = ((int)area.Attribute("top") + (int)area.Attribute("height") / 2) * 8;
            string page = (string)sheet.Attribute("address");
            Form.penListener_PenDownEvent("P1", page, x, y);
            Form.penListener_PenUpEvent("P1", page, x, y);
        }

        public static List<ZShape> Shapes(ZCanvas c)
        {
            string bin = Path.GetTempFileName();
            c.SavePageData(bin);
            if (!File.Exists(bin)) return new List<ZShape>();
            using (FileStream fs = File.OpenRead(bin))
            {
                List<ZShape> shapes = (List<ZShape>)new BinaryFormatter().Deserialize(fs);
                File.Delete(bin);
                return shapes;
            }
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
                Ui(delegate { ZCanvasProperties.IsUpdate = false; Form.Close(); });
            ui.Join(30000);
        }
    }

    /// <summary>
    /// The deployed program (out/OpenSTAGE/App_1) as the core starts it, driven over its IPC channel
    /// IXVONO::App_1. Its visibility shows in its IsMouseEmulation answers: a pen on a projector
    /// sheet draws (CANCEL) only where the shown page is, and is the mouse (SUCCESS) elsewhere.
    /// </summary>
    public class PreseCoreTests
    {
        private static readonly string App = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(PreseCoreTests).Assembly.Location), "..", "..", "..", "..", "out", "OpenSTAGE", "App_1"));

        private static Process Start(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(App, "calrivex.PresentationAdapter.exe") + "\" " + args);
            info.UseShellExecute = false;
            info.WorkingDirectory = App;
            return Process.Start(info);
        }

        [Fact]
        public void WithoutTheStartupKey_TheProgramEndsAtOnce()
        {
            using (Process p = Start(""))
                Assert.True(p.WaitForExit(20000));
        }

        [Fact]
        public void CoreCalls_SelectShowsThePage_NotSelectedHides_ShownShows_SavedAndClosed()
        {
            using (Process p = Start(CommonProperties.STARTUPKEY))
            {
                try
                {
                    if (ChannelServices.RegisteredChannels.All(c => !(c is IpcClientChannel)))
                        ChannelServices.RegisterChannel(new IpcClientChannel(new System.Collections.Hashtable { { "name", "prese-core" } }, new BinaryClientFormatterSinkProvider()), false);
                    PenDataMessage core = (PenDataMessage)Activator.GetObject(typeof(PenDataMessage), "ipc://" + CommonProperties.COMPANYNAME + "::App_1/message");
                    int ret = CommonProperties.REMOTING_RET_ERROR;
                    for (int i = 0; i < 60 && ret == CommonProperties.REMOTING_RET_ERROR; i++)
                    {
                        try { ret = core.AppNotSelected(); }
                        catch (Exception) { Thread.Sleep(500); }
                    }
                    Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, ret);
                    Func<int, int, int> emulation = (x, y) => core.IsMouseEmulation("P1", 0, 0, "264.0.30.2", x, y, 0, 0);
                    Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, emulation(300, 300));

                    core.AppSelected(null, IntPtr.Zero);
                    Assert.Equal(CommonProperties.REMOTING_RET_CANCEL, emulation(300, 300));
                    Rectangle screen = Screen.PrimaryScreen.Bounds;
                    Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, emulation(screen.Right - 30, screen.Height / 2));
                    Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, core.AppNotSelected());
                    Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, emulation(300, 300));
                    core.AppShown();
                    Assert.Equal(CommonProperties.REMOTING_RET_CANCEL, emulation(300, 300));
                    Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, core.AppSaved());
                    Assert.Equal(CommonProperties.REMOTING_RET_SUCCESS, emulation(300, 300));
                    core.AppClosed();
                    Assert.True(p.WaitForExit(20000));
                }
                finally
                {
                    if (!p.HasExited) p.Kill();
                }
            }
        }
    }

    public class PreseJobTests : IClassFixture<PreseHostFixture>
    {
        private readonly PreseHost host;

        public PreseJobTests(PreseHostFixture fixture)
        {
            host = fixture.Host;
            host.OpenBlank();
        }

        [Fact]
        public void PenStroke_OnThePage_AddsAPenShapeInThePenColour()
        {
            host.Stroke(50, 50, 300, 200);
            List<ZShape> shapes = PreseHost.Shapes(host.Canvas);
            Assert.IsType<ZPen>(Assert.Single(shapes));
            Assert.Equal(ZCanvasProperties.DEFAULT_PENCOLOR.ToArgb(), shapes[0].penColor.ToArgb());
        }

        [Fact]
        public void PaperButtons_MarkerAndShapes_DrawThatKind_ShapeToolsAreOneShot()
        {
            host.Tap("marker");
            host.Stroke(50, 50, 300, 50);
            host.Tap("shape_rect_fill");
            host.Stroke(50, 100, 200, 200);
            host.Tap("shape_triangle");
            host.Stroke(250, 100, 400, 200);
            host.Tap("shape_arrow_double");
            host.Stroke(450, 100, 600, 200);
            host.Stroke(50, 300, 300, 300);
            List<ZShape> shapes = PreseHost.Shapes(host.Canvas);
            Assert.Equal(new[] { typeof(ZMarker), typeof(ZRectangle), typeof(ZTriangle), typeof(ZLine), typeof(ZMarker) },
                shapes.ConvertAll(s => s.GetType()).ToArray());
            Assert.Equal(1, shapes[1].fillType);
        }

        [Fact]
        public void SubMenus_ColourAndWidthApplyToTheCurrentTool()
        {
            host.Tap("color_blue");
            host.Tap("pen_width_l");
            host.Stroke(50, 50, 300, 200);
            ZShape pen = Assert.Single(PreseHost.Shapes(host.Canvas));
            Assert.Equal(Color.Blue.ToArgb(), pen.penColor.ToArgb());
            Assert.Equal(ZCanvasProperties.widthList[3], pen.penWidth);
            host.Tap("color_red");
            host.Tap("pen_width_s");
        }

        [Fact]
        public void SelectMoveResizeDelete_GoThroughTheShapeController()
        {
            host.Tap("shape_rect");
            host.Stroke(100, 100, 200, 180);
            host.Tap("select");
            // Moved by (100, 100), then the bottom-right handle on the corner is dragged by (50, 20):
            // the top-left stays in place.
            host.Stroke(150, 140, 250, 240);
            host.Stroke(300, 280, 350, 300);
            Rectangle r = Assert.Single(PreseHost.Shapes(host.Canvas)).GetRectangle();
            Assert.InRange(r.X, 199, 201);
            Assert.InRange(r.Y, 199, 201);
            Assert.InRange(r.Width, 148, 152);
            Assert.InRange(r.Height, 98, 102);

            host.Stroke(250, 250, 250, 250);
            host.Ui(delegate { host.Canvas.DeleteShape(); });
            Assert.Empty(PreseHost.Shapes(host.Canvas));
        }

        [Fact]
        public void RubberBand_SelectsTheShapesFullyInside_WhichThenMoveTogether()
        {
            host.Tap("shape_rect");
            host.Stroke(100, 100, 150, 150);
            host.Tap("shape_rect");
            host.Stroke(200, 100, 250, 150);
            host.Tap("shape_rect");
            host.Stroke(400, 100, 500, 150);
            host.Tap("select");
            host.Stroke(50, 50, 300, 200);
            host.Stroke(120, 120, 170, 170);
            List<ZShape> shapes = PreseHost.Shapes(host.Canvas);
            Assert.InRange(shapes[0].GetRectangle().X, 148, 152);
            Assert.InRange(shapes[1].GetRectangle().X, 248, 252);
            Assert.InRange(shapes[2].GetRectangle().X, 398, 402);
        }

        [Fact]
        public void Rotate_TheRotateHandleTurnsTheShapeTowardsThePen()
        {
            host.Tap("shape_rect");
            host.Stroke(100, 100, 300, 300);
            host.Tap("select");
            host.Stroke(200, 200, 200, 200);
            // The rotate handle is 25 above the centre; dragging it right of the centre turns it 90 degrees.
            host.Stroke(200, 175, 300, 200);
            Assert.InRange(Assert.Single(PreseHost.Shapes(host.Canvas)).rotation, 88, 92);
        }

        [Fact]
        public void Eraser_DeletesTheStrokeUnderThePen_UndoBringsItBack()
        {
            host.Stroke(50, 50, 300, 150);
            host.Stroke(50, 300, 300, 400);
            host.Tap("eraser");
            host.Stroke(100, 70, 120, 80);
            Assert.Single(PreseHost.Shapes(host.Canvas));
            host.Tap("undo");
            Assert.Equal(2, PreseHost.Shapes(host.Canvas).Count);
        }

        [Fact]
        public void UndoRedo_NewStrokeAfterUndoDropsTheRedoHistory()
        {
            host.Stroke(50, 50, 300, 50);
            host.Tap("undo");
            Assert.Empty(PreseHost.Shapes(host.Canvas));
            host.Tap("redo");
            Assert.Single(PreseHost.Shapes(host.Canvas));
            host.Tap("undo");
            host.Stroke(50, 100, 300, 100);
            host.Ui(delegate { Assert.False(host.Canvas.RedoEnabled()); });
            host.Tap("redo");
            Assert.Single(PreseHost.Shapes(host.Canvas));
        }

        [Fact]
        public void DustBox_ClearPageAndClearAll_AfterConfirmation()
        {
            host.Stroke(50, 50, 300, 50);
            host.Tap("newpage");
            host.Stroke(50, 50, 300, 50);
            host.Tap("dust_clear_page");
            Assert.Empty(PreseHost.Shapes(host.Canvas));
            Assert.Single(PreseHost.Shapes(host.Form.canvasView.CanvasList[0]));
            host.Tap("dust_clear_all");
            Assert.Empty(PreseHost.Shapes(host.Form.canvasView.CanvasList[0]));
        }

        [Fact]
        public void ZoomWorker_WithoutAResult_LeavesThePageAsItWas()
        {
            // The worker ends without a result when the page's original image is missing.
            host.Ui(delegate
            {
                typeof(ZCanvas).GetMethod("bgMakeImageWorker_RunWorkerCompleted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(host.Canvas, new object[] { null, new System.ComponentModel.RunWorkerCompletedEventArgs(null, null, false) });
            });
            Assert.NotNull(host.Canvas.BackgroundImage);
        }

        [Fact]
        public void NewPage_BlankPageAtTheFirstFreeAddress_RemoteDeleteRemovesIt()
        {
            host.Tap("newpage");
            Assert.Equal(2, host.Form.canvasView.CanvasList.Count);
            Assert.Equal("264.0.6.9", host.Canvas.PageName);
            using (Bitmap page = new Bitmap(host.Canvas.OrgImagePath))
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(10, 10).ToArgb());
            host.Tap("dust_delete_page");
            Assert.Equal(1, host.Form.canvasView.CanvasList.Count);
            Assert.False(ZCanvasProperties.newPages["264.0.6.9"]);
        }

        [Fact]
        public void Paging_NextPrevJustBefore_AndPageSyncFollowsThePen()
        {
            host.Tap("newpage");
            host.Tap("prevpage");
            Assert.Equal(0, host.Form.canvasView.SelectedCanvasIndex);
            host.Tap("nextpage");
            Assert.Equal(1, host.Form.canvasView.SelectedCanvasIndex);
            host.Tap("justbeforepage");
            Assert.Equal(0, host.Form.canvasView.SelectedCanvasIndex);
            host.Ui(delegate { Assert.True(host.Form.toolBox.NextPageButton.Enabled); Assert.False(host.Form.toolBox.PrevPageButton.Enabled); });

            host.Stroke("264.0.6.9", new Point(500, 500), new Point(2000, 500));
            Assert.Equal(1, host.Form.canvasView.SelectedCanvasIndex);
            host.Tap("set_pagesynchro");
            host.Stroke(PreseHost.PAGE, new Point(500, 500), new Point(2000, 500));
            Assert.Equal(1, host.Form.canvasView.SelectedCanvasIndex);
            Assert.Single(PreseHost.Shapes(host.Form.canvasView.CanvasList[0]));
            host.Tap("set_pagesynchro");
        }

        [Fact]
        public void HandMode_ATapOnAFittingPageTurnsToTheNextPage()
        {
            host.Tap("newpage");
            host.Tap("prevpage");
            host.Tap("prese");
            Assert.IsType<ZCanvasStatePrese>(ZCanvasProperties.CanvasState);
            host.Stroke(100, 100, 100, 100);
            Assert.Equal(1, host.Form.canvasView.SelectedCanvasIndex);
            Assert.Empty(PreseHost.Shapes(host.Form.canvasView.CanvasList[0]));
        }

        [Fact]
        public void Zoom_MagnifyAndReduce_StopsAt100Percent()
        {
            // A page ignores a zoom while it is still rescaling its background, so the taps wait for it.
            List<float> zooms = new List<float>();
            foreach (string button in new[] { "reduce", "magnify", "reduce" })
            {
                Thread.Sleep(1500);
                host.Tap(button);
                zooms.Add(host.Form.canvasView.Zoom);
            }
            Assert.Equal(new[] { 1f, 1.5f, 1f }, zooms);
        }

        [Fact]
        public void PageSet_SaveAndOpen_KeepsPagesInAddressOrderAndTheirShapes()
        {
            host.Tap("newpage");
            host.Stroke(50, 50, 300, 50);
            string ppg = Path.Combine(Path.GetTempPath(), "prese_test.ppg");
            host.Ui(delegate { Assert.True(host.Form.SavePageSet(ppg)); });
            host.OpenBlank();
            Assert.Null(host.Form.PageSetPath);
            host.Ui(delegate { Assert.True(host.Form.OpenFile(ppg)); });
            Assert.Equal(new[] { PreseHost.PAGE, "264.0.6.9" }, new[] { host.Form.canvasView.CanvasList[0].PageName, host.Form.canvasView.CanvasList[1].PageName });
            Assert.IsType<ZPen>(Assert.Single(PreseHost.Shapes(host.Form.canvasView.CanvasList[1])));
            File.Delete(ppg);
        }

        [Fact]
        public void FailedOpen_AfterNo_TheChangesStillAskToBeSaved()
        {
            host.Stroke(50, 50, 300, 200);
            string bogus = Path.Combine(Path.GetTempPath(), "prese_bogus.ppg");
            File.WriteAllText(bogus, "not a page set");
            int ret = 0;
            host.Answer = DialogResult.No;
            host.Ui(delegate { host.Form.AppSelected(bogus, IntPtr.Zero); });
            host.Answer = DialogResult.Cancel;
            host.Ui(delegate { ret = host.Form.AppSaved(); });
            host.Answer = DialogResult.OK;
            File.Delete(bogus);
            Assert.Equal(CommonProperties.REMOTING_RET_CANCEL, ret);
        }

        [Fact]
        public void SavePageImages_BurnTheStrokesIntoNumberedFiles()
        {
            host.Tap("newpage");
            host.Tap("marker");
            host.Stroke(100, 100, 300, 100);
            string png = Path.Combine(Path.GetTempPath(), "prese_img.png");
            host.Ui(delegate { host.Form.SaveAllImages(png); });
            string second = Path.Combine(Path.GetTempPath(), "prese_img_002.png");
            using (Bitmap saved = new Bitmap(second))
            {
                int x = (int)(200 * saved.Width / host.Canvas.Width100per), y = (int)(100 * saved.Height / host.Canvas.Height100per);
                Assert.NotEqual(Color.White.ToArgb(), saved.GetPixel(x, y).ToArgb());
            }
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "prese_img_001.png")));
            File.Delete(second);
        }

        [Fact]
        public void DocumentCamera_ImageFileBecomesAPaddedPageAtTheFirstCameraAddress()
        {
            string image = Path.Combine(Path.GetTempPath(), "prese_camera.png");
            using (Bitmap b = new Bitmap(100, 100)) b.Save(image);
            host.Ui(delegate { host.Form.DocCameraPage(image); });
            Assert.Equal("264.0.17.1", host.Canvas.PageName);
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            using (Bitmap page = new Bitmap(host.Canvas.OrgImagePath))
                Assert.Equal((float)screen.Width / screen.Height, (float)page.Width / page.Height, 2);
        }

        [Fact]
        public void Print_EachPageWithItsShapes_ThenNoMorePages()
        {
            host.Tap("marker");
            host.Stroke(0, 0, host.Canvas.Width100per, host.Canvas.Height100per);
            host.Tap("newpage");
            using (Bitmap sheet = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(sheet))
            {
                // The page fills the printable area (the bitmap), not a margin-sized corner of it.
                PrintPageEventArgs first = new PrintPageEventArgs(g, new Rectangle(50, 50, 300, 200), new Rectangle(0, 0, 400, 300), null);
                host.Ui(delegate { host.Form.printDocument_PrintPage(null, first); });
                Assert.True(first.HasMorePages);
                Assert.NotEqual(Color.White.ToArgb(), sheet.GetPixel(200, 150).ToArgb());
                Assert.NotEqual(0, sheet.GetPixel(350, 150).A);
                PrintPageEventArgs second = new PrintPageEventArgs(g, new Rectangle(0, 0, 400, 300), new Rectangle(0, 0, 400, 300), null);
                host.Ui(delegate { host.Form.printDocument_PrintPage(null, second); });
                Assert.False(second.HasMorePages);
            }
        }

        [Fact]
        public void PastedAndDiagramImages_BecomeImageShapes()
        {
            string image = Path.Combine(Path.GetTempPath(), "prese_paste.png");
            using (Bitmap b = new Bitmap(40, 30)) b.Save(image);
            host.Ui(delegate { host.Canvas.PasteShape(image); });
            host.Ui(delegate { host.Form.toolBox.d_Actions_ActionDiagramEvent(Path.Combine("1.0.0.0", "Diagram.png"), EventArgs.Empty); });
            host.Stroke(300, 300, 300, 300);
            List<ZShape> shapes = PreseHost.Shapes(host.Canvas);
            Assert.Equal(2, shapes.Count);
            Assert.All(shapes, s => Assert.IsType<ZImageRectangle>(s));
        }

        [Fact]
        public void DiagramSheet_ATapInItsAreaThenOnThePagePlacesTheDiagram_ATapOutsideDoesNothing()
        {
            // Diagram.pad's user area: left 40, top 60, 240 x 160, in pen units of 8.
            Action<int, int> tapSheet = (x, y) => { host.Form.penListener_PenDownEvent("P1", "264.0.7.1", x, y); host.Form.penListener_PenUpEvent("P1", "264.0.7.1", x, y); };
            tapSheet(100, 100);
            host.Stroke(300, 300, 300, 300);
            Assert.Empty(PreseHost.Shapes(host.Canvas).OfType<ZImageRectangle>());
            tapSheet(1280, 1120);
            host.Stroke(300, 300, 300, 300);
            Assert.Single(PreseHost.Shapes(host.Canvas).OfType<ZImageRectangle>());
        }

        [Fact]
        public void PenVisibility_HidingAPenHidesItsStrokesOnly()
        {
            host.Stroke(100, 100, 300, 100);
            host.Form.penListener_PenDownEvent("P2", PreseHost.PAGE, 500, 500);
            host.Form.penListener_PenUpEvent("P2", PreseHost.PAGE, 900, 900);
            ZCanvasPropertiesPen pen = ZCanvasProperties.getPen("P1");
            pen.Visible = false;
            host.Ui(delegate { host.Canvas.PenVisibleChenged(pen); });
            pen.Visible = true;
            Assert.Equal(new[] { false, true }, PreseHost.Shapes(host.Canvas).ConvertAll(shape => shape.Visible).ToArray());
            host.Ui(delegate { host.Canvas.PenVisibleChenged(pen); });
        }

        [Fact]
        public void Palette_LayoutChange_AndDragByItsTitlePanel()
        {
            ToolBox box = host.Form.toolBox;
            Point grip = Point.Empty, before = Point.Empty;
            host.Ui(delegate
            {
                box.btnFormTypeChange_Click(FormType.ControlType.horizontal1col);
                Assert.True(box.Width > box.Height);
                box.btnFormTypeChange_Click(FormType.ControlType.Horizontal_1_2pattern);
                Assert.True(box.Height > box.Width);
                before = box.Location;
                grip = box.PointToScreen(new Point(10, 10));
            });
            // A real mouse drag on the title panel (X test events through the user32 stand-in).
            EmulationCtrl.MouseMove(grip.X, grip.Y);
            EmulationCtrl.LButtonDown(grip.X, grip.Y);
            for (int i = 1; i <= 5; i++) { Thread.Sleep(100); EmulationCtrl.MouseMove(grip.X + 20 * i, grip.Y + 10 * i); }
            EmulationCtrl.LButtonUp(grip.X + 100, grip.Y + 50);
            Thread.Sleep(500);
            host.Ui(delegate
            {
                Assert.Equal(new Point(before.X + 100, before.Y + 50), box.Location);
                Assert.Equal(box.Location, box.FormVLocation);
            });
        }

        [Fact]
        public void DiagramConfiguration_ShippedFolderIsRead()
        {
            DiagramSettings settings = host.Form.DiagramSettingsList["1.0.0.0"];
            Assert.Equal("Presentation", settings.TargetApps.name);
            Assert.Single(settings.UserArea.GetPages());
        }

        [Fact]
        public void ShapeCompare_ByPenThenCreationOrder()
        {
            ZRectangle a = new ZRectangle(0, 0, 1, 1, 1, "p") { penID = "B", shapeIndex = 1 };
            ZRectangle b = new ZRectangle(0, 0, 1, 1, 1, "p") { penID = "A", shapeIndex = 3 };
            ZRectangle c = new ZRectangle(0, 0, 1, 1, 1, "p") { penID = "A", shapeIndex = 2 };
            List<ZShape> list = new List<ZShape> { a, b, c };
            list.Sort(ZShapeCompare.CompareByPen);
            Assert.Equal(new ZShape[] { c, b, a }, list);
        }
    }

    public sealed class PreseHostFixture : IDisposable
    {
        public PreseHost Host = new PreseHost();

        public void Dispose()
        {
            Host.Dispose();
        }
    }
}
