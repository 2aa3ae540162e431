// Stand-in for the maker's CalabashFont library (not served by any registry): WPF fonts and
// colours, and their conversion to and from the Windows Forms font and colour dialogs.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CalabashFont
{
    public class WpfFont
    {
        public class WpfFontStyle
        {
            public FontFamily Family;
            public FontWeight Weight = FontWeights.Normal;
            public FontStyle Style = FontStyles.Normal;
            public double fontSize;
        }

        public class Win32FontStyle
        {
            public string Family;
            public float Size;
            public System.Drawing.FontStyle Style;
        }

        public static void setTextBlockFont(TextBlock textBlock, WpfFontStyle font)
        {
            textBlock.FontFamily = font.Family;
            textBlock.FontWeight = font.Weight;
            textBlock.FontStyle = font.Style;
            if (font.fontSize > 0)
            {
                textBlock.FontSize = font.fontSize;
            }
        }

        /// <summary>
        /// WPF sizes are in 1/96 inch, Windows Forms sizes in points (1/72 inch).
        /// </summary>
        public static Win32FontStyle Convert2Win32Font(WpfFontStyle font)
        {
            Win32FontStyle win32 = new Win32FontStyle();
            win32.Family = font.Family == null ? null : font.Family.Source;
            win32.Size = (float)(font.fontSize * 72 / 96);
            win32.Style = System.Drawing.FontStyle.Regular;
            if (font.Weight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight())
            {
                win32.Style |= System.Drawing.FontStyle.Bold;
            }
            if (font.Style != FontStyles.Normal)
            {
                win32.Style |= System.Drawing.FontStyle.Italic;
            }
            return win32;
        }

        public static Win32FontStyle GetWin32Font(System.Windows.Forms.FontDialog dialog)
        {
            Win32FontStyle win32 = new Win32FontStyle();
            win32.Family = dialog.Font.FontFamily.Name;
            win32.Size = dialog.Font.SizeInPoints;
            win32.Style = dialog.Font.Style;
            return win32;
        }

        public static WpfFontStyle Convert2WpfFont(Win32FontStyle win32)
        {
            WpfFontStyle font = new WpfFontStyle();
            font.Family = new FontFamily(win32.Family);
            font.fontSize = win32.Size * 96 / 72;
            font.Weight = (win32.Style & System.Drawing.FontStyle.Bold) != 0 ? FontWeights.Bold : FontWeights.Normal;
            font.Style = (win32.Style & System.Drawing.FontStyle.Italic) != 0 ? FontStyles.Italic : FontStyles.Normal;
            return font;
        }
    }

    public class WpfColor
    {
        public Color color;
        public int[] customColors;

        public WpfColor()
        {
        }

        public WpfColor(Color color, int[] customColors)
        {
            this.color = color;
            this.customColors = customColors;
        }

        public static SolidColorBrush Convert2SolidColorBrush(Color color)
        {
            return new SolidColorBrush(color);
        }

        /// <summary>
        /// Opens a Windows Forms colour dialog on current; returns the choice, also filling the
        /// rectangle with it, or null when cancelled.
        /// </summary>
        public static WpfColor generateColorDialog(WpfColor current, Rectangle rectangle)
        {
            using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
            {
                dialog.FullOpen = true;
                if (current != null)
                {
                    dialog.Color = System.Drawing.Color.FromArgb(current.color.A, current.color.R, current.color.G, current.color.B);
                    if (current.customColors != null)
                    {
                        dialog.CustomColors = current.customColors;
                    }
                }
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
                WpfColor chosen = new WpfColor(Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B), dialog.CustomColors);
                rectangle.Fill = Convert2SolidColorBrush(chosen.color);
                return chosen;
            }
        }
    }
}
