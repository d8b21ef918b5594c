namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// データ形式が不正な場合に通知される例外クラス
    /// </summary>
    public sealed class DataFormatException : BaseException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public DataFormatException(ErrorInfo errorInfo) : base(errorInfo) { }
    }
}
