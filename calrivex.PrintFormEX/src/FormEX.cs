using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;

namespace calrivex.PrintFormEX {
	public class FormEX : System.Windows.Forms.Form {
		/// <summary>
		/// Shared by the Set*Text methods; ReadIniFile fills it once in OnLoad, and GetText reads
		/// it afterwards.
		/// </summary>
		FormTextHelper formText = new FormTextHelper();
		protected override void OnLoad(EventArgs e) {
			//SECTIONS
			string[] SECTIONS = { "form", "label", "button", "textbox","groupbox", "checkbox", "radio" };
			// The dialog file is chosen by the form's Name, so a form named "MainForm" reads
			// settings\res\MainForm.dlg under the startup folder.
			string iniFilePath = System.IO.Path.Combine(Application.StartupPath, @"settings\res\" + this.Name + ".dlg");
            
            formText.ReadIniFile(iniFilePath, SECTIONS);
            // If the file is absent, skipping SetFormText keeps the designer texts instead of
            // replacing them with "not found.".
            if (File.Exists(iniFilePath))
                SetFormText();

			// Texts are applied before base.OnLoad raises the Load event, so Load handlers already
			// see them.
			base.OnLoad(e);
		}

		private void SetFormText()
		{
			string text = "";
			text = formText.GetText("form", "title", "not found.");
			// The "not found." default is non-empty, so a missing key in an existing file still
			// replaces the caption. Textbox and groupbox lookups default to "" and leave the
			// control unchanged.
			if (1 <= text.Length) this.Text = text;
			// Only direct children are visited here; nested controls are reached only through
			// GroupBox and FlowLayoutPanel, whose children go to the helpers below.
			foreach (Control ctrl in this.Controls)
			{
				text = "";
				if (ctrl is Label) { text = formText.GetText("label", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is Button) { text = formText.GetText("button", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
                if (ctrl is CheckBox) { text = formText.GetText("checkbox", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
                if (ctrl is RadioButton) { text = formText.GetText("radio", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is TextBox) { text = formText.GetText("textbox", ctrl.Name, ""); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is GroupBox) { 
					text = formText.GetText("groupbox", ctrl.Name, ""); if (1 <= text.Length) ctrl.Text = text; 
					SetGroupBoxText(ctrl.Controls);
				}
                
                if (ctrl is FlowLayoutPanel){
					SetFlowLayoutPanelText(ctrl.Controls);
				}
			}
		}

		private void SetGroupBoxText(Control.ControlCollection ctrls)
		{
			string text;
			foreach (Control ctrl in ctrls)
			{
				text = "";
				if (ctrl is Label) { text = formText.GetText("label", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is Button) { text = formText.GetText("button", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is CheckBox) { text = formText.GetText("checkbox", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is RadioButton) { text = formText.GetText("radio", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is TextBox) { text = formText.GetText("textbox", ctrl.Name, ""); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is GroupBox) { text = formText.GetText("groupbox", ctrl.Name, ""); if (1 <= text.Length) ctrl.Text = text; }
				
				if(ctrl is GroupBox) {
					// The recursion reaches group boxes nested at any depth.
					SetGroupBoxText(ctrl.Controls);
				}
                if (ctrl is FlowLayoutPanel) {
					SetFlowLayoutPanelText(ctrl.Controls);
                }
			}
		}
		private void SetFlowLayoutPanelText(Control.ControlCollection ctrls)
		{
			string text;
			foreach (Control ctrl in ctrls)
			{
				text = "";
				if (ctrl is Label) { text = formText.GetText("label", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is Button) { text = formText.GetText("button", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is CheckBox) { text = formText.GetText("checkbox", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is RadioButton) { text = formText.GetText("radio", ctrl.Name, "not found."); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is TextBox) { text = formText.GetText("textbox", ctrl.Name, ""); if (1 <= text.Length) ctrl.Text = text; }
				if (ctrl is GroupBox) { text = formText.GetText("groupbox", ctrl.Name, ""); if (1 <= text.Length) ctrl.Text = text; }
				// A FlowLayoutPanel inside this panel is not descended into; only group boxes are.
				if (ctrl is GroupBox) {
					SetGroupBoxText(ctrl.Controls);
				}
			}
		}
	}
	class FormTextHelper
	{
		Dictionary<string, string> helperText = new Dictionary<string, string>();

		internal FormTextHelper() { }

		/// <summary>
		/// Each section in SECTIONS starts a fresh pass over the whole file and keeps only lines
		/// under a header equal to that name, compared case-sensitively.
		/// </summary>
		internal void ReadIniFile(string iniFilePath, string[] SECTIONS)
		{
			string filePath = iniFilePath;
			if (!System.IO.File.Exists(filePath))
				return;

			foreach (var section in SECTIONS)
			{
				using (var iniReader = new StreamReader(filePath, Encoding.UTF8))
				{
					string tempSectionName = "";
					while (!iniReader.EndOfStream)
					{
						string iniline = iniReader.ReadLine();
						if (iniline.Length == 0)
							continue;

						if (Regex.IsMatch(iniline, @"^(\[.*\])$", RegexOptions.IgnoreCase))   //[xxxxxxxx]形式かチェックして[]を取る
						{
							tempSectionName = Regex.Replace(iniline, @"^(\[)(.*)(\])$", "$2");
							continue;
						}
						else
						{
							// Lines before the first header have an empty section name and are
							// skipped.
							if (tempSectionName != section) continue;
						}
						// The lazy match splits at the first '=', so "btnOk=OK=1" under [button]
						// is stored as "button.btnOk" with value "OK=1". A line with no '='
						// doesn't match, and Replace returns it whole as both key and value.
						string key = Regex.Replace(iniline, @"^(.+?)(=)(.*)$", "$1");
						string val = Regex.Replace(iniline, @"^(.+?)(=)(.*)$", "$3");
						// The first occurrence of a key wins; later duplicates are ignored.
						if (!helperText.ContainsKey(section + "." + key))
						{
							// A literal backslash-n pair in the file becomes a real line break.
							val = val.Replace(@"\n", Environment.NewLine);
							helperText.Add(section + "." + key, val);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null for a missing key, so the overload below can tell a missing key from a
		/// stored empty value.
		/// </summary>
		internal string GetText(string sectionName, string keyName)
		{
			if (helperText.ContainsKey(sectionName + "." + keyName))
				return helperText[sectionName + "." + keyName];
			else
				return null;
		}
		internal string GetText(string sectionName, string keyName, string defaultValue)
		{
			string s = GetText(sectionName, keyName);
			if (s == null) return defaultValue;
			return s;
		}
	}
}
