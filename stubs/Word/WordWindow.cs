// Stand-in for Word 2013's window with the VSTO runtime: `mono Word.exe ADDIN.dll DOC.txt` opens
// DOC.txt (a paragraph a line), loads the add-in as VSTO does and shows the ribbon's tabs over a
// list of the document's paragraphs and pictures; choosing a line selects it. On close it
// raises Shutdown and writes DOC.txt.out (paragraphs, content controls with their pictures
// saved beside, protection).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;

namespace WordHost
{
    public class WordWindow : Form, IRibbonUI, IServiceProvider
    {
        public readonly Microsoft.Office.Interop.Word.Application Application = new Microsoft.Office.Interop.Word.Application();
        private readonly string path;
        private readonly Document doc = new Document();
        private readonly AddInBase addIn;
        private readonly TabControl tabs = new TabControl();
        private readonly ListBox list = new ListBox();
        private readonly List<Selection> lines = new List<Selection>();
        private bool listing;

        [STAThread]
        private static void Main(string[] args)
        {
            System.Windows.Forms.Application.Run(new WordWindow(Assembly.LoadFrom(args[0]), args[1]));
        }

        public WordWindow(Assembly addInAssembly, string path)
        {
            this.path = path;
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                doc.Paragraphs.Add(new Paragraph(doc, line));
            }
            if (doc.Paragraphs.Count == 0)
            {
                doc.Paragraphs.Add(new Paragraph(doc, ""));
            }
            Application.ActiveDocument = doc;
            Application.Select(new Selection(doc.Paragraphs[0].Range, WdSelectionType.wdSelectionIP));
            doc.Changed += ShowDocument;
            // Points Word's App Paths registry entry at this program; on a system with Word
            // installed, that entry names Word's own executable.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe").SetValue("", typeof(WordWindow).Assembly.Location);

            Text = Path.GetFileName(path) + " - Word";
            Size = new System.Drawing.Size(640, 480);
            tabs.Dock = DockStyle.Top;
            tabs.Height = 90;
            tabs.TabPages.Add("Home", "Home");
            list.Dock = DockStyle.Fill;
            list.SelectedIndexChanged += list_SelectedIndexChanged;
            Controls.Add(list);
            Controls.Add(tabs);
            ShowDocument();

            // As VSTO loads an add-in: the add-in, its ribbons, Startup, then each ribbon's Load.
            Type[] types = addInAssembly.GetTypes();
            addIn = (AddInBase)Activator.CreateInstance(types.Single(t => t.IsSubclassOf(typeof(AddInBase))), new Microsoft.Office.Tools.Word.ApplicationFactory(), this);
            addIn.RunInitialize();
            List<RibbonBase> ribbons = types.Where(t => t.IsSubclassOf(typeof(RibbonBase))).Select(t => (RibbonBase)Activator.CreateInstance(t)).ToList();
            addIn.RunFinishInitialization();
            foreach (RibbonBase ribbon in ribbons)
            {
                foreach (RibbonTab tab in ribbon.Tabs)
                {
                    TabPage page = new TabPage(tab.Label);
                    page.Name = tab.Name;
                    foreach (RibbonGroup group in tab.Groups)
                    {
                        GroupBox box = new GroupBox();
                        box.Text = group.Label;
                        box.Dock = DockStyle.Left;
                        box.Width = 10 + 80 * group.Items.Count;
                        foreach (RibbonButton button in group.Items.OfType<RibbonButton>())
                        {
                            Button b = new Button();
                            b.Text = button.Label;
                            b.SetBounds(10 + 80 * box.Controls.Count, 20, 75, 30);
                            b.Click += delegate { button.OnClick(); };
                            box.Controls.Add(b);
                        }
                        page.Controls.Add(box);
                    }
                    tabs.TabPages.Add(page);
                }
                ribbon.OnLoad(this);
            }
        }

        public void ActivateTab(string ControlID)
        {
            tabs.SelectedTab = tabs.TabPages[ControlID];
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(Microsoft.Office.Interop.Word.Application) ? Application : null;
        }

        private void ShowDocument()
        {
            listing = true;
            list.Items.Clear();
            lines.Clear();
            foreach (Paragraph paragraph in doc.Paragraphs)
            {
                list.Items.Add(paragraph.text);
                lines.Add(new Selection(paragraph.Range, WdSelectionType.wdSelectionIP));
                foreach (InlineShape shape in paragraph.shapes)
                {
                    list.Items.Add("    [picture]");
                    lines.Add(new Selection(new Range(paragraph, shape.control), WdSelectionType.wdSelectionInlineShape));
                }
            }
            listing = false;
        }

        /// <summary>
        /// Word raises WindowSelectionChange whenever the selection changes; this window raises it
        /// only when a line of the list is chosen, by the user or by code, and not while
        /// ShowDocument refills the list.
        /// </summary>
        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!listing && list.SelectedIndex >= 0)
            {
                Application.Select(lines[list.SelectedIndex]);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            addIn.RunShutdown();
            List<string> output = doc.Paragraphs.Select(p => "paragraph: " + p.Range.Text.TrimEnd('\r')).ToList();
            int pictures = 0;
            foreach (ContentControl control in doc.ContentControls)
            {
                string picture = "";
                if (control.picture != null)
                {
                    picture = path + ".out." + (++pictures) + control.picture.extension;
                    File.WriteAllBytes(picture, control.picture.data);
                }
                output.Add("content control: " + control.Type + " tag: " + control.Tag + " title: " + control.Title + " picture: " + picture);
            }
            output.Add("protection: " + doc.ProtectionType);
            File.WriteAllLines(path + ".out", output);
            base.OnFormClosed(e);
        }
    }
}
