namespace Wellatix.Klex.Reports.Catalog
{
    partial class RankingList
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter8 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter14 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter17 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter18 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter24 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter25 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter26 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter27 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter28 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter29 = new Telerik.Reporting.ReportParameter();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.headerLine = new Telerik.Reporting.Shape();
            this.topRightHeaderTextBox = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.labelsGroup = new Telerik.Reporting.Group();
            this.groupFooterSection1 = new Telerik.Reporting.GroupFooterSection();
            this.columnHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.columnHeaderPanel = new Telerik.Reporting.Panel();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.footerLine = new Telerik.Reporting.Shape();
            this.bottomRightFooterTextBox = new Telerik.Reporting.TextBox();
            this.bottomCenterFooterTextBox = new Telerik.Reporting.TextBox();
            this.bottomLeftFooterTextBox = new Telerik.Reporting.TextBox();
            this.reportHeaderSection1 = new Telerik.Reporting.ReportHeaderSection();
            this.titleTextBox = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pageHeader
            // 
            this.pageHeader.Height = new Telerik.Reporting.Drawing.Unit(1.5D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.headerLine,
            this.topRightHeaderTextBox});
            this.pageHeader.Name = "pageHeader";
            // 
            // headerLine
            // 
            this.headerLine.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.60000002384185791D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.headerLine.Name = "headerLine";
            this.headerLine.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            this.headerLine.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(15.920000076293945D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.30000001192092896D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.headerLine.Stretch = true;
            // 
            // topRightHeaderTextBox
            // 
            this.topRightHeaderTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(4.9000000953674316D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.topRightHeaderTextBox.Name = "topRightHeaderTextBox";
            this.topRightHeaderTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(11.019898414611816D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59989999771118164D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.topRightHeaderTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.topRightHeaderTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.topRightHeaderTextBox.Value = "=Parameters.Title.Value";
            // 
            // detail
            // 
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(0.40000000596046448D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Name = "detail";
            // 
            // labelsGroup
            // 
            this.labelsGroup.GroupFooter = this.groupFooterSection1;
            this.labelsGroup.GroupHeader = this.columnHeaderSection;
            this.labelsGroup.Name = "labelsGroup";
            // 
            // groupFooterSection1
            // 
            this.groupFooterSection1.Height = new Telerik.Reporting.Drawing.Unit(1.4000000953674316D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.groupFooterSection1.Name = "groupFooterSection1";
            this.groupFooterSection1.Style.Visible = false;
            // 
            // columnHeaderSection
            // 
            this.columnHeaderSection.Height = new Telerik.Reporting.Drawing.Unit(0.34999999403953552D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.columnHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.columnHeaderPanel});
            this.columnHeaderSection.Name = "columnHeaderSection";
            this.columnHeaderSection.PrintOnEveryPage = true;
            this.columnHeaderSection.Style.BackgroundColor = System.Drawing.Color.Transparent;
            this.columnHeaderSection.Style.Font.Bold = true;
            this.columnHeaderSection.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            // 
            // columnHeaderPanel
            // 
            this.columnHeaderPanel.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.columnHeaderPanel.Name = "columnHeaderPanel";
            this.columnHeaderPanel.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(15.920000076293945D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.34999999403953552D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.columnHeaderPanel.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.columnHeaderPanel.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.05D, Telerik.Reporting.Drawing.UnitType.Cm);
            // 
            // pageFooter
            // 
            this.pageFooter.Height = new Telerik.Reporting.Drawing.Unit(0.89999997615814209D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.footerLine,
            this.bottomRightFooterTextBox,
            this.bottomCenterFooterTextBox,
            this.bottomLeftFooterTextBox});
            this.pageFooter.Name = "pageFooter";
            // 
            // footerLine
            // 
            this.footerLine.Docking = Telerik.Reporting.DockingStyle.Top;
            this.footerLine.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.footerLine.Name = "footerLine";
            this.footerLine.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            this.footerLine.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(15.920000076293945D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.30000001192092896D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.footerLine.Stretch = true;
            // 
            // bottomRightFooterTextBox
            // 
            this.bottomRightFooterTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            this.bottomRightFooterTextBox.CanShrink = true;
            this.bottomRightFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(12.300000190734863D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.30000025033950806D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.bottomRightFooterTextBox.Name = "bottomRightFooterTextBox";
            this.bottomRightFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.6198999881744385D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.bottomRightFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.bottomRightFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomRightFooterTextBox.Value = "= PageNumber";
            // 
            // bottomCenterFooterTextBox
            // 
            this.bottomCenterFooterTextBox.CanShrink = true;
            this.bottomCenterFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(3.7002003192901611D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.29990011453628540D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.bottomCenterFooterTextBox.Name = "bottomCenterFooterTextBox";
            this.bottomCenterFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.599599838256836D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.bottomCenterFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.bottomCenterFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomCenterFooterTextBox.Value = "= Parameters.Footer.Value";
            // 
            // bottomLeftFooterTextBox
            // 
            this.bottomLeftFooterTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.bottomLeftFooterTextBox.CanShrink = true;
            this.bottomLeftFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.30019968748092651D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.bottomLeftFooterTextBox.Name = "bottomLeftFooterTextBox";
            this.bottomLeftFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.7000000476837158D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.bottomLeftFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.bottomLeftFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomLeftFooterTextBox.Value = "= Parameters.SmallAnimalsSwiss.Value";
            // 
            // reportHeaderSection1
            // 
            this.reportHeaderSection1.Height = new Telerik.Reporting.Drawing.Unit(0.99999988079071045D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.titleTextBox});
            this.reportHeaderSection1.Name = "reportHeaderSection1";
            this.reportHeaderSection1.Style.Font.Bold = true;
            this.reportHeaderSection1.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(14D, Telerik.Reporting.Drawing.UnitType.Point);
            // 
            // titleTextBox
            // 
            this.titleTextBox.CanShrink = true;
            this.titleTextBox.Docking = Telerik.Reporting.DockingStyle.Top;
            this.titleTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(15.920000076293945D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.60000002384185791D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.titleTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(16D, Telerik.Reporting.Drawing.UnitType.Point);
            this.titleTextBox.Value = "= Parameters.Title.Value";
            // 
            // RankingList
            // 
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            this.labelsGroup});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.columnHeaderSection,
            this.groupFooterSection1,
            this.pageHeader,
            this.detail,
            this.pageFooter,
            this.reportHeaderSection1});
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = new Telerik.Reporting.Drawing.Unit(2.5399999618530273D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Left = new Telerik.Reporting.Drawing.Unit(2.5399999618530273D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Right = new Telerik.Reporting.Drawing.Unit(2.5399999618530273D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Top = new Telerik.Reporting.Drawing.Unit(2.5399999618530273D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "LanguageList";
            reportParameter1.Value = "de,fr";
            reportParameter8.AllowNull = true;
            reportParameter8.Mergeable = false;
            reportParameter8.Name = "Title";
            reportParameter14.Name = "MixedLabelList";
            reportParameter17.AllowNull = true;
            reportParameter17.Mergeable = false;
            reportParameter17.Name = "Footer";
            reportParameter18.AllowNull = true;
            reportParameter18.Name = "SmallAnimalsSwiss";
            reportParameter24.Name = "JudgeLabelList";
            reportParameter25.Name = "YoungBreederList";
            reportParameter26.Name = "BreedChampionLabelList";
            reportParameter27.Name = "ColorChampionLabelList";
            reportParameter28.Name = "GodfatherLabelList";
            reportParameter29.Name = "SwissChampionLabelList";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter8);
            this.ReportParameters.Add(reportParameter14);
            this.ReportParameters.Add(reportParameter17);
            this.ReportParameters.Add(reportParameter18);
            this.ReportParameters.Add(reportParameter24);
            this.ReportParameters.Add(reportParameter25);
            this.ReportParameters.Add(reportParameter26);
            this.ReportParameters.Add(reportParameter27);
            this.ReportParameters.Add(reportParameter28);
            this.ReportParameters.Add(reportParameter29);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Style.Font.Name = "Lucida Sans Unicode";
            this.Width = new Telerik.Reporting.Drawing.Unit(15.920000076293945D, Telerik.Reporting.Drawing.UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.GroupFooterSection groupFooterSection1;
        private Telerik.Reporting.GroupHeaderSection columnHeaderSection;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.Shape headerLine;
        private Telerik.Reporting.Shape footerLine;
        private Telerik.Reporting.ReportHeaderSection reportHeaderSection1;
        private Telerik.Reporting.TextBox titleTextBox;
        private Telerik.Reporting.TextBox bottomRightFooterTextBox;
        private Telerik.Reporting.TextBox topRightHeaderTextBox;
        private Telerik.Reporting.TextBox bottomCenterFooterTextBox;
        private Telerik.Reporting.TextBox bottomLeftFooterTextBox;
        private Telerik.Reporting.Panel columnHeaderPanel;
    }
}
