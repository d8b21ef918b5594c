using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace calrivex.MouseControl
{
    /// <summary>
    /// The operate-setting files: for one target application, which event each user area of the
    /// paper sheet runs. The default file (the paper toolbox) reads the PAD file of the same name
    /// beside it; the other files share the base PAD file.
    /// </summary>
    public static class AppConfig
    {
        /// <summary>
        /// One event of a user area.
        /// </summary>
        public class Event
        {
            /// <summary>"toolbox": eventValue is a toolbox action; "diagram": a file name under the diagram
            /// folder; otherwise eventValue is a key chord</summary>
            [XmlAttribute]
            public string eventCondition;

            /// <summary>Order of the events of one user area</summary>
            [XmlAttribute]
            public int eventIndex;

            /// <summary>Name of the user area in the PAD file</summary>
            [XmlAttribute]
            public string eventName;

            /// <summary>Toolbox action ("pen", "app_3" ...) or key chord ("CTRL+ESC")</summary>
            [XmlAttribute]
            public string eventValue;
        }

        /// <summary>
        /// The target application of an operate-setting file.
        /// </summary>
        public class TargetApps
        {
            [XmlAttribute]
            public string name;
        }

        /// <summary>
        /// Root of an operate-setting file.
        /// </summary>
        [XmlRoot("OperateSettingFileInfo")]
        public class OperateSettingFileInfo
        {
            public TargetApps m_TargetApps = new TargetApps();

            [XmlArrayItem("Event")]
            public Event[] m_Events = new Event[0];
        }

        /// <summary>Event value that raises Actions.ActionToolBoxEvent</summary>
        internal const string CONDITION_TOOLBOX = "toolbox";

        /// <summary>Event value that raises Actions.ActionDiagramEvent</summary>
        internal const string CONDITION_DIAGRAM = "diagram";

        /// <summary>Settings read by DefaultOperateSettingFileLoad</summary>
        public static OperateSettingFileInfo DefaultTargetApplication;

        /// <summary>Settings read by OperateSettingFileLoad</summary>
        public static OperateSettingFileInfo ActiveOperateSettingFile;

        /// <summary>
        /// Reads the default operate-setting file and the PAD file of the same name.
        /// </summary>
        /// <param name="xmlPath">operate-setting file</param>
        /// <param name="docCameraSheet">page addresses of the document camera sheets</param>
        /// <returns>true when both files are read</returns>
        public static bool DefaultOperateSettingFileLoad(string xmlPath, List<string> docCameraSheet)
        {
            OperateSettingFileInfo info = ReadSettingFile(xmlPath);
            if (info == null)
            {
                return false;
            }
            UserAreaManager areas = PADFileInfo.Load(Path.ChangeExtension(xmlPath, ".pad"));
            if (areas == null)
            {
                return false;
            }
            DefaultTargetApplication = info;
            PADFileInfo.DeafultUserAreaInfo = areas;
            return true;
        }

        /// <summary>
        /// Reads the operate-setting files and the base PAD file. The first file becomes the
        /// active one.
        /// </summary>
        /// <param name="xmlPaths">operate-setting files</param>
        /// <param name="basePadPath">base PAD file</param>
        /// <returns>0: success, -1: a setting file cannot be read, -2: the PAD file cannot be read</returns>
        public static int OperateSettingFileLoad(string[] xmlPaths, string basePadPath)
        {
            List<OperateSettingFileInfo> infos = new List<OperateSettingFileInfo>();
            foreach (string xmlPath in xmlPaths)
            {
                OperateSettingFileInfo info = ReadSettingFile(xmlPath);
                if (info == null)
                {
                    return -1;
                }
                infos.Add(info);
            }
            if (infos.Count == 0)
            {
                return -1;
            }
            UserAreaManager areas = PADFileInfo.Load(basePadPath);
            if (areas == null)
            {
                return -2;
            }
            ActiveOperateSettingFile = infos[0];
            PADFileInfo.UserAreaInfo = areas;
            return 0;
        }

        /// <summary>
        /// Reads one operate-setting file (UTF-8).
        /// </summary>
        /// <returns>null when the file is missing or not valid</returns>
        private static OperateSettingFileInfo ReadSettingFile(string xmlPath)
        {
            try
            {
                XmlSerializer serial = new XmlSerializer(typeof(OperateSettingFileInfo));
                using (StreamReader sr = new StreamReader(xmlPath, Encoding.UTF8))
                {
                    return (OperateSettingFileInfo)serial.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
