/*
 * Returns the list of registered applications as a DataTable, taken from the application-info
 * object that the base service supplies.
 */
using GALBETEC.Business.Service.Result;
using GALBETEC.Common;
using GALBETEC.Presentation;
using GALBETEC.StreamingManager.AppInfoManageLib;
using GALBETEC.StreamingSDK.Exception;
using System.Data;

namespace GALBETEC.Business.Service {
    /// <summary>アプリケーション実行基本サービス</summary>
    internal sealed class AppListService : BaseService {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="exeFolder">実行フォルダ</param>
        public AppListService(string exeFolder)
            : base(exeFolder) {
        }

        /// <summary>登録アプリケーションリスト</summary>
        /// <returns>DataTable</returns>
        public DataTable getAppInfList() {
            // getAppInf comes from BaseService; whatever table it yields is handed straight back
            // without filtering.
            return getAppInf().getAppInfList();
        }        
    }
}
