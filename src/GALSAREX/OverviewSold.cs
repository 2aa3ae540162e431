/*
 * A details view of the shared sold list, with a hidden ID column, barcode and sale date. Widths
 * come from the registry in InitializeComponent and go back there in Dispose. The SOLD key must
 * exist, because it is opened without a null check. A header click sorts the caller's list in
 * place and rebuilds the rows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using OpenNETCF.Win32;

namespace GALSAREX
{
    /// <summary>
    /// Lists sold articles; column widths persist under HKCU\SOFTWARE\GALSAREX_SOFT\UI\SOLD.
    /// </summary>
    public class OverviewSold : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader ID;
        private System.Windows.Forms.ColumnHeader BarCode;
        private System.Windows.Forms.ColumnHeader Datum;
        /// <summary>
        /// Held by reference; sorting here reorders the caller's list too.
        /// </summary>
        private ArrayList m_soldArticelList;

        public OverviewSold(ArrayList soldArticelList)
        {
            m_soldArticelList = soldArticelList;
            InitializeComponent();
            this.fillListView();
        }

        protected override void Dispose( bool disposing )
        {
            RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;
            // Two widths are saved as strings; the hidden ID column is reset to 0 on each open.
            rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI\\SOLD",true);
            rKeySub.SetValue("BarCodeWidth", Convert.ToString(this.BarCode.Width));
            rKeySub.SetValue("DatumWidth", Convert.ToString(this.Datum.Width));
            rKeySub.Close();
            base.Dispose( disposing );
        }

		/// <summary>
		/// The columns ID, BarCode, Datum line up with the item's own Text and the two SubItems
		/// added in fillListView.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.ID = new System.Windows.Forms.ColumnHeader();
			this.BarCode = new System.Windows.Forms.ColumnHeader();
			this.Datum = new System.Windows.Forms.ColumnHeader();
            // 
            // listView1
            // 
            this.listView1.Columns.Add(this.ID);
            this.listView1.Columns.Add(this.BarCode);
            this.listView1.Columns.Add(this.Datum);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Size = new System.Drawing.Size(216, 176);
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClick);
            RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;
            rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI\\SOLD",true);
            this.ID.Text="";
            this.ID.Width = 0;
            this.BarCode.Text="BarCode";
            this.BarCode.Width = Convert.ToInt32(rKeySub.GetValue("BarCodeWidth").ToString());
            this.Datum.Text="Datum";
            this.Datum.Width = Convert.ToInt32(rKeySub.GetValue("DatumWidth"));
            rKeySub.Close();
            //
            // OverviewSold
            // 
            this.ClientSize = new System.Drawing.Size(234, 272);
			this.Controls.Add(this.listView1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "OverviewSold";
		}

        //Fill List
        private void fillListView()
        {
            ListViewItem myItem;

            foreach (sold item in this.m_soldArticelList)
            {
                myItem = new ListViewItem();
                myItem.SubItems.Add(item.BarCode);
                // The sale date is shown in the device culture's default format.
                myItem.SubItems.Add(item.SoldDate.ToString());
                this.listView1.Items.Add(myItem);
            }
            this.listView1.Refresh();
        }
        //Sortieren
        private void ColumnClick(Object o, ColumnClickEventArgs e)
        {
            // The backing list is sorted and the view is rebuilt, so row order follows list order.
            this.m_soldArticelList.Sort(new ListViewItemComparer(e.Column));
            this.listView1.Items.Clear();
            this.fillListView();
        }
        //Sort
        private class ListViewItemComparer : IComparer
        {
            /// <summary>
            /// col: 1 barcode, 2 sale date with the earliest first. Column 0 makes every pair
            /// compare equal.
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
                    return String.Compare(((sold)x).BarCode, ((sold)y).BarCode);
                }
                //SoldDate
                if (col == 2)
                {
                    return DateTime.Compare(((sold)x).SoldDate, ((sold)y).SoldDate);
                }
                return 0;
            }
        }
   }
}
