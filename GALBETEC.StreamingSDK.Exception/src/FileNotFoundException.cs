namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// ファイルが見つからない場合に通知される例外クラス
    /// </summary>
    public sealed class FileNotFoundException : BaseException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public FileNotFoundException(ErrorInfo errorInfo) : base(errorInfo) { }
    }
}
