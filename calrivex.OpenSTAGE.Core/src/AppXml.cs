/*
 * Loads the settings of one application folder from the App.xml file inside it. The constructor
 * works out the folder name and file path, and readXML fills the read-only properties. readXML
 * reads a temporary copy of the file through the nested openstage_adapter and Adapter classes. It
 * resolves the exe and icon paths against the folder, turns the sendprogector text into a bool,
 * and returns false on any failure. The properties keep their defaults until readXML succeeds.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGE.Core {
	public class AppXml {
		private const string FILE_NAME = "App.xml";

		private const string XML_ELE_APPLICATION = "application";
		private const string XML_ELE_ATR_DISABLEDICON = "disabledicon";
		private const string XML_ELE_ATR_ENABLEDICON = "enabledicon";
		private const string XML_ELE_ATR_SELECTEDICON = "selectedicon";
		private const string XML_ELE_ATR_EXE = "exe";
		private const string XML_ELE_ATR_EXT = "ext";
		private const string XML_ELE_ATR_SENDPROGECTOR = "sendprogector";
		private const string XML_ELE_ATR_TOOLTIP = "tooltip";
		private const string XML_ELE_ATR_CORETOPMOST = "coretopmost";


		private string _filePath;
		private string _fileDir;

		private string _appDirName;
		public string AppDirName { get { return _appDirName; } }

		private string _disabledIcon;
		public string DisabledIcon { get { return _disabledIcon; } }

		private string _enabledIcon;
		public string EnabledIcon { get { return _enabledIcon; } }

		private string _selectedIcon;
		public string SelectedIcon { get { return _selectedIcon; } }

		private string _exe;
		public string Exe { get { return _exe; } }

		private string _ext;
		public string Ext { get { return _ext; } }

		private bool _sendProgector = true;
		public bool SendProgector { get { return _sendProgector; } }

		private string _tooltip;
		public string Tooltip { get { return _tooltip; } }

		private bool _coretopmost;
		public bool Coretopmost{get { return _coretopmost; } }

		/// <summary>
		/// For "C:\apps\Viewer", AppDirName becomes "Viewer" and the file path becomes
		/// "C:\apps\Viewer\App.xml"; a fileDir ending in a separator gives an empty AppDirName.
		/// </summary>
		public AppXml(string fileDir) {
			_fileDir = fileDir;
			_appDirName = Path.GetFileName(fileDir);
			_filePath = Path.Combine(fileDir, FILE_NAME);
		}

		/// <summary>
		/// Returns true after copying the attributes into the fields, and false when the parsed
		/// root or its application element is null or when anything throws; thrown errors are
		/// logged with the folder name.
		/// </summary>
		public bool readXML(){
			try{
				XmlSerializer serializer = new XmlSerializer(typeof (openstage_adapter));

				openstage_adapter m;
				//もとのファイルにロックがかかっていて読み込めない場合への対応
				var tempPath = Path.GetTempFileName();
				File.Copy(_filePath, tempPath, true);
				using (var fs = new FileStream (tempPath, FileMode.Open)) {
					// The DTD is ignored and no resolver is set, so no external entities or
					// documents are loaded while parsing.
					var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
					using (var reader = XmlReader.Create(fs, settings)) {
						m = (openstage_adapter)serializer.Deserialize(reader);
					}
				}
				File.Delete(tempPath);
				if (m == null || m.m_Adapter == null) {
					return false;
				}
				// A relative exe such as "bin\run.exe" becomes a path under the folder, while an
				// absolute one comes back unchanged from Path.Combine; an empty attribute leaves
				// Exe null.
				if (!string.IsNullOrEmpty(m.m_Adapter.Exe)) _exe = Path.Combine(_fileDir, m.m_Adapter.Exe);

				_ext = m.m_Adapter.Ext;

				// Each icon ends up either as a path to an existing file or as null, so callers
				// only need a null check.
				if (!string.IsNullOrEmpty(m.m_Adapter.Disabledicon)) { 
					_disabledIcon = Path.Combine(_fileDir, m.m_Adapter.Disabledicon);
					if( !File.Exists(_disabledIcon)) _disabledIcon = null;
				}
				if (!string.IsNullOrEmpty(m.m_Adapter.Enabledicon)) {
					_enabledIcon = Path.Combine(_fileDir, m.m_Adapter.Enabledicon);
					if( !File.Exists(_enabledIcon)) _enabledIcon = null;
				}
				if (!string.IsNullOrEmpty(m.m_Adapter.Selectedicon)) {
					_selectedIcon = Path.Combine(_fileDir, m.m_Adapter.Selectedicon);
					if( !File.Exists(_selectedIcon)) _selectedIcon = null;
				}
				// Only a case-insensitive "false" turns the flag off; a missing value or text such
				// as "no" or "0" keeps the default true.
				if (!string.IsNullOrEmpty(m.m_Adapter.Sendprogector) && m.m_Adapter.Sendprogector.ToLower().Equals("false")){
					_sendProgector = false;
				}
				_tooltip = m.m_Adapter.Tooltip;
				// This is a bool attribute, so a value the serializer cannot parse throws, and the
				// catch below then returns false.
				_coretopmost = m.m_Adapter.Coretopmost;

				return true;
			}catch(Exception ex){
				MessageProperties.writeLog(
					MessageProperties.LOG_NAME_CORE,
					MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_APPFILE_READ)  + "[" + _appDirName + "]" + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// There is no XmlRoot attribute, so the serializer expects the root element to be named
		/// openstage_adapter, with the application element inside it.
		/// </summary>
		public class openstage_adapter {
			[XmlElement(XML_ELE_APPLICATION)] 
			public Adapter m_Adapter = new Adapter();
		}

		/// <summary>
		/// Holds the raw attribute values; sendprogector is a string so any text is accepted here
		/// and readXML interprets it.
		/// </summary>
		public class Adapter {
			private string _disabledicon;
			private string _enabledicon;
			private string _selectedicon;
			private string _exe;
			private string _ext;
			private string _sendprogector;
			private string _tooltip;
			private bool _coretopmost;


			[XmlAttribute(XML_ELE_ATR_DISABLEDICON)]
			public string Disabledicon {
				get { return _disabledicon; }
				set { _disabledicon = value; }
			}

			[XmlAttribute(XML_ELE_ATR_ENABLEDICON)]
			public string Enabledicon {
				get { return _enabledicon; }
				set { _enabledicon = value; }
			}

			[XmlAttribute(XML_ELE_ATR_SELECTEDICON)]
			public string Selectedicon {
				get { return _selectedicon; }
				set { _selectedicon = value; }
			}

			[XmlAttribute(XML_ELE_ATR_EXE)]
			public string Exe {
				get { return _exe; }
				set { _exe = value; }
			}

			[XmlAttribute(XML_ELE_ATR_EXT)]
			public string Ext {
				get { return _ext; }
				set { _ext = value; }
			}

			[XmlAttribute(XML_ELE_ATR_SENDPROGECTOR)]
			public string Sendprogector {
				get { return _sendprogector; }
				set { _sendprogector = value; }
			}

			[XmlAttribute(XML_ELE_ATR_TOOLTIP)]
			public string Tooltip {
				get { return _tooltip; }
				set { _tooltip = value; }
			}

			[XmlAttribute(XML_ELE_ATR_CORETOPMOST)]
			public bool Coretopmost {
				get { return _coretopmost; }
				set { _coretopmost = value; }
			}
		}
	}
}
