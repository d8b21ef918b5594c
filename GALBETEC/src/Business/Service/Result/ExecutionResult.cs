/*
 * Holds the outcome of a service call: an error level, outline and detail texts, and a log text
 * built from them. setLogMessage copies the texts out of an ErrorInfo and joins them; setError and
 * setInfomation only change the level. Success is judged by the outline text alone.
 */
using System;
using System.Text;
using GALBETEC.StreamingSDK.Exception;

namespace GALBETEC.Business.Service.Result {
    /// <summary>サービスの実行結果クラス</summary>
    internal sealed class ExecutionResult {

        /// <summary>エラーレベル</summary>
        private enum ErrorLevel { 
            /// <summary>情報</summary>
            Infomation, 
            /// <summary>警告</summary>
            Warning,
            /// <summary>エラー</summary>
            Error } ;
        
        /// <summary>エラーレベル</summary>
        private ErrorLevel errorLevel;
        
        /// <summary>概要メッセージ</summary>
        private string outlineMessage;
        
        /// <summary>詳細メッセージ</summary>
        private string detailsMessage;
        
        /// <summary>ログメッセージ</summary>
        private string logMessage;

        /// <summary>コンストラクタ</summary>
        public ExecutionResult() {
            // A new result starts as Infomation with all texts empty, so IsSuccess and
            // IsInformation are both true until something changes them.
            this.errorLevel = ExecutionResult.ErrorLevel.Infomation;
            this.outlineMessage = "";
            this.detailsMessage = "";
            this.logMessage = "";
        }

        /// <summary>
        /// 概要メッセージを取得する
        /// </summary>
        public string OutlineMessage {
            get {
                return this.outlineMessage;
            }
        }

        /// <summary>
        /// 詳細メッセージを取得する
        /// </summary>
        public string DetailsMessage {
            get {
                return this.detailsMessage;
            }
        }

        /// <summary>
        /// ログメッセージを取得する
        /// </summary>
        public string LogMessage {
            get {
                return this.logMessage;
            }
        }

        /// <summary>ログメッセージを設定する</summary>
        /// <param name="errorInfo">エラー情報</param>
        /// <param name="leftPadding">左パディング</param>
        public void setLogMessage(ErrorInfo errorInfo, int leftPadding) {
            // Each call replaces both texts and the log text; nothing from an earlier call is
            // kept.
            this.outlineMessage = errorInfo.getErrorOutlineMessage();
            this.detailsMessage = errorInfo.getErrorDetailsMessage();

            StringBuilder buf = new StringBuilder();
            buf.Append(this.outlineMessage);

            // Detail and factor lines are added only when non-empty, each after a newline,
            // leftPadding spaces and a tab. Example: outline "A", detail "B", empty factor and
            // padding 2 give "A", a newline, two spaces, a tab and "B".
            if (this.detailsMessage.Length != 0) {
                buf.Append(Environment.NewLine);
                buf.Append("".PadLeft(leftPadding, ' '));
                buf.Append("\t");
                buf.Append(this.detailsMessage);
            }

            // The factor is fetched from errorInfo twice, once for the length test and once to
            // append.
            if (errorInfo.getErrorFactor().Length != 0) {
                buf.Append(Environment.NewLine);
                buf.Append("".PadLeft(leftPadding, ' '));
                buf.Append("\t");
                buf.Append(errorInfo.getErrorFactor());
            }
            
            this.logMessage = buf.ToString();
        }

        /// <summary>処理結果を情報に設定する</summary>
        public void setInfomation()
        {
            this.errorLevel = ExecutionResult.ErrorLevel.Infomation;
        }

        /// <summary>処理結果が情報かどうかを取得する</summary>
        public bool IsInformation {
            get {
                return this.errorLevel == ExecutionResult.ErrorLevel.Infomation;
            }
        }

        /// <summary>処理結果をエラーに設定する</summary>
        public void setError() {
            // Only the level changes; the messages stay as they are, so IsSuccess can still be
            // true after this call.
            this.errorLevel = ExecutionResult.ErrorLevel.Error;
        }

        /// <summary>処理結果が成功かどうかを取得する</summary>
        public bool IsSuccess {
            get {
                // Depends only on the outline text, not on the error level: any non-empty outline,
                // even from an informational result, makes this false.
                return this.outlineMessage.Length == 0;
            }
        }
    }
}
