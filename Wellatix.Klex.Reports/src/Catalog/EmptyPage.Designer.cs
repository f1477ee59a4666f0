namespace Wellatix.Klex.Reports.Catalog
{
    partial class EmptyPage
    {
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.Shape headerLine;
        private Telerik.Reporting.Shape footerLine;
        private Telerik.Reporting.TextBox bottomRightFooterTextBox;
        private Telerik.Reporting.TextBox bottomCenterFooterTextBox;
        private Telerik.Reporting.TextBox bottomLeftFooterTextBox;

        private void InitializeComponent()
        {
            Telerik.Reporting.ReportParameter footerParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter smallAnimalsSwissParameter = new Telerik.Reporting.ReportParameter();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.headerLine = new Telerik.Reporting.Shape();
            this.detail = new Telerik.Reporting.DetailSection();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.footerLine = new Telerik.Reporting.Shape();
            this.bottomRightFooterTextBox = new Telerik.Reporting.TextBox();
            this.bottomCenterFooterTextBox = new Telerik.Reporting.TextBox();
            this.bottomLeftFooterTextBox = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pageHeader
            // 
            this.pageHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(1.5D);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.headerLine});
            this.pageHeader.Name = "pageHeader";
            // 
            // headerLine
            // 
            this.headerLine.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerLine.Name = "headerLine";
            this.headerLine.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            this.headerLine.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(3D);
            this.detail.Name = "detail";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.8999999761581421D);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.footerLine,
            this.bottomRightFooterTextBox,
            this.bottomCenterFooterTextBox,
            this.bottomLeftFooterTextBox});
            this.pageFooter.Name = "pageFooter";
            // 
            // footerLine
            // 
            this.footerLine.Name = "footerLine";
            this.footerLine.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            this.footerLine.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            // 
            // bottomRightFooterTextBox
            // 
            this.bottomRightFooterTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            this.bottomRightFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.300000190734863D), Telerik.Reporting.Drawing.Unit.Cm(0.299999862909317D));
            this.bottomRightFooterTextBox.Name = "bottomRightFooterTextBox";
            this.bottomRightFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6198999881744385D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            this.bottomRightFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.bottomRightFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomRightFooterTextBox.Value = "= PageNumber";
            // 
            // bottomCenterFooterTextBox
            // 
            this.bottomCenterFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.700200319290161D), Telerik.Reporting.Drawing.Unit.Cm(0.2999001145362854D));
            this.bottomCenterFooterTextBox.Name = "bottomCenterFooterTextBox";
            this.bottomCenterFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.59959888458252D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            this.bottomCenterFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.bottomCenterFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomCenterFooterTextBox.Value = "= Parameters.Footer";
            // 
            // bottomLeftFooterTextBox
            // 
            this.bottomLeftFooterTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.bottomLeftFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.2999001145362854D));
            this.bottomLeftFooterTextBox.Name = "bottomLeftFooterTextBox";
            this.bottomLeftFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.700000047683716D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            this.bottomLeftFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.bottomLeftFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomLeftFooterTextBox.Value = "= Parameters.SmallAnimalsSwiss";
            // 
            // EmptyPage
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeader,
            this.detail,
            this.pageFooter});
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.PageSettings.Margins.Left = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D);
            this.PageSettings.Margins.Right = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D);
            this.PageSettings.Margins.Top = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            footerParameter.AllowNull = true;
            footerParameter.Mergeable = false;
            footerParameter.Name = "Footer";
            footerParameter.Value = "=\"\"";
            smallAnimalsSwissParameter.AllowNull = true;
            smallAnimalsSwissParameter.Mergeable = false;
            smallAnimalsSwissParameter.Name = "SmallAnimalsSwiss";
            smallAnimalsSwissParameter.Value = "=\"\"";
            this.ReportParameters.Add(footerParameter);
            this.ReportParameters.Add(smallAnimalsSwissParameter);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Style.Font.Name = "Lucida Sans Unicode";
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
