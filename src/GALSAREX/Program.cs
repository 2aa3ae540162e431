using System;
using System.Windows.Forms;
using OpenNETCF.Win32;

namespace GALSAREX
{
    /// <summary>
    /// Starts GALSAREX: Setup comes first while no licence is stored, and the program ends if it
    /// is still empty afterwards; otherwise the main form opens on the data folder Setup stored.
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;
            rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\SYSTEM",false);
            if (rKeySub == null || rKeySub.GetValue("License") == null)
            {
                Setup setup = new Setup();
                setup.ShowDialog();
                string license = setup.GetLicense();
                setup.Dispose();
                if (license.Length == 0)
                    return;
                rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\SYSTEM",false);
            }
            Application.Run(new MainForm(rKeySub.GetValue("Directory").ToString()));
        }
    }
}
