/*
 * Keeps only one process with the current process name running by taking a global named mutex in
 * the constructor, which throws if another process holds it; Dispose releases it.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace IXVONO.IS.UTIL
{
    public class PreventInstance : IDisposable
    {
        private Mutex _mutex;
        private bool disposedValue;

        public PreventInstance()
        {
            string name = string.Empty;
            Process currentProcess = null;

            currentProcess = Process.GetCurrentProcess();
            name = @"Global\" + currentProcess.ProcessName;
            _mutex = new Mutex(false, name);
            // A zero timeout tests ownership without blocking, so a second copy fails at once.
            if (!_mutex.WaitOne(0, false))
            {
                _mutex.Dispose();
                _mutex = null;
                throw new Exception();
            }
        }

        public void Dispose()
        {
            try
            {
                if (_mutex != null)
                {
                    // ReleaseMutex must run on the thread that acquired the mutex; any exception
                    // here is swallowed.
                    _mutex.ReleaseMutex();
                    _mutex.Dispose();
                    _mutex = null;
                }
                GC.SuppressFinalize(this);
            }
            catch
            {
            }
        }
    }
}
