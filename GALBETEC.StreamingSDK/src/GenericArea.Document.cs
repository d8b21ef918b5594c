/*
 * The rest of GenericArea. It stands in for the pen vendor's native AFT document reader
 * (AFDCore.dll), which can't be had: it reads the AFT file as the XML that 006's AFTStruct
 * classes describe (AFT > pages > page > layout, and an app_info element under the root) and
 * hands the input areas out by index and field, as AFTManage.GetStroke / GetApplInfo read them.
 * No native document is held, so aftDoc_ stays null.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using GALBETEC.StreamingSDK.AFTStruct;

namespace GALBETEC.StreamingSDK
{
    /// <summary>
    /// GetArrData / GetArrName で取得する項目
    /// </summary>
    public enum GALBETEC_AFD_ARRAY_INDEX
    {
        BOX_ID,
        BOX_PSEQ,
        BOX_X1,
        BOX_Y1,
        BOX_X2,
        BOX_Y2,
        ARRAY_NAME
    }

    /// <summary>
    /// ネイティブのAFTドキュメント(管理コードの読み込みでは使わない)
    /// </summary>
    internal struct aftDoc
    {
    }

    public partial class GenericArea
    {
        // 入力エリア
        private Layout[] m_Layouts = new Layout[0];
        // 帳票定義情報
        private app_info m_Info = new app_info();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GenericArea()
        {
        }

        /// <summary>
        /// ファイナライザ
        /// </summary>
        ~GenericArea()
        {
            Dispose(false);
        }

        /// <summary>
        /// AFTファイルを開く
        /// </summary>
        /// <param name="aftPath">AFTファイルのパス</param>
        /// <returns>0:正常,-1:失敗</returns>
        public int Open(string aftPath)
        {
            Close();
            try {
                XmlDocument doc = new XmlDocument();
                doc.Load(aftPath);
                AFT aft = (AFT)new XmlSerializer(typeof(AFT)).Deserialize(new XmlNodeReader(doc));
                XmlElement info = doc.DocumentElement["app_info"];
                if( info != null ) {
                    m_Info = (app_info)new XmlSerializer(typeof(app_info)).Deserialize(new XmlNodeReader(info));
                }
                System.Collections.Generic.List<Layout> layouts = new System.Collections.Generic.List<Layout>();
                foreach( Page page in aft.pages?.page ?? new Page[0] ) {
                    if( page.layout != null ) {
                        layouts.Add(page.layout);
                    }
                }
                m_Layouts = layouts.ToArray();
            }
            catch( System.Exception e ) when( e is IOException || e is XmlException || e is System.InvalidOperationException ) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// AFTファイルを閉じる
        /// </summary>
        /// <returns>0:正常</returns>
        public int Close()
        {
            m_Layouts = new Layout[0];
            m_Info = new app_info();
            return 0;
        }

        /// <summary>
        /// AFDのバージョン
        /// </summary>
        public string GetAFDVersion()
        {
            return m_Info.AFDVersion;
        }

        /// <summary>
        /// アプリケーション情報のバージョン
        /// </summary>
        public string GetInfoVersion()
        {
            return m_Info.InfoValue;
        }

        /// <summary>
        /// 入力エリア数
        /// </summary>
        public int GetArrCnt()
        {
            return m_Layouts.Length;
        }

        /// <summary>
        /// 入力エリアの数値項目を取得する
        /// </summary>
        /// <param name="idx">入力エリアの番号</param>
        /// <param name="field">GALBETEC_AFD_ARRAY_INDEX</param>
        public int GetArrData(int idx, int field)
        {
            Layout l = m_Layouts[idx];
            switch( (GALBETEC_AFD_ARRAY_INDEX)field ) {
            case GALBETEC_AFD_ARRAY_INDEX.BOX_ID: return l.id;
            case GALBETEC_AFD_ARRAY_INDEX.BOX_PSEQ: return l.pSEQ;
            case GALBETEC_AFD_ARRAY_INDEX.BOX_X1: return l.left;
            case GALBETEC_AFD_ARRAY_INDEX.BOX_Y1: return l.top;
            case GALBETEC_AFD_ARRAY_INDEX.BOX_X2: return l.left + l.width;
            case GALBETEC_AFD_ARRAY_INDEX.BOX_Y2: return l.top + l.height;
            default: throw new System.ArgumentOutOfRangeException("field");
            }
        }

        /// <summary>
        /// 入力エリアの文字列項目を取得する
        /// </summary>
        /// <param name="idx">入力エリアの番号</param>
        /// <param name="field">GALBETEC_AFD_ARRAY_INDEX.ARRAY_NAME</param>
        public string GetArrName(int idx, int field)
        {
            if( field != (int)GALBETEC_AFD_ARRAY_INDEX.ARRAY_NAME ) {
                throw new System.ArgumentOutOfRangeException("field");
            }
            return m_Layouts[idx].name;
        }

        // マネージリソースの解放
        private void dx()
        {
            Close();
        }

        // ネイティブリソースの解放(保持していない)
        private void dy()
        {
        }
    }
}
