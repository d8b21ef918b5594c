/*
 * Appends timestamped lines to a log file named by year and month, kept in "GALBETEC\logs" under a
 * given base folder. getInstance creates that folder if needed and caches the first instance in a
 * static field. Every later call reuses that instance, whatever logPath is passed and even after
 * the month changes. The writer auto-flushes, and the finalizer closes it.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GALBETEC.Common.Utility
{
    internal sealed class PLSLogFile
    {
        private string filePath;
        private StreamWriter sw;
        private static PLSLogFile instance;

        public PLSLogFile(string newLogPath)
        {
            this.filePath = newLogPath;
            // Opens in append mode with the system's default code page; AutoFlush sends each line
            // to disk without an explicit Flush.
            this.sw = new StreamWriter(this.filePath, true, Encoding.Default);
            this.sw.AutoFlush = true;
            System.Diagnostics.Trace.WriteLine("open log file");
        }

        ~PLSLogFile()
        {
            System.Diagnostics.Trace.WriteLine("close log file");
            if (this.sw == null)
                return;
            try
            {
                this.sw.Close();
                this.sw.Dispose();
            }
            catch
            { }
        }

        public static PLSLogFile getInstance(string logPath)
        {
            // Once set, the instance is never replaced, so later logPath values are ignored.
            if (PLSLogFile.instance != null)
                return PLSLogFile.instance;
            string path = Path.Combine(logPath, @"GALBETEC\logs");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            string path1 = DateTime.Now.ToString("yyyyMM") + ".log";
            PLSLogFile.instance = new PLSLogFile(Path.Combine(path, path1));
            return PLSLogFile.instance;
        }

        public void writeLog(string message)
        {
            if(this.sw == null)
                return;
            StringBuilder stringBuilder = new StringBuilder();
            // Each line has the form: timestamp with milliseconds, a tab, the message, a newline.
            // Write errors are swallowed.
            stringBuilder.Append(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));
            stringBuilder.Append("\t");
            stringBuilder.Append(message);
            stringBuilder.Append(Environment.NewLine);
            try
            {
                this.sw.Write(stringBuilder.ToString());
            }
            catch
            { }
        }
    }
}
