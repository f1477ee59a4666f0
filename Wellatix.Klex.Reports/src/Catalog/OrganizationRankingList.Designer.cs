namespace Wellatix.Klex.Reports.Catalog
{
    partial class OrganizationRankingList
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizationRankingList));
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup12 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup13 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup14 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup15 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup16 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter3 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter4 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter5 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter6 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter7 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter8 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter9 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter10 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter11 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter12 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter13 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter14 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter15 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter16 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter17 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter18 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter19 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter20 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter21 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter22 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter23 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter24 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter25 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter26 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter27 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter28 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter29 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter30 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter31 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            this.rankTitleTextBox1 = new Telerik.Reporting.TextBox();
            this.organizationTitleTextBox1 = new Telerik.Reporting.TextBox();
            this.registeredTitleTextBox1 = new Telerik.Reporting.TextBox();
            this.totalCountedTitleTextBox1 = new Telerik.Reporting.TextBox();
            this.nullTitleTextBox1 = new Telerik.Reporting.TextBox();
            this.ratingTitleTextBox1 = new Telerik.Reporting.TextBox();
            this.rankTitleTextBox2 = new Telerik.Reporting.TextBox();
            this.organizationTitleTextBox2 = new Telerik.Reporting.TextBox();
            this.registeredTitleTextBox2 = new Telerik.Reporting.TextBox();
            this.totalCountedTitleTextBox2 = new Telerik.Reporting.TextBox();
            this.nullTitleTextBox2 = new Telerik.Reporting.TextBox();
            this.ratingTitleTextBox2 = new Telerik.Reporting.TextBox();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.topRightHeaderTextBox = new Telerik.Reporting.TextBox();
            this.headerLine = new Telerik.Reporting.Shape();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.bottomRightFooterTextBox = new Telerik.Reporting.TextBox();
            this.footerLine = new Telerik.Reporting.Shape();
            this.bottomCenterFooterTextBox = new Telerik.Reporting.TextBox();
            this.bottomLeftFooterTextBox = new Telerik.Reporting.TextBox();
            this.reportHeader = new Telerik.Reporting.ReportHeaderSection();
            this.titleTextBox = new Telerik.Reporting.TextBox();
            this.headerTextBoxMiddle0 = new Telerik.Reporting.TextBox();
            this.headerTextBoxRight0 = new Telerik.Reporting.TextBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this.headerTextBoxLeft1 = new Telerik.Reporting.TextBox();
            this.headerTextBoxMiddle1 = new Telerik.Reporting.TextBox();
            this.headerTextBoxRight1 = new Telerik.Reporting.TextBox();
            this.panel3 = new Telerik.Reporting.Panel();
            this.headerTextBoxLeft3 = new Telerik.Reporting.TextBox();
            this.headerTextBoxMiddle3 = new Telerik.Reporting.TextBox();
            this.headerTextBoxRight3 = new Telerik.Reporting.TextBox();
            this.panel4 = new Telerik.Reporting.Panel();
            this.headerTextBoxLeft4 = new Telerik.Reporting.TextBox();
            this.headerTextBoxMiddle4 = new Telerik.Reporting.TextBox();
            this.headerTextBoxRight4 = new Telerik.Reporting.TextBox();
            this.panel5 = new Telerik.Reporting.Panel();
            this.headerTextBoxLeft5 = new Telerik.Reporting.TextBox();
            this.headerTextBoxMiddle5 = new Telerik.Reporting.TextBox();
            this.headerTextBoxRight5 = new Telerik.Reporting.TextBox();
            this.panel2 = new Telerik.Reporting.Panel();
            this.headerTextBoxLeft2 = new Telerik.Reporting.TextBox();
            this.headerTextBoxMiddle2 = new Telerik.Reporting.TextBox();
            this.headerTextBoxRight2 = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.rankingList1Panel = new Telerik.Reporting.Panel();
            this.rankingListTitle1TextBox = new Telerik.Reporting.TextBox();
            this.rankingList1Table = new Telerik.Reporting.Table();
            this.rankTextBox1 = new Telerik.Reporting.TextBox();
            this.organizationTextBox1 = new Telerik.Reporting.TextBox();
            this.registeredTextBox1 = new Telerik.Reporting.TextBox();
            this.totalCountedTextBox1 = new Telerik.Reporting.TextBox();
            this.nullTextBox1 = new Telerik.Reporting.TextBox();
            this.ratingTextBox1 = new Telerik.Reporting.TextBox();
            this.dummySource = new Telerik.Reporting.SqlDataSource();
            this.rankingList2Panel = new Telerik.Reporting.Panel();
            this.rankingListTitle2TextBox = new Telerik.Reporting.TextBox();
            this.rankingList2Table = new Telerik.Reporting.Table();
            this.rankTextBox2 = new Telerik.Reporting.TextBox();
            this.organizationTextBox2 = new Telerik.Reporting.TextBox();
            this.registeredTextBox2 = new Telerik.Reporting.TextBox();
            this.totalCountedTextBox2 = new Telerik.Reporting.TextBox();
            this.nullTextBox2 = new Telerik.Reporting.TextBox();
            this.ratingTextBox2 = new Telerik.Reporting.TextBox();
            this.animalsWithRequiredStatusTitleTextBox1 = new Telerik.Reporting.TextBox();
            this.animalsWithRequiredStatusTextBox1 = new Telerik.Reporting.TextBox();
            this.animalsWithRequiredStatusTitleTextBox2 = new Telerik.Reporting.TextBox();
            this.animalsWithRequiredStatusTextBox2 = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // rankTitleTextBox1
            // 
            this.rankTitleTextBox1.Name = "rankTitleTextBox1";
            this.rankTitleTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4103970527648926D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.rankTitleTextBox1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.rankTitleTextBox1.Style.Font.Bold = true;
            this.rankTitleTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.rankTitleTextBox1.Value = "=Parameters.RankLabel";
            // 
            // organizationTitleTextBox1
            // 
            this.organizationTitleTextBox1.Name = "organizationTitleTextBox1";
            this.organizationTitleTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.48003286123275757D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.organizationTitleTextBox1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.organizationTitleTextBox1.Style.Font.Bold = true;
            this.organizationTitleTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.organizationTitleTextBox1.Value = "=Parameters.OrganizationLabel";
            // 
            // registeredTitleTextBox1
            // 
            this.registeredTitleTextBox1.Name = "registeredTitleTextBox1";
            this.registeredTitleTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4923488199710846D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.registeredTitleTextBox1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.registeredTitleTextBox1.Style.Font.Bold = true;
            this.registeredTitleTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.registeredTitleTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.registeredTitleTextBox1.Value = "=Parameters.RegisteredLabel";
            // 
            // totalCountedTitleTextBox1
            // 
            this.totalCountedTitleTextBox1.Name = "totalCountedTitleTextBox1";
            this.totalCountedTitleTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4451781213283539D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.totalCountedTitleTextBox1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.totalCountedTitleTextBox1.Style.Font.Bold = true;
            this.totalCountedTitleTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.totalCountedTitleTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.totalCountedTitleTextBox1.StyleName = "";
            this.totalCountedTitleTextBox1.Value = "=Parameters.CalculatedLabel";
            // 
            // nullTitleTextBox1
            // 
            this.nullTitleTextBox1.Name = "nullTitleTextBox1";
            this.nullTitleTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.39194777607917786D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.nullTitleTextBox1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.nullTitleTextBox1.Style.Font.Bold = true;
            this.nullTitleTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.nullTitleTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.nullTitleTextBox1.StyleName = "";
            this.nullTitleTextBox1.Value = "=Parameters.NullLabel";
            // 
            // ratingTitleTextBox1
            // 
            this.ratingTitleTextBox1.Name = "ratingTitleTextBox1";
            this.ratingTitleTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.41801509261131287D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.ratingTitleTextBox1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.ratingTitleTextBox1.Style.Font.Bold = true;
            this.ratingTitleTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ratingTitleTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ratingTitleTextBox1.StyleName = "";
            this.ratingTitleTextBox1.Value = "=Parameters.RatingLabel";
            // 
            // rankTitleTextBox2
            // 
            this.rankTitleTextBox2.Name = "rankTitleTextBox2";
            this.rankTitleTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.43685534596443176D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.rankTitleTextBox2.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.rankTitleTextBox2.Style.Font.Bold = true;
            this.rankTitleTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.rankTitleTextBox2.Value = "=Parameters.RankLabel";
            // 
            // organizationTitleTextBox2
            // 
            this.organizationTitleTextBox2.Name = "organizationTitleTextBox2";
            this.organizationTitleTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4535745084285736D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.organizationTitleTextBox2.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.organizationTitleTextBox2.Style.Font.Bold = true;
            this.organizationTitleTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.organizationTitleTextBox2.Value = "=Parameters.OrganizationLabel";
            // 
            // registeredTitleTextBox2
            // 
            this.registeredTitleTextBox2.Name = "registeredTitleTextBox2";
            this.registeredTitleTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.49234598875045776D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.registeredTitleTextBox2.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.registeredTitleTextBox2.Style.Font.Bold = true;
            this.registeredTitleTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.registeredTitleTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.registeredTitleTextBox2.Value = "=Parameters.RegisteredLabel";
            // 
            // totalCountedTitleTextBox2
            // 
            this.totalCountedTitleTextBox2.Name = "totalCountedTitleTextBox2";
            this.totalCountedTitleTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4187161326408386D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.totalCountedTitleTextBox2.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.totalCountedTitleTextBox2.Style.Font.Bold = true;
            this.totalCountedTitleTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.totalCountedTitleTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.totalCountedTitleTextBox2.StyleName = "";
            this.totalCountedTitleTextBox2.Value = "=Parameters.CalculatedLabel";
            // 
            // nullTitleTextBox2
            // 
            this.nullTitleTextBox2.Name = "nullTitleTextBox2";
            this.nullTitleTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.39194655418395996D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.nullTitleTextBox2.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.nullTitleTextBox2.Style.Font.Bold = true;
            this.nullTitleTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.nullTitleTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.nullTitleTextBox2.StyleName = "";
            this.nullTitleTextBox2.Value = "=Parameters.NullLabel";
            // 
            // ratingTitleTextBox2
            // 
            this.ratingTitleTextBox2.Name = "ratingTitleTextBox2";
            this.ratingTitleTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.36509841680526733D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.ratingTitleTextBox2.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.ratingTitleTextBox2.Style.Font.Bold = true;
            this.ratingTitleTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ratingTitleTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ratingTitleTextBox2.StyleName = "";
            this.ratingTitleTextBox2.Value = "=Parameters.RatingLabel";
            // 
            // pageHeader
            // 
            this.pageHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(1.5D);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.topRightHeaderTextBox,
            this.headerLine});
            this.pageHeader.Name = "pageHeader";
            // 
            // topRightHeaderTextBox
            // 
            this.topRightHeaderTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.900000095367432D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.topRightHeaderTextBox.Name = "topRightHeaderTextBox";
            this.topRightHeaderTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.019998550415039D), Telerik.Reporting.Drawing.Unit.Cm(0.5999000072479248D));
            this.topRightHeaderTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.topRightHeaderTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.topRightHeaderTextBox.Value = "=Parameters.Title.Value";
            // 
            // headerLine
            // 
            this.headerLine.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.6002996563911438D));
            this.headerLine.Name = "headerLine";
            this.headerLine.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            this.headerLine.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.919899940490723D), Telerik.Reporting.Drawing.Unit.Cm(0.2997000813484192D));
            // 
            // pageFooter
            // 
            this.pageFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9002001881599426D);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.bottomRightFooterTextBox,
            this.footerLine,
            this.bottomCenterFooterTextBox,
            this.bottomLeftFooterTextBox});
            this.pageFooter.Name = "pageFooter";
            // 
            // bottomRightFooterTextBox
            // 
            this.bottomRightFooterTextBox.CanShrink = true;
            this.bottomRightFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.300000190734863D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            this.bottomRightFooterTextBox.Name = "bottomRightFooterTextBox";
            this.bottomRightFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.619900941848755D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            this.bottomRightFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.bottomRightFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomRightFooterTextBox.Value = "= PageNumber";
            // 
            // footerLine
            // 
            this.footerLine.Name = "footerLine";
            this.footerLine.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            this.footerLine.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.919899940490723D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            // 
            // bottomCenterFooterTextBox
            // 
            this.bottomCenterFooterTextBox.CanShrink = true;
            this.bottomCenterFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.700000047683716D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            this.bottomCenterFooterTextBox.Name = "bottomCenterFooterTextBox";
            this.bottomCenterFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.59959888458252D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            this.bottomCenterFooterTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.bottomCenterFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomCenterFooterTextBox.Value = "= Parameters.Footer.Value";
            // 
            // bottomLeftFooterTextBox
            // 
            this.bottomLeftFooterTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.bottomLeftFooterTextBox.CanShrink = true;
            this.bottomLeftFooterTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.2999994456768036D));
            this.bottomLeftFooterTextBox.Name = "bottomLeftFooterTextBox";
            this.bottomLeftFooterTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.700000047683716D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.bottomLeftFooterTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.bottomLeftFooterTextBox.Value = "=Parameters.SmallAnimalsSwiss.Value";
            // 
            // reportHeader
            // 
            this.reportHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(5D);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.titleTextBox,
            this.headerTextBoxMiddle0,
            this.headerTextBoxRight0,
            this.panel1,
            this.panel3,
            this.panel4,
            this.panel5,
            this.panel2});
            this.reportHeader.Name = "reportHeader";
            // 
            // titleTextBox
            // 
            this.titleTextBox.CanShrink = true;
            this.titleTextBox.Docking = Telerik.Reporting.DockingStyle.Top;
            this.titleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D));
            this.titleTextBox.Style.Font.Bold = true;
            this.titleTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(16D);
            this.titleTextBox.Value = "= Parameters.Title.Value";
            // 
            // headerTextBoxMiddle0
            // 
            this.headerTextBoxMiddle0.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(6.400000095367432D), Telerik.Reporting.Drawing.Unit.Cm(0.9352719187736511D));
            this.headerTextBoxMiddle0.Name = "headerTextBoxMiddle0";
            this.headerTextBoxMiddle0.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxMiddle0.Style.Font.Bold = true;
            this.headerTextBoxMiddle0.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.headerTextBoxMiddle0.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.headerTextBoxMiddle0.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.headerTextBoxMiddle0.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.headerTextBoxMiddle0.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.headerTextBoxMiddle0.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.headerTextBoxMiddle0.Value = "=Parameters.StandardLabel1\r\n";
            // 
            // headerTextBoxRight0
            // 
            this.headerTextBoxRight0.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.499699592590332D), Telerik.Reporting.Drawing.Unit.Cm(0.9352719187736511D));
            this.headerTextBoxRight0.Name = "headerTextBoxRight0";
            this.headerTextBoxRight0.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxRight0.Style.Font.Bold = true;
            this.headerTextBoxRight0.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.headerTextBoxRight0.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.headerTextBoxRight0.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.headerTextBoxRight0.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.headerTextBoxRight0.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.headerTextBoxRight0.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.headerTextBoxRight0.Value = "=Parameters.StandardLabel2";
            // 
            // panel1
            // 
            this.panel1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.headerTextBoxLeft1,
            this.headerTextBoxMiddle1,
            this.headerTextBoxRight1});
            this.panel1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.5354722738265991D));
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.30000114440918D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            // 
            // headerTextBoxLeft1
            // 
            this.headerTextBoxLeft1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxLeft1.Name = "headerTextBoxLeft1";
            this.headerTextBoxLeft1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.299899578094482D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxLeft1.Value = "=Parameters.AnimalStatusToCountLabel+\":\"";
            // 
            // headerTextBoxMiddle1
            // 
            this.headerTextBoxMiddle1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(6.399697780609131D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxMiddle1.Name = "headerTextBoxMiddle1";
            this.headerTextBoxMiddle1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxMiddle1.Value = "=Parameters.AnimalStatusToCount1";
            // 
            // headerTextBoxRight1
            // 
            this.headerTextBoxRight1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.499197959899902D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxRight1.Name = "headerTextBoxRight1";
            this.headerTextBoxRight1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxRight1.Value = "=Parameters.AnimalStatusToCount2";
            // 
            // panel3
            // 
            this.panel3.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.headerTextBoxLeft3,
            this.headerTextBoxMiddle3,
            this.headerTextBoxRight3});
            this.panel3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(2.735872983932495D));
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.30000114440918D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D));
            // 
            // headerTextBoxLeft3
            // 
            this.headerTextBoxLeft3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxLeft3.Name = "headerTextBoxLeft3";
            this.headerTextBoxLeft3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.299899578094482D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxLeft3.Value = "=Parameters.MinimalBreederLabel+\":\"";
            // 
            // headerTextBoxMiddle3
            // 
            this.headerTextBoxMiddle3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(6.400301933288574D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxMiddle3.Name = "headerTextBoxMiddle3";
            this.headerTextBoxMiddle3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxMiddle3.Value = "=Parameters.BreederCount1";
            // 
            // headerTextBoxRight3
            // 
            this.headerTextBoxRight3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.500001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            this.headerTextBoxRight3.Name = "headerTextBoxRight3";
            this.headerTextBoxRight3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxRight3.Value = "=Parameters.BreederCount2";
            // 
            // panel4
            // 
            this.panel4.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.headerTextBoxLeft4,
            this.headerTextBoxMiddle4,
            this.headerTextBoxRight4});
            this.panel4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(3.3361735343933105D));
            this.panel4.Name = "panel4";
            this.panel4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.30000114440918D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D));
            // 
            // headerTextBoxLeft4
            // 
            this.headerTextBoxLeft4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            this.headerTextBoxLeft4.Name = "headerTextBoxLeft4";
            this.headerTextBoxLeft4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.299899578094482D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxLeft4.Value = "=Parameters.FixRatedAnimalsLabel+\":\"";
            // 
            // headerTextBoxMiddle4
            // 
            this.headerTextBoxMiddle4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(6.399699687957764D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxMiddle4.Name = "headerTextBoxMiddle4";
            this.headerTextBoxMiddle4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxMiddle4.Value = "=Parameters.FixRatedAnimalsCount1";
            // 
            // headerTextBoxRight4
            // 
            this.headerTextBoxRight4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.49909782409668D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxRight4.Name = "headerTextBoxRight4";
            this.headerTextBoxRight4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxRight4.Value = "=Parameters.FixRatedAnimalsCount2";
            // 
            // panel5
            // 
            this.panel5.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.headerTextBoxLeft5,
            this.headerTextBoxMiddle5,
            this.headerTextBoxRight5});
            this.panel5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(3.9364736080169678D));
            this.panel5.Name = "panel5";
            this.panel5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.30000114440918D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D));
            // 
            // headerTextBoxLeft5
            // 
            this.headerTextBoxLeft5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            this.headerTextBoxLeft5.Name = "headerTextBoxLeft5";
            this.headerTextBoxLeft5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.299899578094482D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxLeft5.Value = "=Parameters.RemainingAnimalsFractionLabel+\":\"";
            // 
            // headerTextBoxMiddle5
            // 
            this.headerTextBoxMiddle5.Format = "{0:P0}";
            this.headerTextBoxMiddle5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(6.399699687957764D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxMiddle5.Name = "headerTextBoxMiddle5";
            this.headerTextBoxMiddle5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxMiddle5.Value = "=Parameters.RemainingAnimalsFraction1";
            // 
            // headerTextBoxRight5
            // 
            this.headerTextBoxRight5.Format = "{0:P0}";
            this.headerTextBoxRight5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.49909782409668D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            this.headerTextBoxRight5.Name = "headerTextBoxRight5";
            this.headerTextBoxRight5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxRight5.Value = "=Parameters.RemainingAnimalsFraction2";
            // 
            // panel2
            // 
            this.panel2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.headerTextBoxLeft2,
            this.headerTextBoxMiddle2,
            this.headerTextBoxRight2});
            this.panel2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(2.1356723308563232D));
            this.panel2.Name = "panel2";
            this.panel2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.30000114440918D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D));
            // 
            // headerTextBoxLeft2
            // 
            this.headerTextBoxLeft2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxLeft2.Name = "headerTextBoxLeft2";
            this.headerTextBoxLeft2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.299899578094482D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxLeft2.Value = "=Parameters.MinimalRatedAnimalsLabel+\":\"";
            // 
            // headerTextBoxMiddle2
            // 
            this.headerTextBoxMiddle2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(6.400001525878906D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxMiddle2.Name = "headerTextBoxMiddle2";
            this.headerTextBoxMiddle2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxMiddle2.Value = "=Parameters.MinimalRatedAnimalsCount1";
            // 
            // headerTextBoxRight2
            // 
            this.headerTextBoxRight2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.499701499938965D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.headerTextBoxRight2.Name = "headerTextBoxRight2";
            this.headerTextBoxRight2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.099499225616455D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.headerTextBoxRight2.Value = "=Parameters.MinimalRatedAnimalsCount2";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(4.119999408721924D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.rankingList1Panel,
            this.rankingList2Panel});
            this.detail.Name = "detail";
            // 
            // rankingList1Panel
            // 
            this.rankingList1Panel.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.rankingListTitle1TextBox,
            this.rankingList1Table});
            this.rankingList1Panel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.0002010536118177697D));
            this.rankingList1Panel.Name = "rankingList1Panel";
            this.rankingList1Panel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(1.9199998378753662D));
            // 
            // rankingListTitle1TextBox
            // 
            this.rankingListTitle1TextBox.CanShrink = true;
            this.rankingListTitle1TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.rankingListTitle1TextBox.Name = "rankingListTitle1TextBox";
            this.rankingListTitle1TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.rankingListTitle1TextBox.Style.Font.Bold = true;
            this.rankingListTitle1TextBox.Value = "= Parameters.RankingListTitleLabel1.Value";
            // 
            // rankingList1Table
            // 
            this.rankingList1Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.41039690375328064D)));
            this.rankingList1Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.4800328016281128D)));
            this.rankingList1Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.4923487901687622D)));
            this.rankingList1Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.5580208897590637D)));
            this.rankingList1Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.44517794251441956D)));
            this.rankingList1Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.39194774627685547D)));
            this.rankingList1Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.41801509261131287D)));
            this.rankingList1Table.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5732759833335876D)));
            this.rankingList1Table.Body.SetCellContent(0, 0, this.rankTextBox1);
            this.rankingList1Table.Body.SetCellContent(0, 1, this.organizationTextBox1);
            this.rankingList1Table.Body.SetCellContent(0, 2, this.registeredTextBox1);
            this.rankingList1Table.Body.SetCellContent(0, 4, this.totalCountedTextBox1);
            this.rankingList1Table.Body.SetCellContent(0, 5, this.nullTextBox1);
            this.rankingList1Table.Body.SetCellContent(0, 6, this.ratingTextBox1);
            this.rankingList1Table.Body.SetCellContent(0, 3, this.animalsWithRequiredStatusTextBox1);
            tableGroup1.ReportItem = this.rankTitleTextBox1;
            tableGroup2.ReportItem = this.organizationTitleTextBox1;
            tableGroup3.ReportItem = this.registeredTitleTextBox1;
            tableGroup4.Name = "Group1";
            tableGroup4.ReportItem = this.animalsWithRequiredStatusTitleTextBox1;
            tableGroup5.Name = "Group55";
            tableGroup5.ReportItem = this.totalCountedTitleTextBox1;
            tableGroup6.Name = "Group66";
            tableGroup6.ReportItem = this.nullTitleTextBox1;
            tableGroup7.Name = "Group77";
            tableGroup7.ReportItem = this.ratingTitleTextBox1;
            this.rankingList1Table.ColumnGroups.Add(tableGroup1);
            this.rankingList1Table.ColumnGroups.Add(tableGroup2);
            this.rankingList1Table.ColumnGroups.Add(tableGroup3);
            this.rankingList1Table.ColumnGroups.Add(tableGroup4);
            this.rankingList1Table.ColumnGroups.Add(tableGroup5);
            this.rankingList1Table.ColumnGroups.Add(tableGroup6);
            this.rankingList1Table.ColumnGroups.Add(tableGroup7);
            this.rankingList1Table.ColumnHeadersPrintOnEveryPage = true;
            this.rankingList1Table.DataSource = this.dummySource;
            this.rankingList1Table.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.rankTextBox1,
            this.organizationTextBox1,
            this.registeredTextBox1,
            this.totalCountedTextBox1,
            this.nullTextBox1,
            this.ratingTextBox1,
            this.rankTitleTextBox1,
            this.organizationTitleTextBox1,
            this.registeredTitleTextBox1,
            this.totalCountedTitleTextBox1,
            this.nullTitleTextBox1,
            this.ratingTitleTextBox1,
            this.animalsWithRequiredStatusTitleTextBox1,
            this.animalsWithRequiredStatusTextBox1});
            this.rankingList1Table.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.800000011920929D));
            this.rankingList1Table.Name = "rankingList1Table";
            tableGroup8.Groupings.AddRange(new Telerik.Reporting.Grouping[] {
            new Telerik.Reporting.Grouping("")});
            tableGroup8.Name = "DetailGroup";
            this.rankingList1Table.RowGroups.Add(tableGroup8);
            this.rankingList1Table.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.1959402561187744D), Telerik.Reporting.Drawing.Unit.Cm(1.119999885559082D));
            // 
            // rankTextBox1
            // 
            this.rankTextBox1.Name = "rankTextBox1";
            this.rankTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4103970527648926D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.rankTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.rankTextBox1.Value = "= Fields.Rank";
            // 
            // organizationTextBox1
            // 
            this.organizationTextBox1.Name = "organizationTextBox1";
            this.organizationTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.48003286123275757D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.organizationTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.organizationTextBox1.Value = "= Fields.OrganizationName";
            // 
            // registeredTextBox1
            // 
            this.registeredTextBox1.Name = "registeredTextBox1";
            this.registeredTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4923488199710846D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.registeredTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.registeredTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.registeredTextBox1.Value = "= Fields.RegisteredCount";
            // 
            // totalCountedTextBox1
            // 
            this.totalCountedTextBox1.Name = "totalCountedTextBox1";
            this.totalCountedTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4451781213283539D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.totalCountedTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.totalCountedTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.totalCountedTextBox1.StyleName = "";
            this.totalCountedTextBox1.Value = "= Fields.TotalCounted";
            // 
            // nullTextBox1
            // 
            this.nullTextBox1.Name = "nullTextBox1";
            this.nullTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.39194777607917786D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.nullTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.nullTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.nullTextBox1.StyleName = "";
            this.nullTextBox1.Value = "= Fields.NullCount";
            // 
            // ratingTextBox1
            // 
            this.ratingTextBox1.Format = "{0:N4}";
            this.ratingTextBox1.Name = "ratingTextBox1";
            this.ratingTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.41801509261131287D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.ratingTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ratingTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ratingTextBox1.StyleName = "";
            this.ratingTextBox1.Value = "= Fields.Rating";
            // 
            // dummySource
            // 
            this.dummySource.ConnectionString = "Wellatix.Klex.Reports.Properties.Settings.AdventureWorks";
            this.dummySource.Name = "dummySource";
            this.dummySource.SelectCommand = resources.GetString("dummySource.SelectCommand");
            // 
            // rankingList2Panel
            // 
            this.rankingList2Panel.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.rankingListTitle2TextBox,
            this.rankingList2Table});
            this.rankingList2Panel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(2.1999998092651367D));
            this.rankingList2Panel.Name = "rankingList2Panel";
            this.rankingList2Panel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(1.9199998378753662D));
            // 
            // rankingListTitle2TextBox
            // 
            this.rankingListTitle2TextBox.CanShrink = true;
            this.rankingListTitle2TextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.rankingListTitle2TextBox.Name = "rankingListTitle2TextBox";
            this.rankingListTitle2TextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.rankingListTitle2TextBox.Style.Font.Bold = true;
            this.rankingListTitle2TextBox.Value = "= Parameters.RankingListTitleLabel2.Value";
            // 
            // rankingList2Table
            // 
            this.rankingList2Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.43685510754585266D)));
            this.rankingList2Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.45357459783554077D)));
            this.rankingList2Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.492345929145813D)));
            this.rankingList2Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.558020830154419D)));
            this.rankingList2Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.4187162220478058D)));
            this.rankingList2Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.3919464945793152D)));
            this.rankingList2Table.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.36509841680526733D)));
            this.rankingList2Table.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5732759833335876D)));
            this.rankingList2Table.Body.SetCellContent(0, 0, this.rankTextBox2);
            this.rankingList2Table.Body.SetCellContent(0, 1, this.organizationTextBox2);
            this.rankingList2Table.Body.SetCellContent(0, 2, this.registeredTextBox2);
            this.rankingList2Table.Body.SetCellContent(0, 4, this.totalCountedTextBox2);
            this.rankingList2Table.Body.SetCellContent(0, 5, this.nullTextBox2);
            this.rankingList2Table.Body.SetCellContent(0, 6, this.ratingTextBox2);
            this.rankingList2Table.Body.SetCellContent(0, 3, this.animalsWithRequiredStatusTextBox2);
            tableGroup9.ReportItem = this.rankTitleTextBox2;
            tableGroup10.ReportItem = this.organizationTitleTextBox2;
            tableGroup11.ReportItem = this.registeredTitleTextBox2;
            tableGroup12.Name = "Group1";
            tableGroup12.ReportItem = this.animalsWithRequiredStatusTitleTextBox2;
            tableGroup13.Name = "Group4";
            tableGroup13.ReportItem = this.totalCountedTitleTextBox2;
            tableGroup14.Name = "Group5";
            tableGroup14.ReportItem = this.nullTitleTextBox2;
            tableGroup15.Name = "Group6";
            tableGroup15.ReportItem = this.ratingTitleTextBox2;
            this.rankingList2Table.ColumnGroups.Add(tableGroup9);
            this.rankingList2Table.ColumnGroups.Add(tableGroup10);
            this.rankingList2Table.ColumnGroups.Add(tableGroup11);
            this.rankingList2Table.ColumnGroups.Add(tableGroup12);
            this.rankingList2Table.ColumnGroups.Add(tableGroup13);
            this.rankingList2Table.ColumnGroups.Add(tableGroup14);
            this.rankingList2Table.ColumnGroups.Add(tableGroup15);
            this.rankingList2Table.ColumnHeadersPrintOnEveryPage = true;
            this.rankingList2Table.DataSource = this.dummySource;
            this.rankingList2Table.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.rankTextBox2,
            this.organizationTextBox2,
            this.registeredTextBox2,
            this.totalCountedTextBox2,
            this.nullTextBox2,
            this.ratingTextBox2,
            this.rankTitleTextBox2,
            this.organizationTitleTextBox2,
            this.registeredTitleTextBox2,
            this.totalCountedTitleTextBox2,
            this.nullTitleTextBox2,
            this.ratingTitleTextBox2,
            this.animalsWithRequiredStatusTitleTextBox2,
            this.animalsWithRequiredStatusTextBox2});
            this.rankingList2Table.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.800000011920929D));
            this.rankingList2Table.Name = "rankingList2Table";
            tableGroup16.Groupings.AddRange(new Telerik.Reporting.Grouping[] {
            new Telerik.Reporting.Grouping("")});
            tableGroup16.Name = "DetailGroup";
            this.rankingList2Table.RowGroups.Add(tableGroup16);
            this.rankingList2Table.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.1165575981140137D), Telerik.Reporting.Drawing.Unit.Cm(1.119999885559082D));
            // 
            // rankTextBox2
            // 
            this.rankTextBox2.Name = "rankTextBox2";
            this.rankTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.43685534596443176D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.rankTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.rankTextBox2.Value = "= Fields.Rank";
            // 
            // organizationTextBox2
            // 
            this.organizationTextBox2.Name = "organizationTextBox2";
            this.organizationTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4535745084285736D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.organizationTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.organizationTextBox2.Value = "= Fields.OrganizationName";
            // 
            // registeredTextBox2
            // 
            this.registeredTextBox2.Name = "registeredTextBox2";
            this.registeredTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.49234598875045776D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.registeredTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.registeredTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.registeredTextBox2.Value = "= Fields.RegisteredCount";
            // 
            // totalCountedTextBox2
            // 
            this.totalCountedTextBox2.Name = "totalCountedTextBox2";
            this.totalCountedTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.4187161326408386D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.totalCountedTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.totalCountedTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.totalCountedTextBox2.StyleName = "";
            this.totalCountedTextBox2.Value = "= Fields.TotalCounted";
            // 
            // nullTextBox2
            // 
            this.nullTextBox2.Name = "nullTextBox2";
            this.nullTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.39194655418395996D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.nullTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.nullTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.nullTextBox2.StyleName = "";
            this.nullTextBox2.Value = "= Fields.NullCount";
            // 
            // ratingTextBox2
            // 
            this.ratingTextBox2.Format = "{0:N4}";
            this.ratingTextBox2.Name = "ratingTextBox2";
            this.ratingTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.36509841680526733D), Telerik.Reporting.Drawing.Unit.Cm(0.5732760429382324D));
            this.ratingTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.ratingTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ratingTextBox2.StyleName = "";
            this.ratingTextBox2.Value = "= Fields.Rating";
            // 
            // animalsWithRequiredStatusTitleTextBox1
            // 
            this.animalsWithRequiredStatusTitleTextBox1.Name = "animalsWithRequiredStatusTitleTextBox1";
            this.animalsWithRequiredStatusTitleTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.5580208897590637D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.animalsWithRequiredStatusTitleTextBox1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.animalsWithRequiredStatusTitleTextBox1.Style.Font.Bold = true;
            this.animalsWithRequiredStatusTitleTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.animalsWithRequiredStatusTitleTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.animalsWithRequiredStatusTitleTextBox1.StyleName = "";
            this.animalsWithRequiredStatusTitleTextBox1.Value = "= Parameters.AnimalsWithRequiredStatusLabel.Value";
            // 
            // animalsWithRequiredStatusTextBox1
            // 
            this.animalsWithRequiredStatusTextBox1.Name = "animalsWithRequiredStatusTextBox1";
            this.animalsWithRequiredStatusTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.5580208897590637D), Telerik.Reporting.Drawing.Unit.Cm(0.5732759833335876D));
            this.animalsWithRequiredStatusTextBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.animalsWithRequiredStatusTextBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.animalsWithRequiredStatusTextBox1.StyleName = "";
            this.animalsWithRequiredStatusTextBox1.Value = "=Fields.AnimalsWithRequiredStatus";
            // 
            // animalsWithRequiredStatusTitleTextBox2
            // 
            this.animalsWithRequiredStatusTitleTextBox2.Name = "animalsWithRequiredStatusTitleTextBox2";
            this.animalsWithRequiredStatusTitleTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.558020830154419D), Telerik.Reporting.Drawing.Unit.Cm(0.5467239618301392D));
            this.animalsWithRequiredStatusTitleTextBox2.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.animalsWithRequiredStatusTitleTextBox2.Style.Font.Bold = true;
            this.animalsWithRequiredStatusTitleTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.animalsWithRequiredStatusTitleTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.animalsWithRequiredStatusTitleTextBox2.StyleName = "";
            this.animalsWithRequiredStatusTitleTextBox2.Value = "= Parameters.AnimalsWithRequiredStatusLabel.Value";
            // 
            // animalsWithRequiredStatusTextBox2
            // 
            this.animalsWithRequiredStatusTextBox2.Name = "animalsWithRequiredStatusTextBox2";
            this.animalsWithRequiredStatusTextBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.558020830154419D), Telerik.Reporting.Drawing.Unit.Cm(0.5732759833335876D));
            this.animalsWithRequiredStatusTextBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.animalsWithRequiredStatusTextBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.animalsWithRequiredStatusTextBox2.StyleName = "";
            this.animalsWithRequiredStatusTextBox2.Value = "=Fields.AnimalsWithRequiredStatus";
            // 
            // OrganizationRankingList
            // 
            this.DataSource = null;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeader,
            this.pageFooter,
            this.reportHeader,
            this.detail});
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D);
            this.PageSettings.Margins.Left = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D);
            this.PageSettings.Margins.Right = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D);
            this.PageSettings.Margins.Top = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.AllowNull = true;
            reportParameter1.Mergeable = false;
            reportParameter1.Name = "Title";
            reportParameter1.Value = "Titel der Vereinsrangliste";
            reportParameter2.AllowNull = true;
            reportParameter2.Name = "RankLabel";
            reportParameter2.Value = "Rang";
            reportParameter3.AllowNull = true;
            reportParameter3.Name = "OrganizationLabel";
            reportParameter3.Value = "Verein";
            reportParameter4.AllowNull = true;
            reportParameter4.Name = "RatingLabel";
            reportParameter4.Value = "Punkte";
            reportParameter5.AllowNull = true;
            reportParameter5.Name = "SmallAnimalsSwiss";
            reportParameter5.Value = "Zuchtverband Beispiel";
            reportParameter6.AllowNull = true;
            reportParameter6.Name = "RegisteredLabel";
            reportParameter6.Value = "angem.";
            reportParameter7.AllowNull = true;
            reportParameter7.Name = "CalculatedLabel";
            reportParameter7.Value = "gerechnet";
            reportParameter8.AllowNull = true;
            reportParameter8.Name = "NullLabel";
            reportParameter8.Value = "Nuller";
            reportParameter9.AllowNull = true;
            reportParameter9.Name = "MinimalRatedAnimalsLabel";
            reportParameter10.AllowNull = true;
            reportParameter10.Name = "FixRatedAnimalsLabel";
            reportParameter11.AllowNull = true;
            reportParameter11.Name = "RemainingAnimalsFractionLabel";
            reportParameter12.AllowNull = true;
            reportParameter12.Mergeable = false;
            reportParameter12.Name = "MinimalRatedAnimalsCount1";
            reportParameter12.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter13.AllowNull = true;
            reportParameter13.Mergeable = false;
            reportParameter13.Name = "FixRatedAnimalsCount1";
            reportParameter13.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter14.AllowNull = true;
            reportParameter14.Mergeable = false;
            reportParameter14.Name = "RemainingAnimalsFraction1";
            reportParameter14.Type = Telerik.Reporting.ReportParameterType.Float;
            reportParameter15.AllowNull = true;
            reportParameter15.Name = "Animals";
            reportParameter16.AllowNull = true;
            reportParameter16.Mergeable = false;
            reportParameter16.Name = "BreederCount1";
            reportParameter16.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter17.AllowNull = true;
            reportParameter17.Name = "BreederLabel";
            reportParameter18.AllowNull = true;
            reportParameter18.Mergeable = false;
            reportParameter18.Name = "AnimalStatusToCount1";
            reportParameter19.AllowNull = true;
            reportParameter19.Name = "AnimalStatusToCountLabel";
            reportParameter20.AllowNull = true;
            reportParameter20.Name = "MinimalBreederLabel";
            reportParameter21.AllowNull = true;
            reportParameter21.Mergeable = false;
            reportParameter21.Name = "MinimalRatedAnimalsCount2";
            reportParameter21.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter22.AllowNull = true;
            reportParameter22.Mergeable = false;
            reportParameter22.Name = "FixRatedAnimalsCount2";
            reportParameter22.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter23.AllowNull = true;
            reportParameter23.Mergeable = false;
            reportParameter23.Name = "RemainingAnimalsFraction2";
            reportParameter23.Type = Telerik.Reporting.ReportParameterType.Float;
            reportParameter24.AllowNull = true;
            reportParameter24.Mergeable = false;
            reportParameter24.Name = "BreederCount2";
            reportParameter24.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter25.AllowNull = true;
            reportParameter25.Mergeable = false;
            reportParameter25.Name = "AnimalStatusToCount2";
            reportParameter26.AllowNull = true;
            reportParameter26.Mergeable = false;
            reportParameter26.Name = "StandardLabel1";
            reportParameter27.AllowNull = true;
            reportParameter27.Mergeable = false;
            reportParameter27.Name = "StandardLabel2";
            reportParameter28.AllowNull = true;
            reportParameter28.Name = "RankingListTitleLabel1";
            reportParameter29.AllowNull = true;
            reportParameter29.Name = "RankingListTitleLabel2";
            reportParameter30.AllowNull = true;
            reportParameter30.Mergeable = false;
            reportParameter30.Name = "Footer";
            reportParameter31.AllowNull = true;
            reportParameter31.Mergeable = false;
            reportParameter31.Name = "AnimalsWithRequiredStatusLabel";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.ReportParameters.Add(reportParameter4);
            this.ReportParameters.Add(reportParameter5);
            this.ReportParameters.Add(reportParameter6);
            this.ReportParameters.Add(reportParameter7);
            this.ReportParameters.Add(reportParameter8);
            this.ReportParameters.Add(reportParameter9);
            this.ReportParameters.Add(reportParameter10);
            this.ReportParameters.Add(reportParameter11);
            this.ReportParameters.Add(reportParameter12);
            this.ReportParameters.Add(reportParameter13);
            this.ReportParameters.Add(reportParameter14);
            this.ReportParameters.Add(reportParameter15);
            this.ReportParameters.Add(reportParameter16);
            this.ReportParameters.Add(reportParameter17);
            this.ReportParameters.Add(reportParameter18);
            this.ReportParameters.Add(reportParameter19);
            this.ReportParameters.Add(reportParameter20);
            this.ReportParameters.Add(reportParameter21);
            this.ReportParameters.Add(reportParameter22);
            this.ReportParameters.Add(reportParameter23);
            this.ReportParameters.Add(reportParameter24);
            this.ReportParameters.Add(reportParameter25);
            this.ReportParameters.Add(reportParameter26);
            this.ReportParameters.Add(reportParameter27);
            this.ReportParameters.Add(reportParameter28);
            this.ReportParameters.Add(reportParameter29);
            this.ReportParameters.Add(reportParameter30);
            this.ReportParameters.Add(reportParameter31);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Style.Font.Name = "Lucida Sans Unicode";
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Title")});
            styleRule1.Style.Color = System.Drawing.Color.Black;
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Italic = false;
            styleRule1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(20D);
            styleRule1.Style.Font.Strikeout = false;
            styleRule1.Style.Font.Underline = false;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption")});
            styleRule2.Style.Color = System.Drawing.Color.Black;
            styleRule2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Data")});
            styleRule3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("PageInfo")});
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            styleRule4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportHeaderSection reportHeader;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox topRightHeaderTextBox;
        private Telerik.Reporting.Shape headerLine;
        private Telerik.Reporting.TextBox titleTextBox;
        private Telerik.Reporting.TextBox bottomRightFooterTextBox;
        private Telerik.Reporting.Shape footerLine;
        private Telerik.Reporting.TextBox headerTextBoxLeft2;
        private Telerik.Reporting.TextBox headerTextBoxMiddle2;
        private Telerik.Reporting.TextBox headerTextBoxLeft4;
        private Telerik.Reporting.TextBox headerTextBoxLeft5;
        private Telerik.Reporting.TextBox headerTextBoxMiddle4;
        private Telerik.Reporting.TextBox headerTextBoxMiddle5;
        private Telerik.Reporting.TextBox headerTextBoxLeft1;
        private Telerik.Reporting.TextBox headerTextBoxMiddle1;
        private Telerik.Reporting.TextBox headerTextBoxLeft3;
        private Telerik.Reporting.TextBox headerTextBoxMiddle3;
        private Telerik.Reporting.TextBox headerTextBoxRight1;
        private Telerik.Reporting.TextBox headerTextBoxRight2;
        private Telerik.Reporting.TextBox headerTextBoxRight3;
        private Telerik.Reporting.TextBox headerTextBoxRight4;
        private Telerik.Reporting.TextBox headerTextBoxRight5;
        private Telerik.Reporting.TextBox headerTextBoxMiddle0;
        private Telerik.Reporting.TextBox headerTextBoxRight0;
        private Telerik.Reporting.SqlDataSource dummySource;
        private Telerik.Reporting.TextBox rankingListTitle1TextBox;
        private Telerik.Reporting.TextBox rankingListTitle2TextBox;
        private Telerik.Reporting.Table rankingList2Table;
        private Telerik.Reporting.TextBox rankTextBox2;
        private Telerik.Reporting.TextBox organizationTextBox2;
        private Telerik.Reporting.TextBox registeredTextBox2;
        private Telerik.Reporting.TextBox totalCountedTextBox2;
        private Telerik.Reporting.TextBox nullTextBox2;
        private Telerik.Reporting.TextBox ratingTextBox2;
        private Telerik.Reporting.TextBox rankTitleTextBox2;
        private Telerik.Reporting.TextBox organizationTitleTextBox2;
        private Telerik.Reporting.TextBox registeredTitleTextBox2;
        private Telerik.Reporting.TextBox totalCountedTitleTextBox2;
        private Telerik.Reporting.TextBox nullTitleTextBox2;
        private Telerik.Reporting.TextBox ratingTitleTextBox2;
        private Telerik.Reporting.Panel rankingList1Panel;
        private Telerik.Reporting.Panel rankingList2Panel;
        private Telerik.Reporting.TextBox bottomCenterFooterTextBox;
        private Telerik.Reporting.TextBox bottomLeftFooterTextBox;
        private Telerik.Reporting.Table rankingList1Table;
        private Telerik.Reporting.TextBox rankTextBox1;
        private Telerik.Reporting.TextBox organizationTextBox1;
        private Telerik.Reporting.TextBox registeredTextBox1;
        private Telerik.Reporting.TextBox totalCountedTextBox1;
        private Telerik.Reporting.TextBox nullTextBox1;
        private Telerik.Reporting.TextBox ratingTextBox1;
        private Telerik.Reporting.TextBox rankTitleTextBox1;
        private Telerik.Reporting.TextBox organizationTitleTextBox1;
        private Telerik.Reporting.TextBox registeredTitleTextBox1;
        private Telerik.Reporting.TextBox totalCountedTitleTextBox1;
        private Telerik.Reporting.TextBox nullTitleTextBox1;
        private Telerik.Reporting.TextBox ratingTitleTextBox1;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.Panel panel2;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.Panel panel4;
        private Telerik.Reporting.Panel panel5;
        private Telerik.Reporting.TextBox animalsWithRequiredStatusTextBox1;
        private Telerik.Reporting.TextBox animalsWithRequiredStatusTitleTextBox1;
        private Telerik.Reporting.TextBox animalsWithRequiredStatusTextBox2;
        private Telerik.Reporting.TextBox animalsWithRequiredStatusTitleTextBox2;
    }
}
