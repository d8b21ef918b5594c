/*
 * Loads key/value text from an INI-style file into one static dictionary shared by the whole
 * process and answers lookups from it. ReadIniFile has to run before GetText, because until then
 * GetText returns null or the caller's default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace calrivex.TextHelper
{
    public class TextHelper
    {
        internal class Win32API
        {
            [DllImport("KERNEL32.DLL")]
            internal static extern uint GetPrivateProfileString(string lpAppName,
                string lpKeyName,string lpDefault,StringBuilder lpReturnedString,uint nSize,string lpFileName);

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            internal static extern uint GetPrivateProfileSection(string lpAppName,IntPtr lpReturnedString,uint nSize,string lpFileName);
        }


        /// <summary>
        /// Keys are "section.key". Entries build up across calls, and once a key is stored a later
        /// read never replaces it.
        /// </summary>
        static Dictionary<string, string> helperText = new Dictionary<string, string>();
        private TextHelper()
        {
        }
        public static void ReadIniFile(string iniFilePath, string[] SECTIONS)
        {

            try
            {
                string filePath = iniFilePath;
                // A missing file is not an error: nothing is loaded.
                if (File.Exists(filePath))
                {
                    foreach (string SECTION in SECTIONS)
                    {
                        // The file is reopened and scanned from the top once for each requested
                        // section, so entries are gathered from every block with that header.
                        using (StreamReader sr = new StreamReader(filePath, System.Text.Encoding.UTF8))
                        {
                            string lastsection = "";
                            while (sr.EndOfStream == false)
                            {
                                string text = sr.ReadLine();
                                if (text.Length > 0)
                                {
                                    if (Regex.IsMatch(text, @"^(\[.*\])$", RegexOptions.IgnoreCase))
                                    {
                                        // Only a fully bracketed, untrimmed line counts as a
                                        // header, so "[Main]" sets lastsection to "Main".
                                        lastsection = Regex.Replace(text, @"^(\[)(.*)(\])$", "$2");
                                    }
                                    else
                                    {
                                        // Section names are compared case-sensitively.
                                        if (lastsection == SECTION && Regex.IsMatch(text, @"^(.+?)(=)(.*)$"))
                                        {
                                            // The key is untrimmed text before the first '=':
                                            // "Title=a=b" gives key "Title" and value "a=b", but
                                            // "Title = x" gives key "Title ".
                                            string key = Regex.Replace(text, @"^(.+?)(=)(.*)$", "$1");
                                            string value = Regex.Replace(text, @"^(.+?)(=)(.*)$", "$3");
                                            if (!helperText.ContainsKey(SECTION + "." + key))
                                            {

                                                // A literal backslash-n becomes a line break, so
                                                // "Hello\nWorld" is stored as two lines.
                                                value = value.Replace("\\n", Environment.NewLine);
                                                helperText.Add(SECTION + "." + key, value);
                                            }
                                        }

                                    }

                                }
                            }
                        }
                    }

                }
            }
            catch (Exception fex)
            {
                throw fex;
            }
        }
        public static string GetText(string sectionName, string keyName)
        {
            if (helperText.ContainsKey(sectionName + "." + keyName))
            {
                return helperText[sectionName + "." + keyName];
            }
            else
                return null;
        }
        public static string GetText(string sectionName, string keyName, string defaultValue)
        {
            string r = GetText(sectionName, keyName);
            // A stored empty value is returned as "", not replaced by the default.
            return r != null ? r : defaultValue;
        }
    }
}
