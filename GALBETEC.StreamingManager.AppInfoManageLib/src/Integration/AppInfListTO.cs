// ★　一覧表示用値用クラス

namespace GALBETEC.StreamingManager.AppInfoManageLib.Integration
{
    /// <summary>
    /// Holds one row of the list built by ApplicationInfo.getAppInfList, which reuses a single
    /// instance for every row.
    /// </summary>
    public sealed class AppInfListTO
    {
        private string name;
        private string company;
        private string address;

        public AppInfListTO()
        {
            // All fields start as empty strings, so a row read before it is filled never holds
            // null.
            this.name = "";
            this.company = "";
            this.address = "";
        }

        public AppInfListTO(string newName, string newCompany)
        {
            this.name = newName;
            this.company = newCompany;
            // Address is filled in later by getAppInfList from the application's joined page
            // addresses.
            this.address = "";
        }

        //アプリケーション名
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        //会社名
        public string Company
        {
            get { return this.company; }
            set { this.company = value; }
        }
        //ページアドレス
        public string Address
        {
            get { return this.address; }
            set { this.address = value; }
        }
    }
}
