/*
 * Blank report page with a header line and a three-part footer: SmallAnimalsSwiss on the left,
 * Footer in the centre, and the page number on the right. The constructor applies the designer
 * layout and then sets PaperSize, which replaces the designer's margins, width and font size.
 * Footer and SmallAnimalsSwiss read and write the report parameters of the same names.
 */
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
namespace Wellatix.Klex.Reports.Catalog
{
    public partial class EmptyPage : KlexReport
    {
        public EmptyPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, since the setter resizes controls created there.
            PaperSize = new PaperSizeA4();

            Style.Font.Name = GetFontToUse();
        }

        /// <summary>
        /// Hiding the page-number box leaves its space empty; the centre box width does not change.
        /// </summary>
        public bool IsPageNrVisible
        {
            get
            {
                return this.bottomRightFooterTextBox.Visible;
            }
            set
            {
                this.bottomRightFooterTextBox.Visible = value;
            }
        }

        private PaperSize paperSize;
        public PaperSize PaperSize
        {
            get
            {
                return this.paperSize;
            }
            set
            {
                // Setting a paper size rescales the lines and the centre footer box to the new
                // page width.
                this.paperSize = value;
               this.PageSettings.PaperKind = paperSize.PaperKind;
               this.Style.Font.Size = paperSize.DefaultFontSizeUnit;
               this.PageSettings.Margins.Left = paperSize.MarginLeft;
               this.PageSettings.Margins.Top = paperSize.MarginTop;
               this.PageSettings.Margins.Right = paperSize.MarginRight;
               this.PageSettings.Margins.Bottom = paperSize.MarginBottom;
               this.Width = paperSize.Width;
               this.headerLine.Width = this.Width;
               this.footerLine.Width = this.Width;
               // Centre width is page width minus the left and right boxes. With the designer
               // sizes, 15.92 − 3.7 − 3.62 ≈ 8.6 cm. The box then starts right after the left box.
               this.bottomCenterFooterTextBox.Width = this.Width.Subtract(this.bottomLeftFooterTextBox.Width).Subtract(this.bottomRightFooterTextBox.Width);
               this.bottomCenterFooterTextBox.Left = bottomLeftFooterTextBox.Width;
            }
        }
        public string Footer
        {
            get
            {
                return this.ReportParameters["Footer"].Value.ToString();
            }
            set
            {
                this.ReportParameters["Footer"].Value = value;
            }
        }
        public string SmallAnimalsSwiss
        {
            get
            {
                return this.ReportParameters["SmallAnimalsSwiss"].Value.ToString();
            }
            set
            {
                this.ReportParameters["SmallAnimalsSwiss"].Value = value;
            }
        }
    }
}
