/*
 * xUnit tests that drive the add-in end to end through WordHost.WordWindow. Each test instance
 * writes a document and a pad input file to a fresh temporary folder, sets USIGN300_INPUT to that
 * file and opens the window. Dispose closes the window, which writes doc.txt.out, and then deletes
 * the folder. RunDialog starts a timer before clicking a ribbon button, so the test can act on the
 * dialog while the click has not yet returned. SignPoints reads the uSign dialog's private
 * signPoints field by reflection, and Digest recomputes the hash that the tests expect at the
 * start of each signature control's title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using WordHost;
using Xunit;

namespace WORD2013.Tests
{
    // Each test opens Word's stand-in with the add-in on a three-paragraph document and a pad
    // file of two strokes, and works it through the window and the add-in's dialogs.
    public class AddInTests : IDisposable
    {
        /// <summary>
        /// Six "X Y" lines; the tests expect the dialog to receive all six as points, in this
        /// order, including the "-1 -1" lines.
        /// </summary>
        private static readonly string[] strokes = { "100 100", "500 600", "-1 -1", "800 200", "200 900", "-1 -1" };
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own random folder and no
        /// files are shared.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly WordWindow word;

        public AddInTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "doc.txt"), new[] { "One.", "Two.", "Three." });
            File.WriteAllLines(Path.Combine(dir, "pad.txt"), strokes);
            // Environment variables are process-wide and must be set before the window loads the
            // add-in; one test later sets this to a file that does not exist.
            Environment.SetEnvironmentVariable("USIGN300_INPUT", Path.Combine(dir, "pad.txt"));
            word = new WordWindow(typeof(ThisAddIn).Assembly, Path.Combine(dir, "doc.txt"));
            // Show returns at once and leaves the window open for the test to drive.
            word.Show();
        }

        public void Dispose()
        {
            // Closing raises the add-in's Shutdown and writes doc.txt.out, which
            // SignPutsTheSignatureIntoTheDocument reads after closing the window itself.
            word.Close();
            Directory.Delete(dir, true);
        }

        private Document Doc
        {
            get { return word.Application.ActiveDocument; }
        }

        private TabControl Tabs
        {
            get { return word.Controls.OfType<TabControl>().Single(); }
        }

        /// <summary>
        /// A direct child of root whose Text matches wins; otherwise the search continues
        /// depth-first through the children in order. It returns null when no control has that
        /// text.
        /// </summary>
        private static T Find<T>(Control root, string text) where T : Control
        {
            return root.Controls.OfType<T>().FirstOrDefault(c => c.Text == text)
                ?? root.Controls.Cast<Control>().Select(c => Find<T>(c, text)).FirstOrDefault(c => c != null);
        }

        private static List<Point> SignPoints(Form dialog)
        {
            // The field is looked up by name, so renaming signPoints in uSign breaks these tests;
            // passing a form that is not a uSign makes GetValue throw.
            return (List<Point>)typeof(uSign).GetField("signPoints", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        private static string Digest(Document doc)
        {
            // Range.Text turns pictures into "/" and adds each paragraph's "\r", so after signing
            // the text is "One./\rTwo.\rThree.\r" and the digest changes.
            string text = string.Concat(doc.Paragraphs.Select(p => p.Range.Text));
            // The 16 MD5 bytes of the UTF-16 text are decoded back as UTF-16, giving a short
            // string that may not be printable; the tests only compare it with titles.
            return Encoding.Unicode.GetString(MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(text)));
        }

        // Clicks the add-in's ribbon button; while its dialog is open, each tick hands the
        // newest open dialog to step, until the dialog closes (or 10 s pass).
        private void RunDialog(string button, Action<Form> step)
        {
            // Deadline for the whole dialog: once it passes, the next tick closes the dialog, so
            // the click returns and the assertion below fails.
            DateTime end = DateTime.Now.AddSeconds(10);
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Any visible form other than the window counts, so a form shown instead of the
                // uSign dialog is also handed to step.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f != word && f.Visible);
                if (dialog != null)
                {
                    if (DateTime.Now > end)
                    {
                        dialog.Close();
                    }
                    else
                    {
                        step(dialog);
                    }
                }
            };
            timer.Start();
            // The add-in's tab page takes its Name from the ribbon tab's Name, tab1, and not from
            // its label.
            Tabs.SelectedTab = Tabs.TabPages["tab1"];
            Find<Button>(Tabs.SelectedTab, button).PerformClick();
            // Reached only after the click has returned, once the dialog is gone.
            timer.Stop();
            Assert.True(DateTime.Now < end, "the dialog was still open after 10 s");
        }

        // Signs with the pad's strokes once they have all arrived.
        private void SignDocument(bool lockDoc)
        {
            RunDialog("Sign", dialog =>
            {
                // Until every pad line has arrived, the tick does nothing and the next tick checks
                // again.
                if (SignPoints(dialog).Count == strokes.Length)
                {
                    Find<CheckBox>(dialog, "Lock Doc").Checked = lockDoc;
                    Find<Button>(dialog, "Sign").PerformClick();
                }
            });
        }

        [Fact]
        public void WordLoadsTheAddInWithItsTab()
        {
            TabPage tab = Tabs.TabPages["tab1"];
            // The host's own Home page comes first, and the add-in adds exactly one tab, labelled
            // uSign.
            Assert.Equal(new[] { "Home", "uSign" }, Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.NotNull(Find<Button>(tab, "Sign"));
            Assert.NotNull(Find<Button>(tab, "About"));
        }

        [Fact]
        public void AboutShowsTheAddInAndClosesOnOK()
        {
            List<string> shown = new List<string>();
            RunDialog("About", dialog =>
            {
                shown.AddRange(dialog.Controls.OfType<Label>().Select(l => l.Text));
                Find<Button>(dialog, "OK").PerformClick();
            });
            Assert.Contains("uSign for Word 2013", shown);
            // This is the add-in assembly's version as AboutForm reads it.
            Assert.Contains("Version 1.0.0.0", shown);
        }

        [Fact]
        public void SelectingAPictureBringsTheTabForward()
        {
            string picture = Path.Combine(dir, "picture.png");
            // The picture is added to the first paragraph, so the list reads One., [picture],
            // Two., Three.; index 1 is the picture line and index 2 is text.
            new Bitmap(8, 8).Save(picture);
            Doc.Paragraphs[0].Range.InlineShapes.AddPicture(picture);
            ListBox lines = word.Controls.OfType<ListBox>().Single();
            Tabs.SelectedIndex = 0;

            // Choosing a text line leaves the Home tab selected, while choosing the picture line
            // brings tab1 forward.
            lines.SelectedIndex = 2;
            Assert.Equal("Home", Tabs.SelectedTab.Name);
            lines.SelectedIndex = 1;
            Assert.Equal("tab1", Tabs.SelectedTab.Name);
        }

        [Fact]
        public void WithNoPadTheDialogTellsSoAndCloses()
        {
            // With an input file that does not exist, the test expects exactly one form, not a
            // uSign, closes it, and checks that no content control was added.
            Environment.SetEnvironmentVariable("USIGN300_INPUT", Path.Combine(dir, "none.txt"));
            List<Form> shown = new List<Form>();
            RunDialog("Sign", dialog =>
            {
                shown.Add(dialog);
                dialog.Close();
            });
            Assert.False(shown.Single() is uSign);
            Assert.Empty(Doc.ContentControls);
        }

        [Fact]
        public void TheDialogReceivesThePadsStrokes()
        {
            List<Point> points = null;
            bool thinInk = false;
            RunDialog("Sign", dialog =>
            {
                if (SignPoints(dialog).Count == strokes.Length)
                {
                    points = new List<Point>(SignPoints(dialog));
                    // Checks that a combo box shows the text "2 pixs" while the dialog holds the
                    // strokes.
                    thinInk = Find<ComboBox>(dialog, "2 pixs") != null;
                    dialog.Close();
                }
            });
            Assert.Equal(strokes, points.Select(p => p.X + " " + p.Y));
            Assert.True(thinInk);
        }

        [Fact]
        public void ClearEmptiesTheStrokes()
        {
            int left = -1;
            RunDialog("Sign", dialog =>
            {
                if (SignPoints(dialog).Count == strokes.Length)
                {
                    Find<Button>(dialog, "Clear").PerformClick();
                    // Read right after the click, before another tick can add points.
                    left = SignPoints(dialog).Count;
                    dialog.Close();
                }
            });
            Assert.Equal(0, left);
        }

        [Fact]
        public void SignPutsTheSignatureIntoTheDocument()
        {
            SignDocument(true);

            ContentControl sign = Doc.ContentControls.Single();
            Assert.Equal(WdContentControlType.wdContentControlPicture, sign.Type);
            Assert.Equal("sign", sign.Tag);
            // The digest is taken after the picture was added, so the title is the hash of the
            // signed text followed by the fixed suffix "!@#$%^&*()".
            Assert.Equal(Digest(Doc) + "!@#$%^&*()", sign.Title);
            // The picture goes into the first paragraph and reads as "/" before its end mark.
            Assert.Equal("One./\r", Doc.Paragraphs[0].Range.Text);
            Assert.Equal(WdProtectionType.wdAllowOnlyReading, Doc.ProtectionType);
            // Closing saves the control's picture beside the document, numbered from 1, as
            // doc.txt.out.1.jpg.
            word.Close();
            using (Bitmap picture = new Bitmap(Path.Combine(dir, "doc.txt.out.1.jpg")))
            {
                // At least one pixel on the middle row has brightness under 0.5, which is taken to
                // mean ink was drawn.
                Assert.Contains(Enumerable.Range(0, picture.Width), x => picture.GetPixel(x, picture.Height / 2).GetBrightness() < 0.5);
            }
        }

        [Fact]
        public void SignaturesOnUnchangedTextMoveToTheNewDigest()
        {
            // Two signings of the same text leave both titles carrying the digest taken after both
            // pictures exist, so the second signing also updated the first title.
            SignDocument(false);
            SignDocument(false);
            string before = Digest(Doc);
            Assert.Equal(new[] { before, before }, Doc.ContentControls.Select(c => c.Title.Replace("!@#$%^&*()", "")));

            // After the text changes, the third signing gives only the new control the new digest,
            // and the two older titles keep the old one.
            Doc.Paragraphs[2].Range.Text = "Three, edited.";
            SignDocument(false);
            Assert.Equal(new[] { before, before, Digest(Doc) }, Doc.ContentControls.Select(c => c.Title.Replace("!@#$%^&*()", "")));
        }
    }
}
