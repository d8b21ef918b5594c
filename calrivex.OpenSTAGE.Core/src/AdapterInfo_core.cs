/*
 * Settings of the core toolbar (the file CommonProperties.PARENT_APPSETTINGS_FNAME in Dir_AppInfo):
 * layout, saved positions, selected mode, icon start, the pen thresholds for right click, the
 * launch wait and the page addresses of projector and document-camera sheets. The constructor
 * reads the file (a missing or unreadable file leaves the defaults, positions at the given point);
 * updateXML writes the current values back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGE.Core {
	public class AdapterInfo_core {
		private string _filePath;
		private openstage_core _xml = new openstage_core();

		public int Adaptermax { get { return _xml.m_Settings.Adaptermax; } }
		public FormType.ControlType BtnFtypeChange { get { return _xml.m_Settings.BtnFtypeChange; } }
		public bool BtnFtypeVisible { get { return _xml.m_Settings.BtnFtypeVisible; } }
		public int Mode { get { return _xml.m_Settings.Mode; } }
		public int Toolboxtype { get { return _xml.m_Settings.Toolboxtype; } }
		public int RightClickInterVal { get { return _xml.m_Settings.RightClickInterVal; } }
		public int RightClickAcceptableLength { get { return _xml.m_Settings.RightClickAcceptableLength; } }
		public int StartupInterval { get { return _xml.m_Settings.StartupInterval; } }
		public Point FormHLocation { get { return _xml.m_FormHLocation.ToPoint(); } set { _xml.m_FormHLocation = new Location(value); } }
		public Point FormVLocation { get { return _xml.m_FormVLocation.ToPoint(); } set { _xml.m_FormVLocation = new Location(value); } }
		public Point ToolboxMinLocation { get { return _xml.m_ToolboxMinLocation.ToPoint(); } }
		public List<string> ProjectorSheet { get { return _xml.m_ProjectorSheet; } }
		public List<string> DocCameraSheet { get { return _xml.m_DocCameraSheet; } }

		public AdapterInfo_core(Point defaultLocation, string filePath) {
			_filePath = filePath;
			_xml.m_FormHLocation = _xml.m_FormVLocation = _xml.m_ToolboxMinLocation = new Location(defaultLocation);
			if (!File.Exists(_filePath)) return;
			try {
				using (FileStream fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read)) {
					openstage_core m = (openstage_core)new XmlSerializer(typeof(openstage_core)).Deserialize(fs);
					if (m == null) return;
					// A position that the file leaves out keeps the default one.
					m.m_FormHLocation = m.m_FormHLocation ?? _xml.m_FormHLocation;
					m.m_FormVLocation = m.m_FormVLocation ?? _xml.m_FormVLocation;
					m.m_ToolboxMinLocation = m.m_ToolboxMinLocation ?? _xml.m_ToolboxMinLocation;
					_xml = m;
				}
			} catch (Exception ex) {
				MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_ASFILE_READ) + "[" + _filePath + "]" + ex.Message);
			}
		}

		/// <summary>
		/// Stores the icon window's position, the selected mode and the layout, with the toolbar
		/// positions of both orientations, in the settings file.
		/// </summary>
		public void updateXML(Point toolboxLocation, int mode, FormType.ControlType ct) {
			_xml.m_ToolboxMinLocation = new Location(toolboxLocation);
			_xml.m_Settings.Mode = mode;
			_xml.m_Settings.BtnFtypeChange = ct;
			try {
				using (FileStream fs = new FileStream(_filePath, FileMode.Create)) {
					new XmlSerializer(typeof(openstage_core)).Serialize(fs, _xml);
				}
			} catch (Exception ex) {
				MessageProperties.writeLog(MessageProperties.LOG_NAME_CORE, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_ASFILE_READ) + "[" + _filePath + "]" + ex.Message);
			}
		}

		public class openstage_core {
			[XmlElement("settings")]
			public Settings m_Settings = new Settings();
			[XmlElement("formHLocation")]
			public Location m_FormHLocation;
			[XmlElement("formVLocation")]
			public Location m_FormVLocation;
			[XmlElement("toolboxMinLocation")]
			public Location m_ToolboxMinLocation;
			[XmlArray("projector"), XmlArrayItem("sheet")]
			public List<string> m_ProjectorSheet = new List<string>();
			[XmlArray("doccamera"), XmlArrayItem("sheet")]
			public List<string> m_DocCameraSheet = new List<string>();
		}

		public class Settings {
			[XmlAttribute("adaptermax")] public int Adaptermax = 6;
			[XmlAttribute("btnftypechange")] public FormType.ControlType BtnFtypeChange = FormType.ControlType.Horizontal_1_2pattern;
			[XmlAttribute("btnftypevisible")] public bool BtnFtypeVisible = true;
			[XmlAttribute("mode")] public int Mode;
			[XmlAttribute("toolboxtype")] public int Toolboxtype;
			[XmlAttribute("rightclickinterval")] public int RightClickInterVal = 1000;
			[XmlAttribute("rightclickacceptablelength")] public int RightClickAcceptableLength = 10;
			[XmlAttribute("startupinterval")] public int StartupInterval = 10;
		}

		public class Location {
			[XmlAttribute("x")] public int X;
			[XmlAttribute("y")] public int Y;
			public Location() { }
			public Location(Point p) { X = p.X; Y = p.Y; }
			public Point ToPoint() { return new Point(X, Y); }
		}
	}
}
