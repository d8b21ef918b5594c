/*
 * Root of the XML document: a private list of ApplicationData, written as repeated Application
 * elements under an ApplicationInfo root. An application is identified by its name together with
 * its company. getAppInf maps a page address to an application and sheet, trying an exact match
 * and then a wildcard match through Util.isPartialEquals; getAppInfList turns each application
 * into one DataTable row. The other methods find, add, replace and remove entries for
 * AppInfoManager, which keeps the count at 100 through AppCountCheck.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using GALBETEC.StreamingManager.AppInfoManageLib.Common.Utility;

namespace GALBETEC.StreamingManager.AppInfoManageLib.Integration
{
    [XmlRoot("ApplicationInfo")]
    public sealed class ApplicationInfo
    {

        [XmlElement("Application")]
        public ApplicationData[] application //アプリケーションの情報
        {
            get { return m_Applications.ToArray(); }
            set
            {
                if (value != null)
                {
                    // Appends rather than replaces, and ignores a null value.
                    m_Applications.AddRange(value);
                }
            }
        }


        // ★　リソースからアドレスをもとにデータを取得
        public AppInfTO getAppInf(string address)
        {
            if (m_Applications.Count == 0)
            {
                // An empty list returns null right away, the same result as no match.
                return null;
            }

            // アプリケーションインフォメーション数ループ
            for (int i = 0; i < m_Applications.Count; i++)
            {
                // 各アプリケーションインフォメーションにシート格納されているか
                if (m_Applications[i].sheet != null)
                {
                    // シート格納数ループ
                    for (int j = 0; j < application[i].sheet.Length; j++)
                    {
                        // ページアドレス取得
                        if (m_Applications[i].sheet[j].address != null)
                        {
                            // 完全一致
                            if (m_Applications[i].sheet[j].HasPageAddress(address))
                            {
                                // Within each sheet the exact test runs before the wildcard test.
                                // Sheets and applications are visited in order, though, so a
                                // wildcard in an earlier sheet wins over an exact entry in a later
                                // one.
                                AppInfTO appInf = new AppInfTO(m_Applications[i].name, m_Applications[i].company,
                                    m_Applications[i].path, m_Applications[i].option, m_Applications[i].sheet[j].aft);
                                return appInf;
                            }
                            else
                            // 部分一致
                            {
                                // Each stored address is tried as the pattern; only its "*" parts
                                // act as wildcards, never parts of the searched address.
                                foreach (string strFindAddresses in m_Applications[i].sheet[j].address)
                                {
                                    if (GALBETEC.StreamingManager.AppInfoManageLib.Common.Utility.Util.isPartialEquals(address, strFindAddresses))
                                    {
                                        AppInfTO appInf = new AppInfTO(m_Applications[i].name, m_Applications[i].company,
                                            m_Applications[i].path, m_Applications[i].option, m_Applications[i].sheet[j].aft);
                                        return appInf;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // No exact or wildcard match in any sheet of any application.
            return null;
        }

        // ★　リソースからデータを取得
        public DataTable getAppInfList()
        {

            // One instance is reused for every row; Rows.Add copies the values into the new row,
            // so the rows stay independent.
            AppInfListTO ALTO = new AppInfListTO();
            StringBuilder strBld = new StringBuilder();

            DataSet ds = new DataSet("ApplicationList");
            DataTable AppListTable = ds.Tables.Add("ApplicatinListTable");
            AppListTable.Columns.Add("ApplicationName");
            AppListTable.Columns.Add("ApplicationCompany");
            // The columns have the default string type; each row holds the name, the company and
            // all of that application's page addresses.
            AppListTable.Columns.Add("ApplicationPageAddress");

            // アプリケーションインフォメーション数ループ
            for (int i = 0; i < m_Applications.Count; i++)
            {
                // アプリケーション名格納
                ALTO.Name = application[i].name;

                // 会社名格納
                ALTO.Company = application[i].company;

                // The sheet getter always returns an array, so this branch runs for every
                // application and Address is reset each time.
                if (m_Applications[i].sheet != null)
                {
                    // シート格納数ループ
                    for (int j = 0; j < m_Applications[i].sheet.Length; j++)
                    {
                        // ページアドレス取得
                        if (m_Applications[i].sheet[j].address != null)
                        {
                            foreach (string strAddresses in m_Applications[i].sheet[j].address)
                            {

                                // ページアドレスが2つ格納されている場合は,"で区切る
                                if (strBld.Length != 0)
                                {
                                    strBld.Append(",");
                                }
                                strBld.Append(strAddresses);
                            }

                        }
                    }
                    // An application with no addresses gets an empty string here.
                    ALTO.Address = strBld.ToString();
                    // StringBuilderの中身を削除
                    strBld.Remove(0, strBld.Length);
                }

                // 一覧情報にアプリケーション情報を追加
                AppListTable.Rows.Add(ALTO.Name, ALTO.Company, ALTO.Address);
            }
            return AppListTable;
        }


        // ★　リソースにアプリケーション情報数リミットを超えさせないチェック
        public bool AppCountCheck()
        {
            // 最大100個格納許可
            if (application.Length >= 100)
            {
                //格納数を超えそう
                return false;
            }
            // The limit is 100 applications: at 100, AddNewApplcation throws instead of adding.
            return true;
        }

        // ★　アプリケーション検索し、アプリケーション情報をアプリケーション名で１つ取得（見つからなかったらnull）
        public ApplicationData GetApplication(string ApplicationName, string CompanyName)
        {
            ApplicationData appCheckData = null;

            // Like ApplicationData.GetSheet, the scan does not stop early, so among duplicates the
            // last one is returned.
            foreach (ApplicationData aplAppData in m_Applications)
            {

                // アプリケーション情報チェック
                if ((aplAppData.name == ApplicationName) && //Application名
                    (aplAppData.company == CompanyName)) //Company名
                {
                    appCheckData = aplAppData;
                }
            }

            return appCheckData;
        }

        // ★　リソースにアプリケーション情報を追加
        public void AddApplication(ApplicationData newApp)
        {
            m_Applications.Add(newApp);
        }

        // ★　リソースからアプリケーション情報を削除
        public void DeleteApplication(string ApplicationName, string CompanyName)
        {
            int appCount = m_Applications.Count;
            for (int i = 0; i < appCount; i++)
            {

                // アプリケーション情報チェック
                if ((m_Applications[i].name == ApplicationName) &&  //Application名
                        (m_Applications[i].company == CompanyName))   //Company名
                {
                    // Only the first match is removed. The return is needed because appCount was
                    // read before the removal, and looping on would index past the shortened list.
                    m_Applications.RemoveAt(i);
                    return;
                }
            }
        }

        // ★　リソースにアプリケーション情報を書き込み
        public void SetApplication(ApplicationData newApp)
        {
            int appCount = m_Applications.Count;
            for (int i = 0; i < appCount; i++)
            {
                // アプリケーション情報チェック
                if ((m_Applications[i].name == newApp.name) &&  //Application名
                        (m_Applications[i].company == newApp.company))   //Company名
                {
                    // Matched by name and company; if nothing matches, newApp is not added.
                    m_Applications[i] = newApp;
                    return;
                }
            }
        }

        // ★　存在するアプリケーション一覧取得
        public List<string> GetAllApplicationName()
        {
            List<string> listAppStr = new List<string>();
            foreach (ApplicationData appData in m_Applications)
            {
                // The format is company, "::", then name, e.g. "co::app", in list order.
                listAppStr.Add(appData.company + "::" + appData.name);
            }
            return listAppStr;
        }

        /// <summary>
        /// Initialized at declaration so XmlSerializer's setter call can append to it.
        /// </summary>
        private List<ApplicationData> m_Applications = new List<ApplicationData>();
    }
}
