/*
 * A form for taking stock counts that edits the caller's lager list in place. Typing a barcode
 * into textBox1 fills textBox2 with that barcode's stored count, or "0" if the barcode is not
 * stored. Saving checks that the count is a whole number. It then sets that count on the matching
 * entries, or appends a new entry, and clears both fields for the next barcode.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace GALSAREX
{
    public class Inverntur : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// The list is held by reference, so counts set and entries added here show up in the
        /// caller's list after the form closes.
        /// </summary>
        private System.Collections.ArrayList m_storedList;

        public Inverntur(System.Collections.ArrayList storedList, System.Collections.ArrayList orderdList, System.Collections.ArrayList soldList)
        {
            m_storedList = storedList;

            InitializeComponent();
            // Focus starts on the barcode field so the first input goes there.
            this.textBox1.Focus();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

		private void InitializeComponent()
		{
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.button2.Location = new System.Drawing.Point(112, 152);
			this.button2.Size = new System.Drawing.Size(80, 32);
			this.button2.Text = "Abbruch";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.button2.BackColor = Color.FromArgb(255,80,80);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(8, 152);
			this.button1.Size = new System.Drawing.Size(80, 32);
			this.button1.Text = "Speichern";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.button1.BackColor = Color.FromArgb(140,225,60);
			// 
			// textBox2
			// 
			this.textBox2.AcceptsReturn = true;
			this.textBox2.AcceptsTab = true;
			this.textBox2.Location = new System.Drawing.Point(8, 112);
			this.textBox2.Size = new System.Drawing.Size(184, 20);
			this.textBox2.Text = "";
			// 
			// textBox1
			// 
			this.textBox1.AcceptsReturn = true;
			this.textBox1.AcceptsTab = true;
			this.textBox1.Location = new System.Drawing.Point(8, 48);
			this.textBox1.Size = new System.Drawing.Size(184, 20);
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(8, 80);
			this.label4.Size = new System.Drawing.Size(184, 20);
			this.label4.Text = "Anzahl:";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(8, 14);
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.Text = "Barcode:";
			// 
			// Inverntur
			// 
			this.ClientSize = new System.Drawing.Size(234, 192);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Text = "Inverntur";
		}

        private void button1_Click( object sender, EventArgs e )
        {
            bool found = false;

            // With an empty barcode nothing is saved, but both fields are still cleared below.
            if (textBox1.Text.Length > 0)
            {
                // A count that is no whole number saves nothing; both fields stay for correcting.
                int count;
                if (!Int32.TryParse(textBox2.Text, out count))
                {
                    MessageBox.Show("Anzahl ist keine ganze Zahl.", "Inverntur");
                    textBox2.Focus();
                    return;
                }
                //Update item
                foreach(lager item in m_storedList)
                {
                    // Every entry with this barcode gets the new count, not just the first one;
                    // found then stops a duplicate from being appended.
                    if (item.BarCode == textBox1.Text)
                    {
                        //Stored 
                        item.Count = count;
                        found = true;
                    }
                }
                //new item with stored len
                if (!found)
                {
                    // A new entry gets only a barcode and a count; Place and Description keep the
                    // empty strings set by the lager constructor.
                    lager item = new lager();
                    item.BarCode = textBox1.Text;
                    item.Count = count;
                    m_storedList.Add(item);
                }
            }
            // Clearing textBox1 raises TextChanged, but the handler does nothing on empty text, so
            // textBox2 is cleared by the next line.
            textBox1.Text = "";
            textBox2.Text = "";
            textBox1.Focus();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
            if (textBox1.Text.Length > 0)
            {
                // The count is reset to "0" first so an unknown barcode shows zero. If several
                // entries share the barcode, the last match's count is the one shown.
                textBox2.Text = "0";
                foreach(lager item in m_storedList)
                {
                    if (item.BarCode == textBox1.Text)
                    {
                        //Stored 
                        textBox2.Text = Convert.ToString(item.Count);
                    }
                }
            }
        }
    }
}
