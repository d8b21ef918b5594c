/*
 * Runs the main form under the Visual Basic application model in single-instance mode. The first
 * launch passes its file argument to the form before Run starts. Each later launch is redirected
 * into StartupNextInstance, which makes the running form open the file named there or, without a
 * valid file, shows the already-started error.
 */
using System;
using System.IO;
using Microsoft.VisualBasic.ApplicationServices;
using System.Diagnostics;
using System.Windows.Forms;

namespace calrivex.OpenSTAGE.Core
{
    /// <summary>
    /// Makes the VisualBasic.ApplicationBase a single instance application
    /// </summary>
    class myApplication:Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {
        public myApplication(String filePath )
        {
            MainCoreForm mainForm = new MainCoreForm();
            if (filePath == null)
                Trace.WriteLine("myApplication:null");
            else
                Trace.WriteLine("myApplication:" + filePath);
            // The form reads this when it starts; null means no file was given.
            mainForm.OpenFilePath = filePath;
            this.EnableVisualStyles = true;
            this.IsSingleInstance = true;
            this.MainForm = mainForm;
            this.StartupNextInstance += new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(this.myApplication_StartupNextInstance);
        }

        private void myApplication_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            MethodInvoker m = null;

            Trace.WriteLine("StartupNextInstance");
            // Index 1 is used because the forwarded command line is the full array passed to Run,
            // whose first item is the executable path.
            if (e.CommandLine.Count >= 2 && System.IO.File.Exists(e.CommandLine[1]))
            {
                Trace.WriteLine("StartupNextInstance:" + e.CommandLine[1]);
                MainCoreForm mf = (MainForm as MainCoreForm);
                if (m == null)
                    m = new MethodInvoker(() => { (MainForm as MainCoreForm).OpenFile(e.CommandLine[1]); });
                // Invoke runs OpenFile on the form's UI thread and blocks until it returns.
                mf.Invoke(m);
            }
            else
            {
                // Also reached when the argument names a file that does not exist.
                calrivex.OpenSTAGE.Common.MessageProperties.ShowErrorMessage(IntPtr.Zero,
                    calrivex.OpenSTAGE.Common.MessageProperties.GetMessage(calrivex.OpenSTAGE.Common.MessageProperties.MSG_KEYERR_STARTED));
            }
        }
    }

}
