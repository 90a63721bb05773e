/*
 * Ribbon code for the add-in. Once loaded, it switches to the tab1 tab whenever an inline shape is
 * selected in Word. Its buttons open the signature dialog, handing it this ribbon, or the about
 * box. Two helpers hash the active document's paragraph text and rewrite the hash stored in the
 * titles of signature picture controls.
 */
using System;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Interop.Word;
using WORD2013.Properties;



namespace WORD2013
{
    public partial class Ribbon1 : RibbonBase
    {
        private string digestTmp;
        private System.ComponentModel.IContainer components = null;
        internal RibbonGroup group1;
        internal RibbonButton button1;
        internal RibbonButton button2;
        internal RibbonSeparator separator1;
        internal RibbonButton button3;
        internal RibbonButton button4;

        public Ribbon1()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Concatenates every paragraph's Range.Text, encodes it as UTF-16 and takes its MD5. The
        /// 16 hash bytes are then read back as UTF-16, giving an 8-character string that is stored
        /// and compared as text, not hex.
        /// </summary>
        private String GetDocDigest()
        {
            Microsoft.Office.Interop.Word.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            string data = "";
            Paragraphs paras = doc.Paragraphs;
            foreach (Paragraph p in paras)
            {
                data += p.Range.Text;
            }
            System.Security.Cryptography.MD5CryptoServiceProvider md5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] toData = System.Text.Encoding.Unicode.GetBytes(data);
            byte[] hashedData = md5Hasher.ComputeHash(toData);
            return System.Text.Encoding.Unicode.GetString(hashedData);
        }
        /// <summary>
        /// Signature control titles have the form digest + the 10-character separator + a tail that
        /// is a timestamp or empty. Only controls whose digest part equals digestTmp get dig
        /// written in its place, and the tail is kept.
        /// </summary>
        private void update_all_digest(string dig, Microsoft.Office.Tools.Word.Document doc)
        {
            Microsoft.Office.Interop.Word.ContentControls controls = doc.ContentControls;
            foreach (Microsoft.Office.Interop.Word.ContentControl c in controls)
            {
                if (c.Type == WdContentControlType.wdContentControlPicture)
                {
                    if (c.Tag != null && c.Tag == "sign")//sgin tag
                    {
                        // The +10 skips the separator. Example: title "D" + separator + "T" has
                        // length 12, so dig_tm is "T" and dig_real is the first 12 - 10 - 1 = 1
                        // characters, "D". Titles must contain the separator, otherwise the
                        // computed length goes negative and Substring throws.
                        int index_tm = c.Title.IndexOf("!@#$%^&*()");
                        string dig_tm = c.Title.Substring(index_tm + 10);
                        string dig_real = c.Title.Substring(0, c.Title.Length - 10 - dig_tm.Length);
                        if (digestTmp == dig_real)
                        {
                            c.Title = dig + "!@#$%^&*()" + dig_tm;
                        }
                    }
                }
            }            
        }

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            // Subscribing on ribbon load makes App_WindowSelectionChange run for every selection
            // change in Word from then on.
            Globals.ThisAddIn.Application.WindowSelectionChange += new ApplicationEvents4_WindowSelectionChangeEventHandler(App_WindowSelectionChange);
        }

        private void App_WindowSelectionChange(Microsoft.Office.Interop.Word.Selection Sel)
        {
            try
            {
                // Selecting an inline shape, such as an inserted signature picture, brings the
                // ribbon tab with id tab1 to the front.
                if (Sel.Type == Microsoft.Office.Interop.Word.WdSelectionType.wdSelectionInlineShape)
                {
                    this.RibbonUI.ActivateTab("tab1");
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }
        private void button1_Click(object sender, RibbonControlEventArgs e)
        {
            // The dialog gets a reference to this ribbon and is shown modally, so this handler
            // returns only after it closes.
            uSign f = new uSign();
            f.ribbon = this;
            f.ShowDialog();
        }

        private void button2_Click(object sender, RibbonControlEventArgs e)
        {
            AboutForm f = new AboutForm();
            f.ShowDialog();
        }
    }

}
