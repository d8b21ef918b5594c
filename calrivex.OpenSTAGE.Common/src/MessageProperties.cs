/*
 * Message texts, logs and message boxes. The texts are read once, on first use, from
 * Message.ini beside the program ([MESSAGE] section, one KEY=text line per key). A key with no
 * text gives the key itself, so GetMessage never returns null, even from a static constructor.
 * writeLog appends "yyyy/MM/dd HH:mm:ss.fff<TAB>message" to <logName>_yyyyMM.log in the
 * per-user Log folder and never throws.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using calrivex.IniCtrl;

namespace calrivex.OpenSTAGE.Common
{
    public static class MessageProperties
    {
        /// <summary>メッセージファイル名</summary>
        private const string MSG_FNAME = "Message.ini";
        private const string MSG_SECTION = "MESSAGE";

        #region ログ名
        public const string LOG_NAME_CORE = "Core";
        public const string LOG_NAME_DD = "DesktopAdapter";
        public const string LOG_NAME_PRESE = "PresentationAdapter";
        #endregion

        #region エラーメッセージキー
        public const string MSG_KEYERR_APPCLOSE = "MSG_KEYERR_APPCLOSE";
        public const string MSG_KEYERR_APPFILE_READ = "MSG_KEYERR_APPFILE_READ";
        public const string MSG_KEYERR_APPSETTINGUPDATEEXIST = "MSG_KEYERR_APPSETTINGUPDATEEXIST";
        public const string MSG_KEYERR_APPSTARTPROCESS = "MSG_KEYERR_APPSTARTPROCESS";
        public const string MSG_KEYERR_ASFILE_READ = "MSG_KEYERR_ASFILE_READ";
        public const string MSG_KEYERR_CREATEDBUTTON = "MSG_KEYERR_CREATEDBUTTON";
        public const string MSG_KEYERR_DESKFILE_READ = "MSG_KEYERR_DESKFILE_READ";
        public const string MSG_KEYERR_DIAGRAMAREAMAX = "MSG_KEYERR_DIAGRAMAREAMAX";
        public const string MSG_KEYERR_DIAGRAMSET = "MSG_KEYERR_DIAGRAMSET";
        public const string MSG_KEYERR_DRAWIMAGE = "MSG_KEYERR_DRAWIMAGE";
        public const string MSG_KEYERR_DRAWING = "MSG_KEYERR_DRAWING";
        public const string MSG_KEYERR_DSTFILE_READ = "MSG_KEYERR_DSTFILE_READ";
        public const string MSG_KEYERR_GALBETEC = "MSG_KEYERR_GALBETEC";
        public const string MSG_KEYERR_HELPFILE_EXIST = "MSG_KEYERR_HELPFILE_EXIST";
        public const string MSG_KEYERR_NEWPAGE = "MSG_KEYERR_NEWPAGE";
        public const string MSG_KEYERR_PADFILE_READ = "MSG_KEYERR_PADFILE_READ";
        public const string MSG_KEYERR_PAGE_DISPLAY = "MSG_KEYERR_PAGE_DISPLAY";
        public const string MSG_KEYERR_PASTEIMAGE = "MSG_KEYERR_PASTEIMAGE";
        public const string MSG_KEYERR_PERFORMANCE = "MSG_KEYERR_PERFORMANCE";
        public const string MSG_KEYERR_PPFILE_READ = "MSG_KEYERR_PPFILE_READ";
        public const string MSG_KEYERR_PPGFILE_READ = "MSG_KEYERR_PPGFILE_READ";
        public const string MSG_KEYERR_PREFILE_READ = "MSG_KEYERR_PREFILE_READ";
        public const string MSG_KEYERR_PRINT = "MSG_KEYERR_PRINT";
        public const string MSG_KEYERR_REDRAW = "MSG_KEYERR_REDRAW";
        public const string MSG_KEYERR_REMOTING = "MSG_KEYERR_REMOTING";
        public const string MSG_KEYERR_SAVE = "MSG_KEYERR_SAVE";
        public const string MSG_KEYERR_SETFILE_EXIST = "MSG_KEYERR_SETFILE_EXIST";
        public const string MSG_KEYERR_SETFILE_READ = "MSG_KEYERR_SETFILE_READ";
        public const string MSG_KEYERR_STARTED = "MSG_KEYERR_STARTED";
        public const string MSG_KEYERR_STARTUP = "MSG_KEYERR_STARTUP";
        public const string MSG_KEYERR_TITLE = "MSG_KEYERR_TITLE";
        #endregion

        #region 情報メッセージキー
        public const string MSG_KEYINF_ALLCLEAR = "MSG_KEYINF_ALLCLEAR";
        public const string MSG_KEYINF_CAPTUREUPDATE = "MSG_KEYINF_CAPTUREUPDATE";
        public const string MSG_KEYINF_CLOSE = "MSG_KEYINF_CLOSE";
        public const string MSG_KEYINF_LOGAPPSTART = "MSG_KEYINF_LOGAPPSTART";
        public const string MSG_KEYINF_MAXCAPTURE = "MSG_KEYINF_MAXCAPTURE";
        public const string MSG_KEYINF_OPEN = "MSG_KEYINF_OPEN";
        public const string MSG_KEYINF_PAGECLEAR = "MSG_KEYINF_PAGECLEAR";
        public const string MSG_KEYINF_PAGEDEL = "MSG_KEYINF_PAGEDEL";
        public const string MSG_KEYINF_SAVEDSTBEFORECLOSE = "MSG_KEYINF_SAVEDSTBEFORECLOSE";
        #endregion

        #region 表示文字列キー
        public const string MSG_KEYSUB_AUTOCALIBRATION = "MSG_KEYSUB_AUTOCALIBRATION";
        public const string MSG_KEYSUB_BTNALLCHECK = "MSG_KEYSUB_BTNALLCHECK";
        public const string MSG_KEYSUB_BTNALLCLEAR = "MSG_KEYSUB_BTNALLCLEAR";
        public const string MSG_KEYSUB_BTNCLOSE = "MSG_KEYSUB_BTNCLOSE";
        public const string MSG_KEYSUB_CALIBRATION = "MSG_KEYSUB_CALIBRATION";
        public const string MSG_KEYSUB_DEFAULTDSTNAME = "MSG_KEYSUB_DEFAULTDSTNAME";
        public const string MSG_KEYSUB_OPENSTAGE = "MSG_KEYSUB_OPENSTAGE";
        public const string MSG_KEYSUB_PENLIST = "MSG_KEYSUB_PENLIST";
        public const string MSG_KEYSUB_PRINTNAME = "MSG_KEYSUB_PRINTNAME";
        public const string MSG_KEYSUB_TASKTRAYICON = "MSG_KEYSUB_TASKTRAYICON";
        public const string MSG_KEYSUB_VERSIONINFO = "MSG_KEYSUB_VERSIONINFO";
        /// <summary>マウスのペンID</summary>
        public const string MSG_KEYMOUSE_NAME = "MSG_KEYMOUSE_NAME";
        /// <summary>右クリックガイドの文字列</summary>
        public const string MSG_KEYRC_RIGHTCLICK = "MSG_KEYRC_RIGHTCLICK";
        #endregion

        private static IniCtrl.IniCtrl messages;
        private static readonly object logLock = new object();

        /// <summary>
        /// キーのメッセージを取得します。テキストがなければキーを返します。
        /// </summary>
        public static string GetMessage(string key)
        {
            if (messages == null)
            {
                messages = ReadProgramIni(MSG_FNAME);
            }
            return messages.GetText(MSG_SECTION, key, key);
        }

        /// <summary>
        /// プログラムフォルダの ini ファイルを読み込みます。読めなければ空のまま返します。
        /// </summary>
        internal static IniCtrl.IniCtrl ReadProgramIni(string fileName)
        {
            IniCtrl.IniCtrl ini = new IniCtrl.IniCtrl();
            try
            {
                ini.ReadIniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(fileName + " " + ex.Message);
            }
            return ini;
        }

        /// <summary>
        /// ログファイルに1行追加します。例外は発生させません。
        /// </summary>
        public static void writeLog(string logName, string message)
        {
            try
            {
                lock (logLock)
                {
                    Directory.CreateDirectory(CommonProperties.Dir_Log);
                    string path = Path.Combine(CommonProperties.Dir_Log, logName + "_" + DateTime.Now.ToString("yyyyMM") + ".log");
                    File.AppendAllText(path, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + message + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("writeLog " + ex.Message);
            }
        }

        /// <summary>エラーメッセージを表示します。</summary>
        public static void ShowErrorMessage(IntPtr hWnd, string text)
        {
            MessageBox.Show(Control.FromHandle(hWnd), text, GetMessage(MSG_KEYSUB_OPENSTAGE), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>情報メッセージを表示します。</summary>
        public static void ShowInfoMessage(IntPtr hWnd, string text)
        {
            MessageBox.Show(Control.FromHandle(hWnd), text, GetMessage(MSG_KEYSUB_OPENSTAGE), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 確認メッセージを表示します。strMessageCaption は表示する文章です。
        /// </summary>
        public static DialogResult ShowQuestMessage(IntPtr hWnd = default(IntPtr), string strMessageCaption = "", MessageBoxButtons buttons = MessageBoxButtons.OKCancel, IWin32Window owner = null)
        {
            return MessageBox.Show(owner ?? Control.FromHandle(hWnd), strMessageCaption, GetMessage(MSG_KEYSUB_OPENSTAGE), buttons, MessageBoxIcon.Question);
        }
    }
}
