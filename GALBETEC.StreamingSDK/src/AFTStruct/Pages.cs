namespace GALBETEC.StreamingSDK.AFTStruct
{
    /// <summary>
    /// ページリスト
    /// </summary>
    public class Pages
    {
        /// <summary>
        /// ページ配列
        /// </summary>
        public Page[] page;

    }

    /// <summary>
    /// ページ
    /// </summary>
    public class Page
    {
        /// <summary>
        /// ページアドレス
        /// </summary>
        public string address;

        /// <summary>
        /// 名前
        /// </summary>
        public string name;

        /// <summary>
        /// 入力エリア情報
        /// </summary>
        public Layout layout;
    }

    /// <summary>
    /// 入力エリア情報
    /// </summary>
    public class Layout
    {
        /// <summary>
        /// 高さ
        /// </summary>
        public int height;
        /// <summary>
        /// 幅
        /// </summary>
        public int width;

        /// <summary>
        /// 上位置
        /// </summary>
        public int top;
        /// <summary>
        /// 左位置
        /// </summary>
        public int left;

        /// <summary>
        /// 入力エリア名
        /// </summary>
        public string name;

        /// <summary>
        /// 一連番号
        /// </summary>
        public int id;

        /// <summary>
        /// ページ番号
        /// </summary>
        public int pSEQ;
    }

    /// <summary>
    /// 帳票定義情報
    /// </summary>
    public class app_info
    {
        /// <summary>
        /// ＡＦＤのバージョン
        /// </summary>
        public string AFDVersion;

        /// <summary>
        /// アプリケーション情報のバージョン
        /// </summary>
        public string InfoValue;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public app_info()
        {
        }
    }
}
