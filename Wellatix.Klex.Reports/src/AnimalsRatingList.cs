/*
 * Builds a printable A4 portrait list of animals in which each data row shows box number, gender,
 * age class, breed with color, and rating. Every caption comes from a report parameter, and each
 * parameter is exposed through a string or bool property that reads and writes ReportParameters
 * under a fixed key. Text boxes pull those values through "=Parameters.X" expressions, and pull
 * row data through "=Fields.X" paths that are resolved by name against each Animal when the report
 * renders. Set the parameters and the data source before rendering.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using System.Collections;
using System.Collections.Generic;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// Exhibition rating list. Each detail row is one Animal, and the column labels are repeated on
    /// every page.
    /// </summary>
    public class AnimalsRatingList : KlexReport
    {
        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        /// <summary>
        /// Its Style.Visible is false, so the group adds only its repeating header.
        /// </summary>
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportHeaderSection reportHeader;
        private Telerik.Reporting.DetailSection detail;
        /// <summary>
        /// This is the rule under the page header, drawn 0.6 cm from the top. The footer line,
        /// shape2, sits at the top of the page footer.
        /// </summary>
        private Telerik.Reporting.Shape shape1;
        /// <summary>
        /// These three page-header boxes sit side by side: textBox4 holds SmallAnimalSwiss at the
        /// left, textBox5 holds the centered title, and textBox6 holds the right-aligned date.
        /// </summary>
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox8;
        /// <summary>
        /// Joins four parts with spaces. With PageLabel "Page" and FromLabel "of", page 2 of 5
        /// prints "Page 2 of 5".
        /// </summary>
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.Shape shape2;
        /// <summary>
        /// Each column label shares its x position and width with its detail cell so that they line
        /// up: textBox9 and textBox12 at 0.017 cm, textBox1 and textBox13 at 1.4, textBox11 and
        /// textBox15 at 3.6, textBox2 and textBox14 at 5.0, and textBox3 and textBox19 at 13.42.
        /// The last column is 2.5 cm wide and ends at the 15.92 cm width.
        /// </summary>
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox19;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox15;

        public AnimalsRatingList()
        {
            InitializeComponent();
            // This runs after InitializeComponent so that it replaces the fixed "Lucida Sans
            // Unicode" set there. The other constructor keeps that fixed font.
            Style.Font.Name = GetFontToUse();
        }

        public AnimalsRatingList(IEnumerable<Animal> animals)
        {
            InitializeComponent();
            // Each element becomes one detail row, and member names such as Box.Number, Gender,
            // Status and Judgement must exist on it, or the matching cells fail at render time.
            DataSource = animals;
        }

        /// <summary>
        /// The textBox19 expression calls this by its full name, so renaming or moving it breaks
        /// the report only at render time. A present animal yields its rating object. Any other
        /// status yields the caption keyed by the enum member's name.
        /// </summary>
        public static object GetRatingText(AnimalStatus status, IRating rating)
        {
            // The cast lets both branches of the conditional share the type object. A valid
            // animal's rating is printed through the report's own formatting of that object.
            return status == AnimalStatus.Valid ? (object)rating : Translator.Instance.Captions[status.ToString()];
        }

        #region link to parameters

        public string SmallAnimalSwiss
        {
            // A null Value makes ToString throw, so set the parameter before reading it.
            get { return ReportParameters["SmallAnimalSwiss"].Value.ToString(); }
            set { ReportParameters["SmallAnimalSwiss"].Value = value; }
        }

        public string DateLabel
        {
            get { return ReportParameters["DateLabel"].Value.ToString(); }
            set { ReportParameters["DateLabel"].Value = value; }
        }

        /// <summary>
        /// The title is shown twice: centered in every page header and at 16 pt in the report
        /// header.
        /// </summary>
        public string TitleLabel
        {
            get { return ReportParameters["TitleLabel"].Value.ToString(); }
            set { ReportParameters["TitleLabel"].Value = value; }
        }

        /// <summary>
        /// Used only together with FromLabel in the page-footer text of textBox16.
        /// </summary>
        public string PageLabel
        {
            get { return ReportParameters["PageLabel"].Value.ToString(); }
            set { ReportParameters["PageLabel"].Value = value; }
        }

        public string FromLabel
        {
            get { return ReportParameters["FromLabel"].Value.ToString(); }
            set { ReportParameters["FromLabel"].Value = value; }
        }

        /// <summary>
        /// The property names differ from the parameter keys. The keys must stay equal to the names
        /// registered in InitializeComponent and to the "=Parameters.X" expressions.
        /// </summary>
        public string ColumnBoxNumberLabel
        {
            get { return ReportParameters["BoxNumberLabel"].Value.ToString(); }
            set { ReportParameters["BoxNumberLabel"].Value = value; }
        }

        public string ColumnGenderLabel
        {
            get { return ReportParameters["GenderLabel"].Value.ToString(); }
            set { ReportParameters["GenderLabel"].Value = value; }
        }

        public string ColumnAgeClassLabel
        {
            get { return ReportParameters["AgeClassLabel"].Value.ToString(); }
            set { ReportParameters["AgeClassLabel"].Value = value; }
        }

        /// <summary>
        /// The age class header and cells both test this and print an empty string when it is
        /// false, so the column space stays reserved.
        /// </summary>
        public bool ShowAgeClassColumn
        {
            // The cast needs Value to hold a boxed bool; a null or any other type makes it throw.
            get { return (bool)ReportParameters["ShowAgeClassColumn"].Value; }
            set { ReportParameters["ShowAgeClassColumn"].Value = value; }
        }

        public string ColumnColorLabel
        {
            get { return ReportParameters["ColorLabel"].Value.ToString(); }
            set { ReportParameters["ColorLabel"].Value = value; }
        }

        public string ColumnRatingLabel
        {
            get { return ReportParameters["RatingLabel"].Value.ToString(); }
            set { ReportParameters["RatingLabel"].Value = value; }
        }

        public string ColumnBreedLabel
        {
            get { return ReportParameters["BreedLabel"].Value.ToString(); }
            set { ReportParameters["BreedLabel"].Value = value; }
        }

        /// <summary>
        /// Printed at 11 pt in the report header, below the exhibition name that textBox8 reads
        /// from Fields.Box.Registration.Exhibition.Name.
        /// </summary>
        public string CompetitionTitle
        {
            get { return ReportParameters["CompetitionTitle"].Value.ToString(); }
            set { ReportParameters["CompetitionTitle"].Value = value; }
        }

        #endregion

        /// <summary>
        /// The width is 15.92 cm, which is A4 width minus the margins (21 − 2 × 2.54). The lines
        /// and the last column end at that width. The single group has no grouping expression, so
        /// one group spans all rows, and its header repeats on each page. In the gender cell, only
        /// "m" prints "1.0" and every other value prints "0.1".
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter dateLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter titleLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter pageLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter fromLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter boxNumberLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter breedLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter smallAnimalSwissParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter genderLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter colorLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter ratingLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter competitionTitleParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter ageClassLabelParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter showAgeClassColumnParameter = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule titleStyleRule = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule captionStyleRule = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule dataStyleRule = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule pageInfoStyleRule = new Telerik.Reporting.Drawing.StyleRule();
            labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            textBox9 = new Telerik.Reporting.TextBox();
            textBox1 = new Telerik.Reporting.TextBox();
            textBox2 = new Telerik.Reporting.TextBox();
            textBox3 = new Telerik.Reporting.TextBox();
            textBox11 = new Telerik.Reporting.TextBox();
            pageHeader = new Telerik.Reporting.PageHeaderSection();
            shape1 = new Telerik.Reporting.Shape();
            textBox6 = new Telerik.Reporting.TextBox();
            textBox5 = new Telerik.Reporting.TextBox();
            textBox4 = new Telerik.Reporting.TextBox();
            pageFooter = new Telerik.Reporting.PageFooterSection();
            textBox16 = new Telerik.Reporting.TextBox();
            shape2 = new Telerik.Reporting.Shape();
            reportHeader = new Telerik.Reporting.ReportHeaderSection();
            textBox7 = new Telerik.Reporting.TextBox();
            textBox8 = new Telerik.Reporting.TextBox();
            textBox10 = new Telerik.Reporting.TextBox();
            detail = new Telerik.Reporting.DetailSection();
            textBox19 = new Telerik.Reporting.TextBox();
            textBox14 = new Telerik.Reporting.TextBox();
            textBox12 = new Telerik.Reporting.TextBox();
            textBox13 = new Telerik.Reporting.TextBox();
            textBox15 = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // labelsGroupFooter
            // 
            labelsGroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(1.100000023841858D);
            labelsGroupFooter.Name = "labelsGroupFooter";
            labelsGroupFooter.Style.Visible = false;
            // 
            // labelsGroupHeader
            // 
            labelsGroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6001002192497253D);
            labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { textBox9, textBox1, textBox2, textBox3, textBox11 });
            labelsGroupHeader.Name = "labelsGroupHeader";
            labelsGroupHeader.PrintOnEveryPage = true;
            // 
            // textBox9
            // 
            textBox9.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.016875583678483963D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            textBox9.Name = "textBox9";
            textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.3831242322921753D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox9.Style.Font.Bold = true;
            textBox9.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox9.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox9.Value = "=Parameters.BoxNumberLabel";
            // 
            // textBox1
            // 
            textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            textBox1.Name = "textBox1";
            textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.1833250522613525D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox1.Style.Font.Bold = true;
            textBox1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox1.Value = "= Parameters.GenderLabel";
            // 
            // textBox2
            // 
            textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.000600814819336D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox2.Name = "textBox2";
            textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.419198989868164D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D));
            textBox2.Style.Font.Bold = true;
            textBox2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox2.Value = "=Parameters.BreedLabel";
            // 
            // textBox3
            // 
            textBox3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.419999122619629D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox3.Name = "textBox3";
            textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5000016689300537D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox3.Style.Font.Bold = true;
            textBox3.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox3.Value = "=Parameters.RatingLabel";
            // 
            // textBox11
            // 
            textBox11.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox11.Name = "textBox11";
            textBox11.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.0999997854232788D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox11.Style.Font.Bold = true;
            textBox11.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox11.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox11.Value = "=IIf(Parameters.ShowAgeClassColumn.Value, Parameters.AgeClassLabel, \"\")";
            // 
            // pageHeader
            // 
            pageHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(1.5D);
            pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { shape1, textBox6, textBox5, textBox4 });
            pageHeader.Name = "pageHeader";
            // 
            // shape1
            // 
            shape1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.6001999378204346D));
            shape1.Name = "shape1";
            shape1.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            shape1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            // 
            // textBox6
            // 
            textBox6.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox6.Name = "textBox6";
            textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.7200000286102295D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox6.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox6.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox6.Value = "=Parameters.DateLabel";
            // 
            // textBox5
            // 
            textBox5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.9000000953674316D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox5.Name = "textBox5";
            textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.100000381469727D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            textBox5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox5.Value = "=Parameters.TitleLabel";
            // 
            // textBox4
            // 
            textBox4.Name = "textBox4";
            textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox4.Value = "=Parameters.SmallAnimalSwiss";
            // 
            // pageFooter
            // 
            pageFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.8999999761581421D);
            pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { textBox16, shape2 });
            pageFooter.Name = "pageFooter";
            // 
            // textBox16
            // 
            textBox16.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.000101089477539D), Telerik.Reporting.Drawing.Unit.Cm(0.2999001145362854D));
            textBox16.Name = "textBox16";
            textBox16.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.9198994636535645D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox16.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox16.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox16.Value = "= Parameters.PageLabel+\" \"+PageNumber+\" \"+Parameters.FromLabel+\" \"+ PageCount";
            // 
            // shape2
            // 
            shape2.Name = "shape2";
            shape2.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            shape2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D), Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D));
            // 
            // reportHeader
            // 
            reportHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D);
            reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { textBox7, textBox8, textBox10 });
            reportHeader.Name = "reportHeader";
            // 
            // textBox7
            // 
            textBox7.Name = "textBox7";
            textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.789999961853027D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox7.Style.Font.Bold = true;
            textBox7.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(16D);
            textBox7.Value = "= Parameters.TitleLabel";
            // 
            // textBox8
            // 
            textBox8.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.800000011920929D));
            textBox8.Name = "textBox8";
            textBox8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.789999961853027D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox8.Style.Font.Bold = true;
            textBox8.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13D);
            textBox8.Value = "=Fields.Box.Registration.Exhibition.Name";
            // 
            // textBox10
            // 
            textBox10.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.016875583678483963D), Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316D));
            textBox10.Name = "textBox10";
            textBox10.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.789999961853027D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox10.Style.Font.Bold = false;
            textBox10.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            textBox10.Value = "=Parameters.CompetitionTitle.Value";
            // 
            // detail
            // 
            detail.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D);
            detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { textBox19, textBox14, textBox12, textBox13, textBox15 });
            detail.Name = "detail";
            // 
            // textBox19
            // 
            textBox19.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.419999122619629D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox19.Name = "textBox19";
            textBox19.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5000016689300537D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox19.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox19.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox19.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox19.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox19.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox19.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox19.Value = "= Wellatix.Klex.Reports.AnimalsRatingList.GetRatingText(Fields.Status, Fields.Judgement)";
            // 
            // textBox14
            // 
            textBox14.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.000600814819336D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox14.Name = "textBox14";
            textBox14.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.419198989868164D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox14.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox14.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox14.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox14.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox14.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            textBox14.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox14.Value = "=Fields.BreedAndColor";
            // 
            // textBox12
            // 
            textBox12.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.016875583678483963D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox12.Name = "textBox12";
            textBox12.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.3831243515014648D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox12.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox12.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox12.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(3D);
            textBox12.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox12.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox12.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox12.Value = "=Fields.Box.Number";
            // 
            // textBox13
            // 
            textBox13.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox13.Name = "textBox13";
            textBox13.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.1833250522613525D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox13.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox13.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox13.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox13.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox13.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox13.Value = "=IIf(Fields.Gender = \"m\", \"1.0\", \"0.1\")";
            // 
            // textBox15
            // 
            textBox15.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox15.Name = "textBox15";
            textBox15.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.0999997854232788D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            textBox15.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox15.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox15.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            textBox15.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            textBox15.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            textBox15.Value = "=IIf(Parameters.ShowAgeClassColumn.Value, Fields.Box.Registration.AgeClass.Name, \"\")";
            // 
            // AnimalsRatingList
            // 
            group1.GroupFooter = labelsGroupFooter;
            group1.GroupHeader = labelsGroupHeader;
            group1.Name = "labelsGroup";
            Groups.AddRange(new Telerik.Reporting.Group[] { group1 });
            Items.AddRange(new Telerik.Reporting.ReportItemBase[] { labelsGroupHeader, labelsGroupFooter, pageHeader, pageFooter, reportHeader, detail });
            Name = "AnimalsRatingList";
            PageSettings.Landscape = false;
            PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D), Telerik.Reporting.Drawing.Unit.Cm(2.5399999618530273D), Telerik.Reporting.Drawing.Unit.Cm(1D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            dateLabelParameter.Name = "DateLabel";
            titleLabelParameter.Name = "TitleLabel";
            pageLabelParameter.Name = "PageLabel";
            fromLabelParameter.Name = "FromLabel";
            boxNumberLabelParameter.Name = "BoxNumberLabel";
            breedLabelParameter.Name = "BreedLabel";
            smallAnimalSwissParameter.Name = "SmallAnimalSwiss";
            genderLabelParameter.Name = "GenderLabel";
            colorLabelParameter.Name = "ColorLabel";
            ratingLabelParameter.Name = "RatingLabel";
            competitionTitleParameter.Name = "CompetitionTitle";
            ageClassLabelParameter.AllowNull = true;
            ageClassLabelParameter.Name = "AgeClassLabel";
            showAgeClassColumnParameter.AllowNull = true;
            showAgeClassColumnParameter.Name = "ShowAgeClassColumn";
            showAgeClassColumnParameter.Value = "= False";
            ReportParameters.Add(dateLabelParameter);
            ReportParameters.Add(titleLabelParameter);
            ReportParameters.Add(pageLabelParameter);
            ReportParameters.Add(fromLabelParameter);
            ReportParameters.Add(boxNumberLabelParameter);
            ReportParameters.Add(breedLabelParameter);
            ReportParameters.Add(smallAnimalSwissParameter);
            ReportParameters.Add(genderLabelParameter);
            ReportParameters.Add(colorLabelParameter);
            ReportParameters.Add(ratingLabelParameter);
            ReportParameters.Add(competitionTitleParameter);
            ReportParameters.Add(ageClassLabelParameter);
            ReportParameters.Add(showAgeClassColumnParameter);
            Style.BackgroundColor = System.Drawing.Color.White;
            Style.Font.Name = "Lucida Sans Unicode";
            titleStyleRule.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] { new Telerik.Reporting.Drawing.StyleSelector("Title") });
            titleStyleRule.Style.Color = System.Drawing.Color.Black;
            titleStyleRule.Style.Font.Bold = true;
            titleStyleRule.Style.Font.Italic = false;
            titleStyleRule.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(20D);
            titleStyleRule.Style.Font.Strikeout = false;
            titleStyleRule.Style.Font.Underline = false;
            captionStyleRule.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] { new Telerik.Reporting.Drawing.StyleSelector("Caption") });
            captionStyleRule.Style.Color = System.Drawing.Color.Black;
            captionStyleRule.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            captionStyleRule.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            dataStyleRule.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] { new Telerik.Reporting.Drawing.StyleSelector("Data") });
            dataStyleRule.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            dataStyleRule.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            pageInfoStyleRule.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] { new Telerik.Reporting.Drawing.StyleSelector("PageInfo") });
            pageInfoStyleRule.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            pageInfoStyleRule.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] { titleStyleRule, captionStyleRule, dataStyleRule, pageInfoStyleRule });
            Width = Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
