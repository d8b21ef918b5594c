using System.Xml;
using System.Xml.Serialization;

//<?xml version="1.0" encoding="utf-8" ?>
//<paper>
//	<original width="206" height="291" dpi="72"/>
//	<page x="0" y="0" width="935" height="941" zoom="4.5278"/>
//	<toolbar>
//		<tool name="common1" x="727" y="444" width="194" height="46"/>
//		<tool name="common2" x="727" y="489" width="194" height="46"/>
//		<tool name="common3" x="727" y="534" width="194" height="46"/>
//		<tool name="common4" x="727" y="579" width="194" height="46"/>
//	</toolbar>
//</paper>
//page info parent
namespace calrivex.PaperInfo
{
    public static class paperInfoControl
    {
        public static paperInfo readPaperInfo(string filePath)
        {
            paperInfo pInfo = new paperInfo();
            XmlSerializer serializer
                = new XmlSerializer(typeof(paperInfo));

            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, System.Text.Encoding.GetEncoding(@"UTF-8")))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Ignore;
                    settings.XmlResolver = null;
                    using (XmlReader xr = XmlReader.Create(sr, settings))
                    {
                        pInfo = (paperInfo)serializer.Deserialize(xr);
                    }
                    if (pInfo == null || pInfo.m_original == null || pInfo.m_page == null || pInfo.m_toolbar == null)
                    {
                        return null;
                    }
                    return pInfo;
                }
            }
        }
        public static void savePaperInfo(string filePath, paperInfo pInfo)
        {
            XmlSerializer serializer
                = new XmlSerializer(typeof(paperInfo));

            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.GetEncoding(@"UTF-8")))
                {
                    serializer.Serialize(sw, pInfo);
                }
            }

        }
    }
    [System.Xml.Serialization.XmlRoot("paper")]
    public class paperInfo
    {
        [System.Xml.Serialization.XmlElement("original")]
        public Original m_original = new Original();
        [System.Xml.Serialization.XmlElement("page")]
        public Page m_page = new Page();
        [System.Xml.Serialization.XmlElement("toolbar")]
        public Toolbar m_toolbar = new Toolbar();
    }
    //<original width="206" height="291" dpi="72"/>
    public class Original
    {
        [System.Xml.Serialization.XmlAttribute("width")]
        public int m_width;
        [System.Xml.Serialization.XmlAttribute("height")]
        public int m_height;
        [System.Xml.Serialization.XmlAttribute("dpi")]
        public int m_dpi;
    }
    //	<page x="0" y="0" width="935" height="941" zoom="4.5278"/>
    public class Page
    {
        [System.Xml.Serialization.XmlAttribute("x")]
        public int m_x;
        [System.Xml.Serialization.XmlAttribute("y")]
        public int m_y;
        [System.Xml.Serialization.XmlAttribute("width")]
        public int m_width;
        [System.Xml.Serialization.XmlAttribute("height")]
        public int m_height;
        [System.Xml.Serialization.XmlAttribute("zoom")]
        public float m_zoom;
    }
    //	<toolbar>
    //		<tool name="common1" x="727" y="444" width="194" height="46"/>
    //		<tool name="common2" x="727" y="489" width="194" height="46"/>
    //		<tool name="common3" x="727" y="534" width="194" height="46"/>
    //		<tool name="common4" x="727" y="579" width="194" height="46"/>
    //	</toolbar>
    public class Toolbar
    {
        [System.Xml.Serialization.XmlElement("tool")]
        public Tool[] m_tools = new Tool[]{};
    }
    //		<tool name="common4" x="727" y="579" width="194" height="46"/>
    public class Tool
    {
        [System.Xml.Serialization.XmlAttribute("name")]
        public string m_name;
        [System.Xml.Serialization.XmlAttribute("x")]
        public int m_x;
        [System.Xml.Serialization.XmlAttribute("y")]
        public int m_y;
        [System.Xml.Serialization.XmlAttribute("width")]
        public int m_width;
        [System.Xml.Serialization.XmlAttribute("height")]
        public int m_height;
    }
}
