/*
 * Exposes a deserialized user area through read-only properties: the raw file bounds, the
 * corrected bounds computed when the PAD file was read, the shift between the two, and its
 * application info. The wrapper keeps a reference to the underlying record, so later reads reflect
 * edits made through SetAreaBoundsOfUserArea.
 */
using System;
using System.Collections.Generic;

namespace calrivex.PADAreaManage
{
    /**
     * <summary>判定タイプを表す列挙型です。</summary>
     * 
     */
    public enum JudgeType : long
    {
        ENABLE_START_POINT = 1,
        ENABLE_END_POINT = 2,
        ENABLE_ALLSTROKE = 3,
        ENABLE_PART= 4
    }

    /**
     * <summary>ユーザエリアを表すクラスです。</summary>
     * 
     * <para>UserAreaの位置プロパティは、全て左上の座標からの絶対値です。</para>
     * 
     */
    public class UserArea
    {
        private calrivex.PADStruct.User_area m_userarea;

        internal UserArea(calrivex.PADStruct.User_area newValue)
        {
            m_userarea = newValue;
        }

        /// <summary>
        /// Repoints the wrapper at another record, and later property reads come from that one.
        /// </summary>
        internal void SetUserArea(calrivex.PADStruct.User_area newValue)
        {
            m_userarea = newValue;
        }

        /**
         * <summary>
         * 1/10mm単位でDrawingArea全体の原点が指定されています。
         * DP座標はDrawingAreaごとに定義されており、DrawingAreaの原点をX座標は0.635mm、Y座標は0.35mm原点補正をします。
         * 正確なDP座標取得のため、原点補正をかけた座標情報をUserArea内に保持しています。
         * </summary>
         */
        public float correct_left
        {
            get { return m_userarea.correctLeft; }
        }

        public float correct_top
        {
            get { return m_userarea.correctTop; }
        }

        public float correct_bottom
        {
            get { return m_userarea.correctBottom; }
        }

        public float correct_right
        {
            get { return m_userarea.correctRight; }
        }

        public float offsetLeft
        {
            // Equals the shift applied at load, the layout position's left minus the drawing
            // area's left: -70 for a drawing area at 100 placed at 30.
            get { return m_userarea.correctLeft - m_userarea.left; }
        }

        public float offsetTop
        {
            get { return m_userarea.correctTop - m_userarea.top; }
        }

        public float offsetDrawingAreaX
        {
            // Both ReadPADFile and SetAreaBoundsOfUserArea set this to the same value as
            // correct_left, and its Y counterpart to correct_top.
            get { return m_userarea.drawingareaOffsetX; }
        }

        public float offsetDrawingAreaY
        {
            get { return m_userarea.drawingareaOffsetY; }
        }

        /// <summary>
        /// <para>1/10mm単位で左上の座標が指定されています。</para>
        /// </summary>
        public float left
        {
            get { return m_userarea.left; }
        }

        /// <summary>
        /// <para>1/10mm単位で左上の座標が指定されています。</para>
        /// </summary>
        public float top
        {
            get { return m_userarea.top; }
        }

        public float width
        {
            get { return m_userarea.width; }
        }

        public float height
        {
            get { return m_userarea.height; }
        }

        public float bottom
        {
            // Derived as top plus height rather than read from the file; right is likewise left
            // plus width.
            get { return m_userarea.bottom; }
        }

        public float right
        {
            get { return m_userarea.right; }
        }

        public String name
        {
            get { return m_userarea.name; }
        }

        public AppInfo[] application_info
        {
            get
            {
                // A new array of new AppInfo wrappers is built on each read, and an area without
                // application_info yields an empty array rather than null.
                System.Collections.Generic.List<AppInfo> list = new System.Collections.Generic.List<AppInfo>();
                if (m_userarea.application_info == null) return list.ToArray();
                foreach (calrivex.PADStruct.app_info item in m_userarea.application_info)
                {
                    list.Add(new AppInfo(item));
                }
                return list.ToArray();
            }
        }

    }
}
