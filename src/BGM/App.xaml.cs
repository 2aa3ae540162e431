/*
 * Starts the WPF app as a single instance. A named mutex and a console window looked up by title
 * decide whether this launch opens the main window or forwards its arguments through shared memory
 * to the running console and exits. Errors that reach the dispatcher are logged and swallowed.
 */
using System;
using System.Linq;
using System.Windows;
using BGM.Conf;
using CalabashShare;
using CalabashTools;
using CalabashTools.Agent;
using CalabashTools.Download;
using CalabashTools.CusForm;
using System.Diagnostics;

namespace BGM

{
    public partial class App : Application

    {
        /// <summary>
        /// Static, so the handle stays open for the process lifetime and the named mutex keeps
        /// existing after ownership is released.
        /// </summary>
        static System.Threading.Mutex s_mutex;
        public App()
        {
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
        }

        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Log.Write(e.Exception.Message + Environment.NewLine + e.Exception.StackTrace, Log.LogType.Error);
            // Marking it handled keeps the app running instead of terminating after the log entry.
            e.Handled = true;        
        }



        protected override void OnStartup(StartupEventArgs e)
        {
            bool bRet = false;
            try
            {
                s_mutex = new System.Threading.Mutex(true, "Calabash.BGM", out bRet);

                // Only the first instance creates and owns the named mutex. A second launch while
                // it is held hands its arguments to the console window below, or, when that window
                // is not found, goes to the else branch and ends itself.
                int consoleWindow = FindWindow(null, Encrypt.TEXT("小葫芦BGM插件控制台"));
                if (bRet || consoleWindow > 0)
                {
                    Random random = new Random();
                    // When forwarding, only arguments 1 to 3 are used; argument 0 is ignored.
                    if (consoleWindow > 0 && SysCtrl.IsProcessRunning("BGM"))
                    {
                        string strMsg = "";
                        // The random suffix names the shared memory block and is sent as lParam,
                        // so the console can open "BGM" plus that number.
                        int iShareName = random.Next(int.MaxValue);
                        if (e.Args.Count() >= 4)
                        {
                            // For example, arguments a b c d become "b,c,d".
                            strMsg = string.Format("{0},{1},{2}", e.Args[1], e.Args[2], e.Args[3]);
                            ShareMemory shareMemory = new ShareMemory();
                            shareMemory.Init(String.Concat("BGM", iShareName), 1024, "");
                            byte[] bytes = System.Text.Encoding.Default.GetBytes(strMsg + Encrypt.TEXT("\0"));
                            shareMemory.Write(bytes, 0, bytes.Length);

                            // WM_REG_PLUGIN tells the console that the arguments are waiting in
                            // shared memory.
                            SendMessage(consoleWindow, Setting.Msg.WM_REG_PLUGIN, 0, iShareName);
                        }
                        // Environment.Exit ends the process at once, without waiting for the
                        // shutdown started on the previous line to complete.
                        App.Current.Shutdown();
                        Environment.Exit(0);
                        return;
                    }
				

                    var window = new MainWindow(e.Args);
                    this.MainWindow = window;
                    window.Show();
                    // The agent starts only after the main window is shown.
                    AgentBLL.StartAgent("0", 11,Encrypt.TEXT("BGM"), "null", VersionConfig.VersionName);
                }
                else
                {
                    SysCtrl.KillSelf();
                }

            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            finally
            {
                if (s_mutex != null)
                {
                    // Only the instance that created the mutex owns it. Releasing it does not
                    // delete it, because s_mutex remains open, so later launches still see
                    // createdNew as false.
                    if (bRet)
                    {
                        s_mutex.ReleaseMutex();
                    }
                }
            }

        }

        /// <summary>
        /// Window handles are passed as int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(
        int hWnd, // handle to destination window 
        int Msg, // message 
        int wParam, // first message parameter 
        int lParam // second message parameter 
        );

        /// <summary>
        /// Returns 0 when no window has that title.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);
    }
}
