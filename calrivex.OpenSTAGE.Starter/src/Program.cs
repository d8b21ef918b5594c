/*
 * The starter of the core toolbar: it holds the named mutex CommonProperties.APPSTARTERNAME, which
 * the core requires, and runs the core with the same arguments. The core runs inside this process
 * (its Main through AppDomain.ExecuteAssembly), because on Mono a named mutex is seen only by the
 * process that created it.
 */
using System;
using System.IO;
using System.Threading;
using calrivex.OpenSTAGE.Common;

namespace calrivex.OpenSTAGE.Starter
{
    static class Program
    {
        private const string CORE_EXE = "calrivex.OpenSTAGE.Core.exe";

        [STAThread]
        static int Main(string[] args)
        {
            using (Mutex mutex = new Mutex(false, CommonProperties.APPSTARTERNAME))
            {
                return AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CORE_EXE), args);
            }
        }
    }
}
