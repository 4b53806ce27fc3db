// Stand-in for DevExpress printing (DevExpress.XtraPrinting): a link that turns its component (a
// rich edit control, or any control) into a document of text pages, shown in a preview window.
using System;
using System.Collections.Generic;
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
            // Only the component's Text is taken, as plain lines. Rich text loses its formatting,
            // long lines are not wrapped, and nothing else of a control is printed. DevExpress
            // renders the component itself.
            System.Document.Text = Component is Control control ? control.Text : Convert.ToString(Component);
        }

        public void ShowPreviewDialog() { ShowPreviewDialog(null); }

        /// <summary>Shows the document's pages, drawn here: Mono's print preview asks for an installed printer.</summary>
        public void ShowPreviewDialog(IWin32Window owner)
        {
            using (Preview.PrintPreviewFormEx dialog = new Preview.PrintPreviewFormEx(CreatePages()) { Text = System.Document.Name })
                dialog.ShowDialog(owner);
        }

        /// <summary>The document's lines on pages of the paper (a pixel a hundredth of an inch), inside margins of an inch.</summary>
        private List<Image> CreatePages()
        {
            string[] lines = System.Document.Text.Replace("\r\n", "\n").Split('\n');
            // PaperKind is not read. Pages are always letter size, turned for Landscape, whatever
            // paper is set.
            Size paper = Landscape ? new Size(1100, 850) : new Size(850, 1100);
            List<Image> pages = new List<Image>();
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
                for (int next = 0; next < lines.Length;)
                {
                    Bitmap page = new Bitmap(paper.Width, paper.Height);
                    page.SetResolution(100, 100);
                    using (Graphics graphics = Graphics.FromImage(page))
                    {
                        graphics.Clear(Color.White);
                        float height = font.GetHeight(graphics);
                        for (float y = 100; next < lines.Length && y + height <= paper.Height - 100; y += height)
                            graphics.DrawString(lines[next++].Replace("\t", "    "), font, Brushes.Black, 100, y);
                    }
                    pages.Add(page);
                }
            return pages;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraPrinting.Preview
{
    /// <summary>The preview window: a document's pages, one under the other; Escape closes it.</summary>
    public class PrintPreviewFormEx : Form
    {
        public PrintPreviewFormEx(IList<Image> pages)
        {
            Pages = pages;
            Size = new Size(900, 700);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = SystemColors.AppWorkspace };
            foreach (Image page in pages)
                panel.Controls.Add(new PictureBox { Image = page, Size = page.Size, BorderStyle = BorderStyle.FixedSingle });
            Controls.Add(panel);
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
        }

        public IList<Image> Pages { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (Image page in Pages)
                    page.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraPrintingLinks
{
    /// <summary>A link that prints several links one after the other.</summary>
    public class CompositeLink : XtraPrinting.PrintableComponentLink
    {
    }
}
