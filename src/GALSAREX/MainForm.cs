/*
 * Loads the three data files into ArrayLists once, in the constructor, then shows a menu whose
 * buttons each open a modal screen on those same list objects. Any change a screen makes to a list
 * stays in memory for the next screen opened during this run. After Inventur and Lager close, only
 * the stock list is rewritten to disk. A malformed line throws from the constructor before any
 * window exists: too few fields, a non-numeric count or an unparsable date.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace GALSAREX
{
    /// <summary>
    /// Opens each screen on the three lists read from the data folder: lager.txt
    /// (BarCode;Place;Count;Description), order.txt (BarCode;Count;OrderDate) and sold.txt
    /// (BarCode;SoldDate), one record a line, dates in the invariant culture. A missing file is an
    /// empty list. The stock list is written back when Inventur or OverviewLager closes.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;

        private string m_directory;
        private ArrayList m_storedList = new ArrayList();
        private ArrayList m_orderdList = new ArrayList();
        private ArrayList m_soldList = new ArrayList();

        public MainForm(string directory)
        {
            m_directory = directory;
            foreach (string line in ReadLines("lager.txt"))
            {
                // The limit of 4 keeps any semicolons inside the description, so "123;A1;5;Box;
                // small" gives the description "Box; small". A line with fewer than four fields
                // throws IndexOutOfRangeException.
                string[] field = line.Split(new char[] { ';' }, 4);
                lager item = new lager();
                item.BarCode = field[0];
                item.Place = field[1];
                item.Count = Convert.ToInt32(field[2]);
                item.Description = field[3];
                m_storedList.Add(item);
            }
            foreach (string line in ReadLines("order.txt"))
            {
                // With no limit, fields past the third are ignored. Fewer than three fields
                // throws.
                string[] field = line.Split(';');
                order item = new order();
                item.BarCode = field[0];
                item.Count = Convert.ToInt32(field[1]);
                item.OrderDate = DateTime.Parse(field[2], CultureInfo.InvariantCulture);
                m_orderdList.Add(item);
            }
            foreach (string line in ReadLines("sold.txt"))
            {
                string[] field = line.Split(';');
                sold item = new sold();
                item.BarCode = field[0];
                item.SoldDate = DateTime.Parse(field[1], CultureInfo.InvariantCulture);
                m_soldList.Add(item);
            }

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(8, 8);
            this.button1.Size = new System.Drawing.Size(216, 32);
            this.button1.Text = "Inventur";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(8, 48);
            this.button2.Size = new System.Drawing.Size(216, 32);
            this.button2.Text = "Lager";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(8, 88);
            this.button3.Size = new System.Drawing.Size(216, 32);
            this.button3.Text = "Bestellungen";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(8, 128);
            this.button4.Size = new System.Drawing.Size(216, 32);
            this.button4.Text = "Verkauf";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(8, 168);
            this.button5.Size = new System.Drawing.Size(216, 32);
            this.button5.Text = "Lizenz";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(234, 208);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "GALSAREX";
        }

        private string[] ReadLines(string name)
        {
            string file = Path.Combine(m_directory, name);
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        /// <summary>
        /// Rewrites the whole file from the list, in list order. Every entry must be a lager
        /// object, or the cast throws InvalidCastException.
        /// </summary>
        private void WriteLager()
        {
            string[] lines = new string[m_storedList.Count];
            for (int i = 0; i < lines.Length; i++)
            {
                lager item = (lager)m_storedList[i];
                // Description goes last so that its semicolons survive the limited Split on
                // reading. A semicolon in BarCode or Place would shift the fields when the file is
                // read back.
                lines[i] = String.Join(";", item.BarCode, item.Place, Convert.ToString(item.Count), item.Description);
            }
            // Does nothing if the folder exists. It is needed when the folder was missing and the
            // lists started empty.
            Directory.CreateDirectory(m_directory);
            File.WriteAllLines(Path.Combine(m_directory, "lager.txt"), lines);
        }

        /// <summary>
        /// Disposing the screen lets the overviews write their column widths back.
        /// </summary>
        private void OpenScreen(Form screen)
        {
            screen.ShowDialog();
            // Closing a form shown with ShowDialog only hides it, so it is disposed explicitly
            // here.
            screen.Dispose();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenScreen(new Inverntur(m_storedList, m_orderdList, m_soldList));
            // Runs only after the dialog has returned, so the file holds whatever state the screen
            // left in the list.
            WriteLager();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            OpenScreen(new OverviewLager(m_storedList));
            WriteLager();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // This form does not write order.txt or sold.txt, so list changes made in these two
            // screens last only for this run.
            OpenScreen(new OverviewOrder(m_orderdList));
        }

        private void button4_Click(object sender, EventArgs e)
        {
            OpenScreen(new OverviewSold(m_soldList));
        }

        private void button5_Click(object sender, EventArgs e)
        {
            OpenScreen(new Setup());
        }
    }
}
