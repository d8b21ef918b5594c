/*
 * Loads the form-area layout for one application sheet and answers questions about which input
 * areas a point or stroke falls in. The constructor gets a TextHelper for localized exception text
 * from an ini file, then creates the AFTManage instance that every later call goes through.
 * Initialize reads the application-info XML, whose path comes from the registry. It then finds the
 * sheet for the given application, company and sheet name, and opens, parses and closes that
 * sheet's AFT file through m_aftData. The query methods then ask the same m_aftData for Layout
 * arrays and wrap each Layout in a UserArea.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using GALBETEC.TextHelperLib;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;
using GALBETEC.StreamingSDK.AFTStruct;
using GALBETEC.StreamingSDK.Exception;
using Microsoft.Win32;

namespace GALBETEC.StreamingSDK.AFTAreaManage
{
    /// <summary>
    /// 判定種別
    /// </summary>
    public enum JudgeType : long {
        /// <summary>
        /// 開始点
        /// </summary>
        ENABLE_START_POINT = 1,
        /// <summary>
        /// 終了点
        /// </summary>
        ENABLE_END_POINT,
        /// <summary>
        /// すべて通過
        /// </summary>
        ENABLE_ALLSTROKE,
        /// <summary>
        /// 一部通過
        /// </summary>
        ENABLE_PART
    };

    /// <summary>
    /// AFT領域情報の取得
    /// </summary>
    public class AreaManager
    {

        #region 変数・コンストラクタ

        // AFT管理を開く
        private AFTManage m_aftData;

        // ヘルパー
        private TextHelper m_hepler;

        /// <summary>
        /// AreaManagerコンストラクタ
        /// </summary>
        /// <exception cref = "IOException"> AFDCore.dllが見つからない</exception >
        /// <exception cref = "System.Exception"> それ以外の例外 </exception >
        public AreaManager()
        {
            // The ini path sits under TextHelper.CommonProgramFiles; the helper built from it
            // supplies the localized texts used here and in Load.
            string queryString = System.IO.Path.Combine(TextHelper.CommonProgramFiles, "settings\\res\\GALBETEC.StreamingSDK.AFTAreaManage.ini");
            // m_hepler is set before AFTManage is created, so the IOException handler below can
            // already look up its message.
            m_hepler = TextHelper.GetInstance(queryString);

            try {
                m_aftData = new AFTManage();
            }
            // AFDCore.dllが見つからない場合
            catch( IOException e ) {
                // The rethrown IOException carries the text stored under CHECK_MODULE_EXISTS
                // instead of e.Message, so callers see the localized module-missing message.
                string message = e.Message;
                throw new IOException(m_hepler.GetExceptionText("CHECK_MODULE_EXISTS"));
            }
            // それ以外
            catch( System.Exception e ) {
                string message = e.Message;
                // Other failures become a plain System.Exception with only the message text; the
                // original exception type and stack trace are not carried along.
                throw new System.Exception(message);
            }
        }

        /// <summary>
        /// AreaManagerのInitialize
        /// </summary>
        /// <param name = "applicationName"> 対象アプリケーション名 </param>
        /// <param name = "companyName"> 会社名 </param>
        /// <param name = "sheetName"> シート名 </param>
        /// <returns> 処理結果success / fail </returns>
        public bool Initialize(string applicationName, string companyName, string sheetName) {
            try {
                // Null arguments throw ArgumentNullException rather than returning false; the
                // catch below passes them through unchanged.
                if( applicationName == null ) {
                    throw new ArgumentNullException("applicationName");
                }
                if( companyName == null ) {
                    throw new ArgumentNullException("companyName");
                }
                if( sheetName == null ) {
                    throw new ArgumentNullException("sheetName");
                }

                // アプリケーション情報管理
                ApplicationInfo appinfo = Load();
                // false means no application info was obtained; a failed registry or file read
                // instead surfaces as AppInstUtilException from Load.
                if( appinfo == null ) {
                    return false;
                }

                // AFTファイル読み込み
                if( !ReadAftFile(appinfo, applicationName, companyName, sheetName) ) {
                    // ReadAftFile returns false for an unknown application or sheet, a sheet
                    // without exactly one address, a missing AFT file, or a nonzero status code
                    // from AFTManage.
                    return false;
                }
            } catch( System.Exception ) {
                // The bare throw keeps the original exception and its stack trace, so this
                // try/catch does not change what callers receive.
                throw;
            }
            return true;
        }
        #endregion

        #region アプリケーション情報取得メソッド
        // 概要:帳票定義情報取得
        /// <summary>
        /// アプリケーション情報を取得する
        /// </summary>
        /// <returns> アプリケーション情報 </returns>
        public AppInfo GetApplicationInfo() {
            // The app_info record held by m_aftData (AFD version and info version) is wrapped in
            // an AppInfo for callers.
            app_info cls = m_aftData.GetApplicationInfo();
            AppInfo ret = new AppInfo(cls);
            return ret;
        }
        #endregion

        #region ページ入力エリア取得メソッド
        // 概要:ページ入力エリア取得
        /// <summary>
        /// ページ入力エリアを取得する
        /// </summary>
        /// <param name = "pageSEQ"> ページ番号 </param>
        /// <returns> ページの入力エリア配列 </returns>
        public UserArea[] GetUserAreas(string pageSEQ)
        {
            // Check arguments
            if( pageSEQ == null ) {
                throw new ArgumentNullException("pageSEQ");
            }

            // Confirm
            if( m_aftData == null ) {
                // Callers get an empty array rather than null when there is no AFT manager.
                return new UserArea[0];
            }

            // Get Layout
            Layout[] dat = m_aftData.GetUserAreas(pageSEQ);

            // New UserArea
            List<UserArea> ret = new List<UserArea>();
            // Each Layout is wrapped one-to-one in a UserArea, keeping the order AFTManage
            // returned.
            foreach( Layout data in dat ) {
                ret.Add(new UserArea(data));
            }

            return ret.ToArray();
        }
        #endregion

        #region チェック入力エリア取得メソッド
        // 概要:チェック入力エリア取得
        /// <summary>
        /// チェック入力エリアを取得する
        /// </summary>
        /// <param name = "name"> 入力エリア名 </param>
        /// <returns> ページの入力エリア配列 </returns>
        public UserArea[] CheckUserAreas(string name)
        {
            // Check arguments
            if( name == null ) {
                throw new ArgumentNullException("name");
            }

            // Confirm
            if( m_aftData == null ) {
                // Same empty-array rule as GetUserAreas.
                return new UserArea[0];
            }

            // Get Layour
            Layout[] dat = m_aftData.CheckUserAreasFromName(name);

            // New UserArea
            List<UserArea> ret = new List<UserArea>();
            foreach( Layout data in dat ) {
                ret.Add(new UserArea(data));
            }

            return ret.ToArray();
        }
        #endregion

        #region ページ番号、座標、座標数比較、判定タイプ指定入力エリア取得メソッド
        // 概要:ページ番号、座標、座標数比較、判定タイプ指定入力エリア取得
        /// <summary>
        /// ページ番号、座標、座標数比較、判定タイプ指定入力エリア取得する
        /// </summary>
        /// <param name = "pageSEQ"> ページ番号 </param>
        /// <param name = "xs"> X座標配列 </param>
        /// <param name = "ys"> Y座標配列 </param>
        /// <param name = "type"> 判定タイプ </param>
        /// <returns> ページの入力エリア配列 </returns>
        public UserArea[] CheckUserAreas(string pageSEQ, int[] xs, int[] ys, JudgeType type)
        {
            // Check arguments
            if( pageSEQ == null ) {
                throw new ArgumentNullException("pageSEQ");
            }
            if( xs == null ) {
                throw new ArgumentNullException("xs");
            }
            if( ys == null ) {
                throw new ArgumentNullException("ys");
            }
            // xs and ys are parallel arrays of stroke points, e.g. xs {10, 20} and ys {5, 7} mean
            // (10,5) then (20,7); unequal lengths are rejected before any lookup.
            if( xs.Length != ys.Length ) {
                throw new ArgumentException("xs and ys");
            }

            // Confirm
            if( m_aftData == null ) {
                return new UserArea[0];
            }

            // Get Layout
            Layout[] dat = null;

            // The judge type picks which AFTManage check runs: start point only, end point only,
            // all points, or part of the points.
            switch( type ) {
            case JudgeType.ENABLE_START_POINT:
                dat = m_aftData.CheckUserAreasOfStartPoint(pageSEQ, xs, ys);
                break;

            case JudgeType.ENABLE_END_POINT:
                dat = m_aftData.CheckUserAreasOfEndPoint(pageSEQ, xs, ys);
                break;

            case JudgeType.ENABLE_ALLSTROKE:
                dat = m_aftData.CheckUserAreasOfAllPoint(pageSEQ, xs, ys);
                break;

            case JudgeType.ENABLE_PART:
                dat = m_aftData.CheckUserAreasOfPartPoint(pageSEQ, xs, ys);
                break;

            default:
                // A value outside the four defined members, e.g. (JudgeType)0, matches no case and
                // leaves dat null.
                break;
            }
            if( dat == null ) {
                // A null dat throws ArgumentException naming type; this also happens if a selected
                // check itself returns null.
                throw new ArgumentException("type");
            }

            // New UserArea
            List<UserArea> ret = new List<UserArea>();
            foreach( Layout data in dat ) {
                ret.Add(new UserArea(data));
            }

            return ret.ToArray();
        }
        #endregion

        #region ページ番号、座標指定入力エリア取得メソッド
        // 概要:ページ番号、座標指定入力エリア取得
        /// <summary>
        /// ページ番号、座標指定入力エリア取得する
        /// </summary>
        /// <param name = "pageSEQ"> ページ番号 </param>
        /// <param name = "x"> X座標 </param>
        /// <param name = "y"> Y座標 </param>
        /// <returns> ページの入力エリア配列 </returns>
        public UserArea[] CheckUserAreas(string pageSEQ, int x, int y)
        {
            // Check arguments
            if( pageSEQ == null ) {
                throw new ArgumentNullException("pageSEQ");
            }

            // Confirm
            if( m_aftData == null ) {
                // Same empty-array rule as the other queries.
                return new UserArea[0];
            }

            // Get Layout
            Layout[] dat = m_aftData.CheckUserAreas(pageSEQ, x, y);

            // New UserArea
            List<UserArea> ret = new List<UserArea>();
            foreach( Layout data in dat ) {
                ret.Add(new UserArea(data));
            }

            return ret.ToArray();
        }
        #endregion

        #region 座標指定入力エリア取得メソッド
        // 概要:座標指定入力エリア取得
        /// <summary>
        /// 座標指定入力エリア取得する
        /// </summary>
        /// <param name = "x"> X座標 </param>
        /// <param name = "y"> Y座標 </param>
        /// <returns> ページの入力エリア配列 </returns>
        public UserArea[] CheckUserAreas(int x, int y)
        {
            // Confirm
            if( m_aftData == null ) {
                // This overload takes no page, so the coordinates alone are passed to AFTManage.
                return new UserArea[0];
            }

            // Get Layout
            Layout[] dat = m_aftData.CheckUserAreas(x, y);

            // New UserArea
            List<UserArea> ret = new List<UserArea>();
            foreach( Layout data in dat ) {
                ret.Add(new UserArea(data));
            }

            return ret.ToArray();
        }
        #endregion

        #region AFT管理プライベーコード
        // 概要:AFT管理を開く
        // *** open AFT.xml file ***
        private int Open(string aftPath)
        {
            // open file
            try {
                // The status code from AFTManage is returned as is; ReadAftFile treats anything
                // other than 0 as failure.
                return m_aftData.Open(aftPath);
            } catch( System.Exception ) {
                throw;
            }
        }

        // 概要:AFT管理を閉じる
        // *** close AFT.xml file ***
        private int Close()
        {
            // close file
            try {
                return m_aftData.Close();
            } catch( System.Exception e ) {
                string message = e.Message;
                // A close failure is rethrown as a plain Exception carrying only the message.
                throw new System.Exception(message);
            }
        }

        // 概要:入力エリア取得
        // *** get user stroke area information ***
        private int GetStroke()
        {
            try {
                // get stroke
                return m_aftData.GetStroke();
            } catch( System.Exception e ) {
                string message = e.Message;
                throw new System.Exception(message);
            }
        }
        #endregion

        #region AFTファイル読み込みメソッド
        // 概要:AFTファイル読み込みメソッド
        private bool ReadAftFile(ApplicationInfo appinfo, string applicationName, string companyName, string sheetName)
        {
            // アプリケーション情報
            ApplicationData appdata = appinfo.GetApplication(applicationName, companyName);
            // A null application or sheet lookup ends the read with false, before any file is
            // touched.
            if( appdata == null ) {
                return false;
            }

            // シート情報
            SheetData sheetdata = appdata.GetSheet(sheetName);
            if( sheetdata == null ) {
                return false;
            }
            // 両面は未対応
            if( sheetdata.address.Length != 1 ) {
                // Only sheets with exactly one address pass; an empty address array is rejected as
                // well as a double-sided one.
                return false;
            }

            // AFTファイル
            if( sheetdata.aft == null ) {
                return false;
            }
            // The AFT path from the sheet data must exist on disk before Open is attempted.
            if( !File.Exists(sheetdata.aft) ) {
                return false;
            }
            if( Open(sheetdata.aft) != 0 ) {
                return false;
            }

            // オブジェクト生成
            if( m_aftData.GetStroke() != 0 ) {
                // When stroke building fails, the already-opened file is closed before returning
                // false; the status from this Close call is ignored.
                Close();
                return false;
            }

            // 各項目取得
            m_aftData.GetApplInfo();

            // AFTファイルを閉じる
            if( Close() != 0 ) {
                // A nonzero close status fails the whole read even though the data was already
                // read.
                return false;
            }

            return true;
        }
        #endregion

        #region アプリケーション情報管理設定ファイル情報取得メソッド
        // 概要:アプリケーション情報管理設定ファイル情報取得
        private ApplicationInfo Load()
        {
            ApplicationInfo str = null;
            // path starts empty, so the error info added in the catch always has a value even if
            // the registry lookup fails.
            string path = "";
            try {
                using( RegistryKey commonKey = Registry.LocalMachine ) {
                    // The key is HKLM\Software\IXVONO\GALBETEC\settings on Windows. If the key is
                    // missing, path stays empty and the FileStream below throws.
                    using( RegistryKey settingKey = commonKey.OpenSubKey("Software" + Path.DirectorySeparatorChar + "IXVONO" + Path.DirectorySeparatorChar + "GALBETEC" + Path.DirectorySeparatorChar + "settings") ) {
                        if( settingKey != null ) {
                            object applinfofile = settingKey.GetValue("AppInfoManageFilePath");
                            // Convert.ToString turns a missing value into an empty string, which
                            // again makes the file open fail.
                            path = Convert.ToString(applinfofile);
                        }
                    }
                }

                XmlSerializer xs = new XmlSerializer(typeof(ApplicationInfo));
                //読み込むファイルを開く
                using( FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read) ) {
                    // Serializeしたデータを読み込む際に使用するStreamReaderを作成
                    using( StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("UTF-8")) ) {
                        // The file is decoded as UTF-8 and deserialized straight into
                        // ApplicationInfo.
                        str = (ApplicationInfo)xs.Deserialize(sr);
                    }
                }
            } catch {
                // Any failure, whether in the registry, the file open or the XML, is turned into
                // an AppInstUtilException that carries the localized error texts and the attempted
                // file path.
                ErrorInfo errinfo = new ErrorInfo(m_hepler.GetExceptionText("ERROR_READ_APPINFO"), m_hepler.GetExceptionText("ERROR_READ_APPINFO_INFO"));
                errinfo.setErrorInfo(m_hepler.GetExceptionText("ADDINFO_FILEPATH"), path);
                throw new AppInstUtilException(errinfo);
            }
            return str;
        }
        #endregion
    }
}
