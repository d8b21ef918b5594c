namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// サイズ制限PageAddress枯渇時の例外クラス
    /// </summary>
    public class SizeLimitPageAddressException : BaseException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public SizeLimitPageAddressException(ErrorInfo errorInfo): base(errorInfo) { }
    }
}
