/*
 * Runs the licence dialog against an emptied registry key and checks what it writes. On a first
 * run it writes the licence, the .\PGM data folder and integer default column widths. On a later
 * run it replaces only the licence and leaves values already present alone.
 */
using Microsoft.Win32;
using Xunit;

namespace GALSAREX.Tests
{
    public class SetupTests : UiTest
    {
        [Fact]
        public void FirstRunWritesLicenceFolderAndWidthDefaults()
        {
            EnterLicense("ABC-123");

            Assert.Equal("ABC-123", RegistryValue("SYSTEM", "License"));
            Assert.Equal(".\\PGM", RegistryValue("SYSTEM", "Directory"));
            // First-run widths are stored as integers, not as text.
            Assert.Equal(105, RegistryValue("UI\\LAGER", "BarCodeWidth"));
            Assert.Equal(105, RegistryValue("UI\\LAGER", "DescWidth"));
            Assert.Equal(73, RegistryValue("UI\\SOLD", "DatumWidth"));
            Assert.Equal(60, RegistryValue("UI\\ORDER", "CountWidth"));
        }

        [Fact]
        public void LaterRunChangesOnlyTheLicence()
        {
            EnterLicense("ABC-123");
            // Text values replace two defaults here, so a second run that rewrote them would show
            // in the asserts below.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\SYSTEM", true))
                key.SetValue("Directory", "DATEN");
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI\\LAGER", true))
                key.SetValue("BarCodeWidth", "90");

            EnterLicense("XYZ-789");

            Assert.Equal("XYZ-789", RegistryValue("SYSTEM", "License"));
            Assert.Equal("DATEN", RegistryValue("SYSTEM", "Directory"));
            Assert.Equal("90", RegistryValue("UI\\LAGER", "BarCodeWidth"));
        }
    }
}
