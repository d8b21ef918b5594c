/*
 * Keeps INI settings in memory as one flat dictionary whose keys join section and key names with a
 * dot, such as "db.host". ReadIniFile parses a UTF-8 file into that dictionary, and WriteIniFile
 * splits the joined keys back into sections and rewrites the whole file. The typed getters and
 * setters all go through GetText and SetText, so booleans and integers are stored as plain
 * strings. Line breaks in values are written as a literal backslash-n and turned back into
 * Environment.NewLine on reading.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace calrivex.IniCtrl
{
    /// <summary>
    /// INIファイル操作コンポーネント用のクラスです。
    /// </summary>
    public class IniCtrl
    {
        /// <summary>
        /// INIファイルの内容です。
        /// </summary>
        private Dictionary<string, string> iniText = new Dictionary<string, string>();

        /// <summary>
        /// IniCtrlクラスの新しいインスタンスを初期化します。
        /// </summary>
        public IniCtrl()
        {
            //処理は特にありません。
        }

        /// <summary>
        /// INIファイルに、データ追加・更新（現在の情報を破棄して書き出し）を行います。
        /// </summary>
        /// <param name="iniFilePath">書き出し先INIファイル名。</param>
        public void WriteIniFile(string iniFilePath)
        {
            // Sections come from the text before the first dot of each joined key, kept in
            // dictionary enumeration order. For "db.conn.timeout", the section is "db" and the key
            // is "conn.timeout".
            List<string> sectionList = new List<string>();
            foreach (string key in iniText.Keys)
            {
                string section = Regex.Replace(key, @"^(.+?)(\.)(.*)$", "$1");
                if (!sectionList.Contains(section))
                    sectionList.Add(section);
            }

            using (StreamWriter sw = new StreamWriter(iniFilePath, false, Encoding.UTF8))
            {
                foreach (string section in sectionList)
                {
                    sw.WriteLine("[" + section + "]");
                    // Every key is scanned again for each section, so the work grows with sections
                    // times keys. Within a section, keys keep dictionary order.
                    foreach (string key in iniText.Keys)
                    {
                        string value = iniText[key];
                        // A null value is written as "key=" and reads back as an empty string.
                        if (value != null)
                            value = value.Replace("\r\n", "\\n").Replace("\r", "\\n").Replace("\n", "\\n"); //改行は「\n」で書き出す。
                        string section2 = Regex.Replace(key, @"^(.+?)(\.)(.*)$", "$1");
                        // A joined key with nothing before its first dot, such as ".x", does not
                        // match the pattern. Replace then returns it whole as both section and key
                        // name.
                        string keyName = Regex.Replace(key, @"^(.+?)(\.)(.*)$", "$3");
                        if (section2 == section)
                            sw.WriteLine(keyName + @"=" + value);
                    }
                }
            }
            // The writer is disposed before this point, so the file is flushed and closed.
            return;
        }

        /// <summary>
        /// INIファイルから、データ（情報）を取得します。
        /// </summary>
        /// <param name="iniFilePath">読み込むINIファイル名。</param>
        public void ReadIniFile(string iniFilePath)
        {
            String fileName = iniFilePath; //INIファイル名（文字列型変数）。

            //ファイルがなければ抜ける。
            if (!File.Exists(fileName))
                return;

            // Entries are merged into the current dictionary rather than replacing it. A missing
            // file leaves it unchanged.
            using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
            {
                string sec = "";
                // Any line that is not a section header and comes before the first header is
                // skipped.
                while (!sr.EndOfStream)
                {
                    string sLine = sr.ReadLine();
                    if (sLine.Length == 0)
                        continue;

                    // Only a line that is bracketed from its first to its last character counts as
                    // a header. Leading spaces make it an ordinary line.
                    if (Regex.IsMatch(sLine, @"^(\[.*\])$", RegexOptions.IgnoreCase))
                    {
                        //セクション
                        sec = Regex.Replace(sLine, @"^(\[)(.*)(\])$", "$2");
                    }
                    else if (sec.Length == 0)
                    {
                        //セクションが存在しない
                        continue;
                    }
                    else
                    {
                        // The key ends at the first '=', so "a=b=c" gives key "a" and value "b=c".
                        // A line with no '=' fails the match, and the whole line becomes both key
                        // and value.
                        string key = Regex.Replace(sLine, @"^(.+?)(=)(.*)$", "$1");
                        string value = Regex.Replace(sLine, @"^(.+?)(=)(.*)$", "$3");
                        // The first occurrence wins. Later duplicates in the file, and keys
                        // already set before reading, are not overwritten.
                        if (!iniText.ContainsKey(sec + @"." + key))
                        {
                            // Any literal backslash-n becomes a line break, including one that was
                            // typed literally in the original text.
                            value = value.Replace("\\n", Environment.NewLine); //改行文字コードがあったら置換。
                            iniText.Add(sec + @"." + key, value); //追加。
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 論理値を取得します。
        /// </summary>
        /// <param name="sectionName">セクション名。</param>
        /// <param name="keyName">キー名。</param>
        /// <returns>情報。取得できなければ「false」。</returns>
        public bool GetBool(String sectionName, String keyName)
        {
            String result = GetText(sectionName, keyName); //テキスト。

            // A missing key and a stored null value both come back as null here, so both read as
            // false.
            if (result == null)
                return false;

            // Only the exact string "0" means true. This matches SetBool, which stores "0" for
            // true and "1" for false.
            if (@"0" == result)
                return true;

            return false;
        }

        /// <summary>
        /// 32ビット符号付き整数を取得します。
        /// </summary>
        /// <param name="sectionName">セクション名。</param>
        /// <param name="keyName">キー名。</param>
        /// <returns>情報。取得できなければ「0」。</returns>
        public Int32 GetInt(String sectionName, String keyName)
        {
            String result = GetText(sectionName, keyName); //テキスト。

            if (result == null)
                return 0;

            try
            {
                // Convert.ToInt32 parses with the current culture. Bad format and out-of-range
                // text both end in the catch.
                return Convert.ToInt32(result);
            }
            catch
            {
                // A result of 0 cannot be told apart from a missing key or unparsable text.
                return 0;
            }
        }

        /// <summary>
        /// テキスト（文字列）を取得します。
        /// </summary>
        /// <param name="sectionName">セクション名。</param>
        /// <param name="keyName">キー名。</param>
        /// <returns>情報。取得できなければ「null」。</returns>
        public String GetText(String sectionName, String keyName)
        {
            // Lookup is case-sensitive, because the dictionary uses the default string comparer.
            if (iniText.ContainsKey(sectionName + @"." + keyName)) //キーがあれば
                return iniText[sectionName + @"." + keyName]; //情報を返す。

            //ない場合。
            return null; //失敗。
        }

        /// <summary>
        /// テキスト（文字列）を取得（デフォルト値指定付き）します。
        /// </summary>
        /// <param name="sectionName">セクション名。</param>
        /// <param name="keyName">キー名。</param>
        /// <param name="defaultValue">デフォルト値。</param>
        /// <returns>情報。取得できなければデフォルト値「defaultValue」。</returns>
        public String GetText(String sectionName, String keyName, String defaultValue)
        {
            String result = GetText(sectionName, keyName);

            // A stored null value also yields defaultValue, just like a missing key.
            if (result == null)
                return defaultValue;

            return result;
        }

        /// <summary>
        /// 論理値を設定します。
        /// </summary>
        /// <param name="sectionName">セクション名。</param>
        /// <param name="keyName">キー名。</param>
        /// <param name="newValue">設定する値。</param>
        public void SetBool(String sectionName, String keyName, Boolean newValue)
        {
            SetText(sectionName, keyName, newValue ? @"0" : @"1");
        }

        /// <summary>
        /// 32ビット符号付き整数を設定します。
        /// </summary>
        /// <param name="sectionName">セクション名。</param>
        /// <param name="keyName">キー名。</param>
        /// <param name="newValue">設定する値。</param>
        public void SetInt(String sectionName, String keyName, Int32 newValue)
        {
            SetText(sectionName, keyName, newValue.ToString());
        }

        /// <summary>
        /// テキスト（文字列）を設定します。
        /// </summary>
        /// <param name="sectionName">セクション名。</param>
        /// <param name="keyName">キー名。</param>
        /// <param name="newValue">設定する値。</param>
        public void SetText(String sectionName, String keyName, String newValue)
        {
            // Adds a new entry or replaces an existing one. Nothing is saved until WriteIniFile is
            // called.
            if (iniText.ContainsKey(sectionName + @"." + keyName)) //すでにキーがあれば。
                iniText[sectionName + @"." + keyName] = newValue; //設定。
            else
                iniText.Add(sectionName + @"." + keyName, newValue);
        }
    }
}
