#if USE_FORM
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using calrivex.OpenSTAGE.Common;
using System.Windows.Forms;
using calrivex.TextHelper;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class ZCanvasProperties
    {
        private const string NEWPAGENAME = "264.0.6.";
        public static bool isPageSynchro = true;
        public static int NEWPAGESTART = 9;
        public static int NEWPAGEEND = 28;
        public static Dictionary<string, bool> newPages = new Dictionary<string, bool>();
        public static Dictionary<string, bool> docCameraPages = new Dictionary<string, bool>();

        private static string INI_VERSION = "1.0";
        private static string MSG_SEC_INFO = "INFO";
        private static string MSG_SEC_MODE = "MODE";
        private static string MSG_SEC_PEN = "PEN";
        private static string MSG_SEC_MARKER = "MARKER";
        private static string MSG_SEC_SHAPES = "SHAPES";
        public static string MSG_KEY_COLOR = "Color";
        public static string MSG_KEY_WIDTH = "Width";
        public static string MSG_KEY_TYPE = "Type";
        public static string MSG_KEY_VERSION = "Version";
        private static string[] Sections = { MSG_SEC_INFO, MSG_SEC_MODE, MSG_SEC_PEN, MSG_SEC_MARKER, MSG_SEC_SHAPES };
        
        public static int offsetX = 0;
        public static int offsetY = 0;
        
        public static string SAMPLEPPG_PATH = null;
        public static string SAMPLEPPG_COPY_PATH = null;
        public static string APPSETTINGEXE_PATH = null;
        public static string PRESEINI_PATH = null;
        public static string DIAGRAM_XML_DIR = null;
        public static string WORK_DIR = null;
        public static string WORKFORIMG_DIR = null;
        public static bool IsUpdate = false;

        public static string MOUSENAME = null;
        private static ZCanvasState prevState = null;
        public static ZCanvasState PrevState { get { return prevState; } }

        public static int strokeZoom = 100;
        // 얜 펜을 기억한다.
        public static Dictionary<string, ZCanvasPropertiesPen> pens = new Dictionary<string, ZCanvasPropertiesPen>();

        private static ZCanvasPropertiesPen currentPen = null;
        public static ZCanvasPropertiesPen getCurrentPen()
        {
            return currentPen;
        }
        public static IntPtr coreHandle = IntPtr.Zero;
        private static float baseZoom = 1.0f;
        public static float BaseZoom
        {
            get
            {
                return baseZoom;
            }
            set
            {
                if (0 == value)
                {
                    baseZoom = 0;
                    return;
                }
                if (value > 0 && value <= 3.0f)
                {
                    baseZoom = value;
                }
            }
        }

        // 줌은 6개
        // 50%, 75%, 100%, 150%, 200%, 300%
        public static float[] zoomList = { 0.5f, 0.75f, 1.0f, 1.50f, 2.0f, 3.0f };
        // 전자칠판용 너비
        public static float[] widthList = { 1f, 3.0f, 6.0f, 10.0f, 18.0f };
        // 펜 색상은 5개
        // 빨강, 파랑, 검정, 노랑, 사용자색상
        public static Color USERCOLOR = Color.Green;
        // 셈플 또는 펜을 먼저 그리고 선택하면 해당 컬러를 선택해서 그린다.
        // 여기서 펜 또는 셈플을 선택한 상태로 다른 색상을 선택하면 여기가 바뀐다.
        public enum DefaultSelectedButtonMode : int
        {
            Presentation = 0,
            Pen,
            Marker
        }

        public static ZCanvasProperties.DefaultSelectedButtonMode DEFAULT_BUTTONMODE = ZCanvasProperties.DefaultSelectedButtonMode.Pen;
        public static Color DEFAULT_PENCOLOR = Color.Red;
        public static Color DEFAULT_MARKERCOLOR = Color.Yellow;
        public static Color DEFAULT_SHAPECOLOR = Color.Black;

        public static float DEFAULT_PENWIDTH = 3;
        public static float DEFAULT_MARKERWIDTH = 10;
        public static float DEFAULT_SHAPEWIDTH = 3;

        public static int FillType = 0;
        public static HatchStyle FillHatchStyle = HatchStyle.Horizontal;
        public static bool TransparencyHatchStyle = true;

        public static LineCap starCap = LineCap.Flat;
        public static LineCap endCap = LineCap.Flat;

        private static List<Color> defColors = new List<Color>();
        private static Dictionary<Color, Cursor> penCursors = new Dictionary<Color, Cursor>();
        private static Dictionary<Color, Cursor> markCursors = new Dictionary<Color, Cursor>();
        private static Dictionary<Color, Cursor> shapeCursors = new Dictionary<Color, Cursor>();
        public static Cursor preseCorsor = Cursors.Default;
        public static Cursor eraserCorsor = Cursors.Default;
        public static Cursor prevCorsor = Cursors.Default;

        static ZCanvasProperties()
        {
            string assemblyPath = Assembly.GetCallingAssembly().Location;
            string assemblyDir = Path.GetDirectoryName(assemblyPath);
            string userDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            userDir = Path.Combine(userDir, CommonProperties.APPNAME);
            SAMPLEPPG_PATH = Path.Combine(assemblyDir, "Blanksheet.ppg");
            SAMPLEPPG_COPY_PATH = Path.Combine(userDir, "TemplatePPG", "Blanksheet.ppg");
            APPSETTINGEXE_PATH = Path.Combine(assemblyDir, "AppSetting.exe");
            PRESEINI_PATH = Path.Combine(userDir, "Presentation.ini");
            DIAGRAM_XML_DIR = Path.Combine(userDir, "Diagram");
            string srcIniPath = Path.Combine(assemblyDir, "Presentation.ini");
            presenIniCopy(srcIniPath);
            defaultPenInit();
            createCursors();
            MOUSENAME = MessageProperties.GetMessage(MessageProperties.MSG_KEYMOUSE_NAME);
            setCurrentPen(MOUSENAME);
            newPagesInit();
        }

        private static void presenIniCopy(string srcPath)
        {
            try
            {
                if (!File.Exists(srcPath))
                    return;
                if (!File.Exists(PRESEINI_PATH))
                {
                    string iniDir = Path.GetDirectoryName(PRESEINI_PATH);
                    if (!Directory.Exists(iniDir))
                        Directory.CreateDirectory(iniDir);
                    File.Copy(srcPath, PRESEINI_PATH, true);
                }
                else
                {
                    calrivex.TextHelper.TextHelper.ReadIniFile(PRESEINI_PATH, Sections);
                    string errMsg = "";
                    string version = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_INFO, MSG_KEY_VERSION);
                    if (string.IsNullOrEmpty(version) || !version.Trim().Equals(INI_VERSION))
                    {
                        string oldPath = PRESEINI_PATH + ".old";
                        if (File.Exists(oldPath))
                        {
                            if (Functions.SetFileAttributesNORMAL(oldPath, ref errMsg))
                                File.Delete(oldPath);
                            else
                                throw new Exception(errMsg);
                        }
                        File.Move(PRESEINI_PATH, oldPath);
                        File.Copy(srcPath, PRESEINI_PATH, true);
                        if (!Functions.SetFileAttributesNORMAL(PRESEINI_PATH, ref errMsg))
                            throw new Exception(errMsg);
                    }
                }
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, "I failed to copy the presen ini file. [" + PRESEINI_PATH + "] " + e.Message);
            }
        }

        private static void defaultPenInit()
        {
            try
            {
                if (!File.Exists(PRESEINI_PATH))
                    return;
                Dictionary<string, DefaultSelectedButtonMode> modes = new Dictionary<string, DefaultSelectedButtonMode>();
                modes.Add("presentation", DefaultSelectedButtonMode.Presentation);
                modes.Add("pen", DefaultSelectedButtonMode.Pen);
                modes.Add("marker", DefaultSelectedButtonMode.Marker);

                Dictionary<string, Color> colors = new Dictionary<string, Color>();
                colors.Add(Color.Red.Name.ToLower(), Color.Red);
                colors.Add(Color.Blue.Name.ToLower(), Color.Blue);
                colors.Add(Color.Black.Name.ToLower(), Color.Black);
                colors.Add(Color.Yellow.Name.ToLower(), Color.Yellow);

                Dictionary<string, float> widths = new Dictionary<string, float>();
                widths.Add("extrathin", widthList[0]);
                widths.Add("thin", widthList[1]);
                widths.Add("normal", widthList[2]);
                widths.Add("bold", widthList[3]);
                widths.Add("extrabold", widthList[4]);

                calrivex.TextHelper.TextHelper.ReadIniFile(PRESEINI_PATH, Sections);
                string modeType = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_MODE, MSG_KEY_TYPE);
                string penColor = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_PEN, MSG_KEY_COLOR);
                string markerColor = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_MARKER, MSG_KEY_COLOR);
                string shapeColor = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_SHAPES, MSG_KEY_COLOR);
                string penWidth = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_PEN, MSG_KEY_WIDTH);
                string markerWidth = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_MARKER, MSG_KEY_WIDTH);
                string shapeWidth = calrivex.TextHelper.TextHelper.GetText(MSG_SEC_SHAPES, MSG_KEY_WIDTH);

                if (!string.IsNullOrEmpty(modeType) && modes.ContainsKey(modeType.Trim().ToLower()))
                    DEFAULT_BUTTONMODE = modes[modeType.Trim().ToLower()];
                if (!string.IsNullOrEmpty(penColor) && colors.ContainsKey(penColor.Trim().ToLower()))
                    DEFAULT_PENCOLOR = colors[penColor.Trim().ToLower()];
                if (!string.IsNullOrEmpty(markerColor) && colors.ContainsKey(markerColor.Trim().ToLower()))
                    DEFAULT_MARKERCOLOR = colors[markerColor.Trim().ToLower()];
                if (!string.IsNullOrEmpty(shapeColor) && colors.ContainsKey(shapeColor.Trim().ToLower()))
                    DEFAULT_SHAPECOLOR = colors[shapeColor.Trim().ToLower()];
                if (!string.IsNullOrEmpty(penWidth) && widths.ContainsKey(penWidth.Trim().ToLower()))
                    DEFAULT_PENWIDTH = widths[penWidth.Trim().ToLower()];
                if (!string.IsNullOrEmpty(markerWidth) && widths.ContainsKey(markerWidth.Trim().ToLower()))
                    DEFAULT_MARKERWIDTH = widths[markerWidth.Trim().ToLower()];
                if (!string.IsNullOrEmpty(shapeWidth) && widths.ContainsKey(shapeWidth.Trim().ToLower()))
                    DEFAULT_SHAPEWIDTH = widths[shapeWidth.Trim().ToLower()];
            }
            catch (Exception e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PREFILE_READ) + e.Message);
            }
        }

        private static void createCursors()
        {
            defColors.Add(Color.Red);
            defColors.Add(Color.Blue);
            defColors.Add(Color.Yellow);
            defColors.Add(Color.White);
            defColors.Add(Color.Black);

            foreach (Color c in defColors)
            {
                penCursors.Add(c, createPenCorsor(c));
            }
            penCursors.Add(USERCOLOR, createPenCorsor(USERCOLOR));

            foreach (Color c in defColors)
            {
                markCursors.Add(c, createMarkCorsor(c));
            }
            markCursors.Add(USERCOLOR, createMarkCorsor(USERCOLOR));

            foreach (Color c in defColors)
            {
                shapeCursors.Add(c, createShapeCorsor(c));
            }
            shapeCursors.Add(USERCOLOR, createShapeCorsor(USERCOLOR));

            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Cursor));
                preseCorsor = (Cursor)converter.ConvertFrom(calrivex.OpenSTAGEAppPreseControl.Properties.Resources.black_mouse);
                eraserCorsor = (Cursor)converter.ConvertFrom(calrivex.OpenSTAGEAppPreseControl.Properties.Resources.eraser1);
            }
            catch (Exception )
            {
            }
        }

        private static Cursor createPenCorsor(Color c)
        {
            try
            {
                using (Bitmap bmp = new Bitmap(4, 4))
                {
                    using (Graphics renderer = Graphics.FromImage(bmp))
                    using (SolidBrush brush = new SolidBrush(c))
                        renderer.FillEllipse(brush, 0, 0, bmp.Width, bmp.Height);
                    return ZCreateCursor.CreateCursor(bmp, bmp.Width / 2, bmp.Height / 2);
                }
            }
            catch (Exception )
            {
                return Cursors.Default;
            }
        }

        private static Cursor createMarkCorsor(Color c)
        {
            try
            {
                using (Bitmap bmp = new Bitmap(6, 6))
                {
                    using (Graphics renderer = Graphics.FromImage(bmp))
                    using (SolidBrush brush = new SolidBrush(c))
                        renderer.FillRectangle(brush, 0, 0, bmp.Width, bmp.Height);
                    return ZCreateCursor.CreateCursor(bmp, bmp.Width / 2, bmp.Height / 2);
                }
            }
            catch (Exception )
            {
                return Cursors.Default;
            }
        }
        private static Cursor createShapeCorsor(Color c)
        {
            try
            {
                using (Bitmap bmp = new Bitmap(Cursors.Cross.Size.Width / 2, Cursors.Cross.Size.Height / 2))
                {
                    using (Graphics renderer = Graphics.FromImage(bmp))
                    using (Pen pen = new Pen(c, 1))
                    {
                        renderer.DrawLine(pen, 0, bmp.Height / 2, bmp.Width, bmp.Height / 2);
                        renderer.DrawLine(pen, bmp.Width / 2, 0, bmp.Width / 2, bmp.Height);
                    }
                    return ZCreateCursor.CreateCursor(bmp, bmp.Width / 2, bmp.Height / 2);
                }
            }
            catch (Exception )
            {
                return Cursors.Default;
            }
        }

        public static void Dispose()
        {
            try
            {
                foreach (Cursor c in penCursors.Values)
                {
                    if (IntPtr.Zero != c.Handle)
                        ZCreateCursor.DestroyIcon(c.Handle);
                    c.Dispose();
                }
                foreach (Cursor c in markCursors.Values)
                {
                    if (IntPtr.Zero != c.Handle)
                        ZCreateCursor.DestroyIcon(c.Handle);
                    c.Dispose();
                }
                foreach (Cursor c in shapeCursors.Values)
                {
                    if (IntPtr.Zero != c.Handle)
                        ZCreateCursor.DestroyIcon(c.Handle);
                    c.Dispose();
                }
                if (IntPtr.Zero != preseCorsor.Handle)
                    ZCreateCursor.DestroyIcon(preseCorsor.Handle);
                preseCorsor.Dispose();
                if (IntPtr.Zero != eraserCorsor.Handle)
                    ZCreateCursor.DestroyIcon(eraserCorsor.Handle);
                eraserCorsor.Dispose();
                prevCorsor.Dispose();
            }
            catch { }
        }

        public static string CurrentPage = null;
        public static void newPagesInit()
        {
            newPages.Clear();
            for (int i = NEWPAGESTART; i <= NEWPAGEEND; i++)
                newPages.Add(NEWPAGENAME + i.ToString(), false);

            docCameraPages.Clear();
            int pageTh = 17, subPageTh = 1;
            for (int i = 1; i <= 50; i++)
            {
                docCameraPages.Add("264.0." + pageTh + "." + subPageTh, false);
                if (subPageTh == 31)
                {
                    pageTh++;
                    subPageTh = 0;
                }
                else
                    subPageTh++;
            }
        }

        public static string getDocCameraPageAddr()
        {
            foreach (KeyValuePair<string, bool> kvp in docCameraPages)
            {
                if (!kvp.Value)
                {
                    return kvp.Key;
                }
            }
            return null;
        }

        public static bool isNewPage(string pageAddr)
        {
           for (int i = NEWPAGESTART; i <= NEWPAGEEND; i++)
                if (pageAddr.Equals(NEWPAGENAME + i.ToString()))
                    return true;
           return false;
        }

        public static bool isStudentPage(string pageAddr)
        {
            string[] range = pageAddr.Split('.');
            if (!range[0].Equals("264")
                    || !range[1].Equals("0")
                    || int.Parse(range[2]) < 19
                    || int.Parse(range[2]) > 25
                    || pageAddr.Equals("264.0.19.0")
                    || (range[2].Equals("25") && int.Parse(range[3]) > 8)
                    )
                return false;
            return true;
        }

        public static Cursor getPenCursor()
        {
            if (penCursors.ContainsKey(pens[MOUSENAME].PenColor))
                return penCursors[pens[MOUSENAME].PenColor];
            return Cursors.Default;
        }
        public static Cursor getMarkCursor()
        {
            if (markCursors.ContainsKey(pens[MOUSENAME].MarkerColor))
                return markCursors[pens[MOUSENAME].MarkerColor];
            return Cursors.Default;
        }
        public static Cursor getShapeCursor()
        {
            if (shapeCursors.ContainsKey(pens[MOUSENAME].ShapeColor))
                return shapeCursors[pens[MOUSENAME].ShapeColor];
            return Cursors.Default;
        }
        public static Cursor changedPenUserColor(Color c)
        {
            if (penCursors.ContainsKey(c))
                return penCursors[c];
            Color del = USERCOLOR;
            foreach (Color ck in penCursors.Keys)
            {
                if (!defColors.Contains(ck))
                {
                    del = ck;
                    break;
                }
            }
            if (!penCursors.ContainsKey(del))
                return Cursors.Default;
            if (IntPtr.Zero != penCursors[del].Handle)
                ZCreateCursor.DestroyIcon(penCursors[del].Handle);
            penCursors[del].Dispose();
            penCursors.Remove(del);
            penCursors.Add(c, createPenCorsor(c));
            return penCursors[c];
        }
        public static Cursor changedMarkUserColor(Color c)
        {
            if (markCursors.ContainsKey(c))
                return markCursors[c];
            Color del = USERCOLOR;
            foreach (Color ck in markCursors.Keys)
            {
                if (!defColors.Contains(ck))
                {
                    del = ck;
                    break;
                }
            }
            if (!markCursors.ContainsKey(del))
                return Cursors.Default;
            if (IntPtr.Zero != markCursors[del].Handle)
                ZCreateCursor.DestroyIcon(markCursors[del].Handle);
            markCursors[del].Dispose();
            markCursors.Remove(del);
            markCursors.Add(c, createMarkCorsor(c));
            return markCursors[c];
        }
        public static Cursor changedShapeUserColor(Color c)
        {
            if (shapeCursors.ContainsKey(c))
                return shapeCursors[c];
            Color del = USERCOLOR;
            foreach (Color ck in shapeCursors.Keys)
            {
                if (!defColors.Contains(ck))
                {
                    del = ck;
                    break;
                }
            }
            if (!shapeCursors.ContainsKey(del))
                return Cursors.Default;
            if (IntPtr.Zero != shapeCursors[del].Handle)
                ZCreateCursor.DestroyIcon(shapeCursors[del].Handle);
            shapeCursors[del].Dispose();
            shapeCursors.Remove(del);
            shapeCursors.Add(c, createShapeCorsor(c));
            return shapeCursors[c];
        }


        private static ZCanvasState canvasState = null;
        public static ZCanvasState CanvasState
        {
            get { return canvasState; }
            set
            {
                if(!(CanvasState is ZCanvasStateCircle)
                    && !(CanvasState is ZCanvasStateLine) 
                    && !(CanvasState is ZCanvasStateRectangle)
                    && !(CanvasState is ZCanvasStateTriangle) 
                    && !(CanvasState is ZCanvasStateArrowLine) 
                    && !(CanvasState is ZCanvasStateDiagram))   
                    prevState = canvasState;
                canvasState = value;
            }
        }

        public static void setCurrentPen(string penID)
        {
            if (pens.ContainsKey(penID))
                currentPen = pens[penID];
            else
            {
                currentPen = new ZCanvasPropertiesPen(penID, true);
                pens.Add(penID, currentPen);
            }
        }

        public static ZCanvasPropertiesPen getPen(string penID)
        {
            if (!pens.ContainsKey(penID))
                pens.Add(penID, new ZCanvasPropertiesPen(penID, true));
            return pens[penID];
        }

        public ZCanvasProperties()
        { //없으면 참조 오류
        }


        // 투명도를 조정하려는 색상과 투명도 수치가 전달된다.
        // 수치는 0~255. 0은 투명, 255는 불투명이다.
        // 예시) ZCanvasPropertis.Trasparency(Color.Green, 0)
        //      색상가지고 투명도 조정하는 함수
        public static Color Trasparency(Color c, int v)
        {
            if (v < 0)
                v = 0;
            if (v > 255)
                v = 255;
            return Color.FromArgb(v, c);
        }

        public static void restartStopwatch(string strName)
        {
        }

    }
}
#endif
