// Stand-in for the maker's online check (CalabashTools.Check2), which no registry serves: it
// contacts nothing and grants nothing.
namespace CalabashTools
{
    public class Check2
    {
        public enum Type
        {
            BGM标准版XSplit版,
            BGM旗舰版XSplit版,
            BGM跨平台版OBSStudio版,
            BGM旗舰版OBSStudio版
        }

        public void start(int userId, Type type, int versionCode)
        {
        }
    }
}
