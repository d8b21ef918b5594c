/*
 * Classes whose System.Xml.Serialization attributes map them onto a pad XML document, from the pad
 * root down through pages, page, layout with its positions, drawing_area, user_area and
 * application_info name/value pairs. Every array-valued child sits behind a property whose setter
 * stores an empty array in place of null, so a null assignment never leaves a null behind, though
 * an array whose setter is never called keeps its starting value. Drawing_area and User_area add
 * internal right and bottom edges derived from their attributes. User_area also carries internal
 * offset and corrected-edge state, which XmlSerializer ignores because it only maps public
 * members.
 */
namespace GALBETEC.StreamingSDK.PADStruct
{
	/// \brief pad要素に相当
	///
	/// \since 1.0.0.0
	[System.Xml.Serialization.XmlRoot("pad")]
	public class PAD
	{
		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("pages")]
		public Pages pages;
	}

	/// \brief pages要素に相当
	///
	/// \since 1.0.0.0
	public class Pages
	{
		/// <summary>
		/// Both backing arrays start null in the constructor and change only through the property
		/// setters.
		/// </summary>
		private Page[] __page;
		private app_info[] __application_info;

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("page")]
		public Page[] page { 
			get { return __page; }
			set {
				// Turning null into an empty array lets readers loop over the result without a
				// null check, but only once the setter has run.
				if ( null == value ) {
					__page = new Page[]{};
					return;
				}
				__page = value;
			}
		}

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("application_info")]
		public app_info[] application_info {
			get { return __application_info; }
			set {
				if ( null == value ) {
					__application_info = new app_info[]{};
					return;
				}
				__application_info = value;
			}
		}

		/// \brief コンストラクタ
		private Pages()
		{
			// These start as null, not empty, so the getters return null until a setter is called.
			__page = null;
			__application_info = null;
		}
	}

	/// \brief page要素に相当
	///
	/// \since 1.0.0.0
	public class Page
	{
		/// \brief アドレス
		[System.Xml.Serialization.XmlAttribute("address")]
		public string address;

		/// \brief 名前
		[System.Xml.Serialization.XmlAttribute("name")]
		public string name;

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("layout")]
		public Layout layout;

		/// <summary>
		/// Same null-to-empty rule as Pages; a Page made with the public constructor has both
		/// arrays null until assigned.
		/// </summary>
		private app_info[] __application_info;
		private Drawing_area[] __drawing_area;

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("application_info")]
		public app_info[] application_info { 
			get { return __application_info; }
			set {
				if ( null == value ) {
					__application_info = new app_info[]{};
					return;
				}
				__application_info = value;
			}
		}

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("drawing_area")]
		public Drawing_area[] drawing_area {
			get { return __drawing_area; }
			set {
				// Assigning null yields a zero-length array, so drawing_area.Length is then 0.
				if ( null == value ) {
					__drawing_area = new Drawing_area[]{};
					return;
				}
				__drawing_area = value;
			}
		}

		public Page() { }
	}

	/// \brief layout要素に相当
	///
	/// \since 1.0.0.0
	public class Layout
	{
		/// \brief 高さ
		[System.Xml.Serialization.XmlAttribute("height")]
		public int height;
		
		/// \brief 幅
		[System.Xml.Serialization.XmlAttribute("width")]
		public int width;
	
		/// \brief 画像
		[System.Xml.Serialization.XmlAttribute("image")]
		public string image;

		/// <summary>
		/// Holds the position children of layout; null until the setter runs, empty after a null
		/// assignment.
		/// </summary>
		private Position[] __positions;

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("position")]
		public Position[] positions {
			get { return __positions; }
			set {
				if ( null == value ) {
					__positions = new Position[]{};
					return;
				}
				__positions = value;
			}
		}

		public Layout() { }
	}

	/// \brief position要素に相当
	///
	/// \since 1.0.0.0
	public class Position
	{
		/// \brief 上座標
		[System.Xml.Serialization.XmlAttribute("top")]
		public int top;
	
		/// \brief 左座標
		[System.Xml.Serialization.XmlAttribute("left")]
		public int left;

		/// \brief 名前
		[System.Xml.Serialization.XmlAttribute("name")]
		public string name;

		/// <summary>
		/// Gives each field a defined start value, so any of top, left or name that is not later
		/// assigned stays 0, 0 or an empty string.
		/// </summary>
		public Position()
		{
			top = 0;
			left = 0;
			name = "";
		}
	}

	/// \brief drawing_area要素に相当
	///
	/// \since 1.0.0.0
	public class Drawing_area
	{
		/// <summary>
		/// The user_area children of this drawing area, kept by the same null-to-empty setter.
		/// </summary>
		private User_area[] __user_areas;

		/// \brief 左座標
		[System.Xml.Serialization.XmlAttribute("left")]
		public int left;
	
		/// \brief 上座標
		[System.Xml.Serialization.XmlAttribute("top")]
		public int top;
	
		/// \brief 幅
		[System.Xml.Serialization.XmlAttribute("width")]
		public int width;
	
		/// \brief 高さ
		[System.Xml.Serialization.XmlAttribute("height")]
		public int height;

		/// \brief 名前
		[System.Xml.Serialization.XmlAttribute("name")]
		public string name;

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("user_area")]
		public User_area[] user_areas {
			get { return __user_areas; }
			set {
				if ( null == value ) {
					__user_areas = new User_area[]{};
					return;
				}
				__user_areas = value;
			}
		}

		/// \brief 下座標
		internal int bottom
		{
			// The edge is one past the last covered row: top 10 and height 30 give bottom 40.
			get { return top + height; }
		}

		/// \brief 右座標
		internal int right
		{
			// Derived on each read, so it follows later changes to left or width; left 5 and width
			// 20 give right 25.
			get { return left + width; }
		}
		
		/// \brief コンストラクタ
		public Drawing_area() { }
	}

	/// \brief user_area要素に相当
	///
	/// \since 1.0.0.0
	public class User_area
	{
		/// \brief 左座標
		[System.Xml.Serialization.XmlAttribute("left")]
		public int left;
	
		/// \brief 上座標
		[System.Xml.Serialization.XmlAttribute("top")]
		public int top;
	
		/// \brief 幅
		[System.Xml.Serialization.XmlAttribute("width")]
		public int width;
	
		/// \brief 高さ
		[System.Xml.Serialization.XmlAttribute("height")]
		public int height;
		
		/// \brief 名前
		[System.Xml.Serialization.XmlAttribute("name")]
		public string name;

		/// \brief 子ノード
		private app_info[] __application_info;

		/// \brief 子ノード
		[System.Xml.Serialization.XmlElement("application_info")]
		public app_info[] application_info { 
			get { return __application_info; }
			set {
				if ( null == value ) {
					__application_info = new app_info[]{};
					return;
				}
				__application_info = value;
			}
		}
		
		/// <summary>
		/// Offset state set from outside this file; the XML neither reads nor writes it, and it
		/// stays 0 until assigned.
		/// </summary>
		private int m_drawingarea_offset_x;
		private int m_drawingarea_offset_y;

		/// <summary>
		/// Corrected edges are stored apart from left, top, right and bottom; nothing here keeps
		/// them consistent with those values or with each other.
		/// </summary>
		private int m_correct_left;
		private int m_correct_top;
		private int m_correct_right;
		private int m_correct_bottom;

		/// \brief 下座標
		internal int bottom
		{
			// top 10 and height 30 give 40, matching the Drawing_area rule.
			get { return top + height; }
		}

		/// \brief 右座標
		internal int right
		{
			get { return left + width; }
		}

		/// \brief 描画エリアのXY座標の差
		internal int drawingareaOffsetX
		{
			get { return m_drawingarea_offset_x; }
			set { m_drawingarea_offset_x = value; }
		}

		/// \brief 描画エリアのXY座標の差
		internal int drawingareaOffsetY
		{
			get { return m_drawingarea_offset_y; }
			set { m_drawingarea_offset_y = value; }
		}

		/// \brief 矯正後の左座標
		internal int correctLeft
		{
			get { return m_correct_left; }
			set { m_correct_left = value; }
		}

		/// \brief 矯正後の右座標
		internal int correctRight
		{
			get { return m_correct_right; }
			set { m_correct_right = value; }
		}

		/// \brief 矯正後の上座標
		internal int correctTop
		{
			get { return m_correct_top; }
			set { m_correct_top = value; }
		}

		/// \brief 矯正後の下座標
		internal int correctBottom
		{
			get { return m_correct_bottom; }
			set { m_correct_bottom = value; }
		}

		/// \brief コンストラクタ
		public User_area() { }
	}

	/// \brief app_info要素に相当
	///
	/// \since 1.0.0.0
	public class app_info
	{
		/// \brief 名前
		[System.Xml.Serialization.XmlAttribute("name")]
		public string name;

		/// \brief 値
		[System.Xml.Serialization.XmlAttribute("value")]
		public string value;

		/// \brief コンストラクタ
		private app_info()
		{
			// Starts both strings empty, so an entry missing either attribute exposes an empty
			// string rather than null unless something else assigns it.
			name = "";
			value = "";
		}
	}
}
