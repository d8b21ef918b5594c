/*
 * Tooltip texts of the toolbars. The main toolbar's ReadIniFile loads a tooltip file from the
 * program's folder; every form of that process then reads texts by key. The file has three sections:
 * [TOP] for the layout toggle and the window title, [MIDDLE] for the main tool buttons and
 * [BOTTOM] for the small buttons, one KEY=text line per key. A missing text gives "".
 */
using System;

namespace calrivex.OpenSTAGE.Common
{
    public static class FormToolTip
    {
        /// <summary>コアのツールチップファイル名</summary>
        public const string TT_FNAME = "ToolTip.ini";
        public const string TT_KEY_FORMTYPECHANGE = "FORMTYPECHANGE";
        public const string TT_KEY_MOUSEMODE = "MOUSEMODE";
        public const string TT_KEY_QUESTION = "QUESTION";
        public const string TT_KEY_ICON = "ICON";
        public const string TT_KEY_MINIMIZEBOX = "MINIMIZEBOX";
        public const string TT_KEY_CLOSE = "CLOSE";

        private const string SEC_TOP = "TOP";
        private const string SEC_MIDDLE = "MIDDLE";
        private const string SEC_BOTTOM = "BOTTOM";

        private static IniCtrl.IniCtrl toolTips = new IniCtrl.IniCtrl();

        /// <summary>
        /// プログラムフォルダのツールチップファイルを読み込みます。
        /// </summary>
        public static void ReadIniFile(string fileName)
        {
            toolTips = MessageProperties.ReadProgramIni(fileName);
        }

        public static string GetTopMessage(string key)
        {
            return toolTips.GetText(SEC_TOP, key, string.Empty);
        }

        public static string GetMiddleMessage(string key)
        {
            return toolTips.GetText(SEC_MIDDLE, key, string.Empty);
        }

        public static string GetBottomMessage(string key)
        {
            return toolTips.GetText(SEC_BOTTOM, key, string.Empty);
        }
    }
}
