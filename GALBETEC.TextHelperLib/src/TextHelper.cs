/*
 * Loads key=value texts from an INI-style UTF-8 file into one dictionary keyed by section and key,
 * then answers lookups from it. GetInstance creates a helper and fills it through ReadIniFile
 * before returning it, so all file reading happens once, at creation. After that, the Get methods
 * only read the dictionary. Each typed getter takes its section name from SECTIONS at its
 * SECTIONINDEX position and calls GetText, which returns null for a missing entry.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

namespace GALBETEC.TextHelperLib
{
    public class TextHelper
    {
        /// <summary>
        /// Each key is the section name, a dot and the key name, e.g. "EXCEPTION.Save"; only the
        /// first value read for each key is kept.
        /// </summary>
        private Dictionary<string, string> helperText = new Dictionary<string, string>();

        private enum SECTIONINDEX { APPLICATION, INFORMATION, EXCEPTION, WARINING, QUESTION, TOOLTIPS };
        
        //SECTIONINDEX의 element와 순서가 동일해야 함
        private static string[] SECTIONS = { "APPLICATION", "INFORMATION", "EXCEPTION", "WARNING", "QUESTION", "TOOLTIPS" };

        /// <summary>
        /// Private, so an instance comes only from GetInstance, which has already loaded the file.
        /// </summary>
        private TextHelper()
        {
        }

        public static string CommonProgramFiles
        {
            get
            {
                string commonFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                if (commonFiles.Length == 0) //Mono on Linux has no Common Files folder: the texts ship beside the program
                {
                    commonFiles = AppDomain.CurrentDomain.BaseDirectory;
                }
                return Path.Combine(commonFiles, @"IXVONO\GALBETEC");
            }
        }

        public static TextHelper GetInstance(string iniFilePath)
        {
            TextHelper helper = new TextHelper();

            helper.ReadIniFile(iniFilePath, SECTIONS);

            return helper;
        }

        /// <summary>
        /// Only the named sections are loaded, but the typed getters still take their names from
        /// the static SECTIONS, so texts from other sections are reached only through GetText.
        /// </summary>
        public static TextHelper GetInstance(string iniFilePath, string[] SECTIONS)
        {
            TextHelper helper = new TextHelper();

            helper.ReadIniFile(iniFilePath, SECTIONS);

            return helper;
        }

        private void ReadIniFile(string iniFilePath, string[] SECTIONS)
        {
            string filePath = iniFilePath;

            // A missing file leaves the dictionary empty, so every lookup then returns null, or
            // the default value.
            if (!File.Exists(filePath))
            {
                return;
            }

            // The file is read from the start once for each section, keeping only the lines under
            // that section's headers, so a section that appears twice in the file is merged.
            foreach (string section in SECTIONS)
            {
                StreamReader sr = new StreamReader(filePath, Encoding.UTF8);

                using (sr)
                {
                    string sectionText = "";

                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();

                        if (line.Length == 0) //white space
                        {
                            continue;
                        }
                        else if (Regex.IsMatch(line, @"^(\[.*\])$", RegexOptions.IgnoreCase))
                        {
                            // Reached only when the whole line is bracketed: "[WARNING]" sets the
                            // current section to "WARNING" until the next header, and the
                            // comparison with section below is case-sensitive.
                            sectionText = Regex.Replace(line, @"^(\[)(.*)(\])$", "$2");
                        }
                        else if (sectionText == section && Regex.IsMatch(line, @"^(.+?)(=)(.*)$"))
                        {
                            // The key runs up to the first '=' and is not trimmed: "Save=a=b"
                            // gives key "Save" and text "a=b", while "Save = x" gives key "Save "
                            // and text " x".
                            string keyName = Regex.Replace(line, @"^(.+?)(=)(.*)$", "$1");
                            string keyText = Regex.Replace(line, @"^(.+?)(=)(.*)$", "$3");

                            // A repeated key in the same section is ignored, so the first value in
                            // the file wins.
                            if (!helperText.ContainsKey(section + "." + keyName))
                            {
                                //줄바꿈 치환
                                keyText = keyText.Replace("\\n", Environment.NewLine);

                                helperText.Add(section + "." + keyName, keyText);
                            }
                        }
                    }
                }
            }
        }

        public string GetApplicationText(string keyName)
        {
            return GetText(SECTIONS[(int)SECTIONINDEX.APPLICATION], keyName);
        }

        public string GetInformationText(string keyName)
        {
            return GetText(SECTIONS[(int)SECTIONINDEX.INFORMATION], keyName);
        }

        public string GetExceptionText(string keyName)
        {
            return GetText(SECTIONS[(int)SECTIONINDEX.EXCEPTION], keyName);
        }

        public string GetWarningText(string keyName)
        {
            return GetText(SECTIONS[(int)SECTIONINDEX.WARINING], keyName);
        }

        public string GetQuestionText(string keyName)
        {
            return GetText(SECTIONS[(int)SECTIONINDEX.QUESTION], keyName);
        }

        public string GetTooltipsText(string keyName)
        {
            return GetText(SECTIONS[(int)SECTIONINDEX.TOOLTIPS], keyName);
        }

        public string GetText(string sectionName, string keyName)
        {   
            if (helperText.ContainsKey(sectionName + "." + keyName))
            {
                return helperText[sectionName + "." + keyName];
            }

            // Callers can test for null; the three-argument overload replaces it with a default.
            return null;
        }

        /// <summary>
        /// For example, GetText("QUESTION", "Quit", "Quit?") returns "Quit?" only when the file had
        /// no Quit key under [QUESTION].
        /// </summary>
        public string GetText(string sectionName, string keyName, string defaultValue)
        {
            string text = GetText(sectionName, keyName);

            if (text == null)
            {
                return defaultValue;
            }

            return text;
        }
    }
}
