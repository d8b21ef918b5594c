/*
 * Defines the object model that XmlSerializer maps a PAD document onto. A pad root carries a
 * comzoom attribute and a pages element, which holds the pages and document-level application
 * info; each page holds a layout of named positions, application info and drawing areas, and each
 * drawing area holds user areas. Public fields tagged XmlAttribute or XmlElement are read and
 * written, while the internal computed properties and private offset fields are ignored by the
 * serializer and exist only in memory.
 */
using System.Xml.Serialization;

namespace calrivex.PADStruct
{
    [XmlRoot("pad")]
    public class PAD
    {
        /// <summary>
        /// An absent comzoom attribute leaves the value at 0.
        /// </summary>
        [XmlAttribute("comzoom")]
        public float comzoom;

        [XmlElement("pages")]
        public Pages pages;
    }


    public class Pages
    {
        /// <summary>
        /// XmlElement on an array flattens it: each page is a direct page child of the pages
        /// element, with no wrapping element around the list.
        /// </summary>
        [XmlElement("page")]
        public Page[] page;

        [XmlElement("application_info")]
        public app_info[] application_info;
    }

    public class Page
    {
        [XmlAttribute("address")]
        public string address;

        [XmlAttribute("name")]
        public string name;

        [XmlElement("layout")]
        public Layout layout;

        [XmlElement("application_info")]
        public app_info[] application_info;

        [XmlElement("drawing_area")]
        public Drawing_area[] drawing_area;
    }

    public class Layout
    {
        [XmlAttribute("height")]
        public int height;

        [XmlAttribute("image")]
        public string image;

        [XmlAttribute("width")]
        public int width;

        [XmlElement("position")]
        public Position[] positions;
    }


    public class Position
    {
        [XmlAttribute("left")]
        public int left;

        [XmlAttribute("name")]
        public string name;

        [XmlAttribute("top")]
        public int top;

        /// <summary>
        /// XmlSerializer calls this constructor before filling in attributes, and the zeroed
        /// defaults make a failed name lookup in PADManage act as a zero layout offset.
        /// </summary>
        public Position()
        {
            top = 0;
            left = 0;
            name = "";
        }
    }

    public class Drawing_area
    {
        [XmlAttribute("height")]
        public int height;

        [XmlAttribute("left")]
        public int left;

        [XmlAttribute("name")]
        public string name;

        [XmlAttribute("top")]
        public int top;

        [XmlAttribute("width")]
        public int width;

        [XmlElement("user_area")]
        public User_area[] user_areas;

        /// <summary>
        /// Internal, so not serialized; computed from top and height on each read.
        /// </summary>
        internal int bottom
        {
            get
            {
                return (int)(top + height);
            }
        }

        internal int right
        {
            get
            {
                return (int)(left + width);
            }
        }
    }

    public class User_area
    {
        /// <summary>
        /// User-area bounds are floats, unlike the integer drawing-area bounds, so edits made
        /// through SetAreaBoundsOfUserArea keep their fractions.
        /// </summary>
        [XmlAttribute("height")]
        public float height;

        [XmlAttribute("left")]
        public float left;

        [XmlAttribute("name")]
        public string name;

        [XmlAttribute("top")]
        public float top;

        [XmlAttribute("width")]
        public float width;

        [XmlElement("application_info")]
        public app_info[] application_info;

        internal float bottom
        {
            get
            {
                return (float)(top + height);
            }
        }

        internal float right
        {
            get
            {
                return (float)(left + width);
            }
        }

        /// <summary>
        /// The corrected and offset values below live only in memory: ReadPADFile fills them,
        /// SetAreaBoundsOfUserArea updates them, and they are not written by a save.
        /// </summary>
        private float m_drawingarea_offset_x;

        internal float drawingareaOffsetX
        {
            get { return m_drawingarea_offset_x; }
            set { m_drawingarea_offset_x = value; }
        }

        private float m_drawingarea_offset_y;

        internal float drawingareaOffsetY
        {
            get { return m_drawingarea_offset_y; }
            set { m_drawingarea_offset_y = value; }
        }

        private float m_correct_left;

        internal float correctLeft
        {
            get { return m_correct_left; }
            set { m_correct_left = value; }
        }
        private float m_correct_right;

        internal float correctRight
        {
            get { return m_correct_right; }
            set { m_correct_right = value; }
        }
        private float m_correct_top;

        internal float correctTop
        {
            get { return m_correct_top; }
            set { m_correct_top = value; }
        }
        private float m_correct_bottom;

        internal float correctBottom
        {
            get { return m_correct_bottom; }
            set { m_correct_bottom = value; }
        }
    }

    public class app_info
    {
        [XmlAttribute("name")]
        public string name;

        [XmlAttribute("value")]
        public string value;
    }
}
