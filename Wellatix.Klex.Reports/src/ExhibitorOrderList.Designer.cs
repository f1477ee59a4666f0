namespace Wellatix.Klex.Reports
{
    using System.Drawing;
    
    /// <summary>
    /// Summary description for ExhibitorOrderList.
    /// </summary>
    public class ExhibitorOrderList : KlexReport
    {
        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;

        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;

        private Telerik.Reporting.Group labelsGroup;

        private Telerik.Reporting.PageHeaderSection pageHeader;

        private Telerik.Reporting.PageFooterSection pageFooter;

        private Telerik.Reporting.ReportHeaderSection reportHeader;

        private Telerik.Reporting.DetailSection detail;

        private Telerik.Reporting.Shape shape1;

        private Telerik.Reporting.TextBox textBox15;

        private Telerik.Reporting.TextBox textBox14;

        private Telerik.Reporting.TextBox textBox13;

        private Telerik.Reporting.TextBox textBox3;

        private Telerik.Reporting.TextBox textBox1;

        private Telerik.Reporting.Shape shape2;

        private Telerik.Reporting.TextBox textBox16;

        private Telerik.Reporting.TextBox textBox9;

        private Telerik.Reporting.TextBox textBox4;

        private Telerik.Reporting.Panel panel1;

        private Telerik.Reporting.TextBox textBox12;

        private Telerik.Reporting.TextBox textBox11;

        private Telerik.Reporting.TextBox textBox2;

        private Telerik.Reporting.TextBox textBox5;

        private Telerik.Reporting.TextBox textBox6;

        private Telerik.Reporting.TextBox textBox7;

        private Telerik.Reporting.TextBox textBox8;

        private Telerik.Reporting.TextBox textBox10;

        private Telerik.Reporting.TextBox textBox19;

        private Telerik.Reporting.TextBox textBox20;

        private Telerik.Reporting.TextBox textBox17;
        
        public ExhibitorOrderList()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();

            this.Style.Font.Name = this.GetFontToUse();
        }

        public string NumberShortLabel
        {
            get { return this.ReportParameters["NumberShortLabel"].Value.ToString(); }
            set { this.ReportParameters["NumberShortLabel"].Value = value; }
        }

        public string NameLabel
        {
            get { return this.ReportParameters["NameLabel"].Value.ToString(); }
            set { this.ReportParameters["NameLabel"].Value = value; }
        }

        public string SouvenirMedalShortLabel
        {
            get { return this.ReportParameters["SouvenirMedalShortLabel"].Value.ToString(); }
            set { this.ReportParameters["SouvenirMedalShortLabel"].Value = value; }
        }

        public string CatalogShortLabel
        {
            get { return this.ReportParameters["CatalogShortLabel"].Value.ToString(); }
            set { this.ReportParameters["CatalogShortLabel"].Value = value; }
        }

        public string CatalogLegendLabel
        {
            get { return this.ReportParameters["CatalogLegendLabel"].Value.ToString(); }
            set { this.ReportParameters["CatalogLegendLabel"].Value = value; }
        }

        public string SouvenirMedalLegendLabel
        {
            get { return this.ReportParameters["SouvenirMedalLegendLabel"].Value.ToString(); }
            set { this.ReportParameters["SouvenirMedalLegendLabel"].Value = value; }
        }

        public string SmallAnimalSwiss
        {
            get { return this.ReportParameters["SmallAnimalSwiss"].Value.ToString(); }
            set { this.ReportParameters["SmallAnimalSwiss"].Value = value; }
        }

        public int CatalogCountTotal
        {
            get { return (int)this.ReportParameters["CatalogCountTotal"].Value; }
            set { this.ReportParameters["CatalogCountTotal"].Value = value; }
        }

        public int SouvenirMedalCountTotal
        {
            get { return (int)this.ReportParameters["SouvenirMedalCountTotal"].Value; }
            set { this.ReportParameters["SouvenirMedalCountTotal"].Value = value; }
        }

        public string HeaderTitleLabel
        {
            get { return this.ReportParameters["HeaderTitleLabel"].Value.ToString(); }
            set { this.ReportParameters["HeaderTitleLabel"].Value = value; }
        }

        public string TitleLabel
        {
            get { return this.ReportParameters["TitleLabel"].Value.ToString(); }
            set { this.ReportParameters["TitleLabel"].Value = value; }
        }

        public string TotalLabel
        {
            get { return this.ReportParameters["TotalLabel"].Value.ToString(); }
            set { this.ReportParameters["TotalLabel"].Value = value; }
        }

        public string DateLabel
        {
            get { return this.ReportParameters["DateLabel"].Value.ToString(); }
            set { this.ReportParameters["DateLabel"].Value = value; }
        }

        public string PageLabel
        {
            get { return this.ReportParameters["PageLabel"].Value.ToString(); }
            set { this.ReportParameters["PageLabel"].Value = value; }
        }

        public string FromLabel
        {
            get { return this.ReportParameters["FromLabel"].Value.ToString(); }
            set { this.ReportParameters["FromLabel"].Value = value; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.ReportParameter SouvenirMedalCountTotal = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter HeaderTitleLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter SmallAnimalSwiss = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter DateLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter PageLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter FromLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter NumberShortLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter NameLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter CatalogShortLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter SouvenirMedalShortLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter SouvenirMedalLegendLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter CatalogLegendLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter CatalogCountTotal = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter TitleLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter TotalLabel = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Filter filter1 = new Telerik.Reporting.Filter("= RowNumber() % 2", Telerik.Reporting.FilterOperator.Equal, "1");
            labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            textBox9 = new Telerik.Reporting.TextBox();
            textBox4 = new Telerik.Reporting.TextBox();
            textBox2 = new Telerik.Reporting.TextBox();
            textBox5 = new Telerik.Reporting.TextBox();
            labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            textBox19 = new Telerik.Reporting.TextBox();
            textBox20 = new Telerik.Reporting.TextBox();
            textBox17 = new Telerik.Reporting.TextBox();
            labelsGroup = new Telerik.Reporting.Group();
            pageHeader = new Telerik.Reporting.PageHeaderSection();
            shape1 = new Telerik.Reporting.Shape();
            textBox15 = new Telerik.Reporting.TextBox();
            textBox14 = new Telerik.Reporting.TextBox();
            textBox13 = new Telerik.Reporting.TextBox();
            pageFooter = new Telerik.Reporting.PageFooterSection();
            shape2 = new Telerik.Reporting.Shape();
            textBox16 = new Telerik.Reporting.TextBox();
            reportHeader = new Telerik.Reporting.ReportHeaderSection();
            textBox3 = new Telerik.Reporting.TextBox();
            textBox1 = new Telerik.Reporting.TextBox();
            textBox6 = new Telerik.Reporting.TextBox();
            textBox7 = new Telerik.Reporting.TextBox();
            detail = new Telerik.Reporting.DetailSection();
            panel1 = new Telerik.Reporting.Panel();
            textBox12 = new Telerik.Reporting.TextBox();
            textBox11 = new Telerik.Reporting.TextBox();
            textBox8 = new Telerik.Reporting.TextBox();
            textBox10 = new Telerik.Reporting.TextBox();

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

            // 
            // labelsGroupHeader
            // 
            labelsGroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027);
            labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            textBox9,
            textBox4,
            textBox2,
            textBox5});
            labelsGroupHeader.Name = "labelsGroupHeader";
            labelsGroupHeader.PrintOnEveryPage = true;
            // 
            // textBox9
            // 
            textBox9.Name = "textBox9";
            textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.299799919128418), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox9.Style.Font.Bold = true;
            textBox9.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox9.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox9.Value = "=Parameters.NumberShortLabel";
            // 
            // textBox4
            // 
            textBox4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.299999952316284), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox4.Name = "textBox4";
            textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.379700660705566), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox4.Style.Font.Bold = true;
            textBox4.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox4.Value = "=Parameters.NameLabel";
            // 
            // textBox2
            // 
            textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.679901123046875), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox2.Name = "textBox2";
            textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.1198995113372803), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox2.Style.Font.Bold = true;
            textBox2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox2.Value = "=Parameters.CatalogShortLabel";
            // 
            // textBox5
            // 
            textBox5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14.800000190734863), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox5.Name = "textBox5";
            textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.1198995113372803), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox5.Style.Font.Bold = true;
            textBox5.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox5.Value = "=Parameters.SouvenirMedalShortLabel";
            // 
            // labelsGroupFooter
            // 
            labelsGroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(1.100000023841858);
            labelsGroupFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            textBox19,
            textBox20,
            textBox17});
            labelsGroupFooter.Name = "labelsGroupFooter";
            labelsGroupFooter.Style.Visible = true;
            // 
            // textBox19
            // 
            textBox19.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14.800000190734863), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox19.Name = "textBox19";
            textBox19.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.1199990510940552), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox19.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox19.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox19.Style.Font.Bold = true;
            textBox19.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox19.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox19.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox19.Value = "=Parameters.SouvenirMedalCountTotal";
            // 
            // textBox20
            // 
            textBox20.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.679800987243652), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox20.Name = "textBox20";
            textBox20.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.1199990510940552), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox20.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox20.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            textBox20.Style.Font.Bold = true;
            textBox20.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox20.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox20.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox20.Value = "=Parameters.CatalogCountTotal";
            // 
            // textBox17
            // 
            textBox17.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(11.09999942779541), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox17.Name = "textBox17";
            textBox17.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.579601764678955), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox17.Style.Font.Bold = true;
            textBox17.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox17.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox17.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox17.Value = "=Parameters.TotalLabel";
            // 
            // labelsGroup
            // 
            labelsGroup.GroupFooter = labelsGroupFooter;
            labelsGroup.GroupHeader = labelsGroupHeader;
            labelsGroup.Name = "labelsGroup";
            // 
            // pageHeader
            // 
            pageHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(1.5);
            pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            shape1,
            textBox15,
            textBox14,
            textBox13});
            pageHeader.Name = "pageHeader";
            // 
            // shape1
            // 
            shape1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.6001997590065002));
            shape1.Name = "shape1";
            shape1.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            shape1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.919899940490723), Telerik.Reporting.Drawing.Unit.Cm(0.2997000813484192));
            // 
            // textBox15
            // 
            textBox15.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.000200271606445), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox15.Name = "textBox15";
            textBox15.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.919698476791382), Telerik.Reporting.Drawing.Unit.Cm(0.5999000072479248));
            textBox15.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox15.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox15.Value = "=Parameters.DateLabel";
            // 
            // textBox14
            // 
            textBox14.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.9000000953674316), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox14.Name = "textBox14";
            textBox14.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.09999942779541), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684));
            textBox14.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            textBox14.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox14.Value = "=Parameters.HeaderTitleLabel";
            // 
            // textBox13
            // 
            textBox13.Name = "textBox13";
            textBox13.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.8997998237609863), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684));
            textBox13.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox13.Value = "=Parameters.SmallAnimalSwiss";
            // 
            // pageFooter
            // 
            pageFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.8999999761581421);
            pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            shape2,
            textBox16});
            pageFooter.Name = "pageFooter";
            // 
            // shape2
            // 
            shape2.Name = "shape2";
            shape2.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            shape2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.919899940490723), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896));
            // 
            // textBox16
            // 
            textBox16.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(11.999799728393555), Telerik.Reporting.Drawing.Unit.Cm(0.2999001145362854));
            textBox16.Name = "textBox16";
            textBox16.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.920201539993286), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634));
            textBox16.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox16.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox16.Value = "= Parameters.PageLabel+\" \"+PageNumber+\" \"+Parameters.FromLabel+\" \"+ PageCount";
            // 
            // reportHeader
            // 
            reportHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(3.499999761581421);
            reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            textBox3,
            textBox1,
            textBox6,
            textBox7});
            reportHeader.Name = "reportHeader";
            // 
            // textBox3
            // 
            textBox3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.9790582060813904));
            textBox3.Name = "textBox3";
            textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.919899940490723), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634));
            textBox3.Style.Font.Bold = true;
            textBox3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13D);
            textBox3.Value = "=Fields.Exhibition.Name";
            // 
            // textBox1
            // 
            textBox1.Name = "textBox1";
            textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox1.Style.Font.Bold = true;
            textBox1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(16D);
            textBox1.Value = "= Parameters.TitleLabel";
            // 
            // textBox6
            // 
            textBox6.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666), Telerik.Reporting.Drawing.Unit.Cm(1.8999998569488525));
            textBox6.Name = "textBox6";
            textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.199699878692627), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox6.Style.Font.Bold = false;
            textBox6.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox6.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox6.Value = "=Parameters.SouvenirMedalLegendLabel";
            // 
            // textBox7
            // 
            textBox7.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684));
            textBox7.Name = "textBox7";
            textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.19980001449585), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox7.Style.Font.Bold = false;
            textBox7.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox7.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox7.Value = "=Parameters.CatalogLegendLabel";
            // 
            // detail
            // 
            detail.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027);
            detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            panel1});
            detail.Name = "detail";
            // 
            // formattingRule1
            // 
            formattingRule1.Filters.Add(filter1);
            formattingRule1.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            // 
            // panel1
            // 
            panel1.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            panel1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            textBox12,
            textBox11,
            textBox8,
            textBox10});
            panel1.Name = "panel1";
            panel1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.919899940490723), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027));
            // 
            // textBox12
            // 
            textBox12.Name = "textBox12";
            textBox12.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.299799919128418), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox12.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox12.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox12.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox12.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox12.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox12.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            textBox12.Value = "=Fields.Individual.MemberNumber";
            // 
            // textBox11
            // 
            textBox11.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.299999952316284), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox11.Name = "textBox11";
            textBox11.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.379600524902344), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox11.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox11.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox11.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox11.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox11.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            textBox11.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            textBox11.Value = "=Fields.Individual.FullNameReversed";
            // 
            // textBox8
            // 
            textBox8.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14.800000190734863), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox8.Name = "textBox8";
            textBox8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.119999647140503), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox8.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox8.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox8.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox8.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox8.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox8.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            textBox8.Value = "=Fields.SouvenirMedalOrderCount";
            // 
            // textBox10
            // 
            textBox10.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.679800987243652), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox10.Name = "textBox10";
            textBox10.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.119999647140503), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579));
            textBox10.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox10.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox10.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox10.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            textBox10.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox10.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            textBox10.Value = "=Fields.CatalogOrderCount";
            // 
            // ExhibitorOrderList
            // 
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            labelsGroup});
            
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            labelsGroupHeader,
            labelsGroupFooter,
            pageHeader,
            pageFooter,
            reportHeader,
            detail});
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.PageSettings.Margins.Left = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273);
            this.PageSettings.Margins.Right = Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273);
            this.PageSettings.Margins.Top = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            SouvenirMedalCountTotal.Name = "SouvenirMedalCountTotal";
            SouvenirMedalCountTotal.Type = Telerik.Reporting.ReportParameterType.Integer;
            HeaderTitleLabel.Name = "HeaderTitleLabel";
            SmallAnimalSwiss.Name = "SmallAnimalSwiss";
            DateLabel.Name = "DateLabel";
            PageLabel.Name = "PageLabel";
            FromLabel.Name = "FromLabel";
            NumberShortLabel.Name = "NumberShortLabel";
            NameLabel.Name = "NameLabel";
            CatalogShortLabel.Name = "CatalogShortLabel";
            SouvenirMedalShortLabel.Name = "SouvenirMedalShortLabel";
            SouvenirMedalLegendLabel.Name = "SouvenirMedalLegendLabel";
            CatalogLegendLabel.Name = "CatalogLegendLabel";
            CatalogCountTotal.Name = "CatalogCountTotal";
            CatalogCountTotal.Type = Telerik.Reporting.ReportParameterType.Integer;
            TitleLabel.Name = "TitleLabel";
            TotalLabel.Name = "TotalLabel";
            this.ReportParameters.Add(SouvenirMedalCountTotal);
            this.ReportParameters.Add(HeaderTitleLabel);
            this.ReportParameters.Add(SmallAnimalSwiss);
            this.ReportParameters.Add(DateLabel);
            this.ReportParameters.Add(PageLabel);
            this.ReportParameters.Add(FromLabel);
            this.ReportParameters.Add(NumberShortLabel);
            this.ReportParameters.Add(NameLabel);
            this.ReportParameters.Add(CatalogShortLabel);
            this.ReportParameters.Add(SouvenirMedalShortLabel);
            this.ReportParameters.Add(SouvenirMedalLegendLabel);
            this.ReportParameters.Add(CatalogLegendLabel);
            this.ReportParameters.Add(CatalogCountTotal);
            this.ReportParameters.Add(TitleLabel);
            this.ReportParameters.Add(TotalLabel);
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
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945);
            
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
