using GALBETEC.StreamingSDK.AFTStruct;

namespace GALBETEC.StreamingSDK.AFTAreaManage
{
    /// <summary>
    /// 入力エリア情報
    /// </summary>
    public class UserArea
    {
        private Layout m_userarea;

        /// <summary>
        /// 入力エリアコンストラクタ
        /// </summary>
        /// <param name="newValue">入力エリア情報</param>
        internal UserArea(Layout newValue)
        {
            m_userarea = newValue;
        }

        /// <summary>
        ///入力エリア情報の更新
        /// </summary>
        /// <param name="newValue">入力エリア情報</param>
        internal void SetUserArea(Layout newValue)
        {
            m_userarea = newValue;
        }

        /// <summary>
        /// 左位置
        /// </summary>
        public int left
        {
            get { return m_userarea.left; }
        }

        /// <summary>
        /// 上位置
        /// </summary>
        public int top
        {
            get { return m_userarea.top; }
        }

        /// <summary>
        /// 幅
        /// </summary>
        public int width
        {
            get { return m_userarea.width; }
        }

        /// <summary>
        /// 高さ
        /// </summary>
        public int height
        {
            get { return m_userarea.height; }
        }

        /// <summary>
        /// 入力エリア名
        /// </summary>
        public string name
        {
            get { return m_userarea.name; }
        }

        /// <summary>
        /// 下位置
        /// </summary>
        public int bottom
        {
            get { return m_userarea.top + m_userarea.height; }
        }

        /// <summary>
        /// 右位置
        /// </summary>
        public int right
        {
            get { return m_userarea.left + m_userarea.width; }
        }
    }
}
