/*
 * Base for service classes; it loads the application info management file and keeps the result for
 * later use. ExecuteReadAppInfoManageFile must run before getAppInf returns data. On one of four
 * known errors it writes the error to the log file in exeFolder, marks the returned result as
 * failed and clears the stored info. setAppInf lets a caller supply the info without reading the
 * file.
 */
using System;
using GALBETEC.Common.Utility;
using GALBETEC.StreamingSDK.Exception;
using GALBETEC.Business.Service.Result;
using GALBETEC.StreamingManager.AppInfoManageLib.Integration;

namespace GALBETEC.Business.Service {

    /// <summary>
    ///
    /// サービスクラス群の基底クラスを実現する。
    /// 
    /// 共通して使用されるメソッドを実装する。
    /// </summary>
    internal class BaseService {

        /// <summary>
        /// ログを出力する際の左詰め数の定数
        /// </summary>
        private const int LEFT_PADDING = 23;

        /// <summary>
        /// アプリケーション情報管理ファイル読み込みクラス
        /// </summary>
        private ApplicationInfo clsAppInf;

        /// <summary>
        /// 実行ファイル存在フォルダの文字列
        /// </summary>
        private String exeFolder;

        /// <summary>
        /// 
        /// コンストラクタ
        /// 
        /// </summary>
        /// <param name="exeFolder">実行ファイル存在フォルダ</param>
        protected BaseService(String exeFolder) {
            this.exeFolder = exeFolder;
        }

        /// <summary>
        /// アプリケーション情報管理ファイル読み込み変数を作る
        /// </summary>
        /// <returns>実行結果</returns>
        internal ExecutionResult ExecuteReadAppInfoManageFile() {
            ExecutionResult exeResult = new ExecutionResult();
            //アプリケーション管理ファイル(ApplicationInfo.ccf)の読み込み
            //----Application Info manage file read
            try {
                // If Load throws, the assignment below is skipped, so clsAppInf is set only from a
                // completed load.
                AppInfoManager appInfMgr = new AppInfoManager();
                appInfMgr.Load();
                clsAppInf = appInfMgr._ApplicationInfo;
            }
            catch (FileNotFoundException ex) {
                // All four handlers do the same thing: format the error info with a 23-character
                // left padding, mark the result as an error, append the log line and clear any
                // previously loaded info. Exceptions of other types are not caught here and leave
                // clsAppInf unchanged.
                ErrorInfo errorInfo = ex.getErrorInfo();
                exeResult.setLogMessage(errorInfo, LEFT_PADDING);
                exeResult.setError();
                PLSLogFile.getInstance(exeFolder).writeLog(exeResult.LogMessage);
                this.clsAppInf = null;
            }
            catch (DataFormatException ex) {
                ErrorInfo errorInfo = ex.getErrorInfo();
                exeResult.setLogMessage(errorInfo, LEFT_PADDING);
                exeResult.setError();
                PLSLogFile.getInstance(exeFolder).writeLog(exeResult.LogMessage);
                this.clsAppInf = null;
            }
            catch (RegistryNotFoundException ex) {
                ErrorInfo errorInfo = ex.getErrorInfo();
                exeResult.setLogMessage(errorInfo, LEFT_PADDING);
                exeResult.setError();
                PLSLogFile.getInstance(exeFolder).writeLog(exeResult.LogMessage);
                this.clsAppInf = null;
            }
            catch (AppInstUtilException ex) {
                ErrorInfo errorInfo = ex.getErrorInfo();
                exeResult.setLogMessage(errorInfo, LEFT_PADDING);
                exeResult.setError();
                PLSLogFile.getInstance(exeFolder).writeLog(exeResult.LogMessage);
                this.clsAppInf = null;
            }
            // Returned in every handled case; callers tell success from failure by the result, not
            // by an exception.
            return exeResult;
        }

        /// <summary>
        /// アプリケーション情報管理ファイルのデータを取得する
        /// </summary>
        /// <returns>アプリケーション情報管理ファイルのデータ</returns>
        public ApplicationInfo getAppInf() {
            // Null before a successful read or after a handled failure.
            return this.clsAppInf;
        }

        /// <summary>
        /// アプリケーション情報管理ファイルを設定する
        /// </summary>
        /// <param name="clsAppInf">アプリケーション情報管理ファイル</param>
        public void setAppInf(ApplicationInfo clsAppInf) {
            this.clsAppInf = clsAppInf;
        }

    }//public class BaseService ここまで

}
