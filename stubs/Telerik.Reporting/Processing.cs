// Plain stand-in for Telerik Reporting, written for Klex from its callers; its renderer makes a one-page PDF naming the report.
using System.Collections.Generic;
using System.Text;
using Telerik.Reporting.Drawing;
using Definition = Telerik.Reporting;

namespace Telerik.Reporting.Processing
{
    public interface IDataObject
    {
        object RawData { get; }
    }

    // A processing element mirrors its definition and, recursively, the definition's items.
    public class ProcessingElement
    {
        private readonly List<ProcessingElement> children = new List<ProcessingElement>();

        /// <summary>
        /// The tree is built from the definition alone, with no data bound: DataObject stays unset
        /// and detail sections are not repeated, unlike Telerik's processing, which creates
        /// processing elements for each data record.
        /// </summary>
        protected ProcessingElement(Definition.ReportItemBase definition)
        {
            this.ItemDefinition = definition;
            this.Visible = definition.Visible;
            if (definition is Definition.ReportItem item)
            {
                this.Top = item.Top;
                this.Height = item.Height;
            }
            else if (definition is Definition.ReportSectionBase section)
            {
                this.Height = section.Height;
            }

            foreach (var child in definition.Items)
            {
                this.children.Add(Create(child));
            }
        }

        public Definition.ReportItemBase ItemDefinition { get; }
        public IDataObject DataObject { get; set; }
        public bool Visible { get; set; }
        public Unit Top { get; set; }
        public Unit Height { get; set; }

        internal IEnumerable<ProcessingElement> Children => this.children;

        private static ProcessingElement Create(Definition.ReportItemBase definition)
        {
            switch (definition)
            {
                case Definition.Table table: return new Table(table);
                case Definition.Panel panel: return new Panel(panel);
                case Definition.TextBox textBox: return new TextBox(textBox);
                case Definition.PictureBox pictureBox: return new PictureBox(pictureBox);
                case Definition.DetailSection detail: return new DetailSection(detail);
                default: return new ProcessingElement(definition);
            }
        }
    }

    public class DetailSection : ProcessingElement
    {
        public DetailSection(Definition.DetailSection definition) : base(definition) { }
    }

    public class Panel : ProcessingElement
    {
        public Panel(Definition.Panel definition) : base(definition) { }
    }

    public class TextBox : ProcessingElement
    {
        public TextBox(Definition.TextBox definition) : base(definition) { }
    }

    public class PictureBox : ProcessingElement
    {
        public PictureBox(Definition.PictureBox definition) : base(definition) { }

        public System.Drawing.Image Image { get; set; }
    }

    public class Table : ProcessingElement
    {
        public Table(Definition.Table definition) : base(definition) { }

        public object DataSource { get; set; }
    }

    public static class ElementTreeHelper
    {
        // Looks among the direct children only; null when none has that definition name.
        public static ProcessingElement GetChildByName(ProcessingElement parent, string name)
        {
            foreach (var child in parent.Children)
            {
                if (child.ItemDefinition.Name == name)
                {
                    return child;
                }
            }

            return null;
        }
    }

    public class RenderingResult
    {
        public bool HasErrors { get; set; }
        public byte[] DocumentBytes { get; set; }
    }

    // The renderer stand-in: whatever the format, the document is a one-page PDF naming the report.
    public class ReportProcessor
    {
        /// <summary>
        /// The format and device info are ignored and HasErrors is always false, whereas Telerik
        /// renders the report with the rendering extension that format names.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, System.Collections.Hashtable deviceInfo)
        {
            var document = (reportSource as InstanceReportSource)?.ReportDocument;
            var name = (document as ReportBook)?.DocumentName ?? (document as Report)?.Name ?? document?.GetType().Name ?? "Report";
            return new RenderingResult { HasErrors = false, DocumentBytes = OnePagePdf(name) };
        }

        // An A4 page with the name in Helvetica; one byte a character, so the xref offsets are
        // the string's positions.
        private static byte[] OnePagePdf(string name)
        {
            var text = "BT /F1 16 Tf 56 770 Td (" + name.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }

            var xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }

            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding(1252).GetBytes(pdf.ToString());
        }
    }
}
