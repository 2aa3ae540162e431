/*
 * Drives a small popup menu with open, update, about and exit actions that all work on the static
 * MainWindow.mainWindow. The window stays out of the taskbar, removes the items of its system menu
 * once its native handle exists, and closes itself when it loses focus. The open, about and exit
 * actions first close the menu through the shared isClosed flag, then act on the main window or
 * open a modal dialog. Exceptions are shown in a DialogError with a numeric code.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CalabashDialogV2;
using CalabashTools;
using CalabashIni;
using CalabashShare;
using CalabashFont;

//=============================================================================
//通知菜单窗口逻辑
//-----------------------------------------------------------------------------
namespace BGM
{
    /// <summary>
    /// NotifyMenuWindow.xaml 的交互逻辑
    /// </summary>
    public partial class NotifyMenuWindow : Window
    {
        /// <summary>
        /// Set just before each Close call, so the deactivation handler does not call Close a
        /// second time on a window a button is already closing.
        /// </summary>
        private bool isClosed = false;

        public NotifyMenuWindow()
        {
            InitializeComponent();

            this.Activate();

            // The native handle exists only from SourceInitialized on, so the system-menu cleanup
            // is hooked here instead of running in the constructor.
            this.SourceInitialized += DeleteAltMenuWindow_SourceInitialized;

            //隐藏任务栏
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// 用于隐藏窗口右键关闭菜单
        /// </summary>
        private void DeleteAltMenuWindow_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(sender as Window).Handle;
            IntPtr SysMenuHandle = WindowCtrl.GetSystemMenu(hwnd, 0);
            int Count = WindowCtrl.GetMenuItemCount(SysMenuHandle);
            // Walks positions from the last item down, so removing one never shifts the positions
            // still to be visited; with 7 items it removes 6, then 5, down to 0.
            for (int i = Count - 1; i >= 0; i--)
            {
                WindowCtrl.RemoveMenu(SysMenuHandle, i, 1026);
            }
        }

        /// <summary>
        /// 失焦后隐藏
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            try
            {
                if (this != null && !isClosed)
                {
                    isClosed = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                new DialogError(900 + 1, Encrypt.TEXT("设置窗口消失逻辑错误") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace).Show();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Activating again once loaded gives the menu focus, which Window_Deactivated depends
            // on: a menu that never became active would not close when the user clicks elsewhere.
            this.Activate();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this != null)
                {
                    isClosed = true;
                    this.Close();
                }

                // The menu is already closed at this point, so the confirmation stands on its own;
                // only an OK answer reaches ExitSystem, and any other answer leaves the program
                // running.
                if (MainWindow.mainWindow != null)
                {
                    DialogQuestion question = new DialogQuestion().DialogTitle(Encrypt.TEXT("退出")).Question(String.Format(Encrypt.TEXT("确定要退出{0}吗?"), BGM.Conf.InfoConfig.ProductName));//点击“确定”退出本设置
                    question.ShowDialog();
                    if (question.returnValue == DialogQuestion.DialogReturn.OK)
                    {
                        MainWindow.mainWindow.ExitSystem();
                    }
                }
            }
            catch (Exception ex)
            {
                new DialogError(800 + 3, Encrypt.TEXT("点击寻找OBS按钮后出错") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace).Show();
            }
        }

        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other actions, this one does not close the menu itself; true is passed to
            // UpdateNew unchanged.
            if (MainWindow.mainWindow != null)
            {
                MainWindow.mainWindow.UpdateNew(true);
            }
        }

        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this != null)
                {
                    isClosed = true;
                    this.Close();
                }
                // Contact.qqNumber is used when it has text; when it is null or empty, the default
                // from InfoConfig is used instead.
                DialogAbout dialog_about = new DialogAbout().DialogTitle(BGM.Conf.InfoConfig.ProductName).Adv(BGM.Conf.InfoConfig.Adv).Version(BGM.Conf.VersionConfig.VersionName)
                        .Date(BGM.Conf.VersionConfig.UpdateDate).AuthSite(BGM.Conf.InfoConfig.AuthSite).DormelorSite(BGM.Conf.InfoConfig.DormeLorSite).QQ(string.IsNullOrEmpty(Contact.qqNumber) ? BGM.Conf.InfoConfig.DefaultQQ : Contact.qqNumber);
                dialog_about.ShowDialog();
            }
            catch (Exception ex)
            {
                new DialogError(800 + 4, Encrypt.TEXT("点击关于按钮后出错") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace).Show();
            }
        }

        private void OpenButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this != null)
                {
                    isClosed = true;
                    this.Close();
                }
                if (MainWindow.mainWindow != null)
                {
                    {
                        // Setting Topmost and then clearing it brings the main window in front of
                        // other windows without pinning it there; WindowState Normal restores it
                        // if minimized, and Show covers the case where it was hidden.
                        MainWindow.mainWindow.Topmost = true;
                        MainWindow.mainWindow.WindowState = WindowState.Normal;
                        MainWindow.mainWindow.Show();
                        MainWindow.mainWindow.Activate();
                        MainWindow.mainWindow.Topmost = false;
                    }
                }
            }
            catch (Exception ex)
            {
                new DialogError(800 + 5, Encrypt.TEXT("点击打开OBS按钮后出错") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace).Show();
            }
        }
    }
}
