/*
 * Holds one error's outline text, detail text and a keyed set of factor entries, and formats them
 * into a single message. The constructor requires both texts. setErrorInfo then adds factors one
 * at a time, and getErrorFactor and getAllError read all three parts without changing them.
 * BaseException.Message shows the text from getAllError. Every constructor call and setErrorInfo
 * call is also written to Trace.
 */
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System;

namespace GALBETEC.StreamingSDK.Exception
{
    /// <summary>
    /// ErrorInfoクラス
    /// </summary>
    public sealed class ErrorInfo
    {
        /// <summary>
        /// メッセージの概要
        /// </summary>
        private string outlineMessage;

        /// <summary>
        /// メッセージの詳細
        /// </summary>
        private string detailsMessage;

        /// <summary>
        /// メッセージ詳細リスト
        /// </summary>
        private Dictionary<string, string> errorInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="outlineMessage">メッセージの概要</param>
        /// <param name="detailsMessage">メッセージの詳細</param>
        public ErrorInfo(string outlineMessage, string detailsMessage)
        {

            Trace.WriteLine(
                "ErrorInfo constractor: " 
                + outlineMessage 
                + "," 
                + detailsMessage);

            // Both texts must be non-empty; a null or empty value stops construction with
            // ArgumentNullException.
            if (string.IsNullOrEmpty(outlineMessage))
            {
                throw new ArgumentNullException("メッセージ概要(ErrorInfo(), outlineMessage)が含まれていません。");
            }

            if (string.IsNullOrEmpty(detailsMessage))
            {
                throw new ArgumentNullException("メッセージ詳細(ErrorInfo(), detailsMessage)が含まれていません。");
            }

            this.outlineMessage = outlineMessage;

            this.detailsMessage = detailsMessage;

            // Starts with no factors, so getErrorFactor returns an empty string until setErrorInfo
            // is called.
            this.errorInfo = new Dictionary<string, string>();
        }

        /// <summary>
        /// エラー情報を追加する
        /// ※要素が重複しないように注意
        /// </summary>
        /// <param name="item">要素</param>
        /// <param name="data">データ部</param>
        public void setErrorInfo(string item, string data)
        {
            Trace.WriteLine(
                "setErrorInfo: " 
                + item 
                + "," 
                + data);

            // Dictionary.Add throws on a repeated or null key, so each item name can be added only
            // once.
            this.errorInfo.Add(item, data);
        }

        /// <summary>
        /// エラーの概要情報を取得する
        /// </summary>
        public string getErrorOutlineMessage()
        {
            return this.outlineMessage;
        }

        /// <summary>
        /// エラーの詳細を取得する
        /// </summary>
        public string getErrorDetailsMessage()
        {
            return this.detailsMessage;
        }

        /// <summary>
        /// エラーの要因情報を取得する
        /// </summary>
        /// <returns>エラーの要因を表す文字列</returns>
        public string getErrorFactor()
        {
            StringBuilder resultStr = new StringBuilder();

            int cnt = this.errorInfo.Count;

            if (this.errorInfo.Count == 0)
            {
                return "";
            }

            int i = 0;
            // The first pass writes the keys separated by commas, comparing the running index with
            // the count so that no separator follows the last key.
            foreach (KeyValuePair<string, string> val in this.errorInfo)
            {
                resultStr.Append(val.Key);
                if (i != cnt - 1)
                {
                    resultStr.Append(", ");
                }
                i++;
            }
            // Here i equals the count, which is at least one after the early return, so the
            // opening bracket is always written and i is reset for the values pass.
            if (i != 0)
            {
                resultStr.Append("[");
                i = 0;
            }

            foreach (KeyValuePair<string, string> val in this.errorInfo)
            {
                resultStr.Append(val.Value);
                if (i != cnt - 1)
                {
                    resultStr.Append(", ");
                }
                i++;
            }
            if (i != 0)
            {
                resultStr.Append("]");
            }

            // Entries come out in the dictionary's enumeration order. If ("file","a.txt") then
            // ("size","10") are enumerated, the result is "file, size[a.txt, 10]".
            return resultStr.ToString();
        }

        /// <summary>
        /// 概要、詳細(エラー要因を除く)、エラー要因をまとめて取得する
        /// </summary>
        public string getAllError()
        {
            StringBuilder wkError = new StringBuilder();

            wkError.Append(this.outlineMessage);

            // メッセージ詳細が存在する場合
            if (detailsMessage.Length != 0)
            {
                wkError.Append(Environment.NewLine);
                wkError.Append(this.detailsMessage);
            }

            // エラー要因が存在する場合
            if(getErrorFactor().Length != 0)
            {
                wkError.Append(Environment.NewLine);
                wkError.Append(getErrorFactor());                
            }

            // For example, outline "Load failed", detail "Bad header" and no factors give "Load
            // failed", a newline, then "Bad header".
            return wkError.ToString();
        }
    }
}
