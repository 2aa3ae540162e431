/*
 * A details view of the shared order list, with a hidden ID column and then barcode, count and
 * order date. Widths are read from the registry in InitializeComponent and saved back in Dispose.
 * The ORDER key must exist for both. A header click sorts the backing list in place and rebuilds
 * every row from it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using OpenNETCF.Win32;

namespace GALSAREX
{
    /// <summary>
    /// Lists ordered articles; column widths persist under HKCU\SOFTWARE\GALSAREX_SOFT\UI\ORDER.
    /// </summary>
    public class OverviewOrder : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader BarCode;
        private System.Windows.Forms.ColumnHeader ID;
        private System.Windows.Forms.ColumnHeader Datum;
        private System.Windows.Forms.ColumnHeader Anzahl;
        /// <summary>
        /// Held by reference, so a header click also reorders the caller's list.
        /// </summary>
        private ArrayList m_orderdArticelList;

        public OverviewOrder(ArrayList orderdArticelList)
        {
            m_orderdArticelList = orderdArticelList;
            InitializeComponent();
            this.fillListView();
        }

        protected override void Dispose( bool disposing )
        {
            // Three widths are saved as strings; the hidden ID column is not stored and is set
            // back to 0 on every open.
            RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;
            rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI\\ORDER",true);
            rKeySub.SetValue("BarCodeWidth", Convert.ToString(this.BarCode.Width));
            rKeySub.SetValue("DatumWidth", Convert.ToString(this.Datum.Width));
            rKeySub.SetValue("CountWidth", Convert.ToString(this.Anzahl.Width));
            rKeySub.Close();
            base.Dispose( disposing );
        }

		/// <summary>
		/// The column order ID, BarCode, Anzahl, Datum matches the SubItems order in fillListView
		/// and the comparer's col values.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.ID = new System.Windows.Forms.ColumnHeader();
			this.BarCode = new System.Windows.Forms.ColumnHeader();
			this.Anzahl = new System.Windows.Forms.ColumnHeader();
			this.Datum = new System.Windows.Forms.ColumnHeader();
            // 
            // listView1
            // 
            this.listView1.Columns.Add(this.ID);
            this.listView1.Columns.Add(this.BarCode);
            this.listView1.Columns.Add(this.Anzahl);
            this.listView1.Columns.Add(this.Datum);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Size = new System.Drawing.Size(216, 176);
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClick);
            RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;
            rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI\\ORDER",true);
            this.ID.Text="";
            this.ID.Width = 0;
            this.BarCode.Text="BarCode";
            this.BarCode.Width = Convert.ToInt32(rKeySub.GetValue("BarCodeWidth").ToString());
			this.Anzahl.Text="Anzahl";
            this.Anzahl.Width = Convert.ToInt32(rKeySub.GetValue("CountWidth"));
            this.Datum.Text="Datum";
            this.Datum.Width = Convert.ToInt32(rKeySub.GetValue("DatumWidth"));
            rKeySub.Close();
            //
            // OverviewOrder
            // 
            this.ClientSize = new System.Drawing.Size(234, 272);
			this.Controls.Add(this.listView1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "OverviewOrder";
		}
        //Fill List
        private void fillListView()
        {
            ListViewItem myItem;

            foreach (order item in this.m_orderdArticelList)
            {
                myItem = new ListViewItem();
                myItem.SubItems.Add(item.BarCode);
                myItem.SubItems.Add(Convert.ToString(item.Count));
                // The date appears in the device's culture format; column 3 sorts on the time.
                myItem.SubItems.Add(item.OrderDate.ToString());
                this.listView1.Items.Add(myItem);
            }
            this.listView1.Refresh();
        }
        //Sortieren
        private void ColumnClick(Object o, ColumnClickEventArgs e)
        {
            // The list is sorted, not the view, and the rows are then cleared and refilled in the
            // new order.
            this.m_orderdArticelList.Sort(new ListViewItemComparer(e.Column));
            this.listView1.Items.Clear();
            this.fillListView();
        }
        //Sort
        private class ListViewItemComparer : IComparer
        {
            /// <summary>
            /// col: 1 barcode, 2 count, 3 order date. Column 0 makes every pair compare equal.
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
                    return String.Compare(((order)x).BarCode, ((order)y).BarCode);
                }
                //Count
                if (col == 2)
                {
                    // For example, counts 3 and 10 return -7, so the smaller count sorts first.
                    return ((order)x).Count - ((order)y).Count;
                }
                //OrderDate
                if (col == 3)
                {
                    // Earlier dates sort first.
                    return DateTime.Compare(((order)x).OrderDate, ((order)y).OrderDate);
                }
                return 0;
            }
        }
   }
}
