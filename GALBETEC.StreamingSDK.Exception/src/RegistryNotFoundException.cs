namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// レジストリ取得の例外クラス
    /// </summary>
    public sealed class RegistryNotFoundException : BaseException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public RegistryNotFoundException(ErrorInfo errorInfo) : base(errorInfo) { }
    }
}
