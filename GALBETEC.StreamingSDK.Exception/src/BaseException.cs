/*
 * Base exception for the SDK's error types. It keeps an ErrorInfo and builds its Message from that
 * object's getAllError text rather than from the string handed to System.Exception. Each subclass
 * in this namespace only passes its ErrorInfo through to this constructor.
 */
namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// BaseExceptionクラス
    /// </summary>
    public class BaseException : System.Exception
    {
        /// <summary>
        /// Set by the constructor and read by both getErrorInfo and Message.
        /// </summary>
        private ErrorInfo errorInfo;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfo">エラー内容クラスのインスタンス</param>
        public BaseException(ErrorInfo errorInfo) : base(errorInfo.ToString())
        {
            // エラー情報を取得する
            this.errorInfo = errorInfo;
        }

        /// <summary>
        /// エラー情報を返却する
        /// </summary>
        /// <returns>エラー情報</returns>
        public ErrorInfo getErrorInfo()
        {
            if (this.errorInfo == null)
            {
                // エラー情報が存在しない場合
                this.errorInfo = new ErrorInfo(this.Message, "");

            }
            return this.errorInfo;
        }

        #region プロパティ

        /// <summary>
        /// エラーメッセージプロパティ
        /// エラーメッセージを返す
        /// </summary>
        public override string Message
        {
            get
            {
                // Stays empty when no ErrorInfo is held, so Message never returns null.
                string msg = "";

                // エラー情報が存在する場合
                if (errorInfo != null)
                {
                    // エラーメッセージを返却する
                    msg = this.errorInfo.getAllError();
                }
                return msg;
            }
        }
        #endregion
    }
}
