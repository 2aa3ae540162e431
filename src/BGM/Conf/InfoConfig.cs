/*
 * Holds the product's display texts and contact defaults as mutable static strings, each passed
 * through Encrypt.TEXT when the class is first used. The about dialog reads the name, slogan, both
 * sites and the default contact number, and isZenneVik is a static flag that starts false.
 */
namespace BGM.Conf
{
    public class InfoConfig
    {
        public InfoConfig() { }

        //只是为了区别BGM Classic 与 Bgm Studio才使用
        public static bool isZenneVik = false;

        //产品名称
        public static string ProductName = CalabashTools.Encrypt.TEXT("青禾歌曲显示插件");
        //产品广告
        public static string Adv = CalabashTools.Encrypt.TEXT("歌名、歌手、歌词一应俱全的主播必备插件");
        //授权页
        public static string AuthSite = CalabashTools.Encrypt.TEXT("http://www.plugin-site.example");
        //下载页
        public static string DownloadSite = CalabashTools.Encrypt.TEXT("http://www.plugin-site.example/#obstools");
        //主页
        public static string DormeLorSite = CalabashTools.Encrypt.TEXT("http://www.maker-home.example");
        //默认QQ号
        public static string DefaultQQ = CalabashTools.Encrypt.TEXT("123456789");
        //默认客服邮箱
        public static string ContactMail = CalabashTools.Encrypt.TEXT("contact@plugin-site.example");
    }
}
