namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// サイズ制限オーバーの場合に通知される例外クラス
    /// </summary>
    public class SizeLimitApplicationException : BaseException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public SizeLimitApplicationException(ErrorInfo errorInfo) : base(errorInfo) { }
    }
}
