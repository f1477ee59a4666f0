/*
 * Builds a ranking-list report at runtime on top of the fixed page header, page footer, title
 * section and column-header group set up in InitializeComponent. Create is the entry point: it
 * checks the language ids, applies the paper size, assigns the data source and fills the
 * multi-language label parameters. It then places the chosen columns left to right through
 * AddColumn and appends the optional group sections in a fixed order, each through AddGroup and
 * SetGroupStyle. The public static helpers (GetLabel, GetBreedColorLabel, GetColorLabel,
 * GetSwissChampionLabel, HasSwissChampions) are named inside the report's expression strings and
 * are evaluated per data item during processing. Two ItemDataBinding handlers then fill the
 * champion tables and hide or move items for each group instance. The paper size must be set
 * before any Add method runs, because those methods read its paddings and widths.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.IO;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Common;
using Processing = Telerik.Reporting.Processing;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace Wellatix.Klex.Reports.Catalog
{
    public partial class RankingList : KlexReport
    {
        /// <summary>
        /// Counts the columns placed so far by AddColumn, so each new column is shifted right by
        /// one columnSpacing gap per earlier column.
        /// </summary>
        private int columnCount = 0;
        /// <summary>
        /// Gap between neighbouring columns in millimetres. AddColumn multiplies it by columnCount
        /// before adding the summed widths of the earlier columns.
        /// </summary>
        private const int columnSpacing = 1;
        /// <summary>
        /// Joins the per-language parts of a label. With languages "de,fr" the two captions come
        /// out as "&lt;de text&gt;/&lt;fr text&gt;".
        /// </summary>
        private const string labelSeparator = "/";
        /// <summary>
        /// Name given to the champion panel in AddColumnGroup's color variant (AddColorGroup) and
        /// looked up again by colorGroupPanel_ItemDataBinding. Both places must use the same
        /// constant, or the lookup finds nothing.
        /// </summary>
        private const string colorChampionPanelName = "breedChampionPanel";
        /// <summary>
        /// Name of the champion table built for the breed image group.
        /// breedImageGroupPanel_ItemDataBinding uses it to find the processing table and give it
        /// its rows.
        /// </summary>
        private const string tableNameBreedChampion = "breedChampionTableName";
        /// <summary>
        /// Name of the champion table built for the color group. colorGroupPanel_ItemDataBinding
        /// uses it to find that table inside the champion panel.
        /// </summary>
        private const string tableNameColorChampion = "colorChampionTableName";
        /// <summary>
        /// Name of the breed champion title box. The breed image binding handler uses it to hide
        /// the box when there are no champions, or to move it up when there are no Swiss champions.
        /// </summary>
        private const string textBoxNameBreedChampionTitle = "championTitleTextBox";

        /// <summary>
        /// Builds the designer items first, then applies an A4 paper size and the font returned by
        /// GetFontToUse. Create later replaces the paper size with the caller's choice.
        /// </summary>
        public RankingList()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because the PaperSize setter resizes and moves
            // designer items such as headerLine, the footer text boxes and columnHeaderPanel.
            PaperSize = new PaperSizeA4();

            Style.Font.Name = GetFontToUse();
        }

        /// <summary>
        /// Stays null until the PaperSize setter runs. Every Add method and CreateChampionTable
        /// dereferences it for paddings and width adjustments.
        /// </summary>
        private PaperSize paperSize = null;
        /// <summary>
        /// Setting the size copies the paper kind, default font size, margins and body width onto
        /// the report, then lays out the page header and footer to match.
        /// </summary>
        public PaperSize PaperSize
        {
            get { return paperSize; }
            set
            {
                paperSize = value;
                PageSettings.PaperKind = paperSize.PaperKind;
                Style.Font.Size = paperSize.DefaultFontSizeUnit;
                PageSettings.Margins.Left = paperSize.MarginLeft;
                PageSettings.Margins.Top = paperSize.MarginTop;
                PageSettings.Margins.Right = paperSize.MarginRight;
                PageSettings.Margins.Bottom = paperSize.MarginBottom;
                Width = paperSize.Width;
                // The header and footer lines and the header and footer text boxes are laid out
                // against TotalWidth, while columnHeaderPanel and the title box take the report
                // Width.
                Unit totalWidth = paperSize.TotalWidth;

                headerLine.Width = totalWidth;
                footerLine.Width = totalWidth;
                columnHeaderPanel.Width = Width;
                titleTextBox.Width = Width;

                titleTextBox.Style.Font.Size = paperSize.TitleFontSize;
                topRightHeaderTextBox.Style.Font.Size = paperSize.HeaderFooterFontSize;
                bottomLeftFooterTextBox.Style.Font.Size = paperSize.HeaderFooterFontSize;
                bottomCenterFooterTextBox.Style.Font.Size = paperSize.HeaderFooterFontSize;
                bottomRightFooterTextBox.Style.Font.Size = paperSize.HeaderFooterFontSize;

                // Keeps the header title flush right: its left edge is the total width minus its
                // own width.
                topRightHeaderTextBox.Left = totalWidth.Subtract(topRightHeaderTextBox.Width);
                // The centre footer box fills the space between the left and right boxes. With the
                // designer widths of 3.7 cm and 3.6199 cm on a total of 15.92 cm, it becomes
                // 8.6001 cm wide and starts at 3.7 cm.
                bottomCenterFooterTextBox.Width = totalWidth.Subtract(bottomLeftFooterTextBox.Width)
                    .Subtract(bottomRightFooterTextBox.Width);
                bottomCenterFooterTextBox.Left = bottomLeftFooterTextBox.Width;
                // Puts the page-number box flush right, matching the header title box.
                bottomRightFooterTextBox.Left = totalWidth.Subtract(bottomRightFooterTextBox.Width);
            }
        }


        /// <summary>
        /// Shows or hides the whole report header section that holds the title box. Create sets it
        /// from the definition's IsTitleOnReport.
        /// </summary>
        private bool IsTitleSectionVisible
        {
            get { return reportHeaderSection1.Visible; }
            set { reportHeaderSection1.Visible = value; }
        }

        /// <summary>
        /// Shows or hides only the page-number box in the footer. The left and centre footer texts
        /// stay visible either way.
        /// </summary>
        private bool IsPageNrVisible
        {
            get { return bottomRightFooterTextBox.Visible; }
            set { bottomRightFooterTextBox.Visible = value; }
        }







        /// <summary>
        /// Appends a new group to the report's Groups collection, so the order of calls sets the
        /// nesting, with the first call outermost. The group gets one grouping per expression and
        /// an ascending sort per expression. Its header has zero starting height and holds a
        /// full-width panel wrapping the given item. Its footer is hidden. The group is returned so
        /// callers can adjust its header afterwards.
        /// </summary>
        private Group AddGroup(ReportItemBase groupItem, string[] groupExpressions, string[] sortExpressions)
        {
            Group group = new Group();
            // FirstDetail keeps the group header on the same page as the first detail row, so a
            // header is never left alone at the bottom of a page.
            group.GroupKeepTogether = GroupKeepTogether.FirstDetail;

            foreach (string groupExpression in groupExpressions)
            {
                group.Groupings.Add(groupExpression);
            }

            foreach (string sortExpression in sortExpressions)
            {
                group.Sortings.Add(sortExpression, SortDirection.Asc);
            }

            group.GroupHeader = new GroupHeaderSection();
            // KeepTogether prevents the header from splitting across pages. PrintOnEveryPage
            // repeats it on each page the group continues onto. Some callers turn repeating off
            // for tall headers.
            group.GroupHeader.KeepTogether = true;
            group.GroupHeader.PrintOnEveryPage = true;

            Panel groupPanel = new Panel();
            groupPanel.Items.Add(groupItem);
            groupPanel.Width = this.Width;

            // The header itself starts at zero height; the panel it holds carries the visible
            // content.
            group.GroupHeader.Height = Unit.Mm(0);
            group.GroupHeader.Items.Add(groupPanel);

            // The footer is created but hidden, so each group only adds a header band.
            group.GroupFooter = new GroupFooterSection();
            group.GroupFooter.Visible = false;

            Groups.Add(group);

            return group;
        }

        /// <summary>
        /// Convenience overload that wraps a single grouping expression and a single sort
        /// expression into arrays.
        /// </summary>
        private void AddGroup(ReportItemBase groupItem, string groupExpression, string sortExpression)
        {
            AddGroup(groupItem, new string[] { groupExpression }, new string[] { sortExpression });
        }

        /// <summary>
        /// Convenience overload for one grouping expression with several sort expressions.
        /// </summary>
        private void AddGroup(ReportItemBase groupItem, string groupExpression, string[] sortExpressions)
        {
            AddGroup(groupItem, new string[] { groupExpression }, sortExpressions);
        }

        /// <summary>
        /// Nesting level for the next group header style. It is shared by all Add group methods, so
        /// the first group added gets style 0, the next gets style 1, and so on.
        /// </summary>
        private int currentStyleIndex = 0;

        /// <summary>
        /// Styles a group item by nesting level. Level 0 is bold on a light grey background
        /// (216,216,216), level 1 is bold with a 1-pixel solid bottom border, and level 2 is bold
        /// italic. Level 3 or higher gets only the 0.5 mm top padding.
        /// </summary>
        private void SetGroupStyle(ReportItemBase item, bool mustIncrementStyleIndex = true)
        {
            item.Style.Padding.Top = Unit.Mm(0.5);

            switch (currentStyleIndex)
            {
                case 0:
                    item.Style.Font.Bold = true;
                    item.Style.BackgroundColor = Color.FromArgb(216, 216, 216);
                    break;
                case 1:
                    item.Style.Font.Bold = true;
                    item.Style.BorderStyle.Bottom = BorderType.Solid;
                    item.Style.BorderWidth.Bottom = Unit.Pixel(1);
                    break;
                case 2:
                    item.Style.Font.Bold = true;
                    item.Style.Font.Italic = true;
                    break;
            }

            // Passing false styles an item without consuming a level, so two items can share the
            // same level. AddBreedImageGroup uses this for its two headers.
            if (mustIncrementStyleIndex)
            {
                currentStyleIndex++;
            }
        }








        /// <summary>
        /// Adds a group keyed on the breed size's SortPath. Its header shows the breed size names
        /// in the requested languages, joined by GetLabel.
        /// </summary>
        public void AddBreedSizeGroup()
        {
            TextBox breedSizeTextBox = new TextBox();
            breedSizeTextBox.Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.BreedSize.NameCaptions)";
            breedSizeTextBox.Width = Width;
            breedSizeTextBox.Height = Unit.Mm(1);
            breedSizeTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            // The grouping key is the SortPath, while the sort is on the BreedSize value itself.
            AddGroup(breedSizeTextBox, "Registration.BreedSize.SortPath", "Registration.BreedSize");

            SetGroupStyle(breedSizeTextBox);
        }

        /// <summary>
        /// Adds a group keyed on the sub-group's SortPath. It is built like the breed size group,
        /// with the header label taken from the sub-group's name captions.
        /// </summary>
        public void AddSubGroupGroup()
        {
            TextBox subGroupTextBox = new TextBox();
            subGroupTextBox.Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.SubGroup.NameCaptions)";
            subGroupTextBox.Width = Width;
            subGroupTextBox.Height = Unit.Mm(1);
            subGroupTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            AddGroup(subGroupTextBox, "Registration.SubGroup.SortPath", "Registration.SubGroup");

            SetGroupStyle(subGroupTextBox);
        }

        /// <summary>
        /// Adds a grouping section to the report, groups are grouped on category.
        /// </summary>
        public void AddCategoryGroup()
        {
            // Uses the category name directly, without GetLabel, so this header is not
            // multi-language.
            TextBox categoryTextBox = new TextBox();
            categoryTextBox.Value = "=Fields.Registration.Category.CategoryName";
            categoryTextBox.Width = Width;
            categoryTextBox.Height = Unit.Mm(1);
            categoryTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            // The category name serves as the grouping key, while the sort is on the Category
            // value.
            AddGroup(categoryTextBox, "Registration.Category.CategoryName", "Registration.Category");

            SetGroupStyle(categoryTextBox);
        }


        /// <summary>
        /// Adds a grouping section to the report, groups are grouped on breed.
        /// </summary>
        public void AddUnitBreedGroup()
        {
            // Unit name in a left column (25 mm, adjusted by the paper size) and breed name in the
            // rest of the width. A Swiss champion line sits 1 mm lower in the breed column.
            TextBox textBoxUnitName = new TextBox();
            textBoxUnitName.Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.Unit.NameCaptions)";
            textBoxUnitName.Width = paperSize.AdjustUnit(Unit.Mm(25));
            textBoxUnitName.Height = Unit.Mm(1);
            textBoxUnitName.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox textBoxBreedName = new TextBox();
            textBoxBreedName.Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.Breed.NameCaptions)";
            textBoxBreedName.Width = Width.Subtract(textBoxUnitName.Width);
            textBoxBreedName.Height = Unit.Mm(1);
            textBoxBreedName.Left = textBoxUnitName.Width;
            textBoxBreedName.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox swissChampionTextBox = new TextBox();
            // GetSwissChampionLabel returns an empty string when the breed has no Swiss champions,
            // so this line then prints nothing.
            swissChampionTextBox.Value = "=GetSwissChampionLabel(Parameters.LanguageList, Fields.Registration.Breed, Fields.Competition, true, ReportDefinition)";

            swissChampionTextBox.Left = textBoxUnitName.Width;
            swissChampionTextBox.Width = Width.Subtract(textBoxUnitName.Width);
            swissChampionTextBox.Height = Unit.Mm(1);
            swissChampionTextBox.Top = Unit.Mm(1);
            swissChampionTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            Panel groupPanel = new Panel();
            groupPanel.Width = Width;
            groupPanel.Items.Add(textBoxUnitName);
            groupPanel.Items.Add(textBoxBreedName);
            groupPanel.Items.Add(swissChampionTextBox);

            // Groups first by unit sort and then by breed sort path, so each unit and breed pair
            // gets its own header, sorted by Registration.
            AddGroup(groupPanel, new string[] { "Registration.Unit.Sort", "Registration.Breed.SortPath" }, new string[] { "Registration" });

            SetGroupStyle(groupPanel);
        }



        /// <summary>
        /// Adds a grouping section to the report, groups are grouped on breeds.
        /// </summary>
        public void AddBreedColorJudgeGroup()
        {
            // Combines the unit name and the breed and color label in one 107 mm box, for example
            // "<unit>, <breed>, <color>". The judge text takes the remaining width on the right.
            TextBox unitTextBox = new TextBox();
            unitTextBox.Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.Unit.NameCaptions)"
                + "+ \", \"+ GetBreedColorLabel(Parameters.LanguageList, Parameters.MixedLabelList, Fields.Registration)";
            unitTextBox.Height = Unit.Mm(1);
            unitTextBox.Width = paperSize.AdjustUnit(Unit.Mm(107));
            unitTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox judgeTextBox = new TextBox();
            // The judge is printed only for single-boxed units. For other units, iif yields null
            // and the box stays empty.
            judgeTextBox.Value = "=iif(Fields.Registration.Unit.IsSingleBoxed, Parameters.JudgeLabelList + \": \" + Fields.Registration.FirstBox.Judge.FullName, null)";
            judgeTextBox.Left = unitTextBox.Width;
            judgeTextBox.Width = Width - unitTextBox.Width;
            judgeTextBox.Height = Unit.Mm(1);
            judgeTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox swissChampionTextBox = new TextBox();
            swissChampionTextBox.Value = "=GetSwissChampionLabel(Parameters.LanguageList, Fields.Registration.Breed, Fields.Competition, true, ReportDefinition)";

            swissChampionTextBox.Width = Width;
            swissChampionTextBox.Height = Unit.Mm(1);
            swissChampionTextBox.Top = Unit.Mm(1);
            swissChampionTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            Panel groupPanel = new Panel();
            groupPanel.Width = Width;
            groupPanel.Items.Add(unitTextBox);
            groupPanel.Items.Add(judgeTextBox);
            groupPanel.Items.Add(swissChampionTextBox);

            // The third grouping key repeats the judge condition. Registrations of single-boxed
            // units are therefore split by judge, while all others share a null key and stay in
            // one group per unit and node.
            AddGroup(groupPanel,
                new string[] { "Registration.Unit.Sort", "Registration.Node.SortPath", "=iif(Registration.Unit.IsSingleBoxed, Registration.FirstBox.Judge.FullName, null)" },
                new string[] { string.Empty });

            SetGroupStyle(groupPanel);
        }


        /// <summary>
        /// Adds a grouping section to the report, groups are grouped on breeds.
        /// </summary>
        public void AddUnitBreedColorGroup(bool mustShowReferenceRating)
        {
            // Unit names are joined with " / " here instead of the default "/" separator.
            TextBox unitTextBox = new TextBox();
            unitTextBox.Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.Unit.NameCaptions, \" / \")";
            unitTextBox.Width = paperSize.AdjustUnit(Unit.Mm(25));
            unitTextBox.Height = Unit.Mm(1);
            unitTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox breedColorTextBox = new TextBox();
            breedColorTextBox.Value = "=GetBreedColorLabel(Parameters.LanguageList, Parameters.MixedLabelList, Fields.Registration)";
            breedColorTextBox.Left = unitTextBox.Width;
            breedColorTextBox.Height = Unit.Mm(1);
            breedColorTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            Panel groupPanel = new Panel();
            groupPanel.Width = Width;
            groupPanel.Items.Add(unitTextBox);

            // With a reference rating, the caption and value are pinned to the right edge, and the
            // breed and color box shrinks to the space between the unit column and the caption.
            if (mustShowReferenceRating)
            {
                ICaptionProvider captions = Translator.Instance.Captions;
                string[] languageArray = LanguageList.Split(',');

                // Looks up the short reference-rating caption once per language, joins the results
                // with "/" and adds ":". This text is fixed when the group is built, not evaluated
                // per row.
                string referenceRatingCaption = string.Join("/", languageArray.Select(l => captions["referenceRatingShort", l]).ToArray()) + ":";

                TextBox referenceRatingCaptionTextBox = new TextBox();
                referenceRatingCaptionTextBox.Value = referenceRatingCaption;
                referenceRatingCaptionTextBox.Width = paperSize.AdjustUnit(Unit.Mm(20));
                referenceRatingCaptionTextBox.Height = Unit.Mm(1);
                referenceRatingCaptionTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

                TextBox referenceRatingTextBox = new TextBox();
                referenceRatingTextBox.Value = "=Fields.Registration.Node.ReferenceRating";
                // Formats the rating with one decimal, for example 94.25 prints as 94.3 under the
                // current culture's number format.
                referenceRatingTextBox.Format = "{0:N1}";
                referenceRatingTextBox.Width = paperSize.AdjustUnit(Unit.Mm(15));
                referenceRatingTextBox.Height = Unit.Mm(1);
                referenceRatingTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;
                // If AdjustUnit leaves widths unchanged and Width is 159.2 mm, the value box
                // starts at 144.2 mm, the caption at 124.2 mm, and the breed and color box is
                // 124.2 − 25 = 99.2 mm wide.
                referenceRatingTextBox.Left = this.Width.Subtract(referenceRatingTextBox.Width);

                referenceRatingCaptionTextBox.Left = referenceRatingTextBox.Left.Subtract(referenceRatingCaptionTextBox.Width);

                groupPanel.Items.Add(referenceRatingCaptionTextBox);
                groupPanel.Items.Add(referenceRatingTextBox);

                breedColorTextBox.Width = referenceRatingCaptionTextBox.Left.Subtract(unitTextBox.Width);
            }
            else
            {
                // Without a reference rating, the breed and color box takes all the width right of
                // the unit column.
                breedColorTextBox.Width = Width.Subtract(unitTextBox.Width);
            }

            groupPanel.Items.Add(breedColorTextBox);

            TextBox swissChampionTextBox = new TextBox();
            swissChampionTextBox.Value = "=GetSwissChampionLabel(Parameters.LanguageList, Fields.Registration.Breed, Fields.Competition, true, ReportDefinition)";

            swissChampionTextBox.Left = unitTextBox.Width;
            swissChampionTextBox.Width = Width.Subtract(unitTextBox.Width);
            swissChampionTextBox.Top = Unit.Mm(1);
            swissChampionTextBox.Height = Unit.Mm(1);
            swissChampionTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;
            groupPanel.Items.Add(swissChampionTextBox);

            // Groups by unit sort, then by node sort path, and sorts each group by Registration.
            AddGroup(groupPanel, new string[] { "=Fields.Registration.Unit.Sort", "=Fields.Registration.Node.SortPath" }, new string[] { "=Fields.Registration" });

            SetGroupStyle(groupPanel);
        }

        /// <summary>
        /// Adds a grouping section to the report, groups are grouped on color.
        /// </summary>
        public void AddBreedColorGroup()
        {
            TextBox textBoxBreedColorName = new TextBox();
            textBoxBreedColorName.Value = "=GetBreedColorLabel(Parameters.LanguageList, Parameters.MixedLabelList, Fields.Registration)";
            textBoxBreedColorName.Left = Unit.Mm(0);
            textBoxBreedColorName.Height = Unit.Mm(1);
            textBoxBreedColorName.Width = Width;
            textBoxBreedColorName.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox swissChampionTextBox = new TextBox();
            swissChampionTextBox.Value = "=GetSwissChampionLabel(Parameters.LanguageList, Fields.Registration.Breed, Fields.Competition, true, ReportDefinition)";

            swissChampionTextBox.Width = Width;
            swissChampionTextBox.Top = Unit.Mm(1);
            swissChampionTextBox.Height = Unit.Mm(1);
            swissChampionTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            Panel groupPanel = new Panel();
            groupPanel.Width = Width;
            groupPanel.Items.Add(textBoxBreedColorName);
            groupPanel.Items.Add(swissChampionTextBox);

            // Keyed only on the node's sort path, so each breed and color node gets its own
            // header.
            AddGroup(groupPanel, new string[] { "=Fields.Registration.Node.SortPath" }, new string[] { "=Fields.Registration" });

            SetGroupStyle(groupPanel);
        }

        /// <summary>
        /// Name of the picture box. The breed image binding handler uses it to find the box and set
        /// its image or collapse it.
        /// </summary>
        private const string pictureBoxName = "pictureBox";

        /// <summary>
        /// Set by Create before any processing. The breed image handler asks it for image bytes,
        /// keyed by exhibition id and breed id.
        /// </summary>
        private IImageSource imageSource = null;

        /// <summary>
        /// Adds a grouping section to the report, groups are grouped on breeds and includes an image.
        /// </summary>
        public void AddBreedImageGroup()
        {
            // Builds two groups on the same breed key. The first holds only the breed name and
            // repeats on every page. The second holds a 50 × 50 mm picture with the godfather,
            // Swiss champion and breed champion details stacked to its right, and prints once per
            // breed. breedImageGroupPanel_ItemDataBinding fills and trims the second group per
            // breed.
            TextBox textBoxBreedName = new TextBox();
            textBoxBreedName.Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.Breed.NameCaptions)";
            textBoxBreedName.Left = Unit.Mm(0);
            textBoxBreedName.Height = Unit.Mm(1);
            textBoxBreedName.Width = Width;
            textBoxBreedName.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            PictureBox pictureBox = new PictureBox();
            pictureBox.Name = pictureBoxName;

            pictureBox.Left = Unit.Mm(0);
            pictureBox.Top = textBoxBreedName.Height;
            pictureBox.Width = Unit.Mm(50);
            pictureBox.Height = Unit.Mm(50);
            pictureBox.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;

            // The detail column starts 2 mm right of the picture, at 50 + 2 = 52 mm from the left.
            Unit detailsLeft = pictureBox.Width.Add(Unit.Mm(2));

            TextBox godfatherTitleTextBox = new TextBox();
            godfatherTitleTextBox.Height = Unit.Mm(1);
            godfatherTitleTextBox.Left = detailsLeft;
            godfatherTitleTextBox.Top = pictureBox.Top;
            godfatherTitleTextBox.Width = Width.Subtract(godfatherTitleTextBox.Left);
            // GodfatherLabelList is read from its parameter at this moment, so Create must set it
            // before calling this method, which it does.
            godfatherTitleTextBox.Value = GodfatherLabelList + ":";
            // Each box gets its own rule instance from GetHasGodfatherRule, and both boxes are
            // hidden when the breed has no godfather.
            godfatherTitleTextBox.ConditionalFormatting.Add(GetHasGodfatherRule());
            godfatherTitleTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox godfatherValueTextBox = new TextBox();
            godfatherValueTextBox.Name = "godfatherTextBox";
            godfatherValueTextBox.Height = Unit.Mm(1);
            godfatherValueTextBox.Left = detailsLeft;
            godfatherValueTextBox.Top = godfatherTitleTextBox.Top.Add(godfatherTitleTextBox.Height);
            godfatherValueTextBox.Width = Width.Subtract(godfatherValueTextBox.Left);
            godfatherValueTextBox.Value = "=Fields.Registration.Breed.Godfather";
            godfatherValueTextBox.Style.Font.Bold = false;
            godfatherValueTextBox.ConditionalFormatting.Add(GetHasGodfatherRule());
            godfatherValueTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox swissChampionTitleTextBox = new TextBox();
            swissChampionTitleTextBox.Name = "swissChampionTitleTextBox";
            swissChampionTitleTextBox.Height = Unit.Mm(1);
            swissChampionTitleTextBox.Left = detailsLeft;
            // Leaves a 2 mm gap below the godfather value before the Swiss champion block.
            swissChampionTitleTextBox.Top = godfatherValueTextBox.Top.Add(godfatherValueTextBox.Height).Add(Unit.Mm(2));
            swissChampionTitleTextBox.Width = Width.Subtract(swissChampionTitleTextBox.Left);
            // Builds an expression with the label text as a quoted literal. HasSwissChampions
            // decides per breed whether the label or an empty string is shown.
            swissChampionTitleTextBox.Value = "=iif(HasSwissChampions(Fields.Registration.Breed, ReportDefinition), \""
                + SwissChampionLabelList + ":\", \"\")";
            swissChampionTitleTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox swissChampionValueTextBox = new TextBox();
            swissChampionValueTextBox.Name = "swissChampionTextBox";
            swissChampionValueTextBox.Height = Unit.Mm(1);
            swissChampionValueTextBox.Left = detailsLeft;
            swissChampionValueTextBox.Top = swissChampionTitleTextBox.Top.Add(swissChampionTitleTextBox.Height);
            swissChampionValueTextBox.Width = Width.Subtract(swissChampionValueTextBox.Left);
            // Passing false for addLabel returns only the champion names, because the title box
            // above already carries the label.
            swissChampionValueTextBox.Value = "=GetSwissChampionLabel(Parameters.LanguageList, Fields.Registration.Breed, Fields.Competition, false, ReportDefinition)";
            swissChampionValueTextBox.Style.Font.Bold = false;
            swissChampionValueTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox breedChampionTitleTextBox = new TextBox();
            // Named so the binding handler can hide this title when there are no breed champions,
            // or move it up when the Swiss block is hidden.
            breedChampionTitleTextBox.Name = textBoxNameBreedChampionTitle;
            breedChampionTitleTextBox.Height = Unit.Mm(1);
            breedChampionTitleTextBox.Left = detailsLeft;
            breedChampionTitleTextBox.Top = swissChampionValueTextBox.Top.Add(swissChampionValueTextBox.Height).Add(Unit.Mm(2));
            breedChampionTitleTextBox.Width = Width.Subtract(breedChampionTitleTextBox.Left);
            breedChampionTitleTextBox.Value = BreedChampionLabelList + ":";
            breedChampionTitleTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            // The table starts without data. Its rows are supplied per breed in
            // breedImageGroupPanel_ItemDataBinding.
            Table championTable = CreateChampionTable(tableNameBreedChampion);
            championTable.Top = breedChampionTitleTextBox.Top.Add(breedChampionTitleTextBox.Height);
            championTable.Left = detailsLeft;
            championTable.Style.Font.Bold = false;

            Panel groupPanel = new Panel();
            groupPanel.Width = Width;
            // The handler runs for each group instance during processing, which is where per-breed
            // champions and the image are resolved.
            groupPanel.ItemDataBinding += breedImageGroupPanel_ItemDataBinding;

            textBoxBreedName.Width = Width;

            groupPanel.Items.Add(pictureBox);
            groupPanel.Items.Add(godfatherTitleTextBox);
            groupPanel.Items.Add(godfatherValueTextBox);
            groupPanel.Items.Add(swissChampionTitleTextBox);
            groupPanel.Items.Add(swissChampionValueTextBox);
            groupPanel.Items.Add(breedChampionTitleTextBox);
            groupPanel.Items.Add(championTable);

            // The name-only header group. Styling it without advancing the level lets the next
            // call reuse the same level.
            AddGroup(textBoxBreedName, new string[] { "=Fields.Registration.Breed.SortPath" }, new string[] { "=Fields.Registration" });
            SetGroupStyle(textBoxBreedName, false);

            Group group = AddGroup(groupPanel, new string[] { "=Fields.Registration.Breed.SortPath" }, new string[] { "=Fields.Registration" });
            // Styles the same name box again at the same level and then advances the index, so the
            // two breed groups together consume a single style level.
            SetGroupStyle(textBoxBreedName, true);
            // The tall detail panel is not repeated on following pages; only the breed name header
            // from the first group repeats.
            group.GroupHeader.PrintOnEveryPage = false;
        }

        /// <summary>
        /// Returns a new rule that hides an item when the breed's godfather is null. The filter
        /// compares the "IS NULL" result with true.
        /// </summary>
        private FormattingRule GetHasGodfatherRule()
        {
            return new FormattingRule()
            {
                Style = { Visible = false },
                Filters = { new Filter("=Fields.Registration.Breed.Godfather IS NULL", FilterOperator.Equal, "=True") }
            };
        }

        /// <summary>
        /// Builds a three-column table with the box number, the reversed full name and the
        /// judgement, at 11, 40 and 10 mm before paper-size adjustment. Its DataSource is set to an
        /// Animal array in the binding handlers, and each field expression is read from each
        /// Animal.
        /// </summary>
        private Table CreateChampionTable(string name)
        {
            Table table = new Table();
            table.Name = name;

            Unit indexColumnWidth = paperSize.AdjustUnit(Unit.Mm(11));
            Unit nameColumnWidth = paperSize.AdjustUnit(Unit.Mm(40));
            Unit ratingColumnWidth = paperSize.AdjustUnit(Unit.Mm(10));

            table.ColumnGroups.Add(new TableGroup());
            table.ColumnGroups.Add(new TableGroup());
            table.ColumnGroups.Add(new TableGroup());

            table.Body.Columns.Add(new TableBodyColumn(indexColumnWidth));
            table.Body.Columns.Add(new TableBodyColumn(nameColumnWidth));
            table.Body.Columns.Add(new TableBodyColumn(ratingColumnWidth));

            table.RowGroups.Add(new TableGroup());
            // A grouping with a null expression makes the single row group repeat for every data
            // item, producing one body row per champion.
            table.RowGroups[0].Groupings.Add(new Grouping(null));

            table.Body.Rows.Add(new TableBodyRow(Unit.Mm(1)));

            TextBox indexTextBox = new TextBox()
            {
                Width = indexColumnWidth,
                Value = "=Fields.Box.Number"
            };
            indexTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            TextBox nameTextBox = new TextBox()
            {
                Width = nameColumnWidth,
                Value = "=Fields.Box.Registration.Individual.FullNameReversed"
            };

            TextBox ratingTextBox = new TextBox()
            {
                Width = ratingColumnWidth,
                Value = "=Fields.Judgement",
            };

            // The text boxes are added to the table's items and also placed in the cells of body
            // row 0, in column order.
            table.Items.AddRange(new ReportItemBase[] { indexTextBox, nameTextBox, ratingTextBox });
            table.Body.SetCellContent(0, 0, indexTextBox);
            table.Body.SetCellContent(0, 1, nameTextBox);
            table.Body.SetCellContent(0, 2, ratingTextBox);

            return table;
        }

        /// <summary>
        /// Runs once per breed image group instance. It fills the breed champion table from the
        /// whole report data source, hides the champion block when it is empty, removes the Swiss
        /// champion block when the breed has none, and loads or collapses the breed image. Item
        /// lookups rely on the names assigned in AddBreedImageGroup.
        /// </summary>
        private void breedImageGroupPanel_ItemDataBinding(object sender, EventArgs e)
        {
            Processing.Panel panel = (Processing.Panel)sender;

            Processing.Table table = (Processing.Table)Processing.ElementTreeHelper.GetChildByName(panel, tableNameBreedChampion);
            Processing.TextBox championTitleTextBox = (Processing.TextBox)Processing.ElementTreeHelper.GetChildByName(panel, textBoxNameBreedChampionTitle);

            // The bound data item is a RegistrationCompetition whose competition must be a
            // DefaultCompetition, or the casts throw.
            RegistrationCompetition registrationCompetition = (RegistrationCompetition)panel.DataObject.RawData;
            DefaultCompetition competition = (DefaultCompetition)registrationCompetition.Competition;
            Node breed = registrationCompetition.Registration.Breed;

            // Champions are looked up against every registration in DataSource, not only the rows
            // of this group. This relies on DataSource still being the list assigned in Create.
            Animal[] champions = competition.GetBreedChampions(breed, (IEnumerable<RegistrationCompetition>)DataSource).ToArray();

            table.DataSource = champions;
            // With no champions, the table and its title are both hidden.
            table.Visible = champions.Any();
            championTitleTextBox.Visible = table.Visible;

            // When the breed has no Swiss champions, both Swiss boxes are hidden, the breed
            // champion title is moved to the top the Swiss value box had, and the table is placed
            // right below that title.
            if (!HasSwissChampions(breed, this))
            {
                const string swissChampionTextBoxName = "swissChampionTextBox";
                const string swissChampionTitleTextBoxName = "swissChampionTitleTextBox";

                Processing.TextBox swissChampionValueTextBox = (Processing.TextBox)Processing.ElementTreeHelper.GetChildByName(panel, swissChampionTextBoxName);
                Unit top = swissChampionValueTextBox.Top;
                swissChampionValueTextBox.Visible = false;

                Processing.TextBox swissChampionTitleTextBox = (Processing.TextBox)Processing.ElementTreeHelper.GetChildByName(panel, swissChampionTitleTextBoxName);
                swissChampionTitleTextBox.Visible = false;

                Processing.TextBox breedChampionTitleTextBox = (Processing.TextBox)Processing.ElementTreeHelper.GetChildByName(panel, textBoxNameBreedChampionTitle);

                breedChampionTitleTextBox.Top = top;
                table.Top = top.Add(breedChampionTitleTextBox.Height);
            }

            // Images are requested only for breeds that report HasImage. Any other breed gets null
            // and a collapsed picture.
            byte[] imageData = breed.HasImage ? imageSource.GetBreedImage(competition.Exhibition.Id, breed.Id) : null;
            Processing.PictureBox pictureBox = (Processing.PictureBox)Processing.ElementTreeHelper.GetChildByName(panel, pictureBoxName);

            if (imageData == null)
            {
                // Zero height collapses the picture area for breeds without an image.
                pictureBox.Height = Unit.Mm(0);
            }
            else
            {
                // Decodes the returned bytes through System.Drawing. Bytes that are not a valid
                // image make Image.FromStream throw.
                pictureBox.Image = Image.FromStream(new MemoryStream(imageData));
            }
        }

        /// <summary>
        /// Adds a group keyed on the node's sort path. It shows the color label, with a champion
        /// panel below it holding a title and a table. The whole header is hidden for dummy color
        /// nodes, and the header is not repeated on later pages.
        /// </summary>
        public void AddColorGroup()
        {
            TextBox textBoxColorName = new TextBox();
            textBoxColorName.Value = "=GetColorLabel(Parameters.LanguageList, Parameters.MixedLabelList, Fields.Registration)";
            textBoxColorName.Left = Unit.Mm(0);
            textBoxColorName.Height = Unit.Mm(1);
            textBoxColorName.Width = Width;
            textBoxColorName.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            Panel championPanel = new Panel();
            championPanel.Name = colorChampionPanelName;
            // The champion panel sits directly below the 1 mm color label. It is hidden per group
            // by colorGroupPanel_ItemDataBinding when there are no champions.
            championPanel.Top = textBoxColorName.Height;

            TextBox championTitleTextBox = new TextBox();
            championTitleTextBox.Width = Width;
            championTitleTextBox.Height = Unit.Mm(1);
            // ColorChampionLabelList is read at build time, so Create must set it first, which it
            // does.
            championTitleTextBox.Value = ColorChampionLabelList + ":";
            championTitleTextBox.Style.Padding.Left = paperSize.LeftTextBoxPadding;

            Table championTable = CreateChampionTable(tableNameColorChampion);
            championTable.Top = championTitleTextBox.Top.Add(championTitleTextBox.Height);
            championTable.Style.Font.Bold = false;

            Panel groupPanel = new Panel();
            groupPanel.Width = Width;
            groupPanel.ItemDataBinding += colorGroupPanel_ItemDataBinding;

            groupPanel.Items.Add(textBoxColorName);
            groupPanel.Items.Add(championPanel);
            championPanel.Items.Add(championTitleTextBox);
            championPanel.Items.Add(championTable);

            Group group = AddGroup(groupPanel, new string[] { "=Fields.Registration.Node.SortPath" }, new string[] { "=Fields.Registration" });
            SetGroupStyle(groupPanel);

            FormattingRule rule = new FormattingRule();
            // Hides the group header whenever Registration.Node.IsDummyColor is true.
            rule.Filters.Add(new Filter("=Registration.Node.IsDummyColor", FilterOperator.Equal, "=true"));
            rule.Style.Visible = false;
            group.GroupHeader.ConditionalFormatting.Add(rule);
            group.GroupHeader.PrintOnEveryPage = false;
        }

        /// <summary>
        /// For each color group instance, finds the champion panel and then the table nested inside
        /// it. It binds the color champions found across the whole data source and hides the panel
        /// when there are none.
        /// </summary>
        private void colorGroupPanel_ItemDataBinding(object sender, EventArgs e)
        {
            Processing.Panel groupPanel = (Processing.Panel)sender;
            Processing.Panel panel = (Processing.Panel)Processing.ElementTreeHelper.GetChildByName(groupPanel, colorChampionPanelName);
            Processing.Table table = (Processing.Table)Processing.ElementTreeHelper.GetChildByName(panel, tableNameColorChampion);

            RegistrationCompetition registrationCompetition = (RegistrationCompetition)groupPanel.DataObject.RawData;
            DefaultCompetition competition = (DefaultCompetition)registrationCompetition.Competition;
            Node node = registrationCompetition.Registration.Node;

            // Champions come from the competition for this node, using all RegistrationCompetition
            // rows in DataSource.
            Animal[] champions = competition.GetColorChampions(node, (IEnumerable<RegistrationCompetition>)DataSource).ToArray();

            table.DataSource = champions;

            if (champions.Length == 0)
            {
                panel.Visible = false;
            }
        }

        /// <summary>
        /// True when DefaultCompetition.GetSwissChampions finds any Swiss champion of the breed
        /// among the report's data rows. Expressions pass ReportDefinition as the report, and the
        /// binding handler passes this.
        /// </summary>
        public static bool HasSwissChampions(Node breed, Telerik.Reporting.Report report)
        {
            return DefaultCompetition.GetSwissChampions(breed, (IEnumerable<RegistrationCompetition>)report.DataSource).Any();
        }

        /// <summary>
        /// Returns an empty string when the competition has no Swiss champion or the breed has none
        /// in the data. Otherwise it returns the names joined with ", ", optionally preceded by the
        /// per-language label and ": ". With labels "A" and "B" and champions X and Y, the result
        /// is "A/B: X, Y".
        /// </summary>
        public static string GetSwissChampionLabel(string languageIdList, Node breed, DefaultCompetition competition,
            bool addLabel, Report report)
        {
            if (!competition.HasSwissChampion)
            {
                return string.Empty;
            }

            Individual[] swissChampions = DefaultCompetition.GetSwissChampions(breed, (IEnumerable<RegistrationCompetition>)report.DataSource).ToArray();

            if (!swissChampions.Any())
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();

            if (addLabel)
            {
                ICaptionProvider captions = Translator.Instance.Captions;
                foreach (var languageId in languageIdList.Split(','))
                {
                    string label = captions["swissChampionPrint", languageId];

                    // A separator is written only before a non-blank label once the text is not
                    // empty, so a blank caption adds no extra "/".
                    if (builder.Length != 0 && !string.IsNullOrWhiteSpace(label))
                    {
                        builder.Append(labelSeparator);
                    }

                    builder.Append(label);
                }
                // ": " is appended whenever addLabel is true, even if every caption was blank.
                builder.Append(": ");
            }

            builder.Append(string.Join(", ", swissChampions.Select(i => i.FullNameReversed).ToArray()));

            return builder.ToString();
        }

        /// <summary>
        /// Gets a label of which the captions match the language identifiers.
        /// </summary>
        /// <param name="languageIdList">The list of language identifiers.</param>
        /// <param name="captions">The named captions.</param>
        public static string GetLabel(string languageIdList, IEnumerable captions)
        {
            // Uses "/" as the default separator between language parts.
            return GetLabel(languageIdList, captions, labelSeparator);
        }

        /// <summary>
        /// Gets a label of which the captions match the language identifiers.
        /// </summary>
        /// <param name="languageIdList">The list of language identifiers.</param>
        /// <param name="captions">The named captions.</param>
        /// <param name="separator">The separator to use between label parts.</param>
        public static string GetLabel(string languageIdList, IEnumerable captions, string separator)
        {
            // Returns null for null captions and an empty string when no caption matches. Captions
            // are appended in the order the collection yields them, not in languageIdList order.
            // For example, captions fr then de with list "de,fr" give "<fr>/<de>".
            if (captions == null)
            {
                return null;
            }

            // Ids are compared exactly, so the list must not contain spaces. Create joins the ids
            // with "," alone.
            string[] languageIds = languageIdList.Split(',');

            StringBuilder builder = new StringBuilder();

            foreach (Caption caption in captions)
            {
                foreach (string languageId in languageIds)
                {
                    if (caption.LanguageId == languageId)
                    {
                        if (builder.Length != 0)
                        {
                            builder.Append(separator);
                        }
                        builder.Append(caption.Text);
                        // Stops at the first matching id, so each caption is appended at most
                        // once. Two captions with the same language are both appended.
                        break;
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets the combination of the breed and color of a registration.
        /// </summary>
        /// <param name="languageIdList">The list of language identifiers.</param>
        /// <param name="mixedLabelList">The book value for a mixed registration.</param>
        /// <param name="registration">The registration for which to get the label.</param>
        /// <returns>The combined breed-color label.</returns>
        public static string GetBreedColorLabel(string languageIdList, string mixedLabelList, Registration registration)
        {
            // Returns null unless the registration has both a node and a breed. Otherwise it
            // returns the breed label, extended with ", " and the mixed label for mixed
            // registrations, or with ", " and the color name for a real color node, but only when
            // the standard has a color level.
            if (registration.Node != null && registration.Breed != null)
            {
                string breedLabel = GetLabel(languageIdList, registration.Breed.NameCaptions);

                if (registration.Node.Standard.HasColorLevel)
                {
                    if (registration.IsMixed)
                    {
                        return breedLabel + ", " + mixedLabelList;
                    }
                    else if (registration.Node.Level == NodeLevel.Color && !registration.Node.IsDummyColor)
                    {
                        return breedLabel + ", " + GetLabel(languageIdList, registration.Node.NameCaptions);
                    }
                }

                // Covers standards without a color level, dummy colors, and nodes above color
                // level: only the breed is shown.
                return breedLabel;
            }

            return null;
        }

        /// <summary>
        /// Gets the color of a registration.
        /// </summary>
        /// <param name="languageIdList">The list of language identifiers.</param>
        /// <param name="mixedLabelList">The book value for a mixed registration.</param>
        /// <param name="registration">The registration for which to get the label.</param>
        /// <returns>The color label.</returns>
        public static string GetColorLabel(string languageIdList, string mixedLabelList, Registration registration)
        {
            // Returns the mixed label for mixed registrations and the color name for non-dummy
            // color nodes. Every other case, including a standard without a color level, returns
            // null, which leaves the color header empty.
            if (registration.Node != null && registration.Breed != null && registration.Node.Standard.HasColorLevel)
            {
                if (registration.IsMixed)
                {
                    return mixedLabelList;
                }
                else if (registration.Node.Level == NodeLevel.Color && !registration.Node.IsDummyColor)
                {
                    return GetLabel(languageIdList, registration.Node.NameCaptions);
                }
            }

            return null;
        }

        /// <summary>
        /// Creates fresh column instances on each call. Create adds headers to these instances, so
        /// they must not be shared between reports. The relative rating column is offered only for
        /// relative rating competitions, and the age class column only when the standard has age
        /// classes. The list order does not set the report's column order.
        /// </summary>
        public static IEnumerable<RankingListColumn> GetAvailableColumns(DefaultCompetition competition)
        {
            List<RankingListColumn> availableColumns = new List<RankingListColumn>()
            {
                new BoxNumberColumn(),
                new NameColumn(),
                new NameAddressColumn(),
                new NameAddressWideColumn(),
                new NameCityColumn(),
                new NameCityWideColumn(),
                new YoungBreederColumn(),
                new OrganizationColumn(),
                new AnimalRatingsColumn(),
                new RankColumn(),
                new BreedSizeColumn(),
                new BreedColumn(),
                new ColorColumn(),
                new AnimalGendersColumn(),

                new RatingColumn("AbsoluteRating", "absoluteRatingColumn"),
                new EmptyColumn()
            };

            if (competition.RatingType == RatingType.Relative)
            {
                availableColumns.Add(new RatingColumn("RelativeRating", "relativeRatingColumn"));
            }

            availableColumns.Add(new AwardColumn());
            availableColumns.Add(new WinnerColumn());

            if (competition.Standard.HasAgeClass)
            {
                availableColumns.Add(new AgeClassColumn());
            }

            availableColumns.Add(new ReferenceRatingColumn());
            availableColumns.Add(new SalesPriceColumn());

            return availableColumns;
        }

        /// <summary>
        /// Places one column. Its left edge is columnCount millimetres of spacing plus the widths
        /// of all earlier columns. For example, after columns of 10 and 40 mm, the third starts at
        /// 2 + 50 = 52 mm. The detail item goes into the detail section and the header item into
        /// columnHeaderPanel, and either may be null. The column's width is added to the running
        /// total either way.
        /// </summary>
        public void AddColumn(RankingListColumn column, RankingListColumnDefinition columnDefinition, bool isFirstColumn)
        {
            Unit left = Unit.Mm(columnCount * columnSpacing).Add(this.totalColumnWith);

            ReportItem detailItem = column.GetDetailItem(this, columnDefinition);

            if (detailItem != null)
            {
                detailItem.Left = left;

                // Only the first column gets the paper size's left padding, lining its text up
                // with the group header labels.
                if (isFirstColumn)
                {
                    detailItem.Style.Padding.Left = paperSize.LeftTextBoxPadding;
                }

                detail.Items.Add(detailItem);

                // A detail item without a height is given 1 mm, so it still occupies a line.
                if (detailItem.Height == Unit.Mm(0))
                {
                    detailItem.Height = Unit.Mm(1);
                }
            }

            ReportItem headerItem = column.GetHeaderItem(this, columnDefinition);

            if (headerItem != null)
            {
                headerItem.Left = left;

                if (isFirstColumn)
                {
                    headerItem.Style.Padding.Left = paperSize.LeftTextBoxPadding;
                }

                columnHeaderPanel.Items.Add(headerItem);
            }

            totalColumnWith = totalColumnWith.Add(column.GetWidth(columnDefinition));
            columnCount++;
        }

        /// <summary>
        /// Running sum of the widths of all columns placed so far. AddColumn reads it for the next
        /// left edge and then adds the new column's width.
        /// </summary>
        private Unit totalColumnWith = Unit.Zero;

        #region Representation Properties

        /// <summary>
        /// Each property below reads or writes the report parameter of the same name, which the
        /// designer expressions and GetLabel calls use. The getters call ToString on the value, so
        /// they throw NullReferenceException while a parameter's value is null.
        /// </summary>
        public string LanguageList
        {
            get
            {
                // Holds the language ids as one comma-joined string, for example "de,fr", and is
                // split again wherever per-language text is built.
                return this.ReportParameters["LanguageList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["LanguageList"].Value = value;
            }
        }


        public string MixedLabelList
        {
            get
            {
                return this.ReportParameters["MixedLabelList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["MixedLabelList"].Value = value;
            }
        }

        public string JudgeLabelList
        {
            get
            {
                return this.ReportParameters["JudgeLabelList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["JudgeLabelList"].Value = value;
            }
        }

        public string YoungBreederList
        {
            get
            {
                return this.ReportParameters["YoungBreederList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["YoungBreederList"].Value = value;
            }
        }

        public string BreedChampionLabelList
        {
            get
            {
                return this.ReportParameters["BreedChampionLabelList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["BreedChampionLabelList"].Value = value;
            }
        }

        public string ColorChampionLabelList
        {
            get
            {
                return this.ReportParameters["ColorChampionLabelList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["ColorChampionLabelList"].Value = value;
            }
        }

        public string GodfatherLabelList
        {
            get
            {
                return this.ReportParameters["GodfatherLabelList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["GodfatherLabelList"].Value = value;
            }
        }

        public string SwissChampionLabelList
        {
            get
            {
                return this.ReportParameters["SwissChampionLabelList"].Value.ToString();
            }
            set
            {
                this.ReportParameters["SwissChampionLabelList"].Value = value;
            }
        }

        public string Title
        {
            get
            {
                return this.ReportParameters["Title"].Value.ToString();
            }
            set
            {
                this.ReportParameters["Title"].Value = value;
            }
        }

        /// <summary>
        /// Builds a complete report from a ranking-list definition, its registration rows, a paper
        /// size, the languages to print and an image source. It throws when languageIds is null or
        /// empty. Columns and groups are added only after the label parameters are set, because the
        /// group builders read those parameters.
        /// </summary>
        public static RankingList Create(DefaultCompetitionRankingListCatalogItem rankingListDefinition,
            IEnumerable<DefaultRegistrationCompetition> registrationCompetitions,
            PaperSize paperSize, string[] languageIds, IImageSource imageSource)
        {
            // The definition's competition is cast before the language checks, so a competition of
            // another type throws InvalidCastException first.
            DefaultCompetition competition = (DefaultCompetition)rankingListDefinition.Competition;

            if (languageIds == null)
            {
                throw new ArgumentNullException("languageIds");
            }

            if (languageIds.Length == 0)
            {
                throw new ArgumentException("The array of language ids did not contain any elements. At least one language must be contained.", 
                    "languageIds");
            }

            RankingList report = new RankingList();
            report.IsTitleSectionVisible = rankingListDefinition.IsTitleOnReport;
            report.IsPageNrVisible = rankingListDefinition.IsPageNrOnReport;
            // Applies the caller's paper size before any column or group is built, because
            // AddColumn and the Add group methods read its paddings and widths.
            report.PaperSize = paperSize;

            // It is important that the datasource is passed before the processing
            // engine is executed of the following blocks because 'report.DataSource' returns
            // a different list of objects after the processing.

            report.DataSource = registrationCompetitions.ToList();

            report.imageSource = imageSource;

            // Two page columns are used only on A4 with two columns requested, and the right
            // margin serves as the gap between them.
            if (rankingListDefinition.IsPaperSizeA4 && rankingListDefinition.HasTwoColumns)
            {
                report.PageSettings.ColumnCount = 2;
                report.PageSettings.ColumnSpacing = paperSize.MarginRight;
            }

            report.Title = rankingListDefinition.Title;
            // For ids ["de","fr"] this stores "de,fr", the form GetLabel splits on.
            report.LanguageList = string.Join(",", languageIds);

            report.MixedLabelList = GetStaticLabel("mixed", languageIds, labelSeparator);
            report.JudgeLabelList = GetStaticLabel("judge", languageIds, labelSeparator);
            // The young breeder label joins languages with a space instead of "/".
            report.YoungBreederList = GetStaticLabel("youngBreederShort", languageIds, " ");
            report.BreedChampionLabelList = GetStaticLabel("breedChampion", languageIds, labelSeparator);
            report.ColorChampionLabelList = GetStaticLabel("colorChampion", languageIds, labelSeparator);
            report.GodfatherLabelList = GetStaticLabel("godfather", languageIds, labelSeparator);
            report.SwissChampionLabelList = GetStaticLabel("swissChampion", languageIds, labelSeparator);

            // Keys the available columns by Code. ToDictionary throws ArgumentException if two
            // columns share a code.
            Dictionary<string, RankingListColumn> availableColumnsByName = 
                GetAvailableColumns(competition).ToDictionary(rc => rc.Code);

            bool isFirstColumn = true;

            // Columns are placed in ascending Sort order. Definitions whose code is not available
            // for this competition are skipped, and isFirstColumn stays true until the first
            // column that is actually added.
            foreach (RankingListColumnDefinition columnDefinition in rankingListDefinition.Columns
                .OrderBy(cd => cd.Sort))
            {
                RankingListColumn rankingListColumn;
                if (availableColumnsByName.TryGetValue(columnDefinition.Code, out rankingListColumn))
                {
                    // Without a custom name, the column gets one header per language from its
                    // caption key. With a name, that single text is used for all languages.
                    if (string.IsNullOrWhiteSpace(columnDefinition.Name))
                    {
                        foreach (string languageId in languageIds)
                        {
                            string header = Translator.Instance.Captions[rankingListColumn
                                .GetHeaderCaptionKey(columnDefinition), languageId];
                            rankingListColumn.Headers.Add(header);
                        }
                    }
                    else
                    {
                        rankingListColumn.Headers.Add(columnDefinition.Name);
                    }

                    report.AddColumn(rankingListColumn, columnDefinition, isFirstColumn);
                    isFirstColumn = false;
                }
            }

            // The groups are added in this fixed order, so it sets both nesting and style level.
            // For example, breed size then category makes breed size the outer group with the grey
            // style and category the inner group with the bottom border.
            if (rankingListDefinition.HasBreedSizeGroup)
            {
                report.AddBreedSizeGroup();
            }

            if (rankingListDefinition.HasSubGroupGroup)
            {
                report.AddSubGroupGroup();
            }

            if (rankingListDefinition.HasCategoryGroup)
            {
                report.AddCategoryGroup();
            }

            if (rankingListDefinition.HasUnitBreedGroup)
            {
                report.AddUnitBreedGroup();
            }

            if (rankingListDefinition.HasBreedImageGroup)
            {
                report.AddBreedImageGroup();
            }

            if (rankingListDefinition.HasBreedColorGroup)
            {
                report.AddBreedColorGroup();
            }

            if (rankingListDefinition.HasColorGroup)
            {
                report.AddColorGroup();
            }

            if (rankingListDefinition.HasJudgeGroup)
            {
                report.AddBreedColorJudgeGroup();
            }

            if (rankingListDefinition.HasUnitBreedColorGroup)
            {
                report.AddUnitBreedColorGroup(rankingListDefinition.ShowReferenceRating);
            }

            return report;
        }

        /// <summary>
        /// Looks up one caption key in each language and joins the results. A separator is added
        /// only before a non-blank label once text exists, so a blank first label followed by "X"
        /// yields just "X".
        /// </summary>
        private static string GetStaticLabel(string captionKey, string[] languageIds, string separator)
        {
            ICaptionProvider captions = Translator.Instance.Captions;

            StringBuilder languageListBuilder = new StringBuilder();

            foreach (string languageId in languageIds)
            {
                string label = captions[captionKey, languageId];

                if (languageListBuilder.Length != 0 && !string.IsNullOrWhiteSpace(label))
                {
                    languageListBuilder.Append(separator);
                }

                languageListBuilder.Append(label);
            }

            return languageListBuilder.ToString();
        }

        /// <summary>
        /// Feeds the centre footer text box through its designer expression. Create does not set
        /// it, so callers assign it after Create.
        /// </summary>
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

        /// <summary>
        /// Feeds the left footer text box. Like Footer, it is not set by Create.
        /// </summary>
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

        #endregion
    }
}
