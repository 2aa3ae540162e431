/*
 * Keeps version data in static fields: VersionCode is a plain integer, while the name, release
 * date and both update-check addresses go through Encrypt.TEXT when the type initializes. The
 * about dialog shows VersionName and UpdateDate, and Setting.GetProductInfo appends VersionName.
 */
namespace BGM.Conf
{
    public class VersionConfig
    {
        public VersionConfig() { }

        //是否为升级版（用于自动删除过期配置信息等目的，非试用版检查标志）
        public static bool isUpdated = false;
        //版本号
        public static int VersionCode = 35;
        //版本名
        public static string VersionName = CalabashTools.Encrypt.TEXT("3.1.3");
        //发版日期
        public static string UpdateDate = CalabashTools.Encrypt.TEXT("2019-6-17");
        //升级服务器
        public static string UpdateUrl = CalabashTools.Encrypt.TEXT("http://www.plugin-site.example/app/check_update_bgm.php");
        //PT升级服务器
        public static string ZenneVikUpdateUrl = CalabashTools.Encrypt.TEXT("http://www.plugin-site.example/app/check_zennevik_update_bgm.php");

    }//END OF CLASS VersionConfig
}
