/*
 * Tooltip file name and keys of the presentation adapter's toolboxes (read through FormToolTip).
 */
namespace calrivex.OpenSTAGE.Common
{
    public static class FormToolTip_prese
    {
        /// <summary>ツールチップファイル名</summary>
        public const string TT_PRESE_FNAME = "ToolTip_Prese.ini";

        public const string TT_PRESE_KEY_APPSETTING = "APPSETTING";
        public const string TT_PRESE_KEY_ARROWLINE = "ARROWLINE";
        public const string TT_PRESE_KEY_ARROWLINED = "ARROWLINED";
        public const string TT_PRESE_KEY_BLACK = "BLACK";
        public const string TT_PRESE_KEY_BLUE = "BLUE";
        public const string TT_PRESE_KEY_CIRCLE = "CIRCLE";
        public const string TT_PRESE_KEY_CLEARALL = "CLEARALL";
        public const string TT_PRESE_KEY_CLEARPAGE = "CLEARPAGE";
        public const string TT_PRESE_KEY_CLOSE = "CLOSE";
        public const string TT_PRESE_KEY_COLOR = "COLOR";
        public const string TT_PRESE_KEY_CREATECOLOR = "CREATECOLOR";
        public const string TT_PRESE_KEY_DELETEPAGE = "DELETEPAGE";
        public const string TT_PRESE_KEY_DUSTBOX = "DUSTBOX";
        public const string TT_PRESE_KEY_ERASER = "ERASER";
        public const string TT_PRESE_KEY_FILLCIRCLE = "FILLCIRCLE";
        public const string TT_PRESE_KEY_FILLRECT = "FILLRECT";
        public const string TT_PRESE_KEY_FILLTRIANGLE = "FILLTRIANGLE";
        public const string TT_PRESE_KEY_FORMTYPECHANGE = "FORMTYPECHANGE";
        public const string TT_PRESE_KEY_HANDTOOL = "HANDTOOL";
        public const string TT_PRESE_KEY_IMAGE = "IMAGE";
        public const string TT_PRESE_KEY_LINE = "LINE";
        public const string TT_PRESE_KEY_LINESTYLE = "LINESTYLE";
        public const string TT_PRESE_KEY_MAGNIFY = "MAGNIFY";
        public const string TT_PRESE_KEY_MAINWINTITLE = "MAINWINTITLE";
        public const string TT_PRESE_KEY_MARKING = "MARKING";
        public const string TT_PRESE_KEY_NEWPAGE = "NEWPAGE";
        public const string TT_PRESE_KEY_NEXTPAGE = "NEXTPAGE";
        public const string TT_PRESE_KEY_OPEN = "OPEN";
        public const string TT_PRESE_KEY_PAGESYNCHRO = "PAGESYNCHRO";
        public const string TT_PRESE_KEY_PEN = "PEN";
        public const string TT_PRESE_KEY_PENVISIBLE = "PENVISIBLE";
        public const string TT_PRESE_KEY_PREVPAGE = "PREVPAGE";
        public const string TT_PRESE_KEY_PRINT = "PRINT";
        public const string TT_PRESE_KEY_RECT = "RECT";
        public const string TT_PRESE_KEY_RED = "RED";
        public const string TT_PRESE_KEY_REDO = "REDO";
        public const string TT_PRESE_KEY_REDUCE = "REDUCE";
        public const string TT_PRESE_KEY_SAVE = "SAVE";
        public const string TT_PRESE_KEY_SAVEALL = "SAVEALL";
        public const string TT_PRESE_KEY_SAVEALLIMAGE = "SAVEALLIMAGE";
        public const string TT_PRESE_KEY_SAVEIMAGE = "SAVEIMAGE";
        public const string TT_PRESE_KEY_SELECT = "SELECT";
        public const string TT_PRESE_KEY_SHAPES = "SHAPES";
        public const string TT_PRESE_KEY_TRIANGLE = "TRIANGLE";
        public const string TT_PRESE_KEY_UNDO = "UNDO";
        public const string TT_PRESE_KEY_USERCOLOR = "USERCOLOR";
        public const string TT_PRESE_KEY_WHITE = "WHITE";
        public const string TT_PRESE_KEY_YELLOW = "YELLOW";
    }
}
