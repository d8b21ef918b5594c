/*
 * Checks whether a program is running by comparing process names and, if it is not, starts it from
 * its full path. The constructor keeps the given path twice: stripped to a bare name for the
 * running check and whole for the launch. Both methods catch their own exceptions, return false
 * and leave the message in ErrMessage.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace GALBETEC.Business {
    /// <summary>Evmetix CoordinateReceiver プロセスユーティリティクラス</summary>
    internal class ProcessUtil {
        /// <summary>フィールド</summary>
        string m_ProcessName = "";
        
        /// <summary>フィールド</summary>
        string m_ProcessALL = "";
        
        /// <summary>フィールド</summary>
        string m_Message = "";

        /// <summary>
        /// コントラクタ
        /// </summary>
        /// <param name="processName"></param>
        public ProcessUtil(string processName) {
            // The ProcessName setter strips folder and extension, so "tools\helper.exe" is stored
            // as "helper"; a path with invalid characters leaves it empty and sets ErrMessage.
            ProcessName = processName;
            // AllName keeps the path exactly as given; it is what File.Exists checks and
            // Process.Start runs.
            AllName = processName;
        }

        /// <summary>プロセス起動有無確認</summary>
        /// <returns></returns>
        public bool IsProcess() {
            bool ret=false;
            try {
                // Every running process is scanned; the first whose name matches exactly,
                // including case, ends the search.
                Process[] p = Process.GetProcesses();
                try {
                    foreach(Process one in p) {
                        if(one.ProcessName == ProcessName) {
                            ret = true;break;
                        }
                    }
                } finally {
                    foreach(Process one in p) {
                        one.Dispose();
                    }
                }
            }catch(Exception ex) {
                // A failed scan reports the program as not running, so startProcess goes on to
                // launch it.
                m_Message = ex.Message;ret = false;
            }
            return ret;
        }

        /// <summary>プロセス起動を行う</summary>
        /// <returns></returns>
        public bool startProcess() {
            bool ret=false;
            try {
                // If the program is already running nothing is started and false is returned
                // without setting ErrMessage, so false alone does not mean failure.
                if(!IsProcess()) {
                    // A missing file is raised as an exception so it ends in the same catch and
                    // lands in ErrMessage.
                    if(!File.Exists(AllName)) {
                        throw new System.Exception("file not found.");
                    }

                    // When the path has a folder, this changes the current directory of the whole
                    // calling process, and the change remains after this method returns.
                    string dir = Path.GetDirectoryName(AllName);
                    if(!string.IsNullOrEmpty(dir)) {
                        Directory.SetCurrentDirectory(dir);
                    }
                    Process.Start(AllName)?.Dispose();
                    System.Threading.Thread.Sleep(1);
                    ret = true;
                }
            }catch(Exception ex) {
                m_Message = ex.Message;
                ret = false;
            }
            return ret;
        }

        /// <summary>エラーメッセージ処理</summary>
        public string ErrMessage {
            get {
                return m_Message;
            }
            set {
                m_Message = value;
            }
        }

        /// <summary>プロセス名(拡張子抜き）</summary>
        string ProcessName {
            get {
                return m_ProcessName;
            }
            set {
                try {
                    m_ProcessName = Path.GetFileNameWithoutExtension(value);
                }catch(Exception ex) {
                    m_ProcessName = "";
                    m_Message = ex.Message;
                }
            }
        }

        /// <summary>起動時の引き数付き文字列</summary>
        string AllName {
            get { return m_ProcessALL; }
            set { m_ProcessALL = value; }
        }
    }
}
