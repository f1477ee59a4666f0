/*
 * A yes-or-no dialog. OK raises OkClicked and then closes, so its handlers read
 * MustAssignAdditionalBoxes while the window is still open. Closing it any other way raises
 * nothing.
 */
using System;
using System.Windows;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;

namespace Wellatix.Klex.UI.Wpf.Registrations
{
    /// <summary>
    /// Asks whether additional boxes are to be assigned.
    /// </summary>
    public partial class AssignAdditionalBoxes : Window, IAssignAdditionalBoxesView
    {
        public AssignAdditionalBoxes()
        {
            InitializeComponent();
        }

        public event EventHandler OkClicked;

        public bool MustAssignAdditionalBoxes
        {
            // An unchecked or indeterminate box reads as false.
            get { return this.mustAssignAdditionalBoxesCheckBox.IsChecked == true; }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.OkClicked?.Invoke(this, EventArgs.Empty);
            Close();
        }
    }
}
