// Plain stand-in for Telerik Reporting, written for Klex from its callers; it renders nothing.
using System.Collections.Generic;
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

    public class ReportProcessor
    {
        // Nothing can be rendered, so every result reports an error and holds no bytes.
        public RenderingResult RenderReport(string format, ReportSource reportSource, System.Collections.Hashtable deviceInfo)
        {
            return new RenderingResult { HasErrors = true, DocumentBytes = new byte[0] };
        }
    }
}
