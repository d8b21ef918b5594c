using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace calrivex.MouseControl
{
    /// <summary>
    /// The PowerPoint versions that have their own operate-setting file (PPINFO_FNAME):
    /// &lt;PowerPointInfo&gt;&lt;PowerPoint version="16.0" fileName="..."/&gt;...&lt;/PowerPointInfo&gt;.
    /// </summary>
    public static class PowerPointInfo
    {
        public class PowerPoint
        {
            /// <summary>Office version ("16.0")</summary>
            [XmlAttribute]
            public string version;

            /// <summary>Operate-setting file name without ".xml"</summary>
            [XmlAttribute]
            public string fileName;
        }

        public const string PPINFO_FNAME = "PowerPointInfo.xml";

        /// <summary>File read by PPInfoFileLoad</summary>
        public static string FilePath;

        private static PowerPoint[] m_PowerPoints;

        /// <summary>
        /// Reads PPINFO_FNAME in dir.
        /// </summary>
        /// <returns>false when the file is missing or not valid</returns>
        public static bool PPInfoFileLoad(string dir)
        {
            FilePath = Path.Combine(dir, PPINFO_FNAME);
            try
            {
                XmlSerializer serial = new XmlSerializer(typeof(PowerPoint[]), new XmlRootAttribute("PowerPointInfo"));
                using (StreamReader sr = new StreamReader(FilePath, Encoding.UTF8))
                {
                    m_PowerPoints = (PowerPoint[])serial.Deserialize(sr);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The first listed PowerPoint that is installed.
        /// </summary>
        /// <param name="officeInstalled">Office is installed</param>
        /// <returns>null when none is installed</returns>
        public static PowerPoint getTargetPowerPoint(bool officeInstalled)
        {
            if (!officeInstalled || m_PowerPoints == null)
            {
                return null;
            }
            foreach (PowerPoint pp in m_PowerPoints)
            {
                if (OfficeInstallChecker.IsInstalled(pp.version, "PowerPoint"))
                {
                    return pp;
                }
            }
            return null;
        }
    }
}
