/*
 * Starts the application. An optional first argument selects a mode; the program then makes sure
 * it is registered with the pen driver and its page addresses, waits on a named mutex, and finally
 * hands control to the single-instance myApplication. Registration runs through ApplicationManager
 * in a fixed order: register, add the sheet, add the page addresses from pagelist.txt, then
 * restart the driver. Registration errors are shown to the user, and mutex failures end the
 * process silently, both before any window opens.
 */
using System;
using System.IO;
using calrivex.OpenSTAGE.Common;
using GALBETEC.StreamingManager;
using System.Windows.Forms;
using GALBETEC.StreamingSDK;
using System.Threading;

namespace calrivex.OpenSTAGE.Core
{
	/// <summary>
	///An application
	/// </summary>
	static class Program
	{
        /// <summary>
        /// Application
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                MainFunc();
            }
            catch (Exception ex)
            {
                // Last-resort handler: anything thrown from MainFunc and not caught there is shown
                // in a plain message box.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Main procedure
        /// </summary>
        public static void MainFunc()
        {
            String[] args;
            // Use driver management application
            try
            {
                args = Environment.GetCommandLineArgs();
                ApplicationManager app = new ApplicationManager();

                bool DeleteFlag = false;

                // args[0] is the executable path, so args[1] is the first real argument.
                if (2 <= args.Length) // To separate the normal and forced termination
                {
                    // Mode "1" still runs the registration below, then returns before the UI
                    // starts.
                    if ("1" == args[1]) // Due to the forced termination
                    {
                        DeleteFlag = true;
                    }
                    else if ("2" == args[1])
                    {
                        // delete
                        app.DeleteApplication(CommonProperties.APPNAME, CommonProperties.COMPANYNAME);
                    }
                    else if ("3" == args[1])
                    {
                        // delete
                        app.DeleteApplication(CommonProperties.APPNAME, CommonProperties.COMPANYNAME);
                        // Mode "3" unregisters, restarts the driver and exits without registering
                        // again or showing any UI.
                        app.RestartPenDriver();
                        return;
                    }
                }
                // Mode "2" does not return after deleting, so this check runs next in the same
                // process and registers again when it finds no entry.
                if (!app.IsEntryApplication(CommonProperties.APPNAME, CommonProperties.COMPANYNAME))
                {
                    String AppPath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), CommonProperties.APPSTARTERNAME + ".exe");
                    app.RegisterApplication(CommonProperties.APPNAME, CommonProperties.COMPANYNAME, AppPath, true);
                    // If the sheet cannot be added, the new registration is removed again and no
                    // page addresses are loaded.
                    if (!app.AddSheet(CommonProperties.APPNAME, CommonProperties.COMPANYNAME, CommonProperties.APPNAME, "", ""))
                    {
                        app.DeleteApplication(CommonProperties.APPNAME, CommonProperties.COMPANYNAME);
                    }
                    else
                    {
                        // pagelist.txt beside the executable lists one page address per line;
                        // empty lines are skipped.
                        if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "pagelist.txt")))
                        {
                            using (StreamReader stream = new StreamReader(Path.Combine(System.Windows.Forms.Application.StartupPath, "pagelist.txt")))
                            {
                                while (!(stream.EndOfStream))
                                {
                                    String addtmp = stream.ReadLine();
                                    if (addtmp.Length != 0)
                                        app.AddPageAddress(CommonProperties.APPNAME, CommonProperties.COMPANYNAME, CommonProperties.APPNAME, addtmp, true);
                                }
                            }
                        }
                    }
                    // The driver is restarted after any registration attempt, including one that
                    // was just rolled back.
                    app.RestartPenDriver();
                }

                if (DeleteFlag)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageProperties.ShowErrorMessage(IntPtr.Zero, MessageProperties.GetMessage(MessageProperties.MSG_KEYERR_GALBETEC) +
                    System.Environment.NewLine + ex.Message);
                return;
            }

            // Prevent multiple launch of
            try
            {
                // OpenExisting throws when no mutex with this name exists, and the catch then
                // exits. The process therefore goes on only if another process has already created
                // the mutex and it can be acquired within 3 seconds.
                using (Mutex mutex = Mutex.OpenExisting(CommonProperties.APPSTARTERNAME))
                {
                    if (null != mutex && !mutex.WaitOne(3000, false))
                    {
                        return;
                    }
                }
            }
            catch (Exception)
            {
                return;
            }

            // Handling ThreadException replaces the default Windows Forms error dialog for
            // UI-thread exceptions with a console line.
            System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            String commandLineArg = null;
            // initialisation
            if( args.Length >= 2 && System.IO.File.Exists(args[1]) )
            {
                // file exists
                commandLineArg = args[1];
            }
            // commandLineArg is non-null only when args[1] names an existing file, and it becomes
            // the main form's OpenFilePath.
            myApplication application = new myApplication(commandLineArg);
            // Run receives the full argument array, executable path included; in single-instance
            // mode a later launch forwards this array to the running instance instead of opening a
            // second window.
            application.Run(args);
        }

		/// <summary>
		/// Write the unhandled thread exception to the console
		/// </summary>
		public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// Writes the full exception text, stack trace included, and the message loop then
			// continues.
			System.Console.WriteLine(e.Exception.ToString());
		}

		public static void ShowErrorMessage(Exception ex, String extraMessage)
		{
		}
	}
}
