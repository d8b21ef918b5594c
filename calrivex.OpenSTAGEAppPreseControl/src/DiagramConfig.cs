/*
 * Builds a dictionary of per-version diagram settings from the diagram folder. Only subfolders
 * named as four dot-separated numbers are read, and each must hold a Diagram.xml and a same-named
 * .pad file. The .pad file is checked first: it must open, have exactly one page and carry no more
 * than AREA_MAX_COUNT user areas on that page. Only then is the XML deserialized and paired with
 * the area manager. Load failures are logged and the folder is skipped. The class also offers file
 * helpers: zip extraction with Shift_JIS entry names, recreating a work folder, and copying a
 * folder tree recursively.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.IO;


using calrivex.OpenSTAGE.Common;
using calrivex.MouseControl;
using calrivex.PADAreaManage;

using Ionic.Zip;

namespace calrivex.OpenSTAGEAppPreseControl
{

    /// <summary>
    /// Diagiam.xml情報を扱うクラス
    /// </summary>
    /// <remarks>
    /// Diagram情報は前提としてユーザーエリア情報を含んでPAD内に作成される
    /// </remarks>
    public class DiagramConfig
    {
        //クラス定数
        //--- カリキュラム内で利用するDiagram.xmlファイル名
        public const string DIAGRAM_XML_NAME = "Diagram.xml";
        //-- Prese制御対象となるPAD内の最大ページ数
        public const int PAGE_MAX_COUNT = 15;
        //-- 制御可能なオペエリア最大数(PAD内)
        private const int AREA_MAX_COUNT = 50;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DiagramConfig()
        {

        }


        /// <summary>
        /// 対象アプリケーションと操作記録手順情報一覧
        /// </summary>
        /// <returns>キー：バージョン番号　値：操作記録手順情報</returns>
        public static Dictionary<string, DiagramSettings> GetDiagramSettings()
        {
            string[] verDirs = null;
            Dictionary<string, DiagramSettings> dict = new Dictionary<string, DiagramSettings>();

            try
            {
                //--Diagramフォルダがなければ作成する
                if (!Directory.Exists(ZCanvasProperties.DIAGRAM_XML_DIR))
                    Directory.CreateDirectory(ZCanvasProperties.DIAGRAM_XML_DIR);
                // Returns only the immediate subfolders, as full paths; deeper folders are never
                // scanned.
                verDirs = Directory.GetDirectories(ZCanvasProperties.DIAGRAM_XML_DIR);
                // An empty or new diagram folder yields an empty dictionary, not null.
                if (verDirs == null || verDirs.Length == 0) return dict;

                //--対象アプリケーション情報をコレクションに作成
                string drVer;
                string xmlPath;
                foreach (string tgdir in verDirs)//バージョンフォルダを順に処理する
                {
                    drVer = Path.GetFileName(tgdir);//バージョン番号
                    if (Regex.IsMatch(drVer, @"^[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+$"))//バージョン番号形式によりフォルダのみ取得
                    {
                        xmlPath = Path.Combine(tgdir, DIAGRAM_XML_NAME);
                        if (File.Exists(xmlPath))
                        {
                            string setMessage = string.Empty;
                            // The message is not used here because DiagramSettingFileLoad already
                            // logs its own failures.
                            DiagramSettings diaSet = DiagramSettingFileLoad(xmlPath, ref setMessage);
                            if (diaSet != null)
                            {
                                dict.Add(drVer, diaSet);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception discards everything collected so far, so callers get either a full
                // result or an empty one, never a partial set.
                dict.Clear();
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DIAGRAMSET) + e.Message);
            }

            return dict;
        }


        /// <summary>
        /// Diagiam.xml情報を読み込んで返す。
        /// </summary>
        /// <param name="xmlFilePath">Diagram.xmlのパス</param>
        /// <param name="message">エラーメッセージ</param>
        /// <returns>Diagram設定情報</returns>
        public static DiagramSettings DiagramSettingFileLoad(string xmlFilePath, ref string message)
        {
            message = string.Empty;
            try
            {
                //xml拡張子のみ処理を行う
                if (!Regex.IsMatch(xmlFilePath, @"(\.xml)$", RegexOptions.IgnoreCase)) return null;

                //Diagram.xmlと同名のPADファイルを取得する
                string padFilePath = Path.ChangeExtension(xmlFilePath, ".pad");
                //PADファイル読み込み
                UserAreaManager userArea = UserAreaCheck(padFilePath, ref message);
                // Null comes back either when the .pad file is absent, with an empty message and
                // so no log entry, or when it fails validation, which is logged here with the XML
                // path.
                if (userArea == null)
                {
                    //PADファイルが読み込みでのメッセージはログに出力する。
                    if (!string.IsNullOrEmpty(message)) MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, message + " [" + xmlFilePath + "] ");
                    return null;
                }

                //Diagram.xmlを読み込む
                XmlSerializer serial = new XmlSerializer(typeof(AppConfig.OperateSettingFileInfo));
                // The file is read as UTF-8, and both stream and reader are closed even if
                // deserialization throws.
                using (FileStream f = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
                using (StreamReader sr = new StreamReader(f,
                    System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    AppConfig.OperateSettingFileInfo diaSet = (AppConfig.OperateSettingFileInfo)serial.Deserialize(sr);
                    // Without a target application name the file is not treated as
                    // version-managed, and the folder is left out of the dictionary.
                    if (diaSet.m_TargetApps.name == null) return null; //対象アプリケーション指定がないのでバージョン管理しない
                    if (diaSet.m_TargetApps.name.Length == 0) return null;//対象アプリケーション指定がないのでバージョン管理しない
                    // Pairs the validated area manager from the .pad file with the deserialized
                    // target application info and file (the areas' events).
                    return new DiagramSettings(userArea, diaSet.m_TargetApps) { Setting = diaSet };
                }
            }
            catch (Exception ex)
            {
                //不正xml読み込みはエラーしてメッセージをログに残して処理を継続
                message = MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DIAGRAMSET);
                // Malformed XML or any other failure is logged with the file path, and null is
                // returned so the scan continues with other folders.
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DIAGRAMSET) + " [" + xmlFilePath + "] " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Diagramファイルの配置チェック
        /// </summary>
        /// <param name="padFilePath">探索対象PADファイルのパス</param>
        /// <param name="message">拡張エラーメッセージ</param>
        /// <returns>PADに登録されているオペレーションエリア</returns>
        private static UserAreaManager UserAreaCheck(string padFilePath, ref string message)
        {
            message = string.Empty;
            // A missing .pad file returns null with an empty message, so the caller skips that
            // folder without logging.
            if (!File.Exists(padFilePath)) return null; //対象外をチェックしているまでなので返り値は無視で良い

            UserAreaManager padArea = new UserAreaManager();
            if (!padArea.InitializePAD(padFilePath))
            {
                message = MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DIAGRAMSET) + MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PADFILE_READ);
                return null;
            }
            //ページ情報取得しチェックを行う
            calrivex.PADStruct.Page[] pages = padArea.GetPages();
            // Exactly one page is required, which is what makes pages[0] below the only page to
            // check.
            if (pages == null || pages.Length != 1)
            {
                message = MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DIAGRAMSET) + MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_PADFILE_READ);
                return null;
            }

            UserArea[] userAreas = padArea.GetUserAreas(pages[0].address);
            // More than AREA_MAX_COUNT (50) areas is rejected, exactly 50 is accepted, and a null
            // area list passes.
            if (userAreas != null && userAreas.Length > AREA_MAX_COUNT)
            {
                message = MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_DIAGRAMAREAMAX);
                return null;
            }

            return padArea;
        }


        /// <summary>
        /// Zip解凍
        /// </summary>
        /// <param name="sourcePath">メディアファイルパス</param>
        /// <param name="destPath">解凍先</param>
        public static void UncompressZip(string sourcePath, string destPath)
        {
            //Zip圧縮ファイル読み込みの前処理 
            //中に含まれるファイルの日本語名を正しく解凍するためにShiftJISコードを指定する
            ReadOptions option = new ReadOptions { StatusMessageWriter = System.Console.Out, Encoding = System.Text.Encoding.GetEncoding("shift_jis") };
            //解凍先フォルダにデータを解凍する
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(sourcePath, option))
            {
                // Extracts all entries under destPath, keeping their folder structure from the
                // archive.
                zip.ExtractAll(destPath);
            }
        }

        /// <summary>
        /// 作業用フォルダを作成する。
        /// 既に存在する場合は削除してから作り直す。
        /// </summary>
        /// <param name="workDir">作業用フォルダ</param>
        public static void CreateWorkDir(string workDir)
        {
            string message = "";
            if (Directory.Exists(workDir))//作業用フォルダがあれば削除する
            {
                // Deletion only happens when resetting attributes succeeds; otherwise the old
                // folder and its contents stay, and the CreateDirectory below does nothing to an
                // existing folder.
                if (Functions.SetDirAttributesNORMAL(workDir, ref message))
                {
                    Directory.Delete(workDir, true);
                }
            }
            Directory.CreateDirectory(workDir);
        }

        /// <summary>
        /// コピー元フォルダのファイルとサブフォルダを
        /// コピー先フォルダの下に再帰的にコピーする。
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        public static void CopyDirectory(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
                // Attributes are copied from the source only when the destination folder is newly
                // created; an existing destination keeps its own.
                File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
            }

            // Adds a trailing separator so plain concatenation forms child paths, e.g. "C:\dst"
            // plus "a.txt" becomes "C:\dst\a.txt".
            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
                destDirName = destDirName + Path.DirectorySeparatorChar;

            string[] files = Directory.GetFiles(sourceDirName);
            foreach (string file in files)
            {
                // Existing files at the destination are overwritten.
                File.Copy(file, destDirName + Path.GetFileName(file), true);
            }

            string[] dirs = Directory.GetDirectories(sourceDirName);
            foreach (string dir in dirs)
            {
                // Each subfolder is copied depth-first, after the files of the current folder.
                CopyDirectory(dir, destDirName + Path.GetFileName(dir));
            }
        }
    }//class
}//namespace
