/*
 * Tooltip file name and keys of the desktop adapter's toolboxes (read through FormToolTip).
 */
namespace calrivex.OpenSTAGE.Common
{
    public static class FormToolTip_dd
    {
        /// <summary>ツールチップファイル名</summary>
        public const string TT_DD_FNAME = "ToolTip_DD.ini";

        public const string TT_DD_KEY_BLACK = "BLACK";
        public const string TT_DD_KEY_BLUE = "BLUE";
        public const string TT_DD_KEY_CLEARALL = "CLEARALL";
        public const string TT_DD_KEY_CLEARPAGE = "CLEARPAGE";
        public const string TT_DD_KEY_CLOSE = "CLOSE";
        public const string TT_DD_KEY_COLOR = "COLOR";
        public const string TT_DD_KEY_CREATECOLOR = "CREATECOLOR";
        public const string TT_DD_KEY_DASH = "DASH";
        public const string TT_DD_KEY_DELETEPAGE = "DELETEPAGE";
        public const string TT_DD_KEY_DUSTBOX = "DUSTBOX";
        public const string TT_DD_KEY_ERASER = "ERASER";
        public const string TT_DD_KEY_FORMTYPECHANGE = "FORMTYPECHANGE";
        public const string TT_DD_KEY_HANDTOOL = "HANDTOOL";
        public const string TT_DD_KEY_LINESTYLE = "LINESTYLE";
        public const string TT_DD_KEY_MAGNIFY = "MAGNIFY";
        public const string TT_DD_KEY_MAINWINTITLE = "MAINWINTITLE";
        public const string TT_DD_KEY_MARKING = "MARKING";
        public const string TT_DD_KEY_OPEN = "OPEN";
        public const string TT_DD_KEY_PEN = "PEN";
        public const string TT_DD_KEY_PRINT = "PRINT";
        public const string TT_DD_KEY_RED = "RED";
        public const string TT_DD_KEY_REDO = "REDO";
        public const string TT_DD_KEY_REDUCE = "REDUCE";
        public const string TT_DD_KEY_SAVE = "SAVE";
        public const string TT_DD_KEY_SAVEALL = "SAVEALL";
        public const string TT_DD_KEY_SAVEALLIMAGE = "SAVEALLIMAGE";
        public const string TT_DD_KEY_SAVEIMAGE = "SAVEIMAGE";
        public const string TT_DD_KEY_SELECT = "SELECT";
        public const string TT_DD_KEY_SOLID = "SOLID";
        public const string TT_DD_KEY_THUMBNAIL = "THUMBNAIL";
        public const string TT_DD_KEY_THUMBNAIL_BACK = "THUMBNAIL_BACK";
        public const string TT_DD_KEY_THUMBNAIL_CLOSE = "THUMBNAIL_CLOSE";
        public const string TT_DD_KEY_UNDO = "UNDO";
        public const string TT_DD_KEY_USERCOLOR = "USERCOLOR";
        public const string TT_DD_KEY_WHITE = "WHITE";
        public const string TT_DD_KEY_WIDTHL = "WIDTHL";
        public const string TT_DD_KEY_WIDTHLL = "WIDTHLL";
        public const string TT_DD_KEY_WIDTHM = "WIDTHM";
        public const string TT_DD_KEY_WIDTHS = "WIDTHS";
        public const string TT_DD_KEY_WIDTHSS = "WIDTHSS";
        public const string TT_DD_KEY_YELLOW = "YELLOW";
    }
}
