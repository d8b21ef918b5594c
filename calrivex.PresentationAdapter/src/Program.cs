/*
 * Starts the presentation adapter. The core starts it as "<exe> STARTUPKEY [file]"; without the
 * key, or with an instance already running, startup ends without showing anything. The page-set
 * file reaches the adapter through the core's AppSelected call.
 */
using System;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;
using IXVONO.IS.UTIL;

namespace calrivex.PresentationAdapter
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the object stays referenced for the life of the process.
        /// </summary>
        private static PreventInstance _pi;

        [STAThread]
        static void Main()
        {
            try
            {
                _pi = new PreventInstance();
            }
            catch
            {
                return;
            }

            string[] args = Environment.GetCommandLineArgs();
            if (args.Length < 2 || !args[1].Equals(CommonProperties.STARTUPKEY))
            {
                System.Diagnostics.Trace.WriteLine("PresentationAdapter 引数エラー");
                return;
            }

            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                MessageProperties.writeLog(MessageProperties.LOG_NAME_PRESE, e.Exception.ToString());
            };
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new PresentationForm());
        }
    }
}
