/*
 * Settings of the desktop drawing adapter (AppSettings_DD.xml in Dir_AppInfo/App_3, first copied
 * from the template beside the program): base zoom, stroke quality, minimum shape and handle size,
 * the last folder of the file dialogs, the toolbox layout and its saved positions, and the page
 * addresses of projector and document-camera sheets. The constructor reads the file (a missing or
 * unreadable file leaves the defaults, positions at the given point); updateXML writes the folder,
 * the layout and both positions back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using calrivex.OpenSTAGE.Common;

namespace calrivex.DesktopAdapter
{
    public class AdapterInfo_dd
    {
        private string _filePath;
        private openstage_dd _xml = new openstage_dd();

        public float Basezoom { get { return _xml.m_Settings.Basezoom; } }
        public int Quality { get { return _xml.m_Settings.Quality; } }
        public int Minsize { get { return _xml.m_Settings.Minsize; } }
        public int Handlesize { get { return _xml.m_Settings.Handlesize; } }
        public string OpenDirectory { get { return _xml.m_Settings.OpenDirectory; } }
        public FormType.ControlType BtnFtypeChange { get { return _xml.m_Settings.BtnFtypeChange; } }
        public bool BtnFtypeVisible { get { return _xml.m_Settings.BtnFtypeVisible; } }
        public Point FormHLocation { get { return _xml.m_FormHLocation.ToPoint(); } set { _xml.m_FormHLocation = new Location(value); } }
        public Point FormVLocation { get { return _xml.m_FormVLocation.ToPoint(); } set { _xml.m_FormVLocation = new Location(value); } }
        public List<string> ProjectorSheet { get { return _xml.m_ProjectorSheet; } }
        public List<string> DocCameraSheet { get { return _xml.m_DocCameraSheet; } }

        public AdapterInfo_dd(Point defaultLocation, string filePath)
        {
            _filePath = filePath;
            _xml.m_FormHLocation = _xml.m_FormVLocation = new Location(defaultLocation);
            if (!File.Exists(_filePath)) return;
            try
            {
                using (FileStream fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read))
                {
                    openstage_dd m = (openstage_dd)new XmlSerializer(typeof(openstage_dd)).Deserialize(fs);
                    if (m == null) return;
                    // A position that the file leaves out keeps the default one.
                    m.m_FormHLocation = m.m_FormHLocation ?? _xml.m_FormHLocation;
                    m.m_FormVLocation = m.m_FormVLocation ?? _xml.m_FormVLocation;
                    _xml = m;
                }
            }
            catch (Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_ASFILE_READ) + "[" + _filePath + "]" + ex.Message);
            }
        }

        /// <summary>
        /// Stores the last folder of the file dialogs and the layout, with the toolbox positions of
        /// both orientations, in the settings file.
        /// </summary>
        public void updateXML(string openDirectory, FormType.ControlType ct)
        {
            _xml.m_Settings.OpenDirectory = openDirectory;
            _xml.m_Settings.BtnFtypeChange = ct;
            try
            {
                using (FileStream fs = new FileStream(_filePath, FileMode.Create))
                {
                    new XmlSerializer(typeof(openstage_dd)).Serialize(fs, _xml);
                }
            }
            catch (Exception ex)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_DD, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_ASFILE_READ) + "[" + _filePath + "]" + ex.Message);
            }
        }

        public class openstage_dd
        {
            [XmlElement("settings")]
            public Settings m_Settings = new Settings();
            [XmlElement("formHLocation")]
            public Location m_FormHLocation;
            [XmlElement("formVLocation")]
            public Location m_FormVLocation;
            [XmlArray("projector"), XmlArrayItem("sheet")]
            public List<string> m_ProjectorSheet = new List<string>();
            [XmlArray("doccamera"), XmlArrayItem("sheet")]
            public List<string> m_DocCameraSheet = new List<string>();
        }

        public class Settings
        {
            /// <summary>0 keeps the captured image at its own size; otherwise a zoom in (0, 3].</summary>
            [XmlAttribute("basezoom")] public float Basezoom;
            /// <summary>1 draws strokes as curves, anything else as polylines.</summary>
            [XmlAttribute("quality")] public int Quality = 1;
            [XmlAttribute("minsize")] public int Minsize = 10;
            [XmlAttribute("handlesize")] public int Handlesize = 8;
            [XmlAttribute("opendirectory")] public string OpenDirectory = "";
            [XmlAttribute("btnftypechange")] public FormType.ControlType BtnFtypeChange = FormType.ControlType.Horizontal_1_2pattern;
            [XmlAttribute("btnftypevisible")] public bool BtnFtypeVisible = true;
        }

        public class Location
        {
            [XmlAttribute("x")] public int X;
            [XmlAttribute("y")] public int Y;
            public Location() { }
            public Location(Point p) { X = p.X; Y = p.Y; }
            public Point ToPoint() { return new Point(X, Y); }
        }
    }
}
