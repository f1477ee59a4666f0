/*
 * Window that lists form letters in a grid and serves as the view for a presenter that supplies
 * list behaviour and handles its events. The presenter sets ListViewBehaviour, which wires the
 * add, edit and delete buttons and the Return and Delete keys to that behaviour's actions. It then
 * reads and changes the grid through Entities, AddToList and RemoveFromList, all backed by one
 * observable collection. Printing a row raises PrintItemButtonClicked so a subscriber can put the
 * letter's exhibitor rows into the event data. The window then builds a confirmation report with
 * captions in the letter's language and opens it in a new ReportWindow.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Wellatix.Klex.Client;
    using Wellatix.Klex.Client.ExhibitionManagement;
    using Wellatix.Klex.Common;
    using Wellatix.Klex.Reports;
    using Wellatix.Klex.Entities;
    using Wellatix.Klex.Entities.Exhibitions;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;
    using Telerik.Reporting;

    /// <summary>
    /// Interaction logic for FormLetterList.xaml
    /// </summary>
    public partial class FormLetterList : Window, IFormLetterListView
    {
        /// <summary>
        /// Source of the add, edit and delete actions; while it is null the three buttons have no
        /// commands.
        /// </summary>
        private ListViewBehaviour<FormLetter> listBehaviour;
        private ObservableCollection<FormLetter> entities;
        /// <summary>
        /// Kept in a field so that a double-click on a row runs the same edit command as the Edit
        /// button and the Return key.
        /// </summary>
        private ICommand editCommand;

        public FormLetterList()
        {
            this.InitializeComponent();
            this.entities = new ObservableCollection<FormLetter>();
            // The grid is bound once to this collection, so changes made through Entities,
            // AddToList and RemoveFromList appear without rebinding.
            this.gridView.ItemsSource = this.entities;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Shell.Current.ShowHelp("1540");
        }

        private void formLetterGrid_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // The helper walks up from the clicked element and runs the command only when the
            // click landed inside a grid row, not on headers or empty grid space.
            GridViewHelper.HandleRowDoubleClick((DependencyObject)e.OriginalSource, this.editCommand);
        }

        public event EventHandler AddFormLetterClicked;

        private void AddFormLetterButton_Click(object sender, RoutedEventArgs e)
        {
            this.OnAddFormLetterClicked();
        }

        private void OnAddFormLetterClicked()
        {
            if (this.AddFormLetterClicked != null)
            {
                this.AddFormLetterClicked(this, EventArgs.Empty);
            }
        }

        private void WrapUpActions()
        {
            if (this.listBehaviour != null)
            {
                // Every new behaviour gets freshly built commands, so the buttons act on the
                // current behaviour's actions.
                this.addButton.Command = new ActionCommand(this.listBehaviour.AddEntityAction);

                // Edit and delete work on grid items, so their commands are given the grid as well
                // as the action.
                this.editCommand = new ItemActionCommand(this.listBehaviour.EditEntityAction, this.gridView);
                this.editButton.Command = this.editCommand;
                // Return in the grid runs the same edit command as the Edit button and a row
                // double-click.
                this.gridView.InputBindings.Add(new InputBinding(this.editCommand, new KeyGesture(Key.Return)));

                var deleteCommand = new ItemActionCommand(this.listBehaviour.DeleteEntityAction, this.gridView);
                this.deleteButton.Command = deleteCommand;
                this.gridView.InputBindings.Add(new InputBinding(deleteCommand, new KeyGesture(Key.Delete)));
            }
            else
            {
                // Clearing the behaviour detaches all three buttons from their commands.
                this.addButton.Command = null;
                this.editButton.Command = null;
                this.deleteButton.Command = null;
            }
        }

        #region IFormLetterListView Members

        public ListViewBehaviour<FormLetter> ListViewBehaviour
        {
            set
            {
                // Rewiring runs only when a different behaviour is assigned, so assigning the same
                // one again adds no further key bindings.
                if (this.listBehaviour != value)
                {
                    this.listBehaviour = value;
                    this.WrapUpActions();
                }
            }
        }

        public IList<FormLetter> Entities
        {
            get { return this.entities; }
        }

        public FormLetter SelectedEntity
        {
            // Returns null when nothing is selected.
            get { return (FormLetter)this.gridView.SelectedItem; }
            set { this.gridView.SelectedItem = value; }
        }

        public void AddToList(FormLetter entity)
        {
            this.entities.Add(entity);
        }

        public void RemoveFromList(FormLetter entity)
        {
            this.entities.Remove(entity);
        }

        public event EventHandler<DataEventArgs> PrintItemButtonClicked;

        private void PrintItemButton_Click(object sender, RoutedEventArgs e)
        {
            // Each print button carries its row's form letter in Tag, which identifies the letter
            // to print.
            var triggeringFormLetter = (FormLetter)((Button)sender).Tag;
            var language = triggeringFormLetter.LanguageId;
            var dea = new DataEventArgs(triggeringFormLetter);
            // Handlers run synchronously and are expected to put the letter's exhibitor rows into
            // dea.Data; the cast below needs an IEnumerable<FormLetterExhibitor> or null.
            this.OnPrintItemButtonClicked(dea);
            var items = (IEnumerable<FormLetterExhibitor>)dea.Data;

            var reportDocument = new ConfirmationFormLetter();
            reportDocument.DataSource = items;
            // Every label is looked up in the letter's language rather than the interface
            // language, so the printout matches the letter.
            var captions = Translator.Instance.Captions;
            reportDocument.BoxesLabel = captions["boxes", language];
            reportDocument.UnitLabel = captions["unit", language];
            reportDocument.BreedLabel = captions["breed", language];
            reportDocument.Language = language;
            reportDocument.VouchersLabel = captions["vouchers", language];
            reportDocument.RegistrationsLabel = captions["registrations", language];
            reportDocument.MixedLabel = captions["mixed", language];
            reportDocument.GenderLabel = captions["animalGendersColumnHeader", language];
            reportDocument.AgeClassLabel = captions["ageClassHeader", language];
            reportDocument.CategoryLabel = captions["category", language];
            // The column flags are copied from the letter before
            // AddDynamicColumnsToRegistrationTable is called.
            reportDocument.ContainsBreedSize = triggeringFormLetter.ContainsBreedSize;
            reportDocument.ContainsGender = triggeringFormLetter.ContainsGender;
            reportDocument.ContainsAgeClass = triggeringFormLetter.ContainsAgeClass;
            reportDocument.ContainsCategory = triggeringFormLetter.ContainsCategory;
            reportDocument.AddDynamicColumnsToRegistrationTable();

            var reportWindow = new ReportWindow();
            // Assigning Report already refreshes the viewer; the RefreshReport call below repeats
            // this because a source is now present.
            reportWindow.Report = reportDocument;
            reportWindow.RefreshReport();
            // Show is modeless, so the list window stays usable while the report is open.
            reportWindow.Show();
        }

        private void OnPrintItemButtonClicked(DataEventArgs dea)
        {
            if (this.PrintItemButtonClicked != null)
            {
                this.PrintItemButtonClicked(this, dea);
            }
        }

        public IEnumerable<FormLetter> SelectedEntities
        {
            // Selected items that are not FormLetter are skipped, and the sequence reads the
            // current selection each time it is enumerated.
            get { return this.gridView.SelectedItems.OfType<FormLetter>(); }
        }

        #endregion
    }
}
