/*
 * Starts the program through Program.Main. Without a licence it ends at the setup dialog. With
 * one, it reads the stock, order and sales lists from the PGM data folder into three overviews,
 * writes stock deletions back to lager.txt, and writes column widths to the registry when an
 * overview closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GALSAREX.Tests
{
    public class StartTests : UiTest
    {
        [Fact]
        public void NoLicenceEndsTheProgram()
        {
            // Drive returns only once Main has returned, so the program has ended after the dialog
            // is confirmed with an empty licence field.
            Drive(Program.Main, On<Setup>(setup => Press(setup, "button1")));

            Assert.Null(RegistryValue("SYSTEM", "License"));
        }

        [Fact]
        public void ListsAreReadFromTheDataFolderAndStockIsWrittenBack()
        {
            EnterLicense("ABC-123");
            // A description may itself contain a semicolon: "Schraube; M4" stays one field.
            File.WriteAllLines(DataFile("lager.txt"), new[] { "4001;A1;5;Schraube; M4", "4002;B2;12;Mutter" });
            File.WriteAllLines(DataFile("order.txt"), new[] { "5001;3;2026-12-01 14:30" });
            File.WriteAllLines(DataFile("sold.txt"), new[] { "6001;2026-11-30 09:15" });

            Drive(Program.Main,
                On<MainForm>(main => Open(main, "button2")),
                On<OverviewLager>(lager =>
                {
                    Assert.Equal(new[] { "4001", "4002" }, Column(lager, 1));
                    Assert.Equal(new[] { "A1", "B2" }, Column(lager, 2));
                    Assert.Equal(new[] { "5", "12" }, Column(lager, 3));
                    Assert.Equal(new[] { "Schraube; M4", "Mutter" }, Column(lager, 4));
                    // Selecting the second row and deleting it removes barcode 4002.
                    Field<ListView>(lager, "listView1").Items[1].Selected = true;
                    Press(lager, "button1");
                    lager.Close();
                }),
                On<MainForm>(main => Open(main, "button3")),
                On<OverviewOrder>(orders =>
                {
                    Assert.Equal(new[] { "5001" }, Column(orders, 1));
                    Assert.Equal(new[] { "3" }, Column(orders, 2));
                    // Dates are compared in the default DateTime text of the current culture.
                    Assert.Equal(new[] { new DateTime(2026, 12, 1, 14, 30, 0).ToString() }, Column(orders, 3));
                    orders.Close();
                }),
                On<MainForm>(main => Open(main, "button4")),
                On<OverviewSold>(sales =>
                {
                    Assert.Equal(new[] { "6001" }, Column(sales, 1));
                    Assert.Equal(new[] { new DateTime(2026, 11, 30, 9, 15, 0).ToString() }, Column(sales, 2));
                    sales.Close();
                }),
                On<MainForm>(main => main.Close()));

            // The remaining line, including the semicolon in its description, is written back
            // unchanged.
            Assert.Equal(new[] { "4001;A1;5;Schraube; M4" }, File.ReadAllLines(DataFile("lager.txt")));
            // Closing an overview writes its column widths back, as text.
            Assert.Equal("105", RegistryValue("UI\\LAGER", "BarCodeWidth"));
            // Both values equal the first-run defaults, which Setup stored as integers.
            Assert.Equal("73", RegistryValue("UI\\SOLD", "DatumWidth"));
        }
    }
}
