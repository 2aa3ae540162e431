// Stand-in for the maker's Calabash.Tools.Model.Storage library (not served by any registry):
// the icon, logo and colours that a program hands to its dialogs.
namespace Calabash.Tools.Model.Storage
{
    public class LogoStorage
    {
        private static LogoStorage instance = new LogoStorage();

        public string SystemIconSource;
        public string CustomIconSource;
        public string TitleBackground;
        public string FrameBackground;

        public static LogoStorage Instance()
        {
            return instance;
        }
    }
}
