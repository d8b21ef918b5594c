namespace GALBETEC.StreamingSDK.AFTStruct
{
    /// <summary>
    /// 帳票情報ルート
    /// </summary>
    public class AFT
    {
        /// <summary>
        /// ページリスト
        /// </summary>
        public Pages pages;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AFT()
        {
            pages = new Pages();
        }
    }
}
