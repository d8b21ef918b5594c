/*
 * XML-serializable record of one application: name, company, path and option as attributes, and
 * its sheets as repeated Sheet elements. The sheets live in a private list exposed through the
 * sheet array property, which XmlSerializer reads and writes. The methods look sheets up, replace
 * and remove them by name; AddSheet itself accepts duplicate names, and AppInfoManager.AddSheet
 * checks with GetSheet and SheetCountCheck first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace GALBETEC.StreamingManager.AppInfoManageLib.Integration
{
    public sealed class ApplicationData
    {

        [XmlAttribute]
        public string name; //Application名

        [XmlAttribute]
        public string company; //Copany名

        [XmlAttribute]
        public string path; //Applicationパス

        [XmlAttribute]
        public bool option;  //StreamingDriver起動オプション

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object during
        /// Load.
        /// </summary>
        public ApplicationData() { }

        public ApplicationData(string AppName, string CompanyName, string AppPath, bool StartOption)
        {
            name = AppName;
            company = CompanyName;
            path = AppPath;
            option = StartOption;

        }

        [XmlElement("Sheet")]
        public SheetData[] sheet //シート情報
        {
            // The getter returns a new array each time, so changing the array does not change the
            // list, but the SheetData objects inside it are shared.
            get { return m_Sheets.ToArray(); }
            set
            {
                if (value != null)
                {
                    // The setter appends instead of replacing, so assigning twice accumulates
                    // sheets; a null assignment is ignored.
                    m_Sheets.AddRange(value);
                }
            }
        }

        // リソースにシート数を格納してもよいかの確認
        public bool SheetCountCheck()
        {
            // 100個格納許可
            if (m_Sheets.Count >= 100)
            {
                //格納数を超えそう
                return false;
            }
            // Example: with 99 sheets this returns true and the add makes 100; the next check
            // returns false.
            return true;
        }

        // ★　アプリケーション情報に格納されているシート情報を検索
        public SheetData GetSheet(string SheetName)
        {
            // 取得変数
            SheetData sheetCheckData = null;

            // The loop does not stop at a hit, so with duplicate names the last one is returned;
            // no match returns null.
            foreach (SheetData sheetData in m_Sheets)
            {

                // シート情報チェック
                if ( //Sheet名
                    (sheetData.name == SheetName) 
                    )
                {
                    sheetCheckData = sheetData;
                }
            }

            return sheetCheckData;
        }

        // ★　アプリケーション情報に格納されているシート情報を追加
        public void AddSheet(SheetData newVal)
        {
            m_Sheets.Add(newVal);
        }

        // ★　アプリケーション情報に格納されているシート情報を削除
        public void DeleteSheet(SheetData SheetVal)
        {
            int sheetCount = m_Sheets.Count;
            for (int i = 0; i < sheetCount; i++)
            {

                // シート情報チェック
                if (m_Sheets[i].name == SheetVal.name)
                {
                    // The break is needed because sheetCount was read before the removal, and
                    // continuing would index past the shortened list; only the first match is
                    // removed.
                    m_Sheets.RemoveAt(i);
                    break;
                }
            }
        }

        // ★　アプリケーション情報に格納されているシート情報を更新
        public void SetSheet(SheetData newVal)
        {

            // シート数ループ
            int sheetCount = m_Sheets.Count;
            for (int i = 0; i < sheetCount; i++)
            {

                // シート情報チェック
                if (m_Sheets[i].name == newVal.name)
                {
                    // Matching is by name only; if no sheet has that name, the call changes
                    // nothing.
                    m_Sheets[i] = newVal;
                    break;
                }
            }
        }


        /// <summary>
        /// Initialized at declaration so the list exists before XmlSerializer calls the sheet
        /// setter.
        /// </summary>
        private List<SheetData> m_Sheets = new List<SheetData>();
    }
}
