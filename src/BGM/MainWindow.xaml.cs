/*
 * Runs the control window of a lyric helper that reads the song title, the current lyric line and
 * its translation from a running desktop music player. It writes them, with font settings, into
 * named shared-memory channels that belong to one scene of a streaming host. The constructor reads
 * up to six positional arguments, builds the channels through InitPluginManagement, and may start
 * a thread that ends the program once the host process id stops resolving. Window_Loaded starts a
 * background loop that calls GetMusicCore every 500 ms and writes the composed title and lyric
 * text, while WndProc can move all channels to another scene when a registration message arrives.
 * The static mainSetting, the channel fields, player and bgm are shared between that loop and the
 * UI handlers, which replace or null them as settings, modes and scenes change.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Diagnostics;
using Calabash.Tools.Model.Storage;
using CalabashTools;
using CalabashDialogV2;
using CalabashIPCServer;
using BGM.Conf;
using System.ComponentModel;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Windows.Threading;
using CalabashFont;
using CalabashShare;
using BGMProtocol;

using Microsoft.Win32;

namespace BGM
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// This is the byte size of each text channel and of the desktop-lyric channel.
        /// </summary>
        public const int SHAREMEMORY_LENGTH = 2048;
        /// <summary>
        /// Static and shared by every handler and by the polling loop. WndProc replaces it
        /// wholesale when a different scene arrives. The loop reads it again on each pass, so a
        /// replacement or a changed mode takes effect within one 500 ms pass.
        /// </summary>
        public static Setting mainSetting;
        /// <summary>
        /// Set once in the constructor. UpdateNew runs on worker threads and reaches the UI
        /// thread's Dispatcher and the window's controls through this reference.
        /// </summary>
        public static MainWindow mainWindow;

        private Random random = new Random();
        /// <summary>
        /// Started once by CheckToSever, with the check type picked from the edition flag and
        /// obsVersion.
        /// </summary>
        private Check2 check = new Check2();

        /// <summary>
        /// Zero means no process is watched. It is set only from the first argument, and the
        /// monitor loop keeps running only while it is positive.
        /// </summary>
        private int obsPid = 0;
        /// <summary>
        /// Suffix of every channel name. It stays null until the second argument or a WM_REG_PLUGIN
        /// message sets it. String concatenation treats null as empty, so the title channel would
        /// then be named just "T".
        /// </summary>
        public string sceneGuid;

        /// <summary>
        /// Defaults to obs. Only an exact "2" in the fifth argument switches it to obss, and
        /// CheckToSever reads it right after the arguments are parsed.
        /// </summary>
        private BGMConfig.ObsVersion obsVersion = BGMConfig.ObsVersion.obs;
        /// <summary>
        /// True while an update or "latest version" dialog is open. UpdateNew returns at once while
        /// it is set, and the dialogs' Closing handlers clear it and enable the check link again.
        /// </summary>
        private bool isUpdateTipOpend;

        /// <summary>
        /// Numbered from 1 so the five presets line up with FontStyleComboBox indices 1 to 5, which
        /// the apply handler maps explicitly. Index 0 means no preset, and the font dialogs reset
        /// the combo box to it after a manual edit.
        /// </summary>
        public enum FontStyleModel
        {
            可爱粉 = 1,
            酷炫黑,
            清新绿,
            天际蓝,
            土豪金,
        }

        /// <summary>
        /// Holds 0 or 1 and flips on every ChangeShareMemoryState call. It starts at 0 with the
        /// mode off. The constructor flips it to 1 when the mode is already on, and
        /// StartButton_Click pairs every flip of the setting with one toggle, so the value sent is
        /// 1 while the mode is on.
        /// </summary>
        private int desktopLyricModeState = 0;

        /// <summary>
        /// Title and lyric each have a content channel and a settings channel. Both share the name
        /// "T" or "L" plus sceneGuid and are told apart by their ShareBLL category. All five fields
        /// stay null until InitPluginManagement runs with a non-empty plugin guid.
        /// </summary>
        private ShareMemory titleContentShareMemory;
        private ShareMemory lyricContentShareMemory;
        private ShareMemory titleSettingShareMemory;
        private ShareMemory lyricSettingShareMemory;
        private ShareMemory desktopLyricShareMemory;

        /// <summary>
        /// Reader for the current player. GetMusicCore replaces it only when a different supported
        /// player name is seen, so an unknown name keeps the previous reader, possibly null.
        /// CheckButton_Click nulls it after a non-FIPS failure.
        /// </summary>
        public BGMProtocol.BGMProtocol bgm;
        /// <summary>
        /// Window finder queried by both the polling loop and the check button. CheckButton_Click
        /// creates a new one when it finds the field null.
        /// </summary>
        public PlayerFind player = new PlayerFind();
        private string _lastTitle = "";
        private string _lastLyric = "";

        private Boolean _showProgress = true;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        [DllImport("user32", EntryPoint = "GetWindowText", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
        [DllImport("user32.dll", EntryPoint = "GetClassName")]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
        [DllImport("user32", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr WindowFromPoint(Point Point);
        [DllImport("user32.dll", EntryPoint = "GetParent", SetLastError = true)]
        public static extern IntPtr GetParent(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref uint lpdwProcessId);
        [DllImport("user32.dll", EntryPoint = "IsWindow")]
        public static extern bool IsWindow(IntPtr hWnd);
        [DllImport("kernel32.dll", EntryPoint = "SetLastError")]
        public static extern void SetLastError(uint dwErrCode);
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetDesktopWindow();
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetWindow(IntPtr hWnd, GetWindowCmd uCmd);

        /// <summary>
        /// Overload with an out int, used by GetMusicCore to get the process id of the player
        /// window it found.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetWindowThreadProcessId")]
        private static extern int GetWindowThreadProcessId(IntPtr hwnd, out int pid);
        /// <summary>
        /// Values match the Win32 GW_* commands taken by GetWindow.
        /// </summary>
        private enum GetWindowCmd : uint
        {
            GW_HWNDFIRST = 0,
            GW_HWNDLAST = 1,
            GW_HWNDNEXT = 2,
            GW_HWNDPREV = 3,
            GW_OWNER = 4,
            GW_CHILD = 5,
            GW_ENABLEDPOPUP = 6
        }
        /// <summary>
        /// The arguments are positional: a process id to watch, the scene guid, the plugin guid,
        /// the plugin type as an integer, a version flag, and a window action. Each one is used
        /// only when it is present and non-empty. With no arguments there is no monitor thread, no
        /// scene, and no channels, while the update check and the window still start.
        /// </summary>
        public MainWindow(string[] args)
        {
            InitializeComponent();
            // This call sits before the try block, so an exception from it is not turned into the
            // initialization dialog below.
            new BGMJsonRPC().main(this);
            try
            {
                LogoStorage ls = LogoStorage.Instance();
                ls.SystemIconSource = Encrypt.TEXT("pack://application:,,,/BGM;component/Images/Logo/logo.ico");
                ls.CustomIconSource = Encrypt.TEXT("pack://application:,,,/BGM;component/Images/Logo/logo-small.png");
                ls.TitleBackground = Encrypt.TEXT("#FF2E9DCD");
                ls.FrameBackground = Encrypt.TEXT("#FF2E9DCD");

                // Assigned before the settings are built so that code reaching the window through
                // the static field sees it from this point on.
                mainWindow = this;
                mainSetting = new Setting();
                // In this edition the update URL is switched and the contact, update, tutorial,
                // support and skin links are hidden. The version button gets an arrow cursor
                // because VersionButton_Click opens the about dialog only outside this edition.
                if (InfoConfig.isZenneVik)
                {
                    VersionConfig.UpdateUrl = VersionConfig.ZenneVikUpdateUrl;

                    QQButton.Visibility = System.Windows.Visibility.Collapsed;
                    CheckUpdateTextBlock.Visibility = System.Windows.Visibility.Collapsed;
                    NewTextBlock.Visibility = System.Windows.Visibility.Collapsed;
                    ShowTutorialTextBlock.Visibility = System.Windows.Visibility.Collapsed;
                    ShowSupportTextBlock.Visibility = System.Windows.Visibility.Collapsed;
                    DownloadSkinTextBlock.Visibility = System.Windows.Visibility.Collapsed;

                    VersionButton.Cursor = System.Windows.Input.Cursors.Arrow;
                }



                // int.Parse throws on a non-numeric value such as "abc". The outer catch then
                // shows the initialization error, and every step after this one is skipped,
                // including channel setup and the update check.
                if (args.Count() > 0 && args[0] != null && !String.IsNullOrEmpty(args[0]))
                {
                    obsPid = int.Parse(args[0]);
                    startObsMonitorThread();
                }


                if (args.Count() > 1 && args[1] != null && !String.IsNullOrEmpty(args[1]))
                {
                    // sceneGuid must be set before InitPluginManagement, which names every channel
                    // from it. The fonts are kept per scene, so they are read again for this one.
                    sceneGuid = args[1];
                    mainSetting.LoadTitleFontFromIni();
                    mainSetting.LoadLyricFontFromIni();
                }

                // An empty plugin guid makes InitPluginManagement do nothing, so a launch with
                // fewer than three arguments creates no channels.
                string pluginGuid = "";
                if (args.Count() > 2 && args[2] != null && !String.IsNullOrEmpty(args[2]))
                {
                    pluginGuid = args[2];
                }

                // Defaults to the lyric type. A cast from any int succeeds, so a number with no
                // named member still passes through to AddPluginGuid.
                OBSSceneInfo.OBSPluginInfo.OBSPluginType obsPluginType = OBSSceneInfo.OBSPluginInfo.OBSPluginType.BGM歌词;

                if (args.Count() > 3 && args[3] != null && !String.IsNullOrEmpty(args[3]))
                {
                    obsPluginType = (OBSSceneInfo.OBSPluginInfo.OBSPluginType)int.Parse(args[3]);
                }

                InitPluginManagement(pluginGuid, obsPluginType);

                // Any value other than exactly "2", such as "1" or "02", keeps the default obs.
                if (args.Length > 4 && args[4] != null && !String.IsNullOrEmpty(args[4]) && args[4].Equals("2"))
                {
                    obsVersion = BGMConfig.ObsVersion.obss;

                }

                if (args.Count() > 5 && args[5] != null && !String.IsNullOrEmpty(args[5]))
                {
                    // Only 1 and 2 are acted on. Any other number leaves the window state as the
                    // markup set it.
                    int actionType = int.Parse(args[5]);

                    if (actionType == 1)
                    {
                        WindowState = WindowState.Normal;
                    }
                    else if (actionType == 2)
                    {
                        WindowState = WindowState.Minimized;
                    }
                }

                VersionButton.Content = String.Format(Encrypt.TEXT("版本号:{0}"), VersionConfig.VersionName);
                // Runs after the version flag has been read, so the check type reflects the fifth
                // argument.
                CheckToSever();

                // When the persisted mode is on, the state flips from 0 to 1 and is sent on the
                // desktop channel if one was created above. This keeps the state in line with the
                // setting from the start.
                if (mainSetting.isDesktopLyricModeOn)
                {
                    ChangeShareMemoryState();
                }
            }
            catch (Exception ex)
            {
                // Fields assigned before the failing step keep their values. Construction still
                // completes, and the window opens without whatever came after the error.
                DialogError error = new DialogError(12001, Encrypt.TEXT("初始化出错"), ex);
                error.Show();
            }
        }

        #region 检查更新

        private void CheckToSever()
        {
            // The check type is picked from the edition flag and the OBS version. Any obsVersion
            // other than obss falls to the XSplit types.
            Check2.Type type;

            if (InfoConfig.isZenneVik && obsVersion == BGMConfig.ObsVersion.obss)
            {
                type = Check2.Type.BGM旗舰版OBSStudio版;
            }
            else if (InfoConfig.isZenneVik && obsVersion == BGMConfig.ObsVersion.obs)
            {
                type = Check2.Type.BGM旗舰版XSplit版;
            }
            else if (!InfoConfig.isZenneVik && obsVersion == BGMConfig.ObsVersion.obss)
            {
                type = Check2.Type.BGM跨平台版OBSStudio版;
            }
            else
            {
                type = Check2.Type.BGM标准版XSplit版;
            }

            // This is the only place the check is started. It happens once per construction, after
            // type has been set by one of the four branches.
            check.start(0, type, VersionConfig.VersionCode);
        }
        #endregion

        #region 插件管理
        /// <summary>
        /// Nothing happens when pluginGuid is empty, so a launch without a third argument leaves
        /// every channel null. The render loop then skips both sends, and ChangeShareMemoryState
        /// sends nothing.
        /// </summary>
        private void InitPluginManagement(string pluginGuid, OBSSceneInfo.OBSPluginInfo.OBSPluginType obsPluginType)
        {
            if (!String.IsNullOrEmpty(pluginGuid))
            {
                // Each channel is closed and nulled before it is recreated. A second call from
                // WndProc for the same or a new scene therefore does not leave the older mapping
                // open. The same pattern repeats for all five fields.
                if (titleContentShareMemory != null)
                {
                    titleContentShareMemory.Close();
                    titleContentShareMemory = null;
                }

                // With a sceneGuid of "abc", the title channels are named "Tabc" and the lyric
                // channels "Labc". Content and settings share a name and differ only in category.
                titleContentShareMemory = ShareBLL.GenerateShareMemory(ShareBLL.Category.文本内容, Encrypt.TEXT("T") + sceneGuid,
                    SHAREMEMORY_LENGTH);
                // The first write runs on a worker thread, so the caller does not wait on it. The
                // delegate reads the field when it runs, so if the field is replaced before then,
                // the text goes to the newer channel.
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += delegate (object e, DoWorkEventArgs v)
                {
                    string songTitle = Encrypt.TEXT("这里将显示歌名");
                    // This is the same blanking rule as the polling loop: while the desktop-lyric
                    // mode is on, the text output starts and stays empty.
                    if (mainSetting.isDesktopLyricModeOn)
                    {
                        songTitle = "";
                    }
                    titleContentShareMemory.SendTextContent(songTitle, true);
                };
                backgroundWorker.RunWorkerAsync();

                if (titleSettingShareMemory != null)
                {
                    titleSettingShareMemory.Close();
                    titleSettingShareMemory = null;
                }

                titleSettingShareMemory = ShareBLL.GenerateShareMemory(ShareBLL.Category.文本设置,
                    Encrypt.TEXT("T") + sceneGuid, SHAREMEMORY_LENGTH);
                BackgroundWorker backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.DoWork += delegate (object e, DoWorkEventArgs v)
                {
                    // The settings model is built from the current title font when the worker
                    // runs. A font edited in the meantime is the one that gets sent.
                    titleSettingShareMemory.SendTextSetting(new ShareTextSettingModel(mainSetting.titleFontSetting), true);
                };
                backgroundWorker1.RunWorkerAsync();

                if (lyricContentShareMemory != null)
                {
                    lyricContentShareMemory.Close();
                    lyricContentShareMemory = null;
                }

                lyricContentShareMemory = ShareBLL.GenerateShareMemory(ShareBLL.Category.文本内容,
                    Encrypt.TEXT("L") + sceneGuid, SHAREMEMORY_LENGTH);
                BackgroundWorker backgroundWorker2 = new BackgroundWorker();
                backgroundWorker2.DoWork += delegate (object e, DoWorkEventArgs v)
                {
                    string songLyric = Encrypt.TEXT("这里将显示歌词");
                    if (mainSetting.isDesktopLyricModeOn)
                    {
                        songLyric = "";
                    }
                    lyricContentShareMemory.SendTextContent(songLyric, true);
                };
                backgroundWorker2.RunWorkerAsync();

                if (lyricSettingShareMemory != null)
                {
                    lyricSettingShareMemory.Close();
                    lyricSettingShareMemory = null;
                }

                lyricSettingShareMemory = ShareBLL.GenerateShareMemory(ShareBLL.Category.文本设置,
                    Encrypt.TEXT("L") + sceneGuid, SHAREMEMORY_LENGTH);
                BackgroundWorker backgroundWorker3 = new BackgroundWorker();
                backgroundWorker3.DoWork += delegate (object e, DoWorkEventArgs v)
                {
                    lyricSettingShareMemory.SendTextSetting(new ShareTextSettingModel(mainSetting.lyricFontSetting), true);
                };
                backgroundWorker3.RunWorkerAsync();

                if (desktopLyricShareMemory != null)
                {
                    desktopLyricShareMemory.Close();
                    desktopLyricShareMemory = null;
                }

                // May be null. ChangeShareMemoryState checks for that before sending.
                desktopLyricShareMemory = GenerateDesktopShareMemory();

                // Records the plugin guid and type against the current scene in the settings list.
                // The list is passed by ref so AddPluginGuid can replace the list object itself.
                OBSSceneInfo.AddPluginGuid(ref mainSetting.obsSceneInfoList, sceneGuid, pluginGuid, obsPluginType);
            }
        }

        private ShareMemory GenerateDesktopShareMemory()
        {
            ShareMemory shareMemory = new ShareMemory();
            // The desktop channel uses a fixed base name plus sceneGuid. A negative Init result
            // means failure, so the half-opened memory is closed and null is returned.
            int isSuccess = shareMemory.Init(Encrypt.TEXT("CalabashBGMLyricCapture"), SHAREMEMORY_LENGTH, sceneGuid);
            if (isSuccess >= 0)
            {
                return shareMemory;
            }
            else
            {
                shareMemory.Close();
            }
            return null;
        }

        /// <summary>
        /// The order matters. The system menu is trimmed first, the radio buttons and panels are
        /// synced to mainSetting, and the first-run tip is shown. Then a silent update check
        /// starts, the polling loop starts, and the tray icon is created. hideWindow relies on that
        /// tray icon, so closing the window needs this handler to have finished.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs here rather than in the constructor because it needs the window handle, which
            // exists only once the window has been created.
            DeleteAltMenuWindow_SourceInitialized(this);

            RefreshLayout();
            ChangeControlsState();
            ShowFirstStartNewPluginTip();

            Contact.UpdateQQNumber(QQButton, Encrypt.TEXT("交流群: "));

            BackgroundWorker updateWorkert = new BackgroundWorker();
            updateWorkert.DoWork += delegate (object e1, DoWorkEventArgs v1)
            {
                // Silent mode: no dialog is shown. Only the new-version marker is hidden or shown,
                // depending on the server reply.
                UpdateNew(false);
            };
            updateWorkert.RunWorkerAsync();

            RunThread();

            showNotifyIcon();
        }

        /// <summary>
        /// Closing is always cancelled, and the window hides to the tray instead. The process ends
        /// only through ExitSystem.
        /// </summary>
        void Window_Closing(object sender, CancelEventArgs e)
        {
            hideWindow();
            e.Cancel = true;
        }

        /// <summary>
        /// Brings the translation and progress radio buttons in line with mainSetting. WndProc
        /// calls it again after replacing the settings for a new scene.
        /// </summary>
        private void RefreshLayout()
        {
            SetTranslateMode2Layout();
            SetPlayProgressMode2Layout();
        }
        #endregion

        #region 处理
        /// <summary>
        /// Each pass gets the title, lyric and translation from GetMusicCore and gives the title a
        /// fallback or a position suffix before writing it. It then joins lyric and translation
        /// according to translateMode for the lyric channel. A null channel is skipped, so the loop
        /// does nothing useful until InitPluginManagement has created channels.
        /// </summary>
        private void RunThread()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += delegate (object e1, DoWorkEventArgs v1)
            {
                // This polls every 500 ms for the life of the process. An exception ends only the
                // pass it meets: the loop goes on after the pause.
                while (true)
                {
                    try
                    {
                        // These are reset on every pass. When no player window is found,
                        // GetMusicCore returns without touching them and all three stay empty.
                        string titleString = "";
                        string lyricString = "";
                        string transString = "";

                        GetMusicCore(ref titleString, ref lyricString, ref transString);
                        
                        if (titleContentShareMemory != null)
                        {
                            // The placeholder appears only when the title is empty and the finder
                            // reports no player type. Otherwise, when the finder gives both a
                            // position and a length, they are appended. For example, title "Song"
                            // with position "01:02" and length "03:30" becomes
                            // "Song(01:02/03:30)". This suffix does not consult playProgress.
                            if (String.IsNullOrEmpty(titleString) && player != null &&
                                String.IsNullOrEmpty(player.getMusicType()))
                            {
                                titleString = Encrypt.TEXT("请打开支持的播放器, 这里将显示歌名");
                            }
                            else if (player != null && !String.IsNullOrEmpty(player.getLength()) &&
                                     !String.IsNullOrEmpty(player.getPosition()))
                            {
                                titleString =
                                    String.Format(Encrypt.TEXT("{0}({1}/{2})"), titleString, player.getPosition(), player.getLength());
                            }

                            // Blanking comes after the fallback, so in desktop-lyric mode the
                            // title channel receives an empty string even when no player is open.
                            if (mainSetting.isDesktopLyricModeOn)
                            {
                                titleString = "";
                            }

                            titleContentShareMemory.SendTextContent(titleString, true);
                        }

                        string content = "";
                        // Follow joins lyric and translation with a space, and Newline joins them
                        // with Environment.NewLine. When both are empty the last branch still runs
                        // and yields " " or a bare newline. A translateMode outside the three
                        // cases leaves content empty.
                        switch (mainSetting.translateMode)
                        {
                            case Setting.TranslateMode.None:
                                content = lyricString;
                                break;
                            case Setting.TranslateMode.Follow:
                                if (string.IsNullOrEmpty(lyricString) && !string.IsNullOrEmpty(transString))
                                {
                                    content = transString;
                                }
                                else if (!string.IsNullOrEmpty(lyricString) && string.IsNullOrEmpty(transString))
                                {
                                    content = lyricString;
                                }
                                else
                                {
                                    content = lyricString + Encrypt.TEXT(" ") + transString;
                                }
                                break;
                            case Setting.TranslateMode.Newline:
                                if (string.IsNullOrEmpty(lyricString) && !string.IsNullOrEmpty(transString))
                                {
                                    content = transString;
                                }
                                else if (!string.IsNullOrEmpty(lyricString) && string.IsNullOrEmpty(transString))
                                {
                                    content = lyricString;
                                }
                                else
                                {
                                    content = lyricString + Environment.NewLine + transString;
                                }
                                break;
                        }

                        if (lyricContentShareMemory != null)
                        {
                            // Trim makes the lone space or newline left by an empty pair count as
                            // empty, so the placeholder still appears when no player type is
                            // reported.
                            if (String.IsNullOrEmpty(content.Trim()) && player != null &&
                                String.IsNullOrEmpty(player.getMusicType()))
                            {
                                content = Encrypt.TEXT("请打开支持的播放器, 这里将显示歌词");
                            }

                            if (mainSetting.isDesktopLyricModeOn)
                            {
                                content = "";
                            }

                            lyricContentShareMemory.SendTextContent(content, true);
                        }
                        // A fixed half-second pause between passes also sets how quickly a
                        // settings or mode change shows up in the output.
                        Thread.Sleep(500);
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(500);
                    }
                }
            };
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Writes to the ref arguments only once a player window handle is found. The reader is
        /// picked from the player name, and the title is then built from the window title plus a
        /// formatted time. Without a reader, only the bare window title is returned, with no lyric
        /// or translation.
        /// </summary>
        private void GetMusicCore(ref string titleString, ref string lyricString, ref string transString)
        {
            IntPtr handle = player.findHander();
            if (handle == IntPtr.Zero)
            {
                return;
            }

            int dwProcId = 0;
            GetWindowThreadProcessId(handle, out dwProcId);

            string playerName = player.getMusicType();
            string title = player.findTitle();

            // Only three exact player-name strings select a reader. Any other name, or an empty
            // one, falls through and leaves bgm as it was.
            switch (playerName)
            {
                case "酷狗音乐":
                    // The type test keeps the existing reader while the same player stays active,
                    // so its state carries across passes instead of being rebuilt every 500 ms.
                    if (!(bgm is Kugoo))
                    {
                        bgm = new Kugoo();
                    }
                    break;
                case "网易云音乐":
                    if (!(bgm is Cloudmusic))
                    {
                        bgm = new Cloudmusic();
                    }
                    break;
                case "QQ音乐":
                    if (!(bgm is QQMusic))
                    {
                        bgm = new QQMusic();
                    }
                    break;
            }

            if (bgm != null)
            {
                // The process id and title are set again on every pass before the lyric query.
                // This lets the reader follow a restarted player or a song change.
                bgm.SetProcess(dwProcId);
                bgm.SetMusicTitle(title);
                // -1 marks "not reported". If the reader leaves them untouched, GetFormatTime sees
                // a non-positive max and returns an empty suffix.
                double max = -1;
                double now = -1;
                string translation = "";
                string lyric_now = bgm.GetLyricNow(ref translation, ref max, ref now);

                titleString = title + GetFormatTime(max, now);
                lyricString = lyric_now;
                transString = translation;

                return;
            }

            titleString = title;
        }

        private void GetMusicCoreForXiami(ref string titleString, ref string lyricString, ref string transString)
        {
        }

        /// <summary>
        /// Turns milliseconds into "(mm:ss/mm:ss)". It returns an empty string when max is not
        /// positive, now is negative, or progress display is off. For max 215000 and now 62500: 215
        /// s gives 3:35 and 62.5 s truncates to 62 s, giving "(01:02/03:35)". Minutes are not
        /// capped, so 3700 s prints as 61:40.
        /// </summary>
        private string GetFormatTime(double max, double now)
        {
            if ((max <= 0) || (now < 0) || mainSetting.playProgress == Setting.PlayProgress.NotShow)
            {
                return "";
            }
            max = max / 1000;
            now = now / 1000;

            // The cast binds before the division, so (int)215.0 / 60 is integer division giving 3,
            // and 215 % 60 gives 35.
            int maxMinute = (int)max / 60;
            int maxSecond = (int)max % 60;

            int nowMinute = (int)now / 60;
            int nowSecond = (int)now % 60;

            return String.Format(Encrypt.TEXT("({0:00}:{1:00}/{2:00}:{3:00})"), nowMinute, nowSecond, maxMinute, maxSecond);

        }

        /// <summary>
        /// Once set it is never cleared. The FIPS question is therefore asked at most once per
        /// process, and later FIPS errors go straight to the registry write and the failure dialog.
        /// </summary>
        private Boolean isFixFips = false;
        /// <summary>
        /// A one-shot check on the UI thread, separate from the polling loop. It reports the player
        /// name and title and, when a reader exists, queries the lyric directly. It uses the radio
        /// buttons rather than mainSetting to decide on time and translation, and the click
        /// handlers keep the two in step.
        /// </summary>
        private void CheckButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (player == null)
                {
                    player = new PlayerFind();
                }

                string playerName = player.getMusicType();
                string title = player.findTitle();

                string content;

                if (String.IsNullOrEmpty(playerName))
                {
                    content = Encrypt.TEXT("未发现播放器, 请先打开播放器后重试");
                }
                else if (bgm == null)
                {
                    content = String.Format(Encrypt.TEXT("检测到{0}: {1}"), playerName, title);
                }
                else
                {
                    // Receives the same ref value that GetMusicCore treats as the translation.
                    string original = "";
                    // Starting at 0 rather than -1 gives the same effect in GetFormatTime: a max
                    // the reader does not set gives an empty suffix.
                    double max = 0;
                    double now = 0;
                    string lyric_now = bgm.GetLyricNow(ref original, ref max, ref now);

                    content = String.Format(Encrypt.TEXT("检测到{0}: {1}"), playerName, title);

                    if (ProgressNotShowRadioButton.IsChecked == false)
                    {
                        content = String.Format(Encrypt.TEXT("{0}{1}"), content, GetFormatTime(max, now));
                    }

                    content = String.Format(Encrypt.TEXT("{0} {1}"), content, lyric_now);

                    if (TranslateNoneRadioButton.IsChecked == false)
                    {
                        content = String.Format(Encrypt.TEXT("{0} {1}"), content, original);
                    }
                }

                CheckTextBlock.Text = content;
            }
            catch (Exception ex)
            {
                // On an error whose message mentions FIPS, the user is asked first, since the
                // policy holds for the whole machine; only on OK is the FipsAlgorithmPolicy Enabled
                // value under HKLM set to 0 and the check run once more. isFixFips limits that to
                // a single retry, and a second FIPS error shows the failure dialog. Writing under
                // HKLM needs administrator rights, and an access failure lands in the inner catch.
                if (ex.Message.Contains(Encrypt.TEXT("FIPS")))
                {
                    try
                    {
                        if (!isFixFips)
                        {
                            DialogQuestion question = new DialogQuestion().DialogTitle(Encrypt.TEXT("FIPS"))
                                .Question(Encrypt.TEXT("系统启用了FIPS加密策略, 无法读取歌词。是否关闭本机的FIPS策略并重试?"));
                            question.ShowDialog();
                            if (question.returnValue != DialogQuestion.DialogReturn.OK)
                            {
                                return;
                            }
                        }
                        RegistryKey lm = Registry.LocalMachine;
                        lm.OpenSubKey(Encrypt.TEXT("System"), true).CreateSubKey(Encrypt.TEXT("CurrentControlSet\\Control\\Lsa\\FipsAlgorithmPolicy")).SetValue(Encrypt.TEXT("Enabled"), 0);

                        if (!isFixFips)
                        {
                            isFixFips = true;
                            // The handler reads neither sender nor e, so calling it with nulls
                            // reruns the check after the policy value has been written.
                            CheckButton_Click(null, null);
                        }
                        else
                        {
                            DialogError error = new DialogError(1908, Encrypt.TEXT("FIPS自动修复失败"));
                            error.Show();
                        }

                        return;
                    }
                    catch
                    {
                        DialogError error = new DialogError(1908, Encrypt.TEXT("FIPS自动修复失败"));
                        error.Show();
                        return;
                    }
                }

                // For any other error the finder and reader are dropped. The next click then
                // builds a fresh PlayerFind, and the polling loop picks a reader again from the
                // player name.
                String content = Encrypt.TEXT("未发现播放器, 请先打开播放器后重试");
                CheckTextBlock.Text = content;
                player = null;
                bgm = null;
            }

        }

        #endregion

        #region 通信
        /// <summary>
        /// The hook can only be added once the window has an HWND. If no HwndSource is found, no
        /// hook is added and custom messages go unhandled.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // WM_REG_PLUGIN carries a scene handoff. lParam names a 1024-byte shared block, "BGM"
            // plus the number, which holds "sceneGuid,pluginGuid,pluginType" ending in a NUL byte.
            // Anything without exactly three comma-separated parts is dropped.
            if (msg == Setting.Msg.WM_REG_PLUGIN)
            {
                // Setting Topmost to true and then back to false brings the window to the front
                // without leaving it pinned above other windows.
                Show();
                this.Topmost = true;
                this.Topmost = false;

                ShareMemory shareMemory = new ShareMemory();
                // The block name is "BGM" plus the decimal value of lParam, so an lParam of 5678
                // opens "BGM5678". It is read in full and closed before the text is parsed.
                shareMemory.Init(Encrypt.TEXT("BGM") + lParam.ToString(), 1024, "");

                byte[] buf = new byte[1024];
                shareMemory.Read(ref buf, 0, 1024);
                shareMemory.Close();

                // Encoding.Default decodes the bytes, so the sender must write the text with the
                // same encoding.
                string receiveMessage = Encoding.Default.GetString(buf);
                // The text must contain a NUL byte within the 1024 bytes. IndexOf returns -1
                // otherwise, and Substring throws on that length.
                receiveMessage = receiveMessage.Substring(0, receiveMessage.IndexOf(Encrypt.TEXT("\0")));

                Log.Write("3：收到传递消息消息" + receiveMessage, Log.LogType.DEBUG);

                // A message such as "s1,p1,0" splits into exactly three parts. A comma inside a
                // guid would change the count and drop the message.
                string[] resultArray = receiveMessage.Split(new char[] { ',' });
                if (resultArray.Count() != 3)
                {
                    return IntPtr.Zero;
                }

                string sceneGuid = resultArray[0];
                Log.Write("收到的sceneGuid为:" + sceneGuid, Log.LogType.DEBUG);

                string pluginGuid = resultArray[1];
                string pluginTypeString = resultArray[2];

                int pluginTypeInt = -1;

                // TryParse sets the result to 0 on failure. A non-numeric type such as "x"
                // therefore becomes 0 and passes the check, which rejects only explicit negative
                // numbers.
                int.TryParse(pluginTypeString, out pluginTypeInt);
                if (pluginTypeInt < 0)
                {
                    return IntPtr.Zero;
                }

                OBSSceneInfo.OBSPluginInfo.OBSPluginType obsPluginType = (OBSSceneInfo.OBSPluginInfo.OBSPluginType)pluginTypeInt;
                Log.Write("收到的obsPluginType为:" + obsPluginType, Log.LogType.DEBUG);

                Log.Write("this.sceneGuid:" + this.sceneGuid, Log.LogType.DEBUG);
                Log.Write("sceneGuid:" + sceneGuid, Log.LogType.DEBUG);
                // For the same scene, channels are built only if the one matching the plugin type
                // is still null: the title channel for the lyric type, the lyric channel for the
                // translation type. InitPluginManagement then creates all five either way. Other
                // types do nothing here.
                if (this.sceneGuid == sceneGuid)
                {
                    if (obsPluginType == OBSSceneInfo.OBSPluginInfo.OBSPluginType.BGM歌词)
                    {
                        if (titleContentShareMemory == null)
                        {
                            InitPluginManagement(pluginGuid, obsPluginType);
                        }
                    }
                    else if (obsPluginType == OBSSceneInfo.OBSPluginInfo.OBSPluginType.BGM翻译)
                    {
                        if (lyricContentShareMemory == null)
                        {
                            InitPluginManagement(pluginGuid, obsPluginType);
                        }
                    }
                }
                else
                {
                    // For a different scene the guid is adopted first, because
                    // InitPluginManagement names channels from it. Settings are then reloaded and
                    // the radio buttons resynced. The four text channels are closed, while the
                    // desktop channel is left for InitPluginManagement to replace. With an empty
                    // plugin guid the text channels stay null and the old desktop channel remains.
                    this.sceneGuid = sceneGuid;
                    Log.Write("sceneGuid不同时，对象的地址" + this.ToString(), Log.LogType.DEBUG);
                    // The new Setting replaces the static instance. The polling loop picks it up
                    // on its next pass.
                    mainSetting = new Setting();
                    RefreshLayout();


                    if (titleContentShareMemory != null)
                    {
                        titleContentShareMemory.Close();
                        titleContentShareMemory = null;
                    }

                    if (titleSettingShareMemory != null)
                    {
                        titleSettingShareMemory.Close();
                        titleSettingShareMemory = null;
                    }

                    if (lyricContentShareMemory != null)
                    {
                        lyricContentShareMemory.Close();
                        lyricContentShareMemory = null;
                    }

                    if (lyricSettingShareMemory != null)
                    {
                        lyricSettingShareMemory.Close();
                        lyricSettingShareMemory = null;
                    }

                    InitPluginManagement(pluginGuid, obsPluginType);
                }



                // handled is set only for WM_REG_PLUGIN. WM_SHOW_NORMAL still returns zero but
                // lets WPF process the message as well.
                handled = true;
            }
            else if (msg == Setting.Msg.WM_SHOW_NORMAL)
            {
                // Unlike the registration message, this one also activates the window and restores
                // it from minimized before bringing it to the front.
                Show();
                Activate();
                WindowState = WindowState.Normal;
                this.Topmost = true;
                this.Topmost = false;
            }
            return IntPtr.Zero;
        }

        #endregion

        /// <summary>
        /// DragMove throws InvalidOperationException when the left button is no longer pressed, and
        /// the empty catch swallows it so a quick click does nothing.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same path as closing the window: hide to the tray and keep running.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            hideWindow();
        }

        /// <summary>
        /// Callable from any thread, because the work is queued on the UI dispatcher. With the
        /// desktop-lyric mode on, the state is toggled once so the flipped value is sent, while the
        /// persisted setting stays on for the next start. The tray icon is hidden and the process
        /// is ended. If any step throws, the process is still ended after the error dialog.
        /// </summary>
        public void ExitSystem()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                try
                {
                    #region 关闭共享内存服务端口
                    if (mainSetting.isDesktopLyricModeOn)
                    {
                        ChangeShareMemoryState();
                    }


                    #endregion

                    #region 托盘管理
                    // 隐藏托盘图标
                    notifyIcon.Visible = false;
                    #endregion

                    #region 退出进程
                    SysCtrl.Taskkill();
                    #endregion
                }
                catch (Exception ex)
                {
                    DialogError error = new DialogError(1106, Encrypt.TEXT("退出系统功能失效") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                    error.Show();

                    SysCtrl.Taskkill();
                }

                return;
            }));
        }

        private void MinButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Any value outside the three known modes checks the Newline button without changing the
        /// setting itself.
        /// </summary>
        private void SetTranslateMode2Layout()
        {
            switch (mainSetting.translateMode)
            {
                case Setting.TranslateMode.None:
                    TranslateNoneRadioButton.IsChecked = true;
                    break;
                case Setting.TranslateMode.Follow:
                    TranslateFollowRadioButton.IsChecked = true;
                    break;
                case Setting.TranslateMode.Newline:
                    TranslateNewlineRadioButton.IsChecked = true;
                    break;
                default:
                    TranslateNewlineRadioButton.IsChecked = true;
                    break;
            }
        }



        /// <summary>
        /// Any unknown value checks the NotShow button and leaves the setting unchanged.
        /// </summary>
        private void SetPlayProgressMode2Layout()
        {
            switch (mainSetting.playProgress)
            {
                case Setting.PlayProgress.NotShow:
                    ProgressNotShowRadioButton.IsChecked = true;
                    break;
                case Setting.PlayProgress.Show:
                    ProgressShowRadioButton.IsChecked = true;
                    break;
                default:
                    ProgressNotShowRadioButton.IsChecked = true;
                    break;
            }
        }



        /// <summary>
        /// Each translation button sets the mode and persists it at once. The polling loop applies
        /// it to the lyric text on its next pass.
        /// </summary>
        private void TranslateNoneRadioButton_Click(object sender, RoutedEventArgs e)
        {
            mainSetting.translateMode = Setting.TranslateMode.None;
            mainSetting.SetTranslateMode2Ini();
        }

        private void TranslateFollowRadioButton_Click(object sender, RoutedEventArgs e)
        {
            mainSetting.translateMode = Setting.TranslateMode.Follow;
            mainSetting.SetTranslateMode2Ini();
        }

        private void TranslateNewlineRadioButton_Click(object sender, RoutedEventArgs e)
        {
            mainSetting.translateMode = Setting.TranslateMode.Newline;
            mainSetting.SetTranslateMode2Ini();
        }

        /// <summary>
        /// The dialog receives the same FontSetting object, so comparing its JSON before and after
        /// shows whether it was changed. The font is pushed to the title settings channel either
        /// way. Only a real change resets the preset combo box to index 0, since the font no longer
        /// matches a preset.
        /// </summary>
        private void SetTitleFontButton_Click(object sender, RoutedEventArgs e)
        {
            string jsonBefore = mainSetting.titleFontSetting.ToJson();

            DialogFont dialogFont = new DialogFont(Encrypt.TEXT("title"), mainSetting.titleFontSetting, mainSetting.ini);
            dialogFont.Title = Encrypt.TEXT("字体设置-歌名");
            dialogFont.TitleTextBlock.Text = dialogFont.Title;
            dialogFont.ShowDialog();

            if (titleSettingShareMemory != null)
            {
                titleSettingShareMemory.SendTextSetting(new ShareTextSettingModel(mainSetting.titleFontSetting), true);
            }

            string jsonAfter = mainSetting.titleFontSetting.ToJson();

            if (jsonBefore != jsonAfter)
            {
                FontStyleComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same flow as the title button, but for the lyric font and the lyric settings channel.
        /// </summary>
        private void SetLyricFontButton_Click(object sender, RoutedEventArgs e)
        {
            string jsonBefore = mainSetting.lyricFontSetting.ToJson();

            DialogFont dialogFont = new DialogFont(Encrypt.TEXT("lyric"), mainSetting.lyricFontSetting, mainSetting.ini);
            dialogFont.Title = Encrypt.TEXT("字体设置-歌词");
            dialogFont.TitleTextBlock.Text = dialogFont.Title;
            dialogFont.ShowDialog();

            if (lyricSettingShareMemory != null)
            {
                lyricSettingShareMemory.SendTextSetting(new ShareTextSettingModel(mainSetting.lyricFontSetting), true);
            }

            string jsonAfter = mainSetting.lyricFontSetting.ToJson();

            if (jsonBefore != jsonAfter)
            {
                FontStyleComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// If the default browser cannot be opened, the error dialog includes the link in its text
        /// instead.
        /// </summary>
        private void QQTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Contact.OpenSiteByDefaultBrowser(Contact.qqLink);
            }
            catch
            {
                //打开默认浏览器失败, 请手动打开链接
                DialogError error = new DialogError(1104,
                    Encrypt.TEXT("自动打开QQ群失败，请手动添加群") + Contact.qqLink);
                error.Show();
            }
        }
        private void CheckUpdateTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The link stays disabled while the check runs and, when it opens an update dialog,
            // until that dialog closes.
            CheckUpdateTextBlock.IsEnabled = false;

            BackgroundWorker updateWorkert = new BackgroundWorker();
            updateWorkert.DoWork += delegate (object e1, DoWorkEventArgs v1)
            {
                UpdateNew(true);
            };
            // BackgroundWorker raises this on the thread that started it, here the UI thread, so
            // the link can be enabled directly.
            updateWorkert.RunWorkerCompleted += delegate (object e1, RunWorkerCompletedEventArgs v1)
            {
                CheckUpdateTextBlock.IsEnabled = !isUpdateTipOpend;
            };
            updateWorkert.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on worker threads and touches the UI only through BeginInvoke on the window's
        /// dispatcher. isShowOK chooses between dialogs for a manual check and only the new-version
        /// marker for the silent startup check. While an update dialog is open the call does
        /// nothing.
        /// </summary>
        public void UpdateNew(Boolean isShowOK)
        {
            if (isUpdateTipOpend)
            {
                return;
            }

            // When VersionConfig.isUpdated is true no request is made. Only a manual check shows
            // the "latest version" dialog.
            if (VersionConfig.isUpdated)
            {
                if (isShowOK)
                {
                    mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        isUpdateTipOpend = true;
                        DialogTip dialogHadUpdate = new DialogTip().ReTitle(Encrypt.TEXT("检查更新"))
                            .Tip(Encrypt.TEXT("恭喜您, 当前已是最新版本"));
                        dialogHadUpdate.Closing += delegate (object o, CancelEventArgs e)
                        {
                            isUpdateTipOpend = false;
                            CheckUpdateTextBlock.IsEnabled = true;
                        };
                        dialogHadUpdate.ShowDialog();
                    }));
                }

                return;
            }
            else
            {
                // The marker is hidden before the request. It is shown again only when a silent
                // check receives a positive state.
                mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    if (mainWindow != null)
                    {
                        mainWindow.NewTextBlock.Visibility = System.Windows.Visibility.Hidden;
                    }
                }));
            }

            string updateWebTextResult =
                Contact.HttpGetConnectToServer(
                    String.Format(Encrypt.TEXT("{0}?code={1}"), VersionConfig.UpdateUrl,
                        VersionConfig.VersionCode),
                    Encoding.UTF8, "");

            // The reply is split on '^'. For "1^200^u^notes", the fields are state 1, version
            // "200", URL "u" and text "notes". A reply with fewer than four fields leaves the
            // state at 0, which counts as an error.
            string[] resultArray = updateWebTextResult.Split(new char[] { '^' });

            int resultState = 0;

            if (resultArray.Length >= 4)
            {
                // A non-numeric first field makes int.Parse throw on the worker thread.
                // BackgroundWorker passes that exception to its completed event, and the startup
                // worker has no completed handler.
                resultState = int.Parse(resultArray[0]);
            }

            // -1 means no newer version. A positive state means a newer one is offered. 0 and
            // other negatives show an error, but only on a manual check.
            if (resultState == -1)
            {
                if (isShowOK)
                {
                    mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        isUpdateTipOpend = true;
                        DialogTip dialogHadUpdate = new DialogTip().ReTitle(Encrypt.TEXT("检查更新"))
                            .Tip(Encrypt.TEXT("恭喜您, 当前已是最新版本"));
                        dialogHadUpdate.Closing += delegate (object o, CancelEventArgs e)
                        {
                            isUpdateTipOpend = false;
                            CheckUpdateTextBlock.IsEnabled = true;
                        };
                        dialogHadUpdate.ShowDialog();
                    }));
                }
            }
            else if (resultState > 0)
            {
                if (isShowOK)
                {
                    string versionCode = resultArray[1];
                    string downloadUrl = resultArray[2];
                    string updateText = resultArray[3];
                    mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        isUpdateTipOpend = true;
                        DialogUpdate dialogUpdate = new DialogUpdate().DialogTitle(Encrypt.TEXT("发现新版本"))
                            .UpdateContent(updateText + Environment.NewLine + Encrypt.TEXT("版本号:") + versionCode +
                                           Environment.NewLine + Encrypt.TEXT("下载地址:") + downloadUrl + Environment.NewLine).URL(downloadUrl);
                        dialogUpdate.Closing += delegate (object o, CancelEventArgs e)
                        {
                            isUpdateTipOpend = false;
                            CheckUpdateTextBlock.IsEnabled = true;
                        };
                        dialogUpdate.ShowDialog();

                        // The default browser command is read from the http handler in the classes
                        // root. For a value of "C:\B\b.exe" -- "%1" that starts with a quote, the
                        // cut is taken 5 characters past ".exe" so the closing quote is kept.
                        // Quotes are stripped from the URL before it is wrapped in quotes as the
                        // argument.
                        if (dialogUpdate.ReturnValue == DialogUpdate.DialogReturn.Link)
                        {
                            String value = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(
                                Encrypt.TEXT("http\\shell\\open\\command\\")).GetValue("").ToString();
                            var defaultBrowserPath = value.Substring(0, value.ToLower().IndexOf(Encrypt.TEXT(".exe")) + 4);

                            if (value.StartsWith(Encrypt.TEXT("\"")))
                            {
                                defaultBrowserPath = value.Substring(0,
                                    value.ToLower().IndexOf(Encrypt.TEXT(".exe")) + 5);
                            }

                            System.Diagnostics.Process.Start(defaultBrowserPath, "\"" + downloadUrl.Replace("\"", "") + "\"");
                        }
                        else if (dialogUpdate.ReturnValue == DialogUpdate.DialogReturn.Exit)
                        {
                            // Choosing exit in the update dialog ends the program through the same
                            // path as the tray menu.
                            mainWindow.ExitSystem();
                        }
                    }));
                }
                else
                {
                    mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        if (mainWindow != null)
                        {
                            mainWindow.NewTextBlock.Visibility = System.Windows.Visibility.Visible;
                        }
                    }));
                }
            }
            else
            {
                if (isShowOK)
                {
                    //检查更新失败
                    Error.ShowError(Encrypt.TEXT("未知错误"));
                }
            }
        }

        /// <summary>
        /// A plain Thread is a foreground thread by default. The monitor ends only when ExitSystem
        /// ends the process or the loop breaks.
        /// </summary>
        private Thread obsMonitorThread;
        private void startObsMonitorThread()
        {
            obsMonitorThread = new Thread(new ParameterizedThreadStart(obsMonitorThreadCore));
            obsMonitorThread.Start(obsPid);
        }

        /// <summary>
        /// Checks every 3 seconds that the watched process id still resolves.
        /// Process.GetProcessById throws ArgumentException once no process has that id, and the
        /// catch queues ExitSystem. The helper thus ends within about three seconds of the watched
        /// process ending.
        /// </summary>
        private void obsMonitorThreadCore(object obsPidObj)
        {
            if (obsPid <= 0)
            {
                return;
            }
            try
            {
                while (obsPid > 0)
                {
                    Process process = Process.GetProcessById(obsPid);
                    if (process == null)
                    {
                        ExitSystem();
                        break;
                    }

                    Thread.Sleep(3000);
                }
            }
            catch (Exception)
            {
                ExitSystem();
            }
        }

        /// <summary>
        /// The group number falls back to the configured default while Contact has not filled one
        /// in.
        /// </summary>
        private void VersionTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DialogAbout about = new DialogAbout().DialogTitle(InfoConfig.ProductName)
                .Adv(InfoConfig.Adv)
                .Version(VersionConfig.VersionName)
                .Date(VersionConfig.UpdateDate)
                .AuthSite(InfoConfig.AuthSite)
                .DormelorSite(InfoConfig.DormeLorSite)
                .QQ(String.IsNullOrEmpty(Contact.qqNumber) ? InfoConfig.DefaultQQ : Contact.qqNumber);
            about.Show();
        }

        /// <summary>
        /// Opens the tutorial page. If the default browser cannot be started, the link appears in
        /// the error dialog text.
        /// </summary>
        private void ShowTutorialTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string url = Encrypt.TEXT("http://www.streamhelper.example/article/1306.html");

            try
            {
                Network.OpenSiteByDefaultBrowser(url);
            }
            catch
            {
                //打开默认浏览器失败, 请手动打开链接
                DialogError error = new DialogError(1104, Encrypt.TEXT("打开默认浏览器失败, 请手动打开链接") + url);
                error.Show();
            }
        }

        private void ShowSupportTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string url = Encrypt.TEXT("http://www.streamhelper.example/skill/1357.html");

            try
            {
                Contact.OpenSiteByDefaultBrowser(url);
            }
            catch
            {
                //打开默认浏览器失败, 请手动打开链接
                DialogError error = new DialogError(1104, Encrypt.TEXT("打开默认浏览器失败, 请手动打开链接") + url);
                error.Show();
            }
        }

        private void DownloadSkinTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string url = Encrypt.TEXT("http://www.streamhelper.example/apps/bgmskin");

            try
            {
                Contact.OpenSiteByDefaultBrowser(url);
            }
            catch
            {
                //打开默认浏览器失败, 请手动打开链接
                DialogError error = new DialogError(1104, Encrypt.TEXT("打开默认浏览器失败, 请手动打开链接") + url);
                error.Show();
            }
        }

        /// <summary>
        /// GetFormatTime reads playProgress on every pass, so the time suffix appears or disappears
        /// within one polling interval.
        /// </summary>
        private void ProgressShowRadioButton_Click(object sender, RoutedEventArgs e)
        {
            mainSetting.playProgress = Setting.PlayProgress.Show;
            mainSetting.SetPlayProgressMode2Ini();
        }

        private void ProgressNotShowRadioButton_Click(object sender, RoutedEventArgs e)
        {
            mainSetting.playProgress = Setting.PlayProgress.NotShow;
            mainSetting.SetPlayProgressMode2Ini();
        }

        #region 托盘按钮

        private NotifyIcon notifyIcon;

        /// <summary>
        /// The balloon is requested for 2000 ms and the window is hidden. The polling loop and the
        /// channels keep running while the window is hidden.
        /// </summary>
        private void hideWindow()
        {
            notifyIcon.BalloonTipText = InfoConfig.ProductName + Encrypt.TEXT("最小化到托盘");
            notifyIcon.ShowBalloonTip(2000);

            Hide();
        }

        /// <summary>
        /// 显示托盘图标，并且绑定事件
        /// </summary>
        private void showNotifyIcon()
        {
            // The icon comes from the embedded resource "BGM.logo.ico". If that stream cannot be
            // loaded, the Icon constructor throws and the tray error dialog is shown. A single
            // click opens the tray menu, and a double click restores the window.
            try
            {
                //设置图标
                notifyIcon = new NotifyIcon();
                notifyIcon.Text = Setting.GetProductInfo();
                using (System.IO.Stream stream = Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream(Encrypt.TEXT("BGM.logo.ico")))
                {
                    notifyIcon.Icon = new System.Drawing.Icon(stream);
                }

                notifyIcon.Visible = true;
                notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(ShowNotifyMenu);
                notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(delegate (object o, System.Windows.Forms.MouseEventArgs e1) { Show(o, e1); });
            }
            catch (Exception ex)
            {
                DialogError error = new DialogError(1108, Encrypt.TEXT("托盘按钮显示错误") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                error.Show();
            }
        }

        /// <summary>
        /// Restores the window from the tray by making it visible, putting it back in the taskbar
        /// and activating it.
        /// </summary>
        private void Show(object sender, System.EventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Visible;
            this.ShowInTaskbar = true;
            this.Activate();
        }

        /// <summary>
        /// 托盘鼠标单击事件（显示菜单）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowNotifyMenu(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ShowNotifyMenu(true);
        }

        /// <summary>
        /// 托盘按钮显示方法
        /// </summary>
        /// <param name="isLeft">托盘显示方向,true:向左,false:向右</param>
        public static void ShowNotifyMenu(Boolean isLeft)
        {
            try
            {
                NotifyMenuWindow notifyMenuWindow = new NotifyMenuWindow();
                notifyMenuWindow.WindowStartupLocation = WindowStartupLocation.Manual;

                System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;

                notifyMenuWindow.Topmost = true;
                if (isLeft)
                {
                    notifyMenuWindow.Left =
                        BitmapBLL.ConvertPixelsToDIPixels(point.X -
                                                          BitmapBLL.ConvertDIPixelsToPixels(notifyMenuWindow.Width));
                    notifyMenuWindow.Top = BitmapBLL.ConvertPixelsToDIPixels(point.Y - BitmapBLL.ConvertDIPixelsToPixels(notifyMenuWindow.Height));
                }
                else
                {
                    notifyMenuWindow.Left = BitmapBLL.ConvertPixelsToDIPixels(point.X);
                    notifyMenuWindow.Top = BitmapBLL.ConvertPixelsToDIPixels(point.Y);

                    if (BitmapBLL.ConvertPixelsToDIPixels(point.X + BitmapBLL.ConvertDIPixelsToPixels(notifyMenuWindow.Width)) >= BitmapBLL.ConvertPixelsToDIPixels(SystemParameters.PrimaryScreenWidth))
                    {
                        notifyMenuWindow.Left =
                                    BitmapBLL.ConvertPixelsToDIPixels(point.X -
                                                                      BitmapBLL.ConvertDIPixelsToPixels(notifyMenuWindow.Width));
                    }

                    if (BitmapBLL.ConvertPixelsToDIPixels(point.Y + BitmapBLL.ConvertDIPixelsToPixels(notifyMenuWindow.Height)) >= BitmapBLL.ConvertPixelsToDIPixels(SystemParameters.PrimaryScreenHeight))
                    {
                        notifyMenuWindow.Top = BitmapBLL.ConvertPixelsToDIPixels(point.Y - BitmapBLL.ConvertDIPixelsToPixels(notifyMenuWindow.Height));
                    }
                }

                notifyMenuWindow.Show();
            }
            catch (Exception ex)
            {
                DialogError error = new DialogError(1107, Encrypt.TEXT("托盘列表显示错误") + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                error.Show();
            }
        }

        #endregion

        /// <summary>
        /// Combo box indices 1 to 5 pick a preset for both fonts. Index 0, or no selection, shows a
        /// hint instead. The title is applied without a tip and the lyric with one, so a single
        /// success message covers both.
        /// </summary>
        private void FontStyleApplyButton_Click(object sender, RoutedEventArgs e)
        {
            switch (FontStyleComboBox.SelectedIndex)
            {
                case 1:
                    ApplyFontStyle(mainSetting.titleFontSetting, FontStyleModel.可爱粉, false);
                    ApplyFontStyle(mainSetting.lyricFontSetting, FontStyleModel.可爱粉, true);
                    break;
                case 2:
                    ApplyFontStyle(mainSetting.titleFontSetting, FontStyleModel.酷炫黑, false);
                    ApplyFontStyle(mainSetting.lyricFontSetting, FontStyleModel.酷炫黑, true);
                    break;
                case 3:
                    ApplyFontStyle(mainSetting.titleFontSetting, FontStyleModel.清新绿, false);
                    ApplyFontStyle(mainSetting.lyricFontSetting, FontStyleModel.清新绿, true);
                    break;
                case 4:
                    ApplyFontStyle(mainSetting.titleFontSetting, FontStyleModel.天际蓝, false);
                    ApplyFontStyle(mainSetting.lyricFontSetting, FontStyleModel.天际蓝, true);
                    break;
                case 5:
                    ApplyFontStyle(mainSetting.titleFontSetting, FontStyleModel.土豪金, false);
                    ApplyFontStyle(mainSetting.lyricFontSetting, FontStyleModel.土豪金, true);
                    break;
                default:
                    new DialogTip().ReTitle(Encrypt.TEXT("应用字体样式")).Tip(Encrypt.TEXT("请选择字体样式后重试")).ShowDialog();
                    break;

            }
        }

        /// <summary>
        /// Every preset sets the same family, weight, style, opacities and outline size 2, with the
        /// background colour turned off. The presets differ only in text and outline colour. On
        /// success the font is saved and pushed to the settings channel of the matching target. A
        /// null setting or an unknown preset changes nothing and shows an error.
        /// </summary>
        private void ApplyFontStyle(FontSetting fontSetting, FontStyleModel fontStyleModel, Boolean showTip = true)
        {
            Boolean isApplySuccess = false;

            if (fontSetting != null)
            {
                switch (fontStyleModel)
                {
                    case FontStyleModel.可爱粉:
                        fontSetting.wpfFont.Family = new FontFamily(Encrypt.TEXT("Microsoft Yahei"));
                        fontSetting.wpfFont.Weight = FontWeights.Normal;
                        fontSetting.wpfFont.Style = FontStyles.Normal;
                        fontSetting.fontColor = new WpfColor(Color.FromRgb(255, 238, 238), new int[] { 15658751 });
                        fontSetting.textOpacity = 100;
                        fontSetting.underline = false;

                        fontSetting.vertical = false;
                        fontSetting.isBackgroundColor = false;
                        fontSetting.backgroundColor = new WpfColor(Color.FromRgb(192, 192, 192), new int[] { 12632256 });
                        fontSetting.backgroundOpacity = 100;
                        fontSetting.useOutline = true;
                        fontSetting.outlineColor = new WpfColor(Color.FromRgb(255, 60, 60), new int[] { 3947775 });
                        fontSetting.outlineSize = 2;
                        fontSetting.outlineOpacity = 100;
                        fontSetting.useTextExtents = false;
                        fontSetting.wrap = false;
                        fontSetting.scrollMode = false;

                        isApplySuccess = true;
                        break;
                    case FontStyleModel.酷炫黑:
                        fontSetting.wpfFont.Family = new FontFamily(Encrypt.TEXT("Microsoft Yahei"));
                        fontSetting.wpfFont.Weight = FontWeights.Normal;
                        fontSetting.wpfFont.Style = FontStyles.Normal;
                        fontSetting.fontColor = new WpfColor(Color.FromRgb(255, 255, 255), new int[] { 16777215 });
                        fontSetting.textOpacity = 100;
                        fontSetting.underline = false;

                        fontSetting.vertical = false;
                        fontSetting.isBackgroundColor = false;
                        fontSetting.backgroundColor = new WpfColor(Color.FromRgb(192, 192, 192), new int[] { 12632256 });
                        fontSetting.backgroundOpacity = 100;
                        fontSetting.useOutline = true;
                        fontSetting.outlineColor = new WpfColor(Color.FromRgb(40, 40, 40), new int[] { 2631720 });
                        fontSetting.outlineSize = 2;
                        fontSetting.outlineOpacity = 100;
                        fontSetting.useTextExtents = false;
                        fontSetting.wrap = false;
                        fontSetting.scrollMode = false;

                        isApplySuccess = true;
                        break;
                    case FontStyleModel.清新绿:
                        fontSetting.wpfFont.Family = new FontFamily(Encrypt.TEXT("Microsoft Yahei"));
                        fontSetting.wpfFont.Weight = FontWeights.Normal;
                        fontSetting.wpfFont.Style = FontStyles.Normal;
                        fontSetting.fontColor = new WpfColor(Color.FromRgb(223, 255, 223), new int[] { 14680031 });
                        fontSetting.textOpacity = 100;
                        fontSetting.underline = false;

                        fontSetting.vertical = false;
                        fontSetting.isBackgroundColor = false;
                        fontSetting.backgroundColor = new WpfColor(Color.FromRgb(192, 192, 192), new int[] { 12632256 });
                        fontSetting.backgroundOpacity = 100;
                        fontSetting.useOutline = true;
                        fontSetting.outlineColor = new WpfColor(Color.FromRgb(0, 155, 0), new int[] { 39680 });
                        fontSetting.outlineSize = 2;
                        fontSetting.outlineOpacity = 100;
                        fontSetting.useTextExtents = false;
                        fontSetting.wrap = false;
                        fontSetting.scrollMode = false;

                        isApplySuccess = true;
                        break;
                    case FontStyleModel.天际蓝:
                        fontSetting.wpfFont.Family = new FontFamily(Encrypt.TEXT("Microsoft Yahei"));
                        fontSetting.wpfFont.Weight = FontWeights.Normal;
                        fontSetting.wpfFont.Style = FontStyles.Normal;
                        fontSetting.fontColor = new WpfColor(Color.FromRgb(225, 240, 255), new int[] { 16773345 });
                        fontSetting.textOpacity = 100;
                        fontSetting.underline = false;

                        fontSetting.vertical = false;
                        fontSetting.isBackgroundColor = false;
                        fontSetting.backgroundColor = new WpfColor(Color.FromRgb(192, 192, 192), new int[] { 12632256 });
                        fontSetting.backgroundOpacity = 100;
                        fontSetting.useOutline = true;
                        fontSetting.outlineColor = new WpfColor(Color.FromRgb(0, 103, 206), new int[] { 13526784 });
                        fontSetting.outlineSize = 2;
                        fontSetting.outlineOpacity = 100;
                        fontSetting.useTextExtents = false;
                        fontSetting.wrap = false;
                        fontSetting.scrollMode = false;

                        isApplySuccess = true;
                        break;
                    case FontStyleModel.土豪金:
                        fontSetting.wpfFont.Family = new FontFamily(Encrypt.TEXT("Microsoft Yahei"));
                        fontSetting.wpfFont.Weight = FontWeights.Normal;
                        fontSetting.wpfFont.Style = FontStyles.Normal;
                        fontSetting.fontColor = new WpfColor(Color.FromRgb(255, 240, 225), new int[] { 14807295 });
                        fontSetting.textOpacity = 100;
                        fontSetting.underline = false;

                        fontSetting.vertical = false;
                        fontSetting.isBackgroundColor = false;
                        fontSetting.backgroundColor = new WpfColor(Color.FromRgb(192, 192, 192), new int[] { 12632256 });
                        fontSetting.backgroundOpacity = 100;
                        fontSetting.useOutline = true;
                        fontSetting.outlineColor = new WpfColor(Color.FromRgb(202, 101, 0), new int[] { 26058 });
                        fontSetting.outlineSize = 2;
                        fontSetting.outlineOpacity = 100;
                        fontSetting.useTextExtents = false;
                        fontSetting.wrap = false;
                        fontSetting.scrollMode = false;

                        isApplySuccess = true;
                        break;
                }
            }

            if (isApplySuccess)
            {
                fontSetting.Save(mainSetting.ini);

                // Reference equality decides the target channel. A FontSetting that is neither of
                // the two held by mainSetting is saved but sent nowhere.
                if (fontSetting == mainSetting.titleFontSetting && titleSettingShareMemory != null)
                {
                    titleSettingShareMemory.SendTextSetting(new ShareTextSettingModel(mainSetting.titleFontSetting), true);
                }

                if (fontSetting == mainSetting.lyricFontSetting && lyricSettingShareMemory != null)
                {
                    lyricSettingShareMemory.SendTextSetting(new ShareTextSettingModel(mainSetting.lyricFontSetting), true);
                }

                if (showTip)
                {
                    new DialogTip().ReTitle(Encrypt.TEXT("应用字体样式")).Tip(Encrypt.TEXT("应用字体样式成功")).ShowDialog();
                }
            }
            else
            {
                DialogError error = new DialogError(12012, Encrypt.TEXT("应用字体样式失败"));
                error.Show();
            }
        }

        /// <summary>
        /// The about dialog opens only outside the isZenneVik edition, which matches the arrow
        /// cursor set for the button in that edition.
        /// </summary>
        private void VersionButton_Click(object sender, RoutedEventArgs e)
        {
            if (!InfoConfig.isZenneVik)
            {
                DialogAbout about = new DialogAbout().DialogTitle(InfoConfig.ProductName)
                .Adv(InfoConfig.Adv)
                .Version(VersionConfig.VersionName)
                .Date(VersionConfig.UpdateDate)
                .AuthSite(InfoConfig.AuthSite)
                .DormelorSite(InfoConfig.DormeLorSite)
                .QQ(String.IsNullOrEmpty(Contact.qqNumber) ? InfoConfig.DefaultQQ : Contact.qqNumber);
                about.Show();
            }
        }

        private void QQButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Contact.OpenSiteByDefaultBrowser(Contact.qqLink);
            }
            catch
            {
                //打开默认浏览器失败, 请手动打开链接
                DialogError error = new DialogError(1104,
                    Encrypt.TEXT("自动打开QQ群失败，请手动添加群") + Contact.qqLink);
                error.Show();
            }
        }

        private void StartupXiamiButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void StartupXiamiMusic()
        {

        }

        void BGMCore_OnError(object sender, CalabashServiceModel.EventHandlerArgs.ErrorEventArgs e)
        {

        }

        void BGMCore_OnMessage(object sender, CalabashIPCServer.EventHandlerArgs.IPCServerMessageEventArgs e)
        {

        }

        /// <summary>
        /// 收到数据的处理方法
        /// </summary>
        /// <param name="sender">事件发生源</param>
        /// <param name="e">事件数据</param>
        void BGMCore_OnReport(object sender, CalabashServiceModel.EventHandlerArgs.ReportEventArgs e)
        {
            try
            {
                // Only payloads containing a '{' anywhere are handed on. Any exception in parsing
                // is only written to the debug log.
                if (e.stringData.IndexOf(Encrypt.TEXT("{")) >= 0)
                {
                    ParseSongInfo(e.stringData);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.DEBUG);
            }
        }

        private void ParseSongInfo(string songJson)
        {

        }

        private void RefreshCheckInfo(String name, String progress, String length, String lyricUrl)
        {

        }

        private void ResetXiamiFlag(Boolean flag)
        {
        }

        private void DownloadProgressChanged(double progress)
        {
        }

        private void RunExeFinished()
        {
        }

        /// <summary>
        /// The first use shows the guide once. Its flag is cleared and saved before the dialog, and
        /// the dialog is not modal, so the toggle below happens at once. The desktop-lyric mode is
        /// then flipped and persisted, the panels follow it, and the new state goes out on the
        /// desktop channel.
        /// </summary>
        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            //第一次打开新模式时显示使用教程
            if (mainSetting.isFirstStartNewMode)
            {
                mainSetting.isFirstStartNewMode = false;
                mainSetting.SetFirstStartNewMode2Ini();

                string tipString = Encrypt.TEXT("1.请打开音乐播放器（支持网易、酷狗），并开启播放器的桌面歌词；") + Environment.NewLine;
                tipString += Encrypt.TEXT("2.请使用OBS Studio推流直播，在来源中添加“歌词助手桌面歌词显示”；") + Environment.NewLine;
                tipString += Encrypt.TEXT("3.在播放器开始播放音乐，即可直播；") + Environment.NewLine;
                tipString += Encrypt.TEXT("4.歌词样式请直接在音乐播放器上设置，插件会实时响应。");

                DialogTip dialogTip = new DialogTip().ReTitle(Encrypt.TEXT("提示")).Tip(tipString);
                dialogTip.Width = 400;
                dialogTip.Height = 195;
                dialogTip.Show();
            }


            // This flip is always paired with one ChangeShareMemoryState call. That keeps
            // desktopLyricModeState at 1 while the mode is on and at 0 while it is off.
            mainSetting.isDesktopLyricModeOn = !mainSetting.isDesktopLyricModeOn;
            mainSetting.SetIsDesktopLyricModeOn2Ini();

            ChangeControlsState();

            ChangeShareMemoryState();
        }

        /// <summary>
        /// FindResource throws when the style key is missing. While the desktop-lyric mode is on,
        /// the text settings panels, the preset picker and its apply button are disabled, because
        /// the text output is blanked anyway.
        /// </summary>
        private void ChangeControlsState()
        {
            String styleKey = mainSetting.isDesktopLyricModeOn ? "ButtonStyle_on" : "ButtonStyle_off";
            StartButton.Style = this.FindResource(styleKey) as Style;

            SongPanel.IsEnabled = !mainSetting.isDesktopLyricModeOn;
            TranslationPanel.IsEnabled = !mainSetting.isDesktopLyricModeOn;
            ProgressPanel.IsEnabled = !mainSetting.isDesktopLyricModeOn;
            FontStyleComboBox.IsEnabled = !mainSetting.isDesktopLyricModeOn;
            FontStyleApplyButton.IsEnabled = !mainSetting.isDesktopLyricModeOn;
        }

        private void ChangeShareMemoryState()
        {
            // (0 + 1) % 2 gives 1 and (1 + 1) % 2 gives 0, so each call flips the state.
            desktopLyricModeState = (desktopLyricModeState + 1) % 2;

            // desktopLyricShareMemory is created only by InitPluginManagement when a plugin guid
            // was given, and GenerateDesktopShareMemory returns null when Init reports a negative
            // result; without it the state is kept but not sent.
            if (desktopLyricShareMemory != null)
            {
                desktopLyricShareMemory.SendIntContent(desktopLyricModeState, true);
            }
        }

        /// <summary>
        /// Shown only once. The flag is cleared and saved before the non-modal tip opens, so
        /// closing it early does not bring it back.
        /// </summary>
        private void ShowFirstStartNewPluginTip()
        {
            if (mainSetting.isFirstStartNewPlugin)
            {
                mainSetting.isFirstStartNewPlugin = false;
                mainSetting.SetFirstStartNewPlugin2Ini();

                string tipString = Encrypt.TEXT("新增“桌面歌词模式”，可将网易、酷狗两款音乐播放器的桌面歌词直接显示到直播画面，美观又方便。") + Environment.NewLine;
                tipString += Encrypt.TEXT("使用方法如下：") + Environment.NewLine;
                tipString += Encrypt.TEXT("1.打开音乐播放器，并开启播放器的桌面歌词；") + Environment.NewLine;
                tipString += Encrypt.TEXT("2.请使用OBS Studio作为推流工具，并在来源中添加“歌词助手桌面歌词显示”；") + Environment.NewLine;
                tipString += Encrypt.TEXT("3.在插件控制台上把模式打开，切换为“ON”；") + Environment.NewLine;
                tipString += Encrypt.TEXT("4.在播放器中开始播放音乐。");

                DialogTip dialogTip = new DialogTip().ReTitle(Encrypt.TEXT("提示")).Tip(tipString);
                dialogTip.Width = 400;
                dialogTip.Height = 207;
                dialogTip.Show();
            }

        }

        /// <summary>
        /// Removes every system-menu entry by position, starting from the last one. Removing by
        /// position shifts later entries down, so a forward loop would skip every second entry.
        /// </summary>
        private void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            //获取窗口句柄
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            //获取系统菜单句柄
            IntPtr systemMenuHandle = WindowCtrl.GetSystemMenu(hwnd, 0);
            //获取菜单项数
            var n = WindowCtrl.GetMenuItemCount(systemMenuHandle);
            //根据菜单项移除菜单
            for (int i = n - 1; i >= 0; i--)
            {
                WindowCtrl.RemoveMenu(systemMenuHandle, i, 1026);
            }
        }
    }

}
