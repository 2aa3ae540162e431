/*
 * Checks that the BGM assembly carries its built-in WPF resources, namely the font dialog view and
 * the logo images. It also checks that the separately embedded tray icon loads as an icon 16
 * pixels wide.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using Xunit;

namespace BGM.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void FontDialogViewAndLogoArtAreBuiltIn()
        {
            // Any type defined in BGM serves to locate its assembly.
            Assembly bgm = typeof(XiamiBLL).Assembly;
            List<string> names = new List<string>();
            // Only the keys of BGM.g.resources are collected; no resource value is asserted on.
            using (ResourceReader reader = new ResourceReader(bgm.GetManifestResourceStream("BGM.g.resources")))
            {
                foreach (DictionaryEntry entry in reader)
                    names.Add((string)entry.Key);
            }
            Assert.Contains("widget/dialogfont.baml", names);
            Assert.Contains("images/logo/logo.ico", names);
            Assert.Contains("images/logo/logo-small.png", names);

            // The tray icon is read from this embedded resource.
            using (Stream stream = bgm.GetManifestResourceStream("BGM.logo.ico"))
            using (Icon icon = new Icon(stream))
                Assert.Equal(16, icon.Width);
        }
    }
}
