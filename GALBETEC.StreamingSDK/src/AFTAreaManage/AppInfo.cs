/*
 * Exposes the two version strings of an app_info read-only, reading them from the wrapped object
 * on each access.
 */
using GALBETEC.StreamingSDK.AFTStruct;

namespace GALBETEC.StreamingSDK.AFTAreaManage
{
    /// <summary>
    /// 帳票定義情報
    /// </summary>
    public class AppInfo
    {
        /// <summary>
        /// Held by reference, so later changes to the same app_info show through these properties.
        /// </summary>
        private app_info m_appinfo;

        /// <summary>
        /// 帳票定義情報コンストラクタ
        /// </summary>
        /// <param name="newValue">帳票定義情報</param>
        internal AppInfo(app_info newValue)
        {
            m_appinfo = newValue;
        }

        /// <summary>
        /// ＡＦＤのバージョン
        /// </summary>
        public string AFDVersion
        {
            get { return m_appinfo.AFDVersion; }
        }

        /// <summary>
        /// アプリケーション情報のバージョン
        /// </summary>
        public string InfoValue
        {
            get { return m_appinfo.InfoValue; }
        }
    }
}
