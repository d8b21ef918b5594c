namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// DALDATIX AppInstallUtility起動失敗の例外クラス
    /// </summary>
    public sealed class AppInstUtilException : BaseException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public AppInstUtilException(ErrorInfo errorInfo) : base(errorInfo) { }
    }
}
