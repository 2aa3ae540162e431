/*
 * Opens the stock, order and sales lists from the main form and checks that clicking a column
 * header sorts the rows by that column. Counts and dates sort by value rather than as text.
 * Deleting stock rows removes exactly the selected ones, both from the list and from lager.txt.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GALSAREX.Tests
{
    public class OverviewTests : UiTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a freshly entered
        /// licence in its own working folder.
        /// </summary>
        public OverviewTests()
        {
            EnterLicense("ABC-123");
        }

        [Fact]
        public void LagerSortsByColumn()
        {
            File.WriteAllLines(DataFile("lager.txt"), new[] { "3;C;12;x", "1;A;5;y", "2;B;7;z" });

            Drive(Program.Main,
                On<MainForm>(main => Open(main, "button2")),
                On<OverviewLager>(lager =>
                {
                    ClickColumn(lager, 3);
                    // Counts sort as numbers; as text, 12 would come before 5.
                    Assert.Equal(new[] { "5", "7", "12" }, Column(lager, 3));
                    ClickColumn(lager, 2);
                    Assert.Equal(new[] { "A", "B", "C" }, Column(lager, 2));
                    ClickColumn(lager, 1);
                    Assert.Equal(new[] { "1", "2", "3" }, Column(lager, 1));
                    lager.Close();
                }),
                On<MainForm>(main => main.Close()));
        }

        [Fact]
        public void LagerDeletesExactlyTheSelectedRows()
        {
            File.WriteAllLines(DataFile("lager.txt"), new[] { "1;A;1;a", "2;B;2;b", "3;C;3;c", "4;D;4;d" });

            Drive(Program.Main,
                On<MainForm>(main => Open(main, "button2")),
                On<OverviewLager>(lager =>
                {
                    ListView list = Field<ListView>(lager, "listView1");
                    list.Items[0].Selected = true;
                    list.Items[2].Selected = true;
                    Press(lager, "button1");
                    // Rows 0 and 2 held barcodes 1 and 3. Both go, and barcodes 2 and 4 remain in
                    // their order.
                    Assert.Equal(new[] { "2", "4" }, Column(lager, 1));
                    lager.Close();
                }),
                On<MainForm>(main => main.Close()));

            // The file keeps only the remaining lines, each unchanged.
            Assert.Equal(new[] { "2;B;2;b", "4;D;4;d" }, File.ReadAllLines(DataFile("lager.txt")));
        }

        [Fact]
        public void OrdersSortByBarcodeCountAndDate()
        {
            File.WriteAllLines(DataFile("order.txt"), new[] { "B;10;2026-01-05 08:00", "A;3;2025-12-20 08:00", "C;7;2026-02-01 08:00" });

            Drive(Program.Main,
                On<MainForm>(main => Open(main, "button3")),
                On<OverviewOrder>(orders =>
                {
                    ClickColumn(orders, 2);
                    Assert.Equal(new[] { "3", "7", "10" }, Column(orders, 2));
                    ClickColumn(orders, 1);
                    Assert.Equal(new[] { "A", "B", "C" }, Column(orders, 1));
                    ClickColumn(orders, 2);
                    ClickColumn(orders, 3);
                    // After sorting by count, the barcodes read A, C, B (counts 3, 7, 10). Only
                    // the date sort, 2025-12-20, 2026-01-05, 2026-02-01, brings them back to A, B,
                    // C.
                    Assert.Equal(new[] { "A", "B", "C" }, Column(orders, 1));
                    orders.Close();
                }),
                On<MainForm>(main => main.Close()));
        }

        [Fact]
        public void SalesSortByBarcodeAndDate()
        {
            // The file lists B, C, A, so neither sort order matches the order in which the lines
            // are read.
            File.WriteAllLines(DataFile("sold.txt"), new[] { "B;2026-01-05 08:00", "C;2026-02-01 08:00", "A;2025-12-20 08:00" });

            Drive(Program.Main,
                On<MainForm>(main => Open(main, "button4")),
                On<OverviewSold>(sales =>
                {
                    ClickColumn(sales, 1);
                    Assert.Equal(new[] { "A", "B", "C" }, Column(sales, 1));
                    ClickColumn(sales, 2);
                    // A has the earliest date and C the latest, so sorting by date also yields A,
                    // B, C.
                    Assert.Equal(new[] { "A", "B", "C" }, Column(sales, 1));
                    sales.Close();
                }),
                On<MainForm>(main => main.Close()));
        }
    }
}
