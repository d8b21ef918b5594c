/*
 * Owns the tree of applications, sheets and page addresses (ApplicationInfo) and its XML file on
 * disk. The constructor reads the file path from the registry. If the file does not exist, it
 * creates the folder and writes an empty tree; otherwise the tree stays null until Load reads it,
 * so Load must run before the query and edit methods, which dereference it. Edit methods change
 * only the in-memory tree and return false for a missing application or sheet or a refused
 * duplicate; nothing reaches disk until Save is called. Limit and I/O failures raise typed
 * exceptions whose ErrorInfo text is looked up by key through m_hepler.
 */
using System;
using System.Text;

using System.IO;
using System.Xml.Serialization;
using System.Xml;
using Microsoft.Win32;

using GALBETEC.StreamingManager.AppInfoManageLib.Common.Utility;

namespace GALBETEC.StreamingManager.AppInfoManageLib.Integration
{
    public sealed class AppInfoManager
    {

        /// <summary>
        /// Read once from the registry in the constructor and used unchanged by every Save and
        /// Load.
        /// </summary>
        private String m_AppInfoFilePath; // ファイルパス
        /// <summary>
        /// Replaced as a whole by Load and by the _ApplicationInfo setter; every query and edit
        /// method works on whatever object this holds at the time.
        /// </summary>
        private ApplicationInfo m_ApplicationInfo; // ファイル情報ストレージ
        /// <summary>
        /// Supplies the message text, by key, for every ErrorInfo built in this class.
        /// </summary>
        private GALBETEC.TextHelperLib.TextHelper m_hepler;


        // ファイル情報フィールドのプロパティ
        public String ApplicationInfoFilePath
        {
            get { return m_AppInfoFilePath; }
        }

        public AppInfoManager()
        {
            // 環境変数からのファイルパス取得
            m_hepler = GALBETEC.TextHelperLib.TextHelper.
                GetInstance(Path.Combine(GALBETEC.TextHelperLib.TextHelper.CommonProgramFiles,
                @"settings\res\GALBETEC.StreamingManager.AppInfoManageLib.ini"));

            // The path is read from HKEY_LOCAL_MACHINE, so the same machine-wide value applies to
            // every user.
            using (RegistryKey regKey = Registry.LocalMachine)
            {
                //AppInfoファイルパスを取得
                m_AppInfoFilePath = Util.loadRegistryString(regKey, "AppInfoManageFilePath");

                // An empty result means either the subkey or the value is missing; the constructor
                // stops here rather than fall back to any default path.
                if (m_AppInfoFilePath.Length == 0)
                {
                    //エラー情報
                    GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                        m_hepler.GetExceptionText("ERROR_READ_REGISTRY_FILEPATH"),
                        m_hepler.GetExceptionText("ERROR_READ_REGISTRY"));
                    // The second argument is the full registry location that was looked up, so the
                    // error shows exactly where the value was expected.
                    errorInfo.setErrorInfo(m_hepler.GetExceptionText("ADD_INFO_REGISTRY"),
                        @"HKEY_LOCAL_MACHINE\Software\IXVONO\GALBETEC\settings\AppInfoManageFilePath");
                    throw new GALBETEC.StreamingSDK.Exception.RegistryNotFoundException(errorInfo);
                }

                try
                {
                    // Only a missing file leads to creation. An existing file is not read here, so
                    // m_ApplicationInfo stays null until Load is called.
                    if (!File.Exists(m_AppInfoFilePath))
                    {
                        string currentDirStr = Path.GetDirectoryName(m_AppInfoFilePath);
                        if (!Directory.Exists(currentDirStr))
                        {
                            // CreateDirectory builds every missing level of the folder path in one
                            // call.
                            Directory.CreateDirectory(currentDirStr);
                        }
                        m_ApplicationInfo = new ApplicationInfo();
                        // Save must come after the assignment above, since it serializes
                        // m_ApplicationInfo as it stands.
                        Save();
                    }
                }
                catch (System.Exception)
                {
                    //エラー情報
                    GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                        m_hepler.GetExceptionText("ERROR_MAKE_APPINFOFILE"),
                        m_hepler.GetExceptionText("ERROR_MAKE_APPINFOFILE_INFO"));
                    errorInfo.setErrorInfo(m_hepler.GetExceptionText("ADD_INFO_FILEPATH"),
                        m_AppInfoFilePath);
                    // Any failure in the creation block, including the AppInstUtilException that
                    // Save itself throws, is replaced by this one with the creation message, so
                    // callers see one exception type for all of these cases.
                    throw new GALBETEC.StreamingSDK.Exception.AppInstUtilException(errorInfo);
                }
            }
        }

        public void Save()
        {

            try
            {
                XmlSerializer serializer1 = new XmlSerializer(typeof(ApplicationInfo));
                // FileMode.Create truncates an existing file, so every Save rewrites the whole
                // tree rather than merging into it.
                using (FileStream fs = new FileStream(m_AppInfoFilePath, FileMode.Create))
                {
                    // Encoding.GetEncoding("utf-8") writes a byte order mark at the start of the
                    // file.
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("utf-8")))
                    {
                        serializer1.Serialize(sw, m_ApplicationInfo);
                    }
                }

            }
            catch
            {
                //エラー情報
                GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                    m_hepler.GetExceptionText("ERROR_WRITE_APPINFOFILE"),
                    m_hepler.GetExceptionText("ERROR_WRITE_APPINFOFILE_INFO"));
                errorInfo.setErrorInfo(m_hepler.GetExceptionText("ADD_INFO_FILEPATH"),
                    m_AppInfoFilePath);
                // The catch has no variable, so the original exception is dropped and only the
                // file path reaches the caller through ErrorInfo.
                throw new GALBETEC.StreamingSDK.Exception.AppInstUtilException(errorInfo);
            }

        }

        public void Load()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ApplicationInfo));
                //ファイルの読み込み
                using (FileStream fs = new FileStream(m_AppInfoFilePath, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("utf-8")))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // With DTD processing prohibited and no resolver, a file containing a
                        // DOCTYPE fails to load and surfaces as the same read-failure exception.
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;
                        using (XmlReader xr = XmlReader.Create(sr, settings))
                        {
                            // The deserialized object replaces the previous tree entirely, so
                            // in-memory edits not yet saved are lost.
                            m_ApplicationInfo = (ApplicationInfo)serializer.Deserialize(xr);
                        }
                    }
                }
            }
            catch
            {
                //エラー情報
                GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                    m_hepler.GetExceptionText("ERROR_READ_APPINFOFILE"),
                    m_hepler.GetExceptionText("ERROR_READ_APPINFOFILE_INFO"));
                errorInfo.setErrorInfo(m_hepler.GetExceptionText("ADD_INFO_FILEPATH"),
                    m_AppInfoFilePath);
                throw new GALBETEC.StreamingSDK.Exception.AppInstUtilException(errorInfo);
            }
        }


        // ★　アプリケーション情報を存在有無
        public bool IsEntryApplication(string ApplicationName, string CompanyName)
        {

            // Name and company are both compared with ordinal, case-sensitive string equality, and
            // both must match.
            if (this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName) != null)
            {
                return true;
            }
            return false;
        }

        ///////////////////////  関数　　Public ////////////////////////////////

        // ★　アプリケーション情報を追加
        public bool AddNewApplcation(string ApplicationName, string CompanyName, string ApplicationPath, bool option)
        {
            // 確認
            if (this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName) != null)
            {
                // The duplicate test runs before the limit test, so adding an existing application
                // when 100 are stored returns false instead of throwing.
                return false;
            }

            //アプリケーションデータ数の確認
            if (this.m_ApplicationInfo.AppCountCheck() == false)
            {
                //エラー情報
                GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                    m_hepler.GetExceptionText("ERROR_APP_LIMIT"),
                    m_hepler.GetExceptionText("ERROR_APP_LIMIT_INFO"));
                // Labels and values are each joined with commas in the same order, so the n-th
                // label names the n-th value; option prints as True or False.
                string appName = m_hepler.GetExceptionText("ADDINFO_PARAM_APPNAME");
                string companyName = m_hepler.GetExceptionText("ADDINFO_PARAM_COMPANY");
                string appPath = m_hepler.GetExceptionText("ADDINFO_PARAM_APPPATH");
                string appStartupOption = m_hepler.GetExceptionText("ADDINFO_PARAM_APPSTARTUP_OPTION");
                errorInfo.setErrorInfo(appName + "," + companyName + "," + appPath + "," + appStartupOption, ApplicationName + "," + CompanyName + "," + ApplicationPath + "," + option);
                throw new GALBETEC.StreamingSDK.Exception.SizeLimitApplicationException(errorInfo);
            }

            // 格納するデータを作成
            ApplicationData newAppData = new ApplicationData(ApplicationName, CompanyName, ApplicationPath, option);

            //アプリケーション情報を格納
            this.m_ApplicationInfo.AddApplication(newAppData);

            // The new application starts with no sheets, and only the in-memory list has changed
            // until Save runs.
            return true;
        }

        // ★　アプリケーションにシート情報を追加
        public bool AddSheet(string ApplicationName, string CompanyName, string SheetName, string AFTFilePath, string PADFilePath)
        {
            // アプリケーション情報を取得
            ApplicationData checkAppData = this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName);
            if (checkAppData == null)
            {
                // A missing application gives false rather than an exception.
                return false;
            }

            //シートデータ数の確認
            if (checkAppData.SheetCountCheck() == false)
            {
                //エラー情報
                GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                    m_hepler.GetExceptionText("ERROR_SHEET_LIMIT"),
                    m_hepler.GetExceptionText("ERROR_SHEET_LIMIT_INFO"));
                string appName = m_hepler.GetExceptionText("ADDINFO_PARAM_APPNAME");
                string companyName = m_hepler.GetExceptionText("ADDINFO_PARAM_COMPANY");
                string sheetStr = m_hepler.GetExceptionText("ADDINFO_PARAM_SHEET");
                string aftPathStr = m_hepler.GetExceptionText("ADDINFO_PARAM_AFTPATH");
                string padPathStr = m_hepler.GetExceptionText("ADDINFO_PARAM_PADPATH");
                errorInfo.setErrorInfo(appName + "," + companyName + "," + sheetStr + "," + aftPathStr + "," + padPathStr, ApplicationName + "," + CompanyName + "," + SheetName + "," + AFTFilePath + "," + PADFilePath);
                throw new GALBETEC.StreamingSDK.Exception.SizeLimitSheetException(errorInfo);
            }

            // シート情報を取得
            SheetData checkSheetData = checkAppData.GetSheet(SheetName);
            // The limit check ran first, so an application already holding 100 sheets throws even
            // when SheetName already exists.
            if (checkSheetData != null)
            {
                return false;
            }
            // シート情報を作成
            SheetData newSheetData = new SheetData();
            // The new sheet has no page addresses until AddPageAddress is called for it.
            newSheetData.name = SheetName;
            newSheetData.aft = AFTFilePath;
            newSheetData.pad = PADFilePath;

            //　シートとAFTファイルパスを情報を格納
            checkAppData.AddSheet(newSheetData);

            //　シートとAFTファイルパスを情報をアプリケーションに格納
            this.m_ApplicationInfo.SetApplication(checkAppData);

            // checkAppData is the instance held in the list, so AddSheet has already changed it;
            // the SetApplication call writes the same reference back into its matching slot.
            return true;
        }

        // ★　AFTファイルパスを更新
        public bool UpdateAFTFilePath(string ApplicationName, string CompanyName, string SheetName, string AFTFilePath)
        {
            // アプリケーション情報を取得
            ApplicationData checkAppData = this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName);
            if (checkAppData == null)
            {
                return false;
            }
            // シート情報を取得
            SheetData checkSheetData = checkAppData.GetSheet(SheetName);

            if (checkSheetData == null)
            {
                // Both update methods return false for a missing application or sheet and never
                // create one.
                return false;
            }

            // シート情報を更新する
            checkSheetData.name = SheetName;
            // Only aft changes. name is set to the value it was just matched by, and pad is kept.
            checkSheetData.aft = AFTFilePath;
            // シート情報を更新する
            checkAppData.SetSheet(checkSheetData);
            return true;
        }

        // ★　PADファイルパスを更新
        public bool UpdatePADFilePath(string ApplicationName, string CompanyName, string SheetName, string PADFilePath)
        {
            // アプリケーション情報を取得
            ApplicationData checkAppData = this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName);
            if (checkAppData == null)
            {
                return false;
            }
            // シート情報を取得
            SheetData checkSheetData = checkAppData.GetSheet(SheetName);

            if (checkSheetData == null)
            {
                return false;
            }

            // シート情報を更新する
            checkSheetData.name = SheetName;
            // Same as UpdateAFTFilePath, except that only pad changes and aft is kept.
            checkSheetData.pad = PADFilePath;
            // シート情報を更新する
            checkAppData.SetSheet(checkSheetData);
            return true;
        }


        // ★　シートにページ情報を追加
        public bool AddPageAddress(string ApplicationName, string CompanyName, string SheetName, string newPageAddress, bool AddOption)
        {
            // アプリケーション情報を取得
            ApplicationData checkAppData = this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName);
            if (checkAppData == null)
            {
                return false;
            }
            // シート情報を取得
            SheetData checkSheetData = checkAppData.GetSheet(SheetName);

            if (checkSheetData == null)
            {
                return false;
            }

            //ページアドレスの確認
            if (checkSheetData.AddressCountCheck() == false)
            {
                //エラー情報
                GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                    m_hepler.GetExceptionText("ERROR_PAGE_LIMIT"),
                    m_hepler.GetExceptionText("ERROR_PAGE_LIMIT_INFO"));
                string appName = m_hepler.GetExceptionText("ADDINFO_PARAM_APPNAME");
                string companyName = m_hepler.GetExceptionText("ADDINFO_PARAM_COMPANY");
                string sheetStr = m_hepler.GetExceptionText("ADDINFO_PARAM_SHEET");
                string pageAdrsStr = m_hepler.GetExceptionText("ADDINFO_PARAM_PAGEADDRESS");
                string errorhandleOption = m_hepler.GetExceptionText("ADDINFO_PARAM_ERRORHANDLE_OPTION");
                errorInfo.setErrorInfo(appName + "," + companyName + "," + sheetStr + "," + pageAdrsStr + "," + errorhandleOption, ApplicationName + "," + CompanyName + "," + SheetName + "," + newPageAddress + "," + AddOption);
                // This first check throws only when the sheet already holds 10000 addresses,
                // before any piece of the input is handled.
                throw new GALBETEC.StreamingSDK.Exception.SizeLimitPageAddressException(errorInfo);
            }

            // 入力値がカンマ区切りで複数あったときのマルチ登録
            string[] strPageAddsArr = newPageAddress.Split(',');
            // Pieces are not trimmed: "a, b" stores "a" and " b". An empty input, or an empty
            // piece between commas, is stored as an empty string like any other.
            foreach (string strPageAdds in strPageAddsArr)
            {
                // ページ情報を取得
                if (checkSheetData.HasPageAddress(strPageAdds))
                {
                    // 上書きオプションが許可されていたら処理続ける
                    if (AddOption)
                    {
                        // With AddOption true, an address that already exists is skipped, so the
                        // call still succeeds and no duplicate is stored.
                        continue;
                    }
                    else
                    // 上書きオプションが許可できなかったらエラー抜ける
                    {
                        // Pieces added earlier in the same call stay added. Example: with {"a"}
                        // stored, input "b,a" and AddOption false adds "b", then returns false at
                        // "a".
                        return false;
                    }
                }
                //ページアドレスの確認
                if (checkSheetData.AddressCountCheck() == false)
                {
                    //エラー情報
                    GALBETEC.StreamingSDK.Exception.ErrorInfo errorInfo = new GALBETEC.StreamingSDK.Exception.ErrorInfo(
                        m_hepler.GetExceptionText("ERROR_PAGE_LIMIT"),
                        m_hepler.GetExceptionText("ERROR_PAGE_LIMIT_INFO"));
                    string appName = m_hepler.GetExceptionText("ADDINFO_PARAM_APPNAME");
                    string companyName = m_hepler.GetExceptionText("ADDINFO_PARAM_COMPANY");
                    string sheetStr = m_hepler.GetExceptionText("ADDINFO_PARAM_SHEET");
                    string pageAdrsStr = m_hepler.GetExceptionText("ADDINFO_PARAM_PAGEADDRESS");
                    string errorhandleOption = m_hepler.GetExceptionText("ADDINFO_PARAM_ERRORHANDLE_OPTION");
                    errorInfo.setErrorInfo(appName + "," + companyName + "," + sheetStr + "," + pageAdrsStr + "," + errorhandleOption, ApplicationName + "," + CompanyName + "," + SheetName + "," + newPageAddress + "," + AddOption);
                    // The check repeats for each piece, so an input that crosses 10000 throws
                    // after some pieces were already added; at 9999 entries, "x,y" adds "x" and
                    // throws on "y".
                    throw new GALBETEC.StreamingSDK.Exception.SizeLimitPageAddressException(errorInfo);
                }
                // ページ情報を格納する
                checkSheetData.AddPageaddress(strPageAdds);
            }
            // ページ情報を格納する
            checkAppData.SetSheet(checkSheetData);

            // アプリケーションにシート情報を格納する
            this.m_ApplicationInfo.SetApplication(checkAppData);
            // The sheet and application objects were changed in place; the SetSheet and
            // SetApplication calls above write back the same references.
            return true;
        }

        // ★　アプリケーション情報を削除
        public bool DeteleApplication(string ApplicationName, string CompanyName)
        {
            // アプリケーション名の情報を抽出する
            ApplicationData checkData = m_ApplicationInfo.GetApplication(ApplicationName, CompanyName);

            // 情報を取得
            if (checkData == null)
            {
                return false;
            }

            // Removes only the first entry with this name and company, and only from memory.
            this.m_ApplicationInfo.DeleteApplication(ApplicationName, CompanyName);
            return true;
        }

        // ★　アプリケーションからシート情報を削除
        public bool DeleteSheet(string ApplicationName, string CompanyName, string SheetName)
        {
            // アプリケーション情報を取得
            ApplicationData checkAppData = this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName);
            if (checkAppData == null)
            {
                return false;
            }

            // シート情報を取得
            SheetData checkSheetData = checkAppData.GetSheet(SheetName);
            if (checkSheetData == null)
            {
                return false;
            }

            // Removes the first sheet whose name equals that of checkSheetData.
            checkAppData.DeleteSheet(checkSheetData);
            this.m_ApplicationInfo.SetApplication(checkAppData);
            return true;

        }

        // ★　シートからページ情報を削除
        public bool DeletePageAddress(string ApplicationName, string CompanyName, string SheetName, string PageAddress, bool DelOption)
        {
            // アプリケーション情報を取得
            ApplicationData checkAppData = this.m_ApplicationInfo.GetApplication(ApplicationName, CompanyName);
            if (checkAppData == null)
            {
                return false;
            }

            // シート情報を取得
            SheetData checkSheetData = checkAppData.GetSheet(SheetName);
            if (checkSheetData == null)
            {
                return false;
            }

            // 入力値がカンマ区切りで複数あったときのマルチ削除
            string[] pageAdrsArr = PageAddress.Split(',');
            // Splits on commas the same way AddPageAddress does, without trimming.
            foreach (string findPageStr in pageAdrsArr)
            {
                // ページ情報を検索
                if (!checkSheetData.HasPageAddress(findPageStr))
                {
                    // 見つからなくても許可されていたら続ける
                    if (DelOption)
                    {
                        // With DelOption true, an address that is not stored is ignored and the
                        // rest are still processed.
                        continue;
                    }
                    else
                    // 許可してなかったらエラー抜ける
                    {
                        // Addresses already removed earlier in this call stay removed.
                        return false;
                    }
                }
                // ページ情報を削除する
                checkSheetData.DeletePageaddress(findPageStr);
            }

            // シート情報を格納する
            checkAppData.SetSheet(checkSheetData);

            this.m_ApplicationInfo.SetApplication(checkAppData);
            return true;
        }

        // ★　アプリケーション情報格納リソースのプロパティ
        public ApplicationInfo _ApplicationInfo
        {
            get { return this.m_ApplicationInfo; }
            // Replacing the tree here changes what the edit methods and the next Save work on.
            set { this.m_ApplicationInfo = value; }
        }

    }
}
