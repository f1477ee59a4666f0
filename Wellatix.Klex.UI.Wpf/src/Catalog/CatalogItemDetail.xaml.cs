/*
 * A WPF edit window for a catalog item. Assigning Entity binds the item as the DataContext and
 * snapshots a backup of it. The save command validates the item, then either raises SaveClicked
 * and closes, or shows the errors and stays open. Closing by any other route restores the item
 * from the backup, so edits made through the bindings are undone unless a save succeeded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Wellatix.Klex.UI.Wpf.Catalog
{
    /// <summary>
    /// Interaction logic for CatalogItemDetail.xaml
    /// </summary>
    internal partial class CatalogItemDetail : EditWindow, ICatalogItemEditView
    {
        public event EventHandler SaveClicked;

        private CatalogItem catalogItem;
        public CatalogItem Entity
        {
            get { return catalogItem; }
            set
            {
                catalogItem = value;
                DataContext = catalogItem;

                if (catalogItem != null)
                {
                    // The backup captures the item's state at assignment time, and that is the
                    // state Restore returns to.
                    catalogItemBackup = catalogItem.Backup();
                }
                else
                {
                    catalogItemBackup = null;
                }
            }
        }

        /// <summary>
        /// Set only after validation passes; OnClosing reads it to decide whether to keep or roll
        /// back edits.
        /// </summary>
        private bool wasOkClicked;

        private object catalogItemBackup;

        public object SpecializedEditView
        {
            get { return specializedEditViewPresenter.Content; }
            set { specializedEditViewPresenter.Content = value; }
        }

        private Func<object, bool> validateSpecializedEditViewFunction;
        public Func<object, bool> ValidateSpecializedEditViewFunction
        {
            set { validateSpecializedEditViewFunction = value; }
        }

        public CatalogItemDetail()
        {
            InitializeComponent();
        }

        private void OnSaveClicked()
        {
            if (SaveClicked != null)
            {
                SaveClicked(this, EventArgs.Empty);
            }
        }

        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ValidationResults results = Entity.Validate();
            if (results.IsValid)
            {
                OnSaveClicked();

                // Must be set before Close, because Close runs OnClosing, which would otherwise
                // restore the backup over the saved edits.
                wasOkClicked = true;
                Close();
            }
            else
            {
                DisplayValidationErrorMessages(results);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // wasOkClicked stays false, so OnClosing rolls the item back.
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!wasOkClicked)
            {
                // This also covers closing from the title bar or by other means, not only the
                // Cancel button.
                Entity.Restore(catalogItemBackup);
            }
        }
    }
}
