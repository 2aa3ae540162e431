/*
 * A details view of the shared lager list, with a hidden zero-width first column and then barcode,
 * place, count and description. Column widths are read from the registry in InitializeComponent
 * and written back in Dispose. Both steps open the key without a null check, so the key and its
 * values must already exist. Clicking a header sorts the backing list itself and rebuilds the
 * rows. Delete uses row positions as list indices, so it depends on rows and list being in the
 * same order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using OpenNETCF.Win32;

namespace GALSAREX
{
    /// <summary>
    /// Lists stocked articles with column widths read from and written back to
    /// HKCU\SOFTWARE\GALSAREX_SOFT\UI\LAGER, which Setup creates.
    /// </summary>
    public class OverviewLager : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listView1;
        /// <summary>
        /// Width 0 and empty text. Its cell is the ListViewItem's own Text, so the visible columns
        /// 1 to 4 line up with the SubItems added in fillListView and with the comparer's col
        /// values.
        /// </summary>
        public System.Windows.Forms.ColumnHeader ID;
        /// <summary>
        /// Barcode
        /// </summary>
        public System.Windows.Forms.ColumnHeader BarCode;
        /// <summary>
        /// Ort im Regal
        /// </summary>
        public System.Windows.Forms.ColumnHeader Ort;
        /// <summary>
        /// Anzahl im Lager
        /// </summary>
        public System.Windows.Forms.ColumnHeader Anzahl;
        /// <summary>
        /// Beschreibung für den Artikel
        /// </summary>
        public System.Windows.Forms.ColumnHeader Desc;
        private Button button1;
        /// <summary>
        /// Shared by reference with the caller, so sorting and deleting here reorder and shrink the
        /// caller's list as well.
        /// </summary>
        private ArrayList m_storedArticelList;

        public OverviewLager(ArrayList storedArticelList)
        {
            m_storedArticelList = storedArticelList;
            InitializeComponent();
            fillListView();
        }

        protected override void Dispose( bool disposing )
        {
            // Widths are written back as strings, while Setup first stores them as integers;
            // InitializeComponent reads either form through Convert.ToInt32.
            RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;
            rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI\\LAGER",true);
            rKeySub.SetValue("BarCodeWidth", Convert.ToString(this.BarCode.Width));
            rKeySub.SetValue("PlaceWidth", Convert.ToString(this.Ort.Width));
            rKeySub.SetValue("CountWidth", Convert.ToString(this.Anzahl.Width));
            rKeySub.SetValue("DescWidth", Convert.ToString(this.Desc.Width));
            rKeySub.Close();
            base.Dispose( disposing );
        }

		/// <summary>
		/// The column order ID, BarCode, Ort, Anzahl, Desc must match the order of SubItems in
		/// fillListView.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.ID = new System.Windows.Forms.ColumnHeader();
			this.BarCode = new System.Windows.Forms.ColumnHeader();
			this.Ort = new System.Windows.Forms.ColumnHeader();
			this.Anzahl = new System.Windows.Forms.ColumnHeader();
			this.Desc = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
            // 
            // listView1
            //
            this.listView1.Columns.Add(this.ID);
            this.listView1.Columns.Add(this.BarCode);
            this.listView1.Columns.Add(this.Ort);
            this.listView1.Columns.Add(this.Anzahl);
            this.listView1.Columns.Add(this.Desc);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Size = new System.Drawing.Size(216, 176);
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClick);
            RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;
            rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI\\LAGER",true);
            this.ID.Text="";
            this.ID.Width = 0;
            this.BarCode.Text="BarCode";
            this.BarCode.Width = Convert.ToInt32(rKeySub.GetValue("BarCodeWidth").ToString());
			this.Ort.Text="Ort";
            this.Ort.Width = Convert.ToInt32(rKeySub.GetValue("PlaceWidth"));
			this.Anzahl.Text="Anzahl";
            this.Anzahl.Width = Convert.ToInt32(rKeySub.GetValue("CountWidth"));
            this.Desc.Text="Beschreibung";
            this.Desc.Width = Convert.ToInt32(rKeySub.GetValue("DescWidth"));
            rKeySub.Close();
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(8, 208);
            this.button1.Size = new System.Drawing.Size(80, 32);
            this.button1.Text = "Löschen";
            this.button1.Click += new System.EventHandler(button1_Click);
            // 
            // OverviewLager
            // 
            this.ClientSize = new System.Drawing.Size(234, 272);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "OverviewLager";
		}

        private void ColumnClick(Object o, ColumnClickEventArgs e)
        {
            // The list is sorted, not the view, and the rows are then rebuilt. This keeps row i
            // and list entry i the same item, which button1_Click relies on.
            this.m_storedArticelList.Sort(new ListViewItemComparer(e.Column));
            this.listView1.Items.Clear();
            this.fillListView();
        }
        //Sort
        private class ListViewItemComparer : IComparer
        {
            /// <summary>
            /// col is the clicked column: 1 barcode, 2 place, 3 count. Column 0 (hidden) and column
            /// 4 (description) make every pair compare equal.
            /// </summary>
            private int col;
            public ListViewItemComparer()
            {
                col = 0;
            }
            public ListViewItemComparer(int column)
            {
                col = column;
            }
            public int Compare(Object x, Object y)
            {
                //Barcode
                if (col == 1)
                {
                    return String.Compare(((lager)x).BarCode, ((lager)y).BarCode);
                }
                //Ort
                if (col == 2)
                {
                    return String.Compare(((lager)x).Place, ((lager)y).Place);
                }
                //Count
                if (col == 3)
                {
                    // The difference gives an ascending order; for example, counts 5 and 12 return
                    // -7, so 5 sorts first.
                    return ((lager)x).Count - ((lager)y).Count;
                }
                return 0;
            }
        }
        //Fill List
        private void fillListView()
        {
            ListViewItem myItem;

            foreach (lager item in this.m_storedArticelList)
            {
                myItem = new ListViewItem();
                // The item's own Text stays empty and fills the hidden ID column, so the barcode
                // lands in column 1.
                myItem.SubItems.Add(item.BarCode);
                myItem.SubItems.Add(item.Place);
                myItem.SubItems.Add(Convert.ToString(item.Count));
                myItem.SubItems.Add(item.Description);
                this.listView1.Items.Add(myItem);
            }
            this.listView1.Refresh();
        }

        private void button1_Click( object sender, EventArgs e )
        {
            // For example, rows A, B and C with A and B selected: A removes index 0, leaving B, C;
            // B removes index 0 again, leaving C; C is kept, so i becomes 1.
            int i = 0;

            foreach (ListViewItem vItem in this.listView1.Items)
            {
                //Selectet Barcode
                // i advances only past kept rows, since each RemoveAt shifts later entries down one.
                if (vItem.Selected)
                    m_storedArticelList.RemoveAt(i);
                else
                    i++;
            }
            // The rows are rebuilt from the shortened list so that row positions match list
            // indices again.
            this.listView1.Items.Clear();
            this.fillListView();
        }
    }
}
