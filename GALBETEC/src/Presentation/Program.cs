/*
 * Starts the desktop client. Main polls the EvmetixBTStreamer Windows service once a second for up
 * to a minute. main2 then claims a named mutex, so that a second copy shows a message and exits,
 * applies optional startup arguments and runs PLSForm until it closes. Any exception escaping
 * either step is shown in three message boxes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using GALBETEC.TextHelperLib;

namespace GALBETEC.Presentation {
    static class Program {
        internal static string INI = Path.Combine(Application.StartupPath, @"settings\res\GALBETEC.ini");

        internal static TextHelper helper = TextHelper.GetInstance(INI);

        [STAThread]
        static void Main(string[] args) {
            try {
                //btstreamer初期化済みまで待機しない環境もあるので
                //CAS起動時にbtstreamer起動を待つ
                bool isStarted = false;
                // Time budget in milliseconds: each poll takes 1000, so there are at most 60
                // polls. After 60 non-running checks iCount reaches 0, the loop breaks, and
                // startup continues even though the service is not running.
                int iCount = 60000;
                while (!isStarted) {
                    if (1000 <= iCount) {
                        using (System.ServiceProcess.ServiceController btstreamer_svc =
        new System.ServiceProcess.ServiceController("EvmetixBTStreamer", ".")) {
                            if (btstreamer_svc == null) throw new Exception("btstreamer not found.");
                            // Querying the status of a service that is not installed throws, which
                            // lands in the catch below and ends the program without reaching
                            // main2.
                            if (btstreamer_svc.Status == System.ServiceProcess.ServiceControllerStatus.Running) {
                                System.Diagnostics.Trace.WriteLine(@"btstreamer started.");
                                isStarted = true;
                                Thread.Sleep(500);
                            } else {
                                System.Diagnostics.Trace.WriteLine(@"wait for btstreamer start." + iCount.ToString());
                                Thread.Sleep(1000);
                            }
                        }
                        iCount -= 1000;
                    } else {
                        break;
                    }
                }

                //アプリケーションが多重起動しないようにMutexを使って起動確認
                main2(args);
            }
            catch (Exception e) {
                MessageBox.Show(e.Message);
                MessageBox.Show(e.Source);
                MessageBox.Show(e.StackTrace);
            }
        }

        private static void main2(string[] args) {
            //アプリケーションが多重起動しないようにMutexを使って起動確認
            Mutex mutex = new Mutex(false, @"IXVONO::GALBETEC");
            // A zero timeout returns at once, with false when another process holds the mutex.
            if (!mutex.WaitOne(0, false)) {
                String sMessage1 = helper.GetInformationText(@"INFO_STARTED");
                String sMessage2 = helper.GetInformationText(@"INFO_STARTED_CAPTION");
                MessageBox.Show(sMessage1, sMessage2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // FormEXで使うテキスト管理クラスの初期化
            TextHelper.GetInstance(INI);

            bool is_loginWindow_active = true;
            if (1 <= args.Length) {
                try {
                    // The first argument is a delay in seconds, e.g. "5" sleeps 5000 ms;
                    // non-numeric or negative values are swallowed by the empty catch.
                    int sleeptime = System.Convert.ToInt32(args[0]);
                    System.Diagnostics.Trace.WriteLine(@"GALBETEC startup interval : " + sleeptime.ToString());
                    System.Threading.Thread.Sleep(1000 * sleeptime);
                }
                catch { }
            }
            if (2 <= args.Length) {
                // Any second argument, whatever its value, makes PLSForm start with false.
                is_loginWindow_active = false;
            }
            Application.Run(new PLSForm(is_loginWindow_active));

            // Mutexを解放して、Mutexを閉じる
            mutex.ReleaseMutex();
            mutex.Close();
        }
    }
}
