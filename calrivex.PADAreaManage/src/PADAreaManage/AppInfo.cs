/*
 * Wraps one deserialized app_info entry as a read-only name/value pair, so callers of the area
 * manager can read application settings without touching the underlying serialized record.
 */
using System;

namespace calrivex.PADAreaManage
{
    /**
     * <summary>PADファイル・ページ・ユーザエリアで定義されているアプリケーション情報を表すクラスです。</summary>
     * 
     */
    public class AppInfo
    {
        private calrivex.PADStruct.app_info m_appinfo;

        internal AppInfo(calrivex.PADStruct.app_info newValue)
        {
            m_appinfo = newValue;
        }

        public String name
        {
            get { return m_appinfo.name; }
        }

        public String value
        {
            get { return m_appinfo.value; }
        }
    }
}
