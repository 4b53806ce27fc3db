// Stand-in for DevExpress printing (DevExpress.XtraPrinting): a link that turns its component (a
// rich edit control, or any control) into a document of text pages, shown in a PrintPreviewDialog.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem : Component, ISupportInitialize
    {
        public PrintingSystem() { }
        public PrintingSystem(IContainer container) { container?.Add(this); }

        public PrintingDocument Document { get; } = new PrintingDocument();
        public LinkCollection Links { get; } = new LinkCollection();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LinkCollection : System.Collections.Generic.List<PrintableComponentLink>
    {
        public void AddRange(object[] links)
        {
            foreach (object link in links)
                Add((PrintableComponentLink)link);
        }
    }

    public class PrintingDocument
    {
        public string Name { get; set; } = "Document";
        internal string Text { get; set; } = string.Empty;
    }

    public class PrintableComponentLink : Component, ISupportInitialize
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(IContainer container) { container?.Add(this); }

        public object Component { get; set; }
        public PrintingSystem PrintingSystem { get; set; }
        public PrintingSystem PrintingSystemBase { get; set; }
        public Utils.ImageCollection ImageCollection { get; } = new Utils.ImageCollection();
        public bool Landscape { get; set; }
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;

        private PrintingSystem System
        {
            get { return PrintingSystem ?? (PrintingSystem = new PrintingSystem()); }
        }

        /// <summary>Takes the component's text as the document.</summary>
        public void CreateDocument()
        {
            System.Document.Text = Component is Control control ? control.Text : Convert.ToString(Component);
        }

        public void ShowPreviewDialog() { ShowPreviewDialog(null); }

        public void ShowPreviewDialog(IWin32Window owner)
        {
            string[] lines = System.Document.Text.Replace("\r\n", "\n").Split('\n');
            int next = 0;
            using (PrintDocument document = new PrintDocument { DocumentName = System.Document.Name })
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document, Text = System.Document.Name, Width = 800, Height = 600 })
            {
                document.DefaultPageSettings.Landscape = Landscape;
                document.BeginPrint += (s, e) => next = 0;
                document.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top;
                    float height = font.GetHeight(e.Graphics);
                    while (next < lines.Length && y + height <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++].Replace("\t", "    "), font, Brushes.Black, e.MarginBounds.Left, y);
                        y += height;
                    }
                    e.HasMorePages = next < lines.Length;
                };
                dialog.ShowDialog(owner);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraPrintingLinks
{
    /// <summary>A link that prints several links one after the other.</summary>
    public class CompositeLink : XtraPrinting.PrintableComponentLink
    {
    }
}
