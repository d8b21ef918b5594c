/*
 * Starts the application. Both a PreventInstance construction and a startup key check must pass,
 * otherwise startup ends without showing anything. The key check needs the first command-line
 * argument to equal CommonProperties.STARTUPKEY. Only after both pass is MainDesktopForm run on
 * this STA thread.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using calrivex.OpenSTAGE.Common;
using IXVONO.IS.UTIL;

namespace calrivex.DesktopAdapter
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the object stays referenced for the life of the process.
        /// </summary>
        private static PreventInstance _pi;

        /// <summary>
        /// このアプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                MainFunc();
            }catch( Exception ex )
            {
                // Anything escaping MainFunc, including a failure while building the form, ends up
                // in a message box.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void MainFunc()
        {
            try
            {
                _pi = new PreventInstance();
            }
            catch
            {
                return;
            }

            string[] args = null;
            try
            {
                args = System.Environment.GetCommandLineArgs();
                // args[0] is the program path, so the key has to be the first real argument; the
                // throw only routes control to the catch below.
                if (args == null || 2 > args.Length || !args[1].Equals(CommonProperties.STARTUPKEY))
                {
                    throw new Exception();
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("PreseAdapter 引数エラー");
                return;
            }

            // Registered before Application.Run so exceptions on the UI thread reach
            // Application_ThreadException instead of the default error dialog.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainDesktopForm frm_form = new MainDesktopForm();
            Application.Run(frm_form);
        }
        public static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            System.Console.WriteLine( e.Exception.ToString() );
        }

        public static void ShowErrorMessage(Exception ex, string extraMessage)
        {
        }
    }
}
