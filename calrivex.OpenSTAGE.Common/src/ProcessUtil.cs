/*
 * Finds a running program by its executable path and starts it with arguments. A process matches
 * when its name is the program's file name without extension or, for managed programs that Mono
 * runs under the name "mono", when its command line (/proc/<pid>/cmdline) holds the program's
 * full path. Errors are caught; the methods return false and leave the message in ErrMessage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace calrivex.OpenSTAGE.Common
{
    public class ProcessUtil
    {
        /// <summary>実行ファイルのフルパス</summary>
        private string m_Path = "";
        /// <summary>プロセス名（拡張子抜き）</summary>
        private string m_ProcessName = "";
        private string m_Message = "";

        public ProcessUtil(string exePath)
        {
            try
            {
                m_Path = Path.GetFullPath(exePath);
                m_ProcessName = Path.GetFileNameWithoutExtension(exePath);
            }
            catch (Exception ex)
            {
                m_Message = ex.Message;
            }
        }

        public string ErrMessage
        {
            get { return m_Message; }
        }

        /// <summary>プロセス起動有無確認</summary>
        public bool IsProcess()
        {
            IntPtr hWnd = IntPtr.Zero;
            return IsProcess(ref hWnd);
        }

        /// <summary>プロセス起動有無確認（メインウィンドウのハンドルも返す）</summary>
        public bool IsProcess(ref IntPtr hWnd)
        {
            using (Process proc = GetProcess())
            {
                if (proc == null)
                {
                    return false;
                }
                hWnd = proc.MainWindowHandle;
                return true;
            }
        }

        /// <summary>実行中のプロセスを取得します。なければ null。</summary>
        public Process GetProcess()
        {
            try
            {
                int self = Process.GetCurrentProcess().Id;
                foreach (Process one in Process.GetProcesses())
                {
                    if (one.Id != self && IsTarget(one))
                    {
                        return one;
                    }
                    one.Dispose();
                }
            }
            catch (Exception ex)
            {
                m_Message = ex.Message;
            }
            return null;
        }

        /// <summary>引数を付けてプロセスを起動します。</summary>
        public bool startProcess(List<string> args)
        {
            try
            {
                if (!File.Exists(m_Path))
                {
                    throw new Exception("file not found.");
                }
                List<string> quoted = new List<string>();
                foreach (string arg in args)
                {
                    if (arg != null)
                    {
                        quoted.Add("\"" + arg + "\"");
                    }
                }
                ProcessStartInfo info = new ProcessStartInfo(m_Path, string.Join(" ", quoted.ToArray()));
                info.WorkingDirectory = Path.GetDirectoryName(m_Path);
                info.UseShellExecute = false;
                Process.Start(info).Dispose();
                return true;
            }
            catch (Exception ex)
            {
                m_Message = ex.Message;
                return false;
            }
        }

        private bool IsTarget(Process proc)
        {
            try
            {
                if (proc.ProcessName == m_ProcessName)
                {
                    return true;
                }
                string cmdline = "/proc/" + proc.Id + "/cmdline";
                if (File.Exists(cmdline))
                {
                    foreach (string arg in File.ReadAllText(cmdline).Split('\0'))
                    {
                        if (Path.IsPathRooted(arg) && Path.GetFullPath(arg) == m_Path)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // 終了済み・参照不可のプロセスは対象外
            }
            return false;
        }
    }
}
