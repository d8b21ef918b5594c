/*
 * XML-serializable sheet of one application: name, aft and pad as attributes, and its page
 * addresses as repeated Address elements. Addresses are kept as plain strings in a private list;
 * HasPageAddress and DeletePageaddress compare them by exact string equality, and "*" parts only
 * act as wildcards in ApplicationInfo.getAppInf. AppInfoManager calls AddressCountCheck before
 * each AddPageaddress, which caps a sheet at 10000 addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace GALBETEC.StreamingManager.AppInfoManageLib.Integration
{
    public sealed class SheetData
    {
        [XmlAttribute]
        public string name;  //Sheet名

        [XmlAttribute]
        public string aft;    //AFTファイルパス

        [XmlAttribute]
        public string pad;    //PADファイルパス

        [XmlElement("Address")]
        public string[] address
        {
            // Returns a copy; the XML Address elements map to these strings in list order.
            get { return m_PageAddresses.ToArray(); }
            set
            {
                if (value != null)
                {
                    // Appends on every assignment and ignores null.
                    m_PageAddresses.AddRange(value);
                }
            }
        }

        // ページ情報検索
        public bool HasPageAddress(string FindAddress)
        {
            // Contains uses ordinal, case-sensitive equality, so a stored "*.*.*.*" matches only
            // that exact string here.
            if (m_PageAddresses.Contains(FindAddress))
            {
                return true;
            }
            return false;
        }

        // ページ情報が格納できるか確認
        public bool AddressCountCheck()
        {
            // 10000個格納許可
            if (m_PageAddresses.Count >= 10000)
            {
                //格納数を超えそう
                return false;
            }
            // Example: 9999 addresses give true; at 10000 the result is false.
            return true;
        }

        // ★　アプリケーション情報に格納されているシート情報に,ページ情報を追加
        public void AddPageaddress(string PageAddress)
        {
            // No duplicate check is made here; AppInfoManager.AddPageAddress checks HasPageAddress
            // first.
            m_PageAddresses.Add(PageAddress);
        }

        // ★　アプリケーション情報に格納されているシート情報に,ページ情報を削除
        public void DeletePageaddress(string PageAddress)
        {
            int addressCount = m_PageAddresses.Count;
            for (int i = 0; i < addressCount; i++)
            {
                // 文字列が一致したら
                if (m_PageAddresses[i] == PageAddress)
                {
                    // Only the first equal entry is removed; the break avoids indexing past the
                    // shortened list.
                    m_PageAddresses.RemoveAt(i);
                    break;
                }
            }
        }

        // ★　アプリケーション情報に格納されているシート情報に,ページ情報を上書き
        public void SetPageaddress(string newAPageAddress)
        {
            int addressCount = m_PageAddresses.Count;
            for (int i = 0; i < addressCount; i++)
            {
                // 文字列が一致したら
                if (m_PageAddresses[i] == newAPageAddress)
                {
                    m_PageAddresses[i] = newAPageAddress;
                    break;
                }
            }
        }
        // 格納しているページ情報を持つリスト
        private List<string> m_PageAddresses = new List<string>();
    }
}
