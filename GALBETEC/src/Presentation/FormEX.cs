/*
 * Localizes a Windows Forms window's visible texts at load time from a file in settings\res named
 * after the form's Name with a .dlg extension. OnLoad has the nested FormTextHelper parse the
 * file's form, label, button, textbox, groupbox, checkbox and radio sections into one dictionary
 * keyed "section.key". Only if the file exists does SetFormText then write the title and each
 * direct child's Text, with SetGroupBoxText descending into group boxes. Each control is looked up
 * by its Name under the section for its type. A derived form has its texts set before its own Load
 * handlers run, because base.OnLoad is called last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace GALBETEC.Presentation {
    public class FormEX : Form {
        // ================
        // Protected メソッド
        // ================
        #region protected

        /// <summary>
        /// OnLoadイベントをオーバーライドします
        /// </summary>
        protected override void OnLoad(EventArgs e) {

            // セクション名を順に格納した配列
            string[] SECTIONS = {"form",
									"label",
									"button",
									"textbox",
									"groupbox",
									"checkbox",
									"radio"};

            // iniファイルパスを取得する
            string iniFilePath = Path.Combine(Application.StartupPath, @"settings\res\" + this.Name + ".dlg");

            // テキストセクションをセットアップ
            formText.ReadIniFile(iniFilePath, SECTIONS);

            // iniファイルが存在すれば、フォームをマッピング
            if (File.Exists(iniFilePath)) {
                // Skipped when the file is absent, so designer texts stay as they are; calling it
                // anyway would set the title and every label, button, check box and radio text to
                // the "not found." default.
                SetFormText();
            }

            //継承元の処理を実行
            base.OnLoad(e);
        }
        #endregion protected
        #region private

        /// <summary>
        /// Filled once by ReadIniFile in OnLoad and only read afterwards by the two text setters.
        /// </summary>
        private FormTextHelper formText = new FormTextHelper();

        /// <summary>
        /// フォーム上のテキストを設定ファイルからセットします
        /// </summary>
        private void SetFormText() {
            string text = "";
            // Form Title
            text = formText.GetText("form", "title", "not found.");
            // A missing title key yields "not found.", which is non-empty and so replaces the
            // title; only a key present with an empty value keeps the designer title. Labels,
            // buttons, check boxes and radio buttons below behave the same way.
            if (0 < text.Length) {
                this.Text = text;
            }

            // Process label, button and group box
            foreach (Control control in this.Controls) {
                text = "";
                // The type tests are separate ifs, but none of the six control types derives from
                // another, so each control matches at most one section.
                if (control is Label) {
                    text = formText.GetText("label", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is Button) {
                    text = formText.GetText("button", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is CheckBox) {
                    text = formText.GetText("checkbox", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is RadioButton) {
                    text = formText.GetText("radio", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                // Text boxes and group boxes default to an empty string, so a missing key leaves
                // their designer text in place.
                if (control is TextBox) {
                    text = formText.GetText("textbox", control.Name, "");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is GroupBox) {
                    text = formText.GetText("groupbox", control.Name, "");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                    SetGroupBoxText(control.Controls);
                }
            }
        }

        /// <summary>
        /// 下位コントロールが持つテキストをセットします
        /// </summary>
        /// <param name="ctrls"></param>
        private void SetGroupBoxText(Control.ControlCollection ctrls) {
            // Applies the same section mapping as SetFormText to a group box's children and calls
            // itself for nested group boxes, so nesting of any depth is covered.
            string text;
            foreach (Control control in ctrls) {
                text = "";
                if (control is Label) {
                    text = formText.GetText("label", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is Button) {
                    text = formText.GetText("button", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is CheckBox) {
                    text = formText.GetText("checkbox", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is RadioButton) {
                    text = formText.GetText("radio", control.Name, "not found.");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is TextBox) {
                    text = formText.GetText("textbox", control.Name, "");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is GroupBox) {
                    text = formText.GetText("groupbox", control.Name, "");
                    if (0 < text.Length) {
                        control.Text = text;
                    }
                }

                if (control is GroupBox) {
                    SetGroupBoxText(control.Controls);
                }
            }
        }


        /// <summary>
        /// テキストの読み込みを行うクラスです
        /// </summary>
        private class FormTextHelper {
            /// <summary>
            /// A line "OkButton=OK" under [button] is stored with key "button.OkButton" and value
            /// "OK".
            /// </summary>
            private Dictionary<string, string> helperText = new Dictionary<string, string>();

            internal FormTextHelper() {
            }

            /// <summary>
            /// Rereads the whole file once per requested section and keeps only lines under a
            /// header exactly equal to that section name, case-sensitive; a missing file returns
            /// with nothing loaded.
            /// </summary>
            internal void ReadIniFile(string iniFilePath, string[] SECTIONS) {
                string INIFILEPATH = iniFilePath;
                if (!File.Exists(INIFILEPATH)) { return; }

                //セクションを順に処理
                foreach (string sectionName in SECTIONS) {
                    // INIファイルを開く
                    using (StreamReader sr = new StreamReader(INIFILEPATH, Encoding.UTF8)) {
                        // Reset on every pass, so lines above the first header belong to the empty
                        // section and never match.
                        string currentSection = "";

                        while (!sr.EndOfStream) {
                            string s = sr.ReadLine();

                            // 空行は飛ばす
                            if (s.Length == 0) { continue; }

                            // [～～] が見つかったら現在のセクションとする
                            if (Regex.IsMatch(s, @"^(\[.*\])$", RegexOptions.IgnoreCase)) {
                                // Strips the brackets, e.g. "[label]" becomes "label".
                                currentSection = Regex.Replace(s, @"^(\[)(.*)(\])$", "$2");
                                continue;
                            }

                            // 指定セクション以外は処理しない
                            if (currentSection != sectionName) { continue; }

                            // KeyとValueを取り出す
                            string key = Regex.Replace(s, @"^(.+?)(=)(.*)$", "$1");
                            // Key is everything before the first '=' and value everything after,
                            // untrimmed, so "title = Main" gives key "title ", which a lookup for
                            // "title" won't find. A line without '=' doesn't match, and Replace
                            // returns it whole as both key and value.
                            string value = Regex.Replace(s, @"^(.+?)(=)(.*)$", "$3");

                            //キー名がまだ登録されていなければ追加
                            if (!helperText.ContainsKey(sectionName + "." + key)) {
                                //"\n"を改行に置換する
                                value = value.Replace("\\n", Environment.NewLine);

                                // Only the first occurrence of a key within a section is kept. A
                                // backslash followed by n in a value becomes a line break before
                                // storing.
                                helperText.Add(sectionName + "." + key, value);
                            }
                        }
                    }
                }
            }

            internal string GetText(string sectionName, string keyName) {
                if (helperText.ContainsKey(sectionName + "." + keyName)) {
                    return helperText[sectionName + "." + keyName];
                }
                // Null signals a missing key, letting the three-argument overload tell absence
                // apart from an empty value.
                return null;
            }
            internal string GetText(string sectionName, string keyName, string defaultValue) {
                string ret = GetText(sectionName, keyName);
                if (ret == null) {
                    return defaultValue;
                }
                return ret;
            }
        }
        #endregion private
    }
}
