// Stand-in for the maker's CalabashTools library (not served by any registry): contact links,
// the default browser and HTTP GET. The maker's contact group is not known here, so qqNumber and
// qqLink stay empty until a caller sets them.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Controls;

namespace CalabashTools
{
    public class Contact
    {
        public static string qqNumber;
        public static string qqLink;

        public static void UpdateQQNumber(Button button, string prefix)
        {
            button.Content = prefix + qqNumber;
        }

        public static void OpenSiteByDefaultBrowser(string url)
        {
            Process.Start(url);
        }

        /// <summary>
        /// GETs url and returns the body in the given encoding, or defaultResult when the request
        /// fails.
        /// </summary>
        public static string HttpGetConnectToServer(string url, Encoding encoding, string defaultResult)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = encoding;
                    return client.DownloadString(url);
                }
            }
            catch (WebException)
            {
                return defaultResult;
            }
        }
    }

    public class Network
    {
        public static void OpenSiteByDefaultBrowser(string url)
        {
            Contact.OpenSiteByDefaultBrowser(url);
        }
    }
}
