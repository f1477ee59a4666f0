/*
 * Lets the user edit a box label in a WPF window and print it for a set of boxes. The caller
 * supplies the boxes and a label through the IBoxLabelView properties. The window edits the
 * label's rows and its format through the grid, the buttons and the radio buttons. Printing
 * validates the choices, builds a LabelReport from the label's format and rows, and shows it with
 * the boxes reordered to fit each page. Closing the window writes the chosen format back into the
 * label and then raises SaveLabelClicked, so listeners see the final format.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Reports.Labels;
using System;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Interaction logic for BoxLabelCreator.xaml
    /// </summary>
    public partial class BoxLabelCreator : Window, IBoxLabelView
    {
        /// <summary>
        /// Boxes to print; each one fills one label slot in the report.
        /// </summary>
        private IEnumerable<Box> boxes;
        /// <summary>
        /// Label being edited; it is also the DataContext, so the grid and other bindings work on
        /// its rows.
        /// </summary>
        private Label label;

        /// <summary>
        /// Initializes a new instance of the BoxLabelCreator class.
        /// </summary>
        public BoxLabelCreator()
        {
            this.InitializeComponent();

            this.deleteRowButton.Command = new ItemCommand(() =>
            {
                this.DeleteSelectedFields();
            }, this.labelRowGrid);

            this.upButton.Command = new ItemCommand(() =>
            {
                this.MoveFieldUp();
            }, this.labelRowGrid);

            this.downButton.Command = new ItemCommand(() =>
            {
                this.MoveFieldDown();
            }, this.labelRowGrid);
            // Preselects the first field, if there is one, so Add has a field ready.
            if (this.labelRowComboBox.Items.Count > 0)
            {
                this.labelRowComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The format is copied from the radio buttons before SaveLabelClicked is raised, so a
        /// handler that saves the label sees the choice made on screen.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            this.SetLabelFormat();
            this.OnSaveLabelClicked();
        }

        public IEnumerable<Box> Boxes
        {
            get
            {
                return this.boxes;
            }

            set
            {
                this.boxes = value;
            }
        }

        public Label Label
        {
            get
            {
                return this.label;
            }

            set
            {
                // Setting the DataContext here rebinds the window to the new label.
                this.label = value;
                this.DataContext = this.label;
            }
        }

        /// <summary>
        /// Swaps the selected row with the one above it; the first row stays put.
        /// </summary>
        private void MoveFieldUp()
        {
            var item = (LabelRow)this.labelRowGrid.SelectedItem;
            var index = this.label.Rows.IndexOf(item);
            if (index != 0)
            {
                this.label.Rows.RemoveAt(index);
                this.label.Rows.Insert(index - 1, item);
                // Removing the item from the bound collection takes it out of the grid's
                // selection, so it is selected again here to keep it under the cursor.
                this.labelRowGrid.SelectedItem = item;
            }
        }

        /// <summary>
        /// Mirror of MoveFieldUp; the last row stays put.
        /// </summary>
        private void MoveFieldDown()
        {
            var item = (LabelRow)this.labelRowGrid.SelectedItem;
            var index = this.label.Rows.IndexOf(item);
            if (index != (this.label.Rows.Count - 1))
            {
                this.label.Rows.RemoveAt(index);
                this.label.Rows.Insert(index + 1, item);
                this.labelRowGrid.SelectedItem = item;
            }
        }

        /// <summary>
        /// Removes every selected row, then selects the row that now sits at the old index of the
        /// primary selection, if there is one. For example, with rows A B C D and B selected,
        /// deleting B leaves A C D and selects C.
        /// </summary>
        private void DeleteSelectedFields()
        {
            int selectedIndex = this.label.Rows.IndexOf((LabelRow)this.labelRowGrid.SelectedItem);
            // The selection is copied with ToList so the loop does not enumerate it while the
            // removals change it.
            foreach (var selected in this.labelRowGrid.SelectedItems.Cast<LabelRow>().ToList())
            {
                this.label.Rows.Remove(selected);
            }

            if (this.label.Rows.Count > selectedIndex)
            {
                this.labelRowGrid.SelectedItem = this.label.Rows[selectedIndex];
            }
        }

        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Shell.Current.ShowHelp("760");
        }

        /// <summary>
        /// Adds a row with the chosen field and font size; nothing is added when the font size text
        /// is not a whole number.
        /// </summary>
        private void AddRowButton_Click(object sender, RoutedEventArgs e)
        {
            int fontSize;
            if (int.TryParse(this.fontSizeComboBox.Text, out fontSize))
            {
                var field = (LabelField)this.labelRowComboBox.SelectedItem;
                var row = new LabelRow { FontSize = fontSize, Field = field };
                this.label.Rows.Add(row);
                this.labelRowGrid.SelectedItem = row;
            }
        }

        public event EventHandler SaveLabelClicked;

        private void OnSaveLabelClicked()
        {
            if (this.SaveLabelClicked != null)
            {
                this.SaveLabelClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Does nothing past Validate's error message if a format or the rows are missing.
        /// </summary>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.Validate())
            {
                var reportWindow = new ReportWindow();

                var report = new LabelReport();
                // The format must be copied from the radio buttons before ConfigureLabelFormat
                // reads label.Format.
                this.SetLabelFormat();
                this.ConfigureLabelFormat(report);
                // The exhibition name comes from the first box; with no boxes it is empty.
                report.ExhibitionName = this.boxes.Count() == 0 ? string.Empty : this.boxes.ElementAt(0).Registration.Exhibition.Name;

                // Fields go into the report in the grid's row order, each with its own font size.
                foreach (var row in this.label.Rows)
                {
                    var reportField = GetReportField(row.Field);
                    report.AddField(reportField, row.FontSize);
                }

                report.DataSource = ReOrder(this.boxes, report.LabelsPerRow, report.LabelsPerColumn);

                reportWindow.Report = report;
                reportWindow.Show();
            }
        }

        /// <summary>
        /// Copies the checked radio button into label.Format; when none is checked it falls through
        /// to Zweckform3667.
        /// </summary>
        private void SetLabelFormat()
        {
           if (this.zf3421RadioButton.IsChecked == true)
            {
                this.label.Format = LabelFormat.Zweckform3421;
            }
            else if (this.zf3423RadioButton.IsChecked == true)
            {
                this.label.Format = LabelFormat.Zweckform3423;
            }
            else if (this.zf3657RadioButton.IsChecked == true)
            {
                this.label.Format = LabelFormat.Zweckform3657;
            }
            else if (this.zf3666RadioButton.IsChecked == true)
            {
                this.label.Format = LabelFormat.Zweckform3666;
            }
            else
            {
                this.label.Format = LabelFormat.Zweckform3667;
            }
        }

        /// <summary>
        /// Finds the report field whose Code equals the field's name, ignoring case; Single throws
        /// when no field or more than one field matches.
        /// </summary>
        private LabelReportField GetReportField(LabelField labelField)
        {
            return LabelReport.GetAvailableFields().Single(f => string.Equals(f.Code, labelField.ToString(), StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Places the boxes into an array padded with nulls up to whole pages, each box at the slot
        /// TransposePosition gives for its 1-based position. For example, 13 boxes at 3 by 4 per
        /// page make 24 slots; the 13th box goes to slot 13, and slots it does not fill stay null.
        /// No boxes give an empty array.
        /// </summary>
        public static IEnumerable<Box> ReOrder(IEnumerable<Box> boxes, int columnCount, int rowCount)
        {
            int labelsPerPage = columnCount * rowCount;
            int newCount = (int)(Math.Ceiling(((double)boxes.Count()) / ((double)labelsPerPage))) * labelsPerPage;
            var result = new Box[newCount];
            int index = 0;
            foreach (var box in boxes)
            {
                index++;
                int transposedIndex = BoxLabelCreator.TransposePosition(index, columnCount, rowCount);
                result[transposedIndex - 1] = box;
            }

            return result;
        }

        /// <summary>
        /// Transposes the specified (absolute) position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="columnCount">The number of columns of a page.</param>
        /// <param name="rowCount">The number of rows of a page.</param>
        /// <returns>The transposed position.</returns>
        public static int TransposePosition(int position, int columnCount, int rowCount)
        {
            // Splits the position into a page offset and a 1-based position on that page. For
            // example, with 3 columns and 4 rows, position 14 has offset 12 and page position 2;
            // that maps to 5, so the result is 17.
            int labelsPerPage = columnCount * rowCount;
            int pageOffset = ((int)Math.Ceiling(((double)position) / ((double)labelsPerPage)) - 1) * labelsPerPage;
            int pagePosition = position - pageOffset;
            return pageOffset + BoxLabelCreator.TransposePagePosition(pagePosition, columnCount, rowCount);
        }

        /// <summary>
        /// Transposes the specified page position.
        /// </summary>
        /// <param name="pagePosition">The page position.</param>
        /// <param name="columnCount">The number of columns of a page.</param>
        /// <param name="rowCount">The number of rows of a page.</param>
        /// <returns>The transposed page position.</returns>
        public static int TransposePagePosition(int pagePosition, int columnCount, int rowCount)
        {
            // colIndex is the 1-based row of the page position when the page is counted across by
            // columnCount; the bracket is its 0-based place within that row. For example, with 3
            // columns and 4 rows, position 5 gives 2 + 4 * 1 = 6, position 3 gives 1 + 4 * 2 = 9,
            // and position 1 stays 1.
            int colIndex = (int)Math.Ceiling(((double)pagePosition) / ((double)columnCount));
            return colIndex + (rowCount * (pagePosition - 1 - (columnCount * (colIndex - 1))));
        }

        /// <summary>
        /// Collects every error before showing them together in one message; it returns false if no
        /// format is checked or the label has no rows.
        /// </summary>
        private bool Validate()
        {
            var captions = Translator.Instance.Captions;

            bool result = true;
            var errorText = new StringBuilder();
            if (this.zf3421RadioButton.IsChecked == false
                && this.zf3423RadioButton.IsChecked == false
                && this.zf3657RadioButton.IsChecked == false
                && this.zf3666RadioButton.IsChecked == false
                && this.zf3667RadioButton.IsChecked == false)
            {
                errorText.AppendLine(captions["noZweckformChosenError"]);
                result = false;
            }

            if (this.label.Rows.Count == 0)
            {
                errorText.AppendLine(captions["noRowsChosenError"]);
                result = false;
            }

            if (errorText.Length > 0)
            {
                Shell.Current.ShowError(errorText.ToString());
            }

            return result;
        }

        /// <summary>
        /// Copies the page geometry of the chosen format onto the report.
        /// </summary>
        private void ConfigureLabelFormat(LabelReport report)
        {
            report.LabelsPerRow = this.label.Format.LabelsPerRow;
            report.PageMarginLeft = this.label.Format.PageMarginLeft;
            report.PageMarginTop = this.label.Format.PageMarginTop;
            report.LabelWidth = this.label.Format.LabelWidth;
            report.LabelHeight = this.label.Format.LabelHeight;
        }

        /// <summary>
        /// Shows the stored format of the label on the radio buttons; an unknown or missing format
        /// leaves them all unchecked.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.label != null && this.label.Format != null)
            {
                if (this.label.Format == LabelFormat.Zweckform3421)
                {
                    this.zf3421RadioButton.IsChecked = true;
                }
                else if (this.label.Format == LabelFormat.Zweckform3423)
                {
                    this.zf3423RadioButton.IsChecked = true;
                }
                else if (this.label.Format == LabelFormat.Zweckform3657)
                {
                    this.zf3657RadioButton.IsChecked = true;
                }
                else if (this.label.Format == LabelFormat.Zweckform3666)
                {
                    this.zf3666RadioButton.IsChecked = true;
                }
                else if (this.label.Format == LabelFormat.Zweckform3667)
                {
                    this.zf3667RadioButton.IsChecked = true;
                }
            }
        }
    }
}
