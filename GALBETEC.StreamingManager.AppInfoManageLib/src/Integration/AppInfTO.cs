// ★　値用のクラス

namespace GALBETEC.StreamingManager.AppInfoManageLib.Integration
{
    /// <summary>
    /// Result of ApplicationInfo.getAppInf: the matched application's name, company, path and
    /// option, plus the aft path of the sheet whose address matched.
    /// </summary>
    public sealed class AppInfTO
    {
        private string name;
        private string company;
        private string path;
        private bool option;
        private string aft;

        public AppInfTO()
        {
            this.name = "";
            this.company = "";
            this.path = "";
            // Option defaults to true here, while ApplicationData's bool option field defaults to
            // false when it is never set.
            this.option = true;
            this.aft = "";
        }

        /// <summary>
        /// Arguments are stored without any check, so null values pass straight through to the
        /// properties.
        /// </summary>
        public AppInfTO(string newName, string newCompany, string newPath, bool newOption, string newAFTPath)
        {
            this.name = newName;
            this.company = newCompany;
            this.path = newPath;
            this.option = newOption;
            this.aft = newAFTPath;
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
        //PDFアプリケーションパス
        public string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }
        //StreamingDriver起動オプション
        public bool Option
        {
            get { return this.option; }
            set { this.option = value; }
        }
        //AFTファイルパス
        public string Aft
        {
            get { return this.aft; }
            set { this.aft = value; }
        }
    }
}
