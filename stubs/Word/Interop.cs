// Stand-in for the Word 2013 object model (Microsoft.Office.Interop.Word) and Office's ribbon
// interface (Microsoft.Office.Core): only the members the add-in calls, with Word's names.
// A document is a list of paragraphs; inline pictures stand at their paragraph's end.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Core
{
    public interface IRibbonUI
    {
        void ActivateTab(string ControlID);
    }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdSelectionType
    {
        wdSelectionIP = 1,
        wdSelectionInlineShape = 7
    }

    public enum WdContentControlType
    {
        wdContentControlRichText = 0,
        wdContentControlPicture = 2
    }

    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyReading = 3
    }

    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

    public class Application
    {
        public Document ActiveDocument { get; internal set; }
        public Selection Selection { get; internal set; }
        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

        internal void Select(Selection selection)
        {
            Selection = selection;
            if (WindowSelectionChange != null)
            {
                WindowSelectionChange(selection);
            }
        }
    }

    public class Selection
    {
        internal Selection(Range range, WdSelectionType type)
        {
            Range = range;
            Type = type;
        }

        public Range Range { get; private set; }
        public WdSelectionType Type { get; private set; }
    }

    public class Document
    {
        internal event Action Changed;

        public Paragraphs Paragraphs { get; } = new Paragraphs();
        public ContentControls ContentControls { get; } = new ContentControls();
        public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;

        /// <summary>
        /// This stub only records the protection type and ignores the password and other arguments,
        /// unlike Word, which keeps the password needed to unprotect the document.
        /// </summary>
        public void Protect(WdProtectionType Type, object NoReset = null, object Password = null, object UseIRM = null, object EnforceStyleLock = null)
        {
            ProtectionType = Type;
        }

        internal void OnChanged()
        {
            if (Changed != null)
            {
                Changed();
            }
        }
    }

    /// <summary>
    /// Zero-based here because it is a List; Word's Paragraphs collection is one-based, so Word's
    /// Paragraphs[1] is Paragraphs[0] in this stub.
    /// </summary>
    public class Paragraphs : List<Paragraph>
    {
    }

    public class Paragraph
    {
        internal readonly Document document;
        internal string text;
        internal readonly List<InlineShape> shapes = new List<InlineShape>();

        internal Paragraph(Document document, string text)
        {
            this.document = document;
            this.text = text;
        }

        public Range Range
        {
            get { return new Range(this, null); }
        }
    }

    // A paragraph's range, or a content control's range inside it.
    public class Range
    {
        internal readonly Paragraph paragraph;
        internal readonly ContentControl control;

        internal Range(Paragraph paragraph, ContentControl control)
        {
            this.paragraph = paragraph;
            this.control = control;
        }

        // An inline picture reads as "/", as in Word; a paragraph ends with "\r".
        public string Text
        {
            get
            {
                if (control != null)
                {
                    return control.picture != null ? "/" : "";
                }
                return paragraph.text + new string('/', paragraph.shapes.Count) + "\r";
            }
            set
            {
                paragraph.text = value;
                paragraph.document.OnChanged();
            }
        }

        public InlineShapes InlineShapes
        {
            get { return new InlineShapes(this); }
        }
    }

    public class InlineShapes
    {
        private readonly Range range;

        internal InlineShapes(Range range)
        {
            this.range = range;
        }

        // The picture is embedded: its file may go once it is added.
        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            InlineShape shape = new InlineShape(File.ReadAllBytes(FileName), Path.GetExtension(FileName), range.control);
            range.paragraph.shapes.Add(shape);
            if (range.control != null)
            {
                range.control.picture = shape;
            }
            range.paragraph.document.OnChanged();
            return shape;
        }
    }

    public class InlineShape
    {
        internal readonly byte[] data;
        internal readonly string extension;
        internal readonly ContentControl control;

        internal InlineShape(byte[] data, string extension, ContentControl control)
        {
            this.data = data;
            this.extension = extension;
            this.control = control;
        }
    }

    public class ContentControls : List<ContentControl>
    {
        public ContentControl Add(WdContentControlType Type, object Range)
        {
            ContentControl control = new ContentControl(Type);
            control.Range = new Range(((Range)Range).paragraph, control);
            Add(control);
            return control;
        }
    }

    public class ContentControl
    {
        internal InlineShape picture;

        internal ContentControl(WdContentControlType type)
        {
            Type = type;
        }

        public WdContentControlType Type { get; private set; }
        public Range Range { get; internal set; }
        public string Tag { get; set; }
        public string Title { get; set; }
    }
}
