/*
 * Drives the stock-taking screen from the main form. Typing a barcode shows its count from
 * lager.txt, and saving a count rewrites that barcode's line or appends a new one. A count that is
 * not a number brings up a message and keeps the input. The file is checked once the program has
 * ended.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GALSAREX.Tests
{
    public class InventurTests : UiTest
    {
        [Fact]
        public void KnownBarcodeShowsItsCountAndSavingUpdatesOrAdds()
        {
            EnterLicense("ABC-123");
            File.WriteAllLines(DataFile("lager.txt"), new[] { "4001;A1;5;Schraube" });

            Drive(Program.Main,
                On<MainForm>(main => Open(main, "button1")),
                On<Inverntur>(inventur =>
                {
                    TextBox barcode = Field<TextBox>(inventur, "textBox1");
                    TextBox count = Field<TextBox>(inventur, "textBox2");
                    barcode.Text = "4001";
                    // The 5 is the third field of the 4001 line in lager.txt.
                    Assert.Equal("5", count.Text);
                    count.Text = "8";
                    Press(inventur, "button1");
                    Assert.Equal("", barcode.Text);

                    barcode.Text = "4009";
                    Assert.Equal("0", count.Text);
                    count.Text = "2";
                    Press(inventur, "button1");

                    // An empty barcode saves nothing.
                    count.Text = "3";
                    Press(inventur, "button1");

                    // Nor does a count that is no number: a message says so, and both fields stay.
                    barcode.Text = "4001";
                    count.Text = "acht";
                    // Open is used rather than Press because the click shows a modal message,
                    // which the next step closes.
                    Open(inventur, "button1");
                }),
                On<Form>(message => message.Close()),
                On<Inverntur>(inventur =>
                {
                    Assert.Equal("4001", Field<TextBox>(inventur, "textBox1").Text);
                    Assert.Equal("acht", Field<TextBox>(inventur, "textBox2").Text);
                    Press(inventur, "button2");
                }),
                On<MainForm>(main => main.Close()));

            // The existing line keeps its location and description with the new count 8. The
            // unknown barcode is appended with empty location and description fields.
            Assert.Equal(new[] { "4001;A1;8;Schraube", "4009;;2;" }, File.ReadAllLines(DataFile("lager.txt")));
        }
    }
}
