/*
 * Keeps the overlay's shared drawing settings in static state, which the type initializer builds
 * once in a fixed order. It makes sure a per-user DesktopDrawing.ini exists and matches
 * INI_VERSION, then reads the default mode, colours and widths from it. It then builds the colour
 * cursors, registers the mouse pen and fills the page-address tables. After that, the public
 * static methods read and change the pen entries in pens, the cursor caches and capturePages for
 * the whole process. The cursor getters index the pen stored under MOUSENAME, so that entry must
 * exist before any of them is called, and the static constructor guarantees it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using calrivex.OpenSTAGE.Common;
using calrivex.TextHelper;
using Microsoft.Win32;
using System.Windows.Forms;

namespace calrivex.DesktopAdapter
{
    /// <summary>
    /// Holds only static members, so every caller shares the same settings, caches and page tables.
    /// </summary>
    public class ZCanvasProperties
    {
        /// <summary>
        /// 아이콘 표시모드에 대한 기본값
        /// </summary>
        public enum DefaultIconMode
        {
            /// <summary>
            /// 펜이 표시모드가 됩니다.
            /// </summary>
            Pen,
            /// <summary>
            /// 형광펜이 표시모드가 됩니다.
            /// </summary>
            Marker,
        }

        //새 페이지(저장 때 사용)(264.0.6.9~264.0.6.28)
        public const string SHELFNAME = "264.0.";
        /// <summary>
        /// Prefix for the newPages entries; newPagesInit appends each number from NEWPAGESTART to
        /// NEWPAGEEND to it.
        /// </summary>
        private const string NEWBOOKNAME = "264.0.6.";
        public static int CAPTUREMAXPAGE = 50;
        public static int NEWPAGESTART = 9;
        public static int NEWPAGEEND = 28;
        /// <summary>
        /// Maps each capture address to the time it was last used. DateTime.MinValue marks a free
        /// slot, and getUnusedPageAddr hands out free slots first.
        /// </summary>
        public static Dictionary<string, DateTime> capturePages = new Dictionary<string, DateTime>();
        public static List<string> newPages = new List<string>();
        public static List<string> docCameraPages = new List<string>();//화상실물기 용지
        /// <summary>
        /// Compared with the trimmed INFO/Version value of the local INI. Any other value, or no
        /// value, makes desktopIniCopy replace the local file.
        /// </summary>
        private static string INI_VERSION = "1.0";

        private static string MSG_SEC_INFO = "INFO";
        private static string MSG_SEC_MODE = "MODE";
        public static string MSG_KEY_TYPE = "Type";
        private static string MSG_SEC_PEN = "PEN";
        private static string MSG_SEC_MARKER = "MARKER";
        private static string MSG_SEC_SHAPES = "SHAPES";
        public static string MSG_KEY_COLOR = "Color";
        public static string MSG_KEY_WIDTH = "Width";
        public static string MSG_KEY_VERSION = "Version";

        /// <summary>
        /// Passed to every ReadIniFile call here, and covers each section that the GetText calls
        /// below read from.
        /// </summary>
        private static string[] Sections = new string[]{
            MSG_SEC_INFO
,			MSG_SEC_MODE
,			MSG_SEC_PEN
,			MSG_SEC_MARKER
,			MSG_SEC_SHAPES};

        //패스관련.
        //설정 파일 경로.
        public static string APPSETTINGS_PATH = null;
        //데스크톱 기본 설정 파일 경로
        public static string DESKTOPINI_PATH = null;
        //응용프로그램 작업 경로.
        public static string WORK_DIR = null;
        //응용프로그램 이미지 작업 경로.
        public static string WORKFORIMG_DIR = null;
        public static bool IsUpdate = false;

        public static string MOUSENAME = null;

        // 글자 크기 참조용
        public static int strokeZoom = 100;

        /// <summary>
        /// Per-pen settings keyed by pen ID. setCurrentPen and getPen add an entry the first time
        /// an ID is seen, and the mouse pen is stored under MOUSENAME.
        /// </summary>
        public static Dictionary<string, ZCanvasPropertiesPen> pens = new Dictionary<string, ZCanvasPropertiesPen>();
        /// <summary>
        /// Set only by setCurrentPen; it stays null until the static constructor calls it with
        /// MOUSENAME.
        /// </summary>
        private static ZCanvasPropertiesPen currentPen = null;

        public static IntPtr coreHandle = IntPtr.Zero;

        /// <summary>
        /// Backing field for BaseZoom; the setter keeps it at 0 or within (0, 3].
        /// </summary>
        private static float baseZoom = 1.0f;

        public static float[] zoomList = { 0.5f, 0.75f, 1.0f, 1.5f, 2.0f, 3.0f };
        //펜굵기
        public static float[] widthList = { 1f, 3f, 6f, 10f, 18f };


        //펜색상
        public static Color USERCOLOR = Color.Green;

        //기본 아이콘 모드
        public static DefaultIconMode DEFAULT_ICONMODE = DefaultIconMode.Pen;
        //기본 pen 색상.
        public static Color DEFAULT_PENCOLOR = Color.Red;
        //기본 마커 색상.
        public static Color DEFAULT_MARKERCOLOR = Color.Yellow;
        //기본 도형 색상.
        public static Color DEFAULT_SHAPECOLOR = Color.Black;
        //기본 pen 굵기.
        public static float DEFAULT_PENWIDTH = 3.0f;
        //기본 마커 굵기.
        public static float DEFAULT_MARKERWIDTH = 10.0f;
        //기본 도형 굵기.
        public static float DEFAULT_SHAPEWIDTH = 20.0f;

        //채우기 속성
        public static int FillType = 0;
        public static HatchStyle FillHatchStyle = HatchStyle.Horizontal;
        public static Boolean TransparencyHatchStyle = true;

        //선 모양 속성(ZCanvasStateLine,ArrowLine 해당)
        public static LineCap starCap = LineCap.Flat;
        public static LineCap endCap = LineCap.Flat;

        /// <summary>
        /// Fixed cursor colours. The changed...UserColor methods treat any cache key outside this
        /// list as the single user-colour slot, so cursors for these colours are never replaced.
        /// </summary>
        private static List<Color> defColors = new List<Color>();
        /// <summary>
        /// Cursor caches keyed by colour, one per drawing tool. Each starts with the five defColors
        /// plus USERCOLOR, six entries in all, and the user-colour methods keep that count by
        /// swapping out one entry.
        /// </summary>
        private static Dictionary<Color, Cursor> penCursors = new Dictionary<Color, Cursor>();
        private static Dictionary<Color, Cursor> markCursors = new Dictionary<Color, Cursor>();
        private static Dictionary<Color, Cursor> shapeCursors = new Dictionary<Color, Cursor>();

        /// <summary>
        /// createCursors replaces this with a cursor built from the black_mouse resource; it stays
        /// Cursors.Default if that conversion throws.
        /// </summary>
        public static Cursor preseCorsor = Cursors.Default;
        //지우개 커서
        public static Cursor eraserCorsor = Cursors.Default;
        //이전 커서.
        public static Cursor prevCorsor = Cursors.Default;
        //현재 페이지 주소
        public static string CurrentPage = null;

        /// <summary>
        /// Runs once, before the class is first used, and the order of its steps matters. The INI
        /// must be copied before defaultPenInit reads it. setCurrentPen(MOUSENAME) must run before
        /// any cursor getter indexes pens[MOUSENAME].
        /// </summary>
        static ZCanvasProperties()
        {
            // Directory of the calling assembly; it is used for AppSettings.xml and as the source
            // location of the bundled DesktopDrawing.ini.
            string prefixFilePath = Assembly.GetCallingAssembly().Location;
            string exePrefixPath = Path.GetDirectoryName(prefixFilePath);
            // 응용프로그램생성에 필요한 파일을 놓을 폴더 
            string specialPrefixPath =
                Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The per-user folder is the Personal folder plus CommonProperties.APPNAME. It is not
            // created here; desktopIniCopy creates it when it first copies the INI.
            specialPrefixPath = Path.Combine(
                specialPrefixPath, CommonProperties.APPNAME);
            //기타 설정 파일 로드.
            APPSETTINGS_PATH = Path.Combine(
                exePrefixPath
,				"AppSettings.xml");
            // If combining with the per-user folder throws, the INI path falls back to the
            // assembly directory, so the local copy and its source become the same file.
            try
            {
                DESKTOPINI_PATH = Path.Combine(specialPrefixPath
,					"DesktopDrawing.ini");
            }
            catch (Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "I don't know my Ini file location. " + ex.Message);
                DESKTOPINI_PATH = Path.Combine(
                    exePrefixPath
,					"DesktopDrawing.ini");
            }
            // 11.15 원본으로부터 새로 생성할 수 있게 코드 추가.
            string exeDesktopIni = Path.Combine(exePrefixPath
,					"DesktopDrawing.ini");
            // Must run before defaultPenInit, so that the file read there is the fresh or
            // version-updated copy.
            desktopIniCopy(exeDesktopIni);
            defaultPenInit();

            createCursors();//커서 초기화

            MOUSENAME = MessageProperties.GetMessage(MessageProperties.MSG_KEYMOUSE_NAME);
            // Registers the mouse pen, creating it with default settings if it is new, and makes
            // it current; the cursor getters rely on this entry.
            setCurrentPen(MOUSENAME);

            newPagesInit();//264.0.1->264.0.319 파일과 상관없이 교사의 책장 추가.
        }
        /// <summary>
        /// 바탕화면 설정 파일이 없으면 생성해준다.
        /// </summary>
        /// <param name="srcPath">원본 위치</param>
        private static void desktopIniCopy(string srcPath)
        {
            // Every failure, including the attribute errors thrown below, ends in one log line.
            // The INI is left in whatever state the failed step reached.
            try
            {
                // With no bundled source there is nothing to copy from, so the local INI is left
                // as it is, whether it exists or not.
                if (false == File.Exists(srcPath))
                {
                    return;
                }
                //아무것도 없으면 새로 만듬.
                if (false == File.Exists(ZCanvasProperties.DESKTOPINI_PATH))
                {
                    String dir = Path.GetDirectoryName(ZCanvasProperties.DESKTOPINI_PATH);
                    // Creates the per-user folder on first run; File.Copy fails if the target
                    // directory does not exist.
                    if (false == Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    File.Copy(srcPath, ZCanvasProperties.DESKTOPINI_PATH, true);

                }
                else//로컬이 있으면 버전체크 해서 다르면 덮어쓰기.
                {
                    String errMsg = "";
                    // The Version value under INFO, trimmed, must equal INI_VERSION. For example,
                    // ' 1.0 ' passes and the local file is kept with its edits. '0.9' or a missing
                    // key moves the file to DesktopDrawing.ini.old and copies the bundled file in
                    // its place.
                    TextHelper.TextHelper.ReadIniFile(ZCanvasProperties.DESKTOPINI_PATH, Sections);
                    string keyVersion = TextHelper.TextHelper.GetText(MSG_SEC_INFO,MSG_KEY_VERSION);
                    if (String.IsNullOrEmpty(keyVersion)
                        || (keyVersion.Trim().Equals(INI_VERSION) == false))
                    {
                        // Only one backup is kept. An existing .old file is deleted first because
                        // File.Move throws when the destination already exists.
                        String backupPath = ZCanvasProperties.DESKTOPINI_PATH + ".old";
                        if (File.Exists(backupPath))
                        {
                            // Functions.SetFileAttributesNORMAL is called before Delete. A false
                            // result is thrown with the returned message, and the catch below logs
                            // it.
                            if (false == Functions.SetFileAttributesNORMAL(backupPath, ref errMsg))
                            {
                                throw new Exception(errMsg);
                            }
                            File.Delete(backupPath);

                        }
                        File.Move(ZCanvasProperties.DESKTOPINI_PATH, backupPath);
                        File.Copy(srcPath, ZCanvasProperties.DESKTOPINI_PATH, true);
                        // The fresh copy goes through the same attribute call, and a false result
                        // is thrown and logged in the same way.
                        if (false == Functions.SetFileAttributesNORMAL(ZCanvasProperties.DESKTOPINI_PATH, ref errMsg))
                        {
                            throw new Exception(errMsg);
                        }
                    }

                }
            }
            catch (Exception sException)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, "I failed to copy the desktop ini file. [" + ZCanvasProperties.DESKTOPINI_PATH + "] " + sException.Message);
            }

        }
        /// <summary>
        /// 기본펜 설정 초기화.
        /// </summary>
        private static void defaultPenInit()
        {
            // With no INI present, every DEFAULT_ value keeps its field initialiser.
            try
            {
                if (false == File.Exists(DESKTOPINI_PATH))
                {
                    return;
                }

                // Lookup tables map lowercase INI words to values. A word not found in its table
                // leaves the matching default untouched and raises no error.
                Dictionary<string, DefaultIconMode> dicIconMode = new Dictionary<string, DefaultIconMode>();
                dicIconMode.Add("pen", DefaultIconMode.Pen);
                dicIconMode.Add("marker", DefaultIconMode.Marker);

                Dictionary<string, Color> dicColor = new Dictionary<string, Color>();
                // Keys are Color names in lowercase, so only red, blue, black and yellow are
                // accepted. The INI text is trimmed and lowercased before lookup, so ' Blue '
                // matches.
                dicColor.Add(Color.Red.Name.ToLower(), Color.Red);
                dicColor.Add(Color.Blue.Name.ToLower(), Color.Blue);
                dicColor.Add(Color.Black.Name.ToLower(), Color.Black);
                dicColor.Add(Color.Yellow.Name.ToLower(), Color.Yellow);

               Dictionary<string, float> dicWidth = new Dictionary<string, float>();
                // Width words map to widthList by index: extrathin 1, thin 3, normal 6, bold 10,
                // extrabold 18. For example, Width=Bold under PEN sets DEFAULT_PENWIDTH to 10.
                dicWidth.Add("extrathin", widthList[0]);
                dicWidth.Add("thin", widthList[1]);
                dicWidth.Add("normal", widthList[2]);
                dicWidth.Add("bold", widthList[3]);
                dicWidth.Add("extrabold", widthList[4]);

                // 11.15 수정
                TextHelper.TextHelper.ReadIniFile(DESKTOPINI_PATH, Sections);
                // GetText takes only a section and a key, so each of these reads depends on the
                // ReadIniFile call just above having loaded DESKTOPINI_PATH.
                String strType = TextHelper.TextHelper.GetText(MSG_SEC_MODE, MSG_KEY_TYPE);
                String penColor = TextHelper.TextHelper.GetText(MSG_SEC_PEN, MSG_KEY_COLOR);
                String markerColor = TextHelper.TextHelper.GetText(MSG_SEC_MARKER, MSG_KEY_COLOR);
                String shpesColor = TextHelper.TextHelper.GetText(MSG_SEC_SHAPES, MSG_KEY_COLOR);
                String penWidth = TextHelper.TextHelper.GetText(MSG_SEC_PEN, MSG_KEY_WIDTH);
                String markerWidth = TextHelper.TextHelper.GetText(MSG_SEC_MARKER, MSG_KEY_WIDTH);
                String shapesWidth = TextHelper.TextHelper.GetText(MSG_SEC_SHAPES, MSG_KEY_WIDTH);

                // Each setting is applied only when it is present and found in its table; an empty
                // or unknown value is skipped.
                if (false == String.IsNullOrEmpty(strType))
                {
                    if (dicIconMode.ContainsKey(strType.Trim().ToLower()))
                    {
                        DEFAULT_ICONMODE = dicIconMode[strType.Trim().ToLower()];
                    }
                }
                if (false == String.IsNullOrEmpty(penColor))
                {
                    if (dicColor.ContainsKey(penColor.Trim().ToLower()))
                    {
                        DEFAULT_PENCOLOR = dicColor[penColor.Trim().ToLower()];
                    }
                }
                if (false == String.IsNullOrEmpty(markerColor))
                {
                    if (dicColor.ContainsKey(markerColor.Trim().ToLower()))
                    {
                        DEFAULT_MARKERCOLOR = dicColor[markerColor.Trim().ToLower()];
                    }
                }
                if (false == String.IsNullOrEmpty(shpesColor))
                {
                    if (dicColor.ContainsKey(shpesColor.Trim().ToLower()))
                    {
                        DEFAULT_SHAPECOLOR = dicColor[shpesColor.Trim().ToLower()];
                    }
                }

                if (false == String.IsNullOrEmpty(penWidth))
                {
                    if (dicWidth.ContainsKey(penWidth.Trim().ToLower()))
                    {
                        DEFAULT_PENWIDTH = dicWidth[penWidth.Trim().ToLower()];
                    }
                }
                if (false == String.IsNullOrEmpty(markerWidth))
                {
                    if (dicWidth.ContainsKey(markerWidth.Trim().ToLower()))
                    {
                        DEFAULT_MARKERWIDTH = dicWidth[markerWidth.Trim().ToLower()];
                    }
                }
                // Shape width is the only setting read as a number rather than a word. It must
                // parse as a float and lie in (0, 100]. For example, '25' sets 25, while '0',
                // '150' or 'bold' leave the default of 20.
                float sWidth;
                if (false == String.IsNullOrEmpty(shapesWidth))
                {
                    if (TryParseFloat(shapesWidth.Trim(), out sWidth) && sWidth > 0 && sWidth <= 100)
                    {
                        DEFAULT_SHAPEWIDTH = sWidth;
                    }
                }
            }
            catch (Exception ex)
            {
                // Read and parse exceptions are logged and not rethrown, so any defaults applied
                // before the failure stay in effect.
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DESKFILE_READ) + ex.Message);
            }
        }
        /// <summary>
        /// Uses float.TryParse with the current culture's number format; dest is 0 when parsing
        /// fails.
        /// </summary>
        private static Boolean TryParseFloat(string src, out float dest)
        {
            Boolean isChk = false;
            isChk = float.TryParse(src, out dest);

            return isChk;
        }
        /// <summary>
        /// Called once, from the static constructor. A second call would throw, because
        /// Dictionary.Add rejects the colour keys that are already present.
        /// </summary>
        private static void createCursors()
        {
            defColors.Add(Color.Red);
            defColors.Add(Color.Blue);
            defColors.Add(Color.Yellow);
            defColors.Add(Color.White);
            defColors.Add(Color.Black);

            foreach (Color penclor in defColors)
            {
                penCursors.Add(penclor, createPenCorsor(penclor));
            }
            // USERCOLOR gets its own entry after the fixed colours; this is the slot the
            // changed...UserColor methods later replace.
            penCursors.Add(USERCOLOR, createPenCorsor(USERCOLOR));

            foreach (Color pencolor in defColors)
            {
                markCursors.Add(pencolor, createMarkCorsor(pencolor));
            }
            markCursors.Add(USERCOLOR, createMarkCorsor(USERCOLOR));

            foreach (Color pencolor in defColors)
            {
                shapeCursors.Add(pencolor, createShapeCorsor(pencolor));
            }
            shapeCursors.Add(USERCOLOR, createShapeCorsor(USERCOLOR));

            //move마우스.
            try
            {
                // Converts the resource cursors with the Cursor type converter. If a conversion
                // throws, the method returns, and any cursor not yet assigned keeps
                // Cursors.Default.
                TypeConverter cursorconverter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Cursor));
                preseCorsor = (Cursor)cursorconverter.ConvertFrom(calrivex.DesktopAdapter.Properties.Resources.black_mouse);
                eraserCorsor = (Cursor)cursorconverter.ConvertFrom(calrivex.DesktopAdapter.Properties.Resources.eraser1);
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Draws a 4x4 filled circle in colour c, with the hotspot at its centre (2, 2). Any
        /// drawing or creation failure yields Cursors.Default instead.
        /// </summary>
        private static Cursor createPenCorsor(Color c)
        {
            const int WIDTH = 4;
            const int HEIGHT = 4;
            try
            {
                using (Bitmap tBitmap = new Bitmap(WIDTH, HEIGHT))
                {
                    using (Graphics g = Graphics.FromImage(tBitmap))
                    {
                        using (SolidBrush brush = new SolidBrush(c))
                        {
                            g.FillEllipse(brush, 0, 0, tBitmap.Width, tBitmap.Height);
                        }
                    }
                    // The cursor is created while the bitmap is still alive inside the using
                    // block; the bitmap is disposed when this returns.
                    return ZCreateCursor.CreateCursor(tBitmap, tBitmap.Width / 2, tBitmap.Height / 2);
                }
            }
            catch (Exception)
            {
                return Cursors.Default;
            }
        }
        /// <summary>
        /// Works like createPenCorsor but draws a filled 6x6 square, with the hotspot at (3, 3).
        /// </summary>
        private static Cursor createMarkCorsor(Color c)
        {
            const int WIDTH = 6;
            const int HEIGHT = 6;
            try
            {
                using (Bitmap tBitmap = new Bitmap(WIDTH, HEIGHT))
                {
                    using (Graphics g = Graphics.FromImage(tBitmap))
                    {
                        using (SolidBrush brush = new SolidBrush(c))
                        {
                            g.FillRectangle(brush, 0, 0, tBitmap.Width, tBitmap.Height);
                        }
                    }
                    return ZCreateCursor.CreateCursor(tBitmap, tBitmap.Width / 2, tBitmap.Height / 2);
                }
            }
            catch (Exception)
            {
                return Cursors.Default;
            }
        }
        /// <summary>
        /// Draws a one-pixel crosshair in colour c on a bitmap half the size of the system cross
        /// cursor, with the hotspot where the lines meet. For example, a 32x32 cross cursor gives a
        /// 16x16 bitmap, lines at y = 8 and x = 8, and hotspot (8, 8).
        /// </summary>
        private static Cursor createShapeCorsor(Color c)
        {
            try
            {

                Size cursorSize = Cursors.Cross.Size;

                //16 : 16
                using (Bitmap tBitmap = new Bitmap(cursorSize.Width / 2, Cursors.Cross.Size.Height / 2))
                {
                    using (Graphics g = Graphics.FromImage(tBitmap))
                    {

                        using (Pen pen = new Pen(c, 1.0f))
                        {
                            g.DrawLine(pen, 0, tBitmap.Height / 2, tBitmap.Width, tBitmap.Height / 2);
                            g.DrawLine(pen, tBitmap.Width / 2, 0, tBitmap.Width / 2, tBitmap.Height);
                        }

                    }
                    return ZCreateCursor.CreateCursor(tBitmap, tBitmap.Width / 2, tBitmap.Height / 2);
                }
            }
            catch (Exception)
            {
                return Cursors.Default;
            }
        }

        //마우스 커서 핸들 파괴.20111116 모으마우스 종료 시 마우스 커서 파괴.
        public static void Dispose()
        {
            // Each cursor's native handle is released with DestroyIcon before Dispose is called.
            // Any exception ends the cleanup and is swallowed.
            try
            {
                foreach (Cursor cursor in penCursors.Values)
                {
                    if (IntPtr.Zero != cursor.Handle)
                    {
                        ZCreateCursor.DestroyIcon(cursor.Handle);
                    }
                    cursor.Dispose();
                }

                foreach (Cursor cursor in markCursors.Values)
                {
                    if (IntPtr.Zero != cursor.Handle)
                    {
                        ZCreateCursor.DestroyIcon(cursor.Handle);
                    }
                    cursor.Dispose();
                }

                foreach (Cursor cursor in shapeCursors.Values)
                {
                    if (IntPtr.Zero != cursor.Handle)
                    {
                        ZCreateCursor.DestroyIcon(cursor.Handle);
                    }
                    cursor.Dispose();
                }
                if (IntPtr.Zero != preseCorsor.Handle)
                {
                    ZCreateCursor.DestroyIcon(preseCorsor.Handle);
                }
                preseCorsor.Dispose();
                if (IntPtr.Zero != eraserCorsor.Handle)
                {
                    ZCreateCursor.DestroyIcon(eraserCorsor.Handle);
                }
                eraserCorsor.Dispose();
                prevCorsor.Dispose();
            }
            catch { }

        }
        /// <summary>
        /// Rebuilds all three address tables from scratch, so every use time recorded in
        /// capturePages is reset to free.
        /// </summary>
        public static void newPagesInit()
        {
            capturePages.Clear();
            int dataStamp = 0;
            int dataStampNum = 1;
            for (int num = 1; num <= CAPTUREMAXPAGE; num++)
            {
                capturePages.Add(
                    SHELFNAME
                    + dataStamp
                    + "."
                    + dataStampNum, DateTime.MinValue);
                if (dataStampNum == 31)
                {
                    dataStamp++;
                    dataStampNum = 0;
                }
                else
                {
                    dataStampNum++;
                }

            }

            newPages.Clear();
            // A plain list with no use times: NEWBOOKNAME plus each number in the inclusive range.
            for (int num = NEWPAGESTART; num <= NEWPAGEEND; num++)
            {
                newPages.Add(NEWBOOKNAME + num.ToString());
            }

            docCameraPages.Clear();
            dataStamp = 17;
            dataStampNum = 1;
            for (int num = 1; num <= 50; num++)
            {
                docCameraPages.Add(
                    SHELFNAME
                    + dataStamp
                    + "."
                    + dataStampNum);
                if (dataStampNum == 31)
                {
                    dataStamp++;
                    dataStampNum = 0;
                }
                else
                {
                    dataStampNum++;
                }

            }
        }
        /// <summary>
        /// 이미 사용된 저장 페이지 삭제
        /// </summary>
        /// <param name="delPageAddr">이전 저장 페이지</param>
        public static void deleteNewPages(string delPageAddr)
        {
            // An unknown address is ignored. A known one goes back to MinValue and becomes free
            // for getUnusedPageAddr.
            if (capturePages.ContainsKey(delPageAddr))
            {
                capturePages[delPageAddr] = DateTime.MinValue;
            }
        }
        /// <summary>
        /// 새 페이지 사용 등록
        /// </summary>
        /// <param name="pageAddress"></param>
        public static void usedNewPages(string pageAddress)
        {
            // Stamps the slot with the current time; once no slot is free, getUnusedPageAddr uses
            // these times to pick the oldest. An unknown address is ignored.
            if (capturePages.ContainsKey(pageAddress))
            {
                capturePages[pageAddress] = DateTime.Now;
            }
        }
        /// <summary>
        /// 7/28 교사의 책장주소가 교사의책장에 저장이 되어있나.
        /// </summary>
        /// <param name="pageAddr"></param>
        /// <returns></returns>
        public static Boolean isUsedPageAddr(string pageAddr)
        {
            // True only for an address in capturePages whose time is not MinValue; a free or
            // unknown address gives false.
            if (capturePages.ContainsKey(pageAddr))
            {
                if (capturePages[pageAddr] != DateTime.MinValue)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 사용되지 않은 페이지 주소 리턴
        /// </summary>
        /// <returns>사용할 수 있는 페이지 주소</returns>
        public static string getUnusedPageAddr()
        {
            string defaultPageAddr = "264.0.0.1";
            DateTime compareDt = capturePages[defaultPageAddr];
            foreach (KeyValuePair<string, DateTime> pageInfo in capturePages)
            {
                if (pageInfo.Value == DateTime.MinValue)
                {
                    return pageInfo.Key;
                }
                else if (compareDt > pageInfo.Value)
                {
                    defaultPageAddr = pageInfo.Key;
                    compareDt = pageInfo.Value;
                }
            }

            return defaultPageAddr;

        }
        public static List<KeyValuePair<string, DateTime>> getCreatedTimeSortPageAddr()
        {
            // Sorts a copy, so the contents of capturePages are unchanged.
            List<KeyValuePair<string, DateTime>> tList = new List<KeyValuePair<string, DateTime>>(capturePages);
            tList.Sort(compareByCreatedTime);
            return tList;
        }
        private static int compareByCreatedTime(KeyValuePair<string, DateTime> kvp1, KeyValuePair<string, DateTime> kvp2)
        {
            if (kvp2.Value > kvp1.Value)
            {
                return -1;
            }
            else if (kvp2.Value == kvp1.Value)
            {
                return kvp2.Key.CompareTo(kvp1.Key);
            }
            return 1;
        }
        /// <summary>
        /// 책의 다음 페이지 주소를 얻음.
        /// </summary>
        /// <param name="pageAddress">현재페이지</param>
        /// <returns>다음 페이지</returns>
        public static string nextPageAddr(string pageAddress)
        {
            String[] tempArray = pageAddress.Split(new Char[] { '.' });

            int pageNum = int.Parse(tempArray[2]);
            int subNum = int.Parse(tempArray[3]);

            if (int.Parse(tempArray[3]) > 30)
            {
                pageNum++;
                subNum = 0;
            }
            else
            {
                subNum++;
            }
            return SHELFNAME + pageNum + "." + subNum;

        }
        /// <summary>
        /// 확대 비율.
        /// 범위(0보다 크고 3보다 작음.)
        /// </summary>
        public static float BaseZoom
        {
            get { return ZCanvasProperties.baseZoom; }
            set
            {
                // Zero is stored as given. Other values are kept only if they lie in (0, 3];
                // anything else, such as 4 or -1, is ignored without error.
                if (0 == value)
                {
                    ZCanvasProperties.baseZoom = 0;
                    return;
                }
                if (value > 0 && value <= 3)
                {
                    ZCanvasProperties.baseZoom = value;
                }
            }
        }

        public static Cursor getPenCursor()
        {
            // Uses the colour of the pen stored under MOUSENAME, not currentPen. A colour with no
            // cached cursor gives Cursors.Default.
            if (penCursors.ContainsKey(pens[MOUSENAME].PenColor))
            {
                return penCursors[pens[MOUSENAME].PenColor];
            }
            return Cursors.Default;
        }

        public static Cursor getMarkCursor()
        {
            if (markCursors.ContainsKey(pens[MOUSENAME].MarkerColor))
            {
                return markCursors[pens[MOUSENAME].MarkerColor];
            }
            return Cursors.Default;
        }

        public static Cursor getShapeCursor()
        {
            // Follows the same pattern as getPenCursor, using ShapeColor and the crosshair cache.
            if (shapeCursors.ContainsKey(pens[MOUSENAME].ShapeColor))
            {
                return shapeCursors[pens[MOUSENAME].ShapeColor];
            }
            return Cursors.Default;
        }

        /// <summary>
        /// 사용자지정 색 변경 시 사용.
        /// </summary>
        /// <param name="c"></param>
        public static Cursor changedPenUserColor(Color c)
        {
            // A colour already in the cache is returned as is. Otherwise the one key outside
            // defColors, the user slot, is destroyed and replaced by a cursor for c. For example,
            // with Green in the slot, asking for Orange frees the Green cursor and caches Orange,
            // keeping six entries.
            if (penCursors.ContainsKey(c))
            {
                return penCursors[c];
            }

            Color c2 = USERCOLOR;
            foreach (Color key in penCursors.Keys)
            {
                if (false == defColors.Contains(key))
                {
                    c2 = key;
                    break;
                }
            }
            // If every key is a fixed colour, c2 stays USERCOLOR, which is then not a key.
            // Cursors.Default is returned and the cache is unchanged.
            if (false == penCursors.ContainsKey(c2))
            {
                return Cursors.Default;
            }
            // The old slot's native handle is destroyed before it is removed, so a caller still
            // holding that cursor must stop using it.
            if (IntPtr.Zero != penCursors[c2].Handle)
            {
                ZCreateCursor.DestroyIcon(penCursors[c2].Handle);
            }
            penCursors[c2].Dispose();
            penCursors.Remove(c2);
            penCursors.Add(c, createPenCorsor(c));
            return penCursors[c];
        }

        /// <summary>
        /// 사용자지정 색 변경 시 사용.
        /// </summary>
        /// <param name="c"></param>
        public static Cursor changedMarkUserColor(Color c)
        {
            // Uses the same replacement scheme as changedPenUserColor, on the marker cache with
            // square cursors.
            if (markCursors.ContainsKey(c))
            {
                return markCursors[c];
            }

            Color c2 = USERCOLOR;
            foreach (Color key in markCursors.Keys)
            {
                if (false == defColors.Contains(key))
                {
                    c2 = key;
                    break;
                }
            }
            if (false == markCursors.ContainsKey(c2))
            {
                return Cursors.Default;
            }
            if (IntPtr.Zero != markCursors[c2].Handle)
            {
                ZCreateCursor.DestroyIcon(markCursors[c2].Handle);
            }
            markCursors[c2].Dispose();
            markCursors.Remove(c2);
            markCursors.Add(c, createMarkCorsor(c));
            return markCursors[c];
        }

        /// <summary>
        /// Uses the same replacement scheme as changedPenUserColor, building crosshair cursors for
        /// the shape cache.
        /// </summary>
        public static Cursor changedShapeUserColor(Color c)
        {
            if (shapeCursors.ContainsKey(c))
            {
                return shapeCursors[c];
            }

            Color c2 = USERCOLOR;
            foreach (Color key in shapeCursors.Keys)
            {
                if (false == defColors.Contains(key))
                {
                    c2 = key;
                    break;
                }
            }
            if (false == shapeCursors.ContainsKey(c2))
            {
                return Cursors.Default;
            }
            if (IntPtr.Zero != shapeCursors[c2].Handle)
            {
                ZCreateCursor.DestroyIcon(shapeCursors[c2].Handle);
            }
            shapeCursors[c2].Dispose();
            shapeCursors.Remove(c2);
            shapeCursors.Add(c, createShapeCorsor(c));
            return shapeCursors[c];
        }

        private static ZCanvasState canvasState = null;
        /// <summary>
        /// The last state that was not a shape state; only the CanvasState setter updates it.
        /// </summary>
        private static ZCanvasState prevState;

        public static ZCanvasState PrevState
        {
            get { return prevState; }
        }

        public static ZCanvasState CanvasState
        {
            get { return ZCanvasProperties.canvasState; }
            set
            {
                // The outgoing state is saved only when it is not a shape state. For example,
                // going from a pen state to circle and then to line leaves PrevState holding the
                // pen state.
                if (!(ZCanvasProperties.CanvasState is ZCanvasStateCircle)
                    && !(ZCanvasProperties.CanvasState is ZCanvasStateLine)
                    && !(ZCanvasProperties.CanvasState is ZCanvasStateRectangle)
                    && !(ZCanvasProperties.CanvasState is ZCanvasStateTriangle)
                    && !(ZCanvasProperties.CanvasState is ZCanvasStateArrowLine))
                {
                    prevState = ZCanvasProperties.canvasState;
                }
                ZCanvasProperties.canvasState = value;
            }
        }

        public static void setCurrentPen(String penID)
        {
            // An existing pen is reused. An unknown ID gets a new ZCanvasPropertiesPen(penID,
            // true), which is added to pens and made current.
            if (pens.ContainsKey(penID))
            {
                currentPen = pens[penID];
            }
            else
            {
                currentPen = new ZCanvasPropertiesPen(penID, true);
                pens.Add(penID, currentPen);
            }
        }
        public static ZCanvasPropertiesPen getCurrentPen()
        {
            return currentPen;
        }
        public static ZCanvasPropertiesPen getPen(String penID)
        {
            // Creates and registers the pen on first request, as setCurrentPen does, but leaves
            // currentPen unchanged.
            if (!pens.ContainsKey(penID))
            {
                pens.Add(penID, new ZCanvasPropertiesPen(penID, true));
            }
            return pens[penID];

        }
        public static void restartStopwatch(String strName)
        {
        }

        /// <summary>The colour with alpha v (clamped to 0..255); 024's marker state draws with it.</summary>
        public static Color Trasparency(Color c, int v)
        {
            return CommonProperties.Trasparency(c, v);
        }

}

}
