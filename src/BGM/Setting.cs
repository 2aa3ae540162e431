/*
 * Loads and saves the user settings in an INI file: log mode, translated-lyric mode, progress
 * display, per-scene title and lyric fonts, and desktop lyric flags. The constructor builds the
 * default font first, then opens the INI file and reads each group in turn, so every field holds
 * either a stored value or its default. Each Load method reads into a public field, and the
 * matching Set or Save method writes that field back, so callers change the field in between.
 * Every method reopens the file through ResetIni when ini is null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.IO;

using CalabashTools;
using CalabashShare;
using CalabashIni;
using CalabashFont;
using CalabashDialogV2;

//=============================================================================
//BGM设置参数
//-----------------------------------------------------------------------------
namespace BGM
{
    public class Setting
    {
        public static string GetProductInfo()
        {
            // Joins the product name and the version name with a separator string in between.
            return BGM.Conf.InfoConfig.ProductName + Encrypt.TEXT(" ") + BGM.Conf.VersionConfig.VersionName;
        }

        public class Msg
        {
            public const int WM_REG_PLUGIN = 1040;

            public const int WM_SHOW_NORMAL = 1041;

        }

        //平台类型
        public enum PlatformType
        {
            /// <summary>
            /// The explicit values 1 and 2 keep zero outside the valid range.
            /// </summary>
            BGM_CLASSIC = 1,
            BGM_STUDIO = 2,
        }

        //转译方式
        public enum TranslateMode
        {
            /// <summary>
            /// Stored in the INI file by its integer position (None 0, Follow 1, Newline 2), so
            /// reordering the members changes what saved files mean; the same holds for
            /// PlayProgress (NotShow 0, Show 1).
            /// </summary>
            None,
            Follow,
            Newline,
        }

        //播放进度
        public enum PlayProgress
        {
            NotShow,
            Show
        }

        //INI设置实体
        public CalabashIni.IniFile ini;
        //中文歌词
        public TranslateMode translateMode = TranslateMode.Newline;
        //播放进度
        public PlayProgress playProgress = PlayProgress.Show;

        //OBS场景列表（GUID和名称）
        public List<OBSSceneInfo> obsSceneInfoList;
        //用于存储配置过的场景的字体情况
        public FontSetting titleFontSetting;
        /// <summary>
        /// The title and lyric font objects hold only the current scene's settings; each load
        /// replaces them, keyed by MainWindow.mainWindow.sceneGuid.
        /// </summary>
        public FontSetting lyricFontSetting;
        //使用默认字体情况作为新场景默认配置
        public FontSetting defaultFontSetting = new FontSetting("", null);
        //属于桌面歌词窗口显示模式
        public bool isDesktopLyricModeOn;

        public bool isFirstStartNewPlugin = true;
        public bool isFirstStartNewMode = true;

        //构造函数
        public Setting()
        {
            //初始化默认字体
            InitDefaultFontSetting();
            //重置INI变量
            ResetIni();
            //读取日志模式
            LoadLogModeFromIni();
            //读取中文歌词模式
            LoadTranslateModeFromIni();
            //读取播放进度模式
            LoadPlayProgressFromIni();
            //读取歌曲名称与歌手字体
            LoadTitleFontFromIni();
            //读取歌词字体
            LoadLyricFontFromIni();
            //读取桌面歌词模式
            LoadDesktopLyricModeFromIni();
        }

        //INIT & RESET
        //-------------------------------------------------------------------------------------------
        public void ResetIni()
        {
            // Builds the path from the user's Personal (Documents) folder plus three Encrypt.TEXT
            // segments joined by Path.Combine, and replaces any earlier IniFile object; the
            // constructor calls it before any read.
            ini = new IniFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Encrypt.TEXT("Calabash"), Encrypt.TEXT("BGM"), Encrypt.TEXT("setting.ini")));
        }

        //LOAD & SAVE   GENERAL CONFIG
        //-------------------------------------------------------------------------------------------
        private void LoadLogModeFromIni()
        {
            if (ini == null) { ResetIni(); }
            // Sets the static Log.isDebug, which the whole program shares, and passes false as the
            // default for a missing key.
            Log.isDebug = ini.ReadBool(Encrypt.TEXT("log"), Encrypt.TEXT("isDebug"), false, "UTF-8");
        }

        public void LoadTranslateModeFromIni()
        {
            if (ini == null) { ResetIni(); }
            // The default is Newline, matching the field initializer. A stored integer outside 0
            // to 2 is cast without a check.
            translateMode = (TranslateMode)ini.ReadInteger(Encrypt.TEXT("mode"), Encrypt.TEXT("translate"), (int)TranslateMode.Newline, "UTF-8");
        }

        public void SetTranslateMode2Ini()
        {
            if (ini == null) { ResetIni(); }
            ini.WriteInteger(Encrypt.TEXT("mode"), Encrypt.TEXT("translate"), (int)translateMode, "UTF-8");
        }

        public void LoadPlayProgressFromIni()
        {
            if (ini == null) { ResetIni(); }
            // The default is Show, matching the field initializer.
            playProgress = (PlayProgress)ini.ReadInteger(Encrypt.TEXT("mode"), Encrypt.TEXT("playProgress"), (int)PlayProgress.Show, "UTF-8");
        }

        public void SetPlayProgressMode2Ini()
        {
            if (ini == null) { ResetIni(); }
            ini.WriteInteger(Encrypt.TEXT("mode"), Encrypt.TEXT("playProgress"), (int)playProgress, "UTF-8");
        }

        private void InitDefaultFontSetting()
        {
            // The default style is white text at size 40 and full opacity, a grey background
            // prepared at opacity 50 but switched off, and a red outline of size 2 switched on.
            defaultFontSetting.wpfFont = new CalabashFont.WpfFont.WpfFontStyle();
            defaultFontSetting.wpfFont.Family = new FontFamily(Encrypt.TEXT("Microsoft Yahei"));
            defaultFontSetting.wpfFont.fontSize = 40;

            defaultFontSetting.fontColor = new WpfColor();
            defaultFontSetting.fontColor.color = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);
            defaultFontSetting.textOpacity = 100;
            defaultFontSetting.isBackgroundColor = false;
            defaultFontSetting.backgroundColor = new WpfColor();
            defaultFontSetting.backgroundColor.color = System.Windows.Media.Color.FromArgb(255, 192, 192, 192);
            defaultFontSetting.backgroundOpacity = 50;
            defaultFontSetting.useOutline = true;
            defaultFontSetting.outlineColor = new WpfColor();
            defaultFontSetting.outlineColor.color = System.Windows.Media.Color.FromArgb(255, 255, 60, 60);
            defaultFontSetting.outlineSize = 2;
            defaultFontSetting.outlineOpacity = 100;
        }

        public void LoadTitleFontFromIni()
        {
            if (ini == null) { ResetIni(); }

            // The section key is "title" joined with the current scene GUID, so each scene keeps
            // its own font, and defaultFontSetting is passed in as the base for scenes without
            // stored values; MainWindow.mainWindow must already be set, or this line throws.
            titleFontSetting = new FontSetting(Encrypt.TEXT("title") + MainWindow.mainWindow.sceneGuid, defaultFontSetting);

            titleFontSetting.Load(ini);
        }

        public void SetTitleFont2Ini()
        {
            if (ini == null) { ResetIni(); }
            // Saves under the key built at the last load; if sceneGuid has changed since then,
            // call LoadTitleFontFromIni first, or the values land in the old scene's section.
            titleFontSetting.Save(ini);
        }

        public void LoadLyricFontFromIni()
        {
            if (ini == null) { ResetIni(); }

            // Uses the same per-scene keying as the title font, with a "lyric" prefix.
            lyricFontSetting = new FontSetting(Encrypt.TEXT("lyric") + MainWindow.mainWindow.sceneGuid, defaultFontSetting);

            lyricFontSetting.Load(ini);
        }

        public void SetLyricFont2Ini()
        {
            if (ini == null) { ResetIni(); }
            lyricFontSetting.Save(ini);
        }

        public void LoadDesktopLyricModeFromIni()
        {
            if (ini == null) { ResetIni(); }
            // All three desktop lyric flags share one section: both first-start flags default to
            // true and the mode defaults to false, and each flag has its own setter that writes
            // only that key.
            isFirstStartNewPlugin = ini.ReadBool(Encrypt.TEXT("desktop_lyric_mode"), Encrypt.TEXT("isFirstStartNewPlugin"), true, "UTF-8");
            isFirstStartNewMode = ini.ReadBool(Encrypt.TEXT("desktop_lyric_mode"), Encrypt.TEXT("isFirstStartNewMode"), true, "UTF-8");
            isDesktopLyricModeOn = ini.ReadBool(Encrypt.TEXT("desktop_lyric_mode"), Encrypt.TEXT("isDesktopLyricModeOn"), false, "UTF-8");
        }

        public void SetFirstStartNewPlugin2Ini()
        {
            if (ini == null) { ResetIni(); }
            ini.WriteBool(Encrypt.TEXT("desktop_lyric_mode"), Encrypt.TEXT("isFirstStartNewPlugin"), isFirstStartNewPlugin, "UTF-8");
        }
        
        public void SetFirstStartNewMode2Ini()
        {
            if (ini == null) { ResetIni(); }
            ini.WriteBool(Encrypt.TEXT("desktop_lyric_mode"), Encrypt.TEXT("isFirstStartNewMode"), isFirstStartNewMode, "UTF-8");
        }

        public void SetIsDesktopLyricModeOn2Ini()
        {
            if (ini == null) { ResetIni(); }
            ini.WriteBool(Encrypt.TEXT("desktop_lyric_mode"), Encrypt.TEXT("isDesktopLyricModeOn"), isDesktopLyricModeOn, "UTF-8");
        }
    }
}
