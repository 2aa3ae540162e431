// Stand-in for the maker's CalabashTools library (not served by any registry): process and
// window control, error message and DPI conversion.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;

namespace CalabashTools
{
    public class SysCtrl
    {
        public static bool IsProcessRunning(string name)
        {
            return Process.GetProcessesByName(name).Length > 0;
        }

        public static void KillSelf()
        {
            Process.GetCurrentProcess().Kill();
        }

        public static void Taskkill()
        {
            KillSelf();
        }
    }

    public class WindowCtrl
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("user32.dll")]
        public static extern int GetMenuItemCount(IntPtr hMenu);

        [DllImport("user32.dll")]
        public static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);
    }

    public class Error
    {
        public static void ShowError(string text)
        {
            MessageBox.Show(text, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Converts between device pixels and WPF's device-independent pixels (1/96 inch) by the
    /// screen's DPI.
    /// </summary>
    public class BitmapBLL
    {
        private static double Dpi()
        {
            using (System.Drawing.Graphics screen = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                return screen.DpiX;
            }
        }

        public static double ConvertPixelsToDIPixels(double pixels)
        {
            return pixels * 96 / Dpi();
        }

        public static double ConvertDIPixelsToPixels(double diPixels)
        {
            return diPixels * Dpi() / 96;
        }
    }
}
