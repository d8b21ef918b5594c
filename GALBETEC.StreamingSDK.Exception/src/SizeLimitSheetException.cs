/// <summary>
/// サイズ制限Sheet枯渇時の例外クラス
/// </summary>
namespace GALBETEC.StreamingSDK.Exception
{
    public class SizeLimitSheetException : BaseException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public SizeLimitSheetException(ErrorInfo errorInfo) : base(errorInfo) { }
    }
}
