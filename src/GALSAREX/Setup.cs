/*
 * A dialog with no control box that takes a license text. On Ok it writes the license under the
 * SYSTEM key, creating that key on first run together with a default Directory. If the UI key is
 * missing, it creates the LAGER, SOLD and ORDER subkeys with the default column widths the
 * overview forms read. The caller gets the entered text through GetLicense.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using OpenNETCF.Win32;

namespace GALSAREX
{
    public class Setup : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;

        public Setup()
        {
            InitializeComponent();
            this.textBox1.Focus();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(8, 40);
            this.textBox1.Size = new System.Drawing.Size(216, 20);
            this.textBox1.Text = "";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Size = new System.Drawing.Size(216, 20);
            this.label1.Text = "Lizenz";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(144, 80);
            this.button1.Size = new System.Drawing.Size(80, 32);
            this.button1.Text = "Ok";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Setup
            // 
            this.ClientSize = new System.Drawing.Size(234, 124);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Setup";
			this.ControlBox = false;
        }

        private void button1_Click( object sender, EventArgs e )
        {
            // An empty license writes nothing to the registry and just closes the form.
            if (textBox1.Text.Length > 0)
            {
                string m_license = textBox1.Text;
                String directory = ".\\PGM";
                RegistryKey rKeySub,rKeyBase = Registry.CurrentUser;

                rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\SYSTEM",true);
                // On first run the key is created and Directory is set. Later runs overwrite only
                // License, so an existing Directory is kept.
                if (rKeySub == null)
                {
                    rKeySub = rKeyBase.CreateSubKey("SOFTWARE\\GALSAREX_SOFT\\SYSTEM");
                    rKeySub.SetValue("License", m_license);
                    rKeySub.SetValue("Directory", directory);
                }
                else
                {
                    rKeySub.SetValue("License", m_license);
                }
                rKeySub = rKeyBase.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\UI",true);
                // Defaults are written only when the whole UI key is missing; a UI key that lacks
                // one of its subkeys is left as it is.
                if (rKeySub == null)
                {
                    rKeySub = rKeyBase.CreateSubKey("SOFTWARE\\GALSAREX_SOFT\\UI");
                    RegistryKey tempRKey = rKeySub.CreateSubKey("LAGER");
                    // These widths are stored as integers, and the overview forms later write them
                    // back as strings. Both forms are read through Convert.ToInt32.
                    tempRKey.SetValue("BarCodeWidth", 105);
                    tempRKey.SetValue("CountWidth", 60);
                    tempRKey.SetValue("PlaceWidth", 73);
                    tempRKey.SetValue("DescWidth", 105);
                    tempRKey = rKeySub.CreateSubKey("SOLD");
                    tempRKey.SetValue("BarCodeWidth", 105);
                    tempRKey.SetValue("DatumWidth", 73);
                    tempRKey = rKeySub.CreateSubKey("ORDER");
                    tempRKey.SetValue("BarCodeWidth", 105);
                    tempRKey.SetValue("DatumWidth", 73);
                    tempRKey.SetValue("CountWidth", 60);
                }
            }
            this.Close();
        }

        /// <summary>
        /// Returns whatever is in the text box, including an empty string when nothing was written.
        /// </summary>
        public string GetLicense()
        {
            return textBox1.Text;
        }
    }
}
