using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Edits a form letter and its vouchers. The vouchers are added and removed by the handlers of
    /// AddVoucherObjectClicked and RemoveVoucherObjectClicked, from the values entered above the
    /// voucher list.
    /// </summary>
    internal partial class FormLetterDetail : EditWindow, IFormLetterEditView
    {
        private FormLetter formLetter;

        private object formLetterBackup;

        private bool wasOkClicked;

        public FormLetterDetail()
        {
            InitializeComponent();
        }

        public event EventHandler SaveClicked;

        public event EventHandler AddVoucherObjectClicked;

        public event EventHandler RemoveVoucherObjectClicked;

        public FormLetter Entity
        {
            get { return formLetter; }
            set
            {
                formLetter = value;
                DataContext = formLetter;

                // Cancel reverts only changes made after this snapshot, the vouchers included.
                formLetterBackup = formLetter?.Backup();
            }
        }

        /// <summary>
        /// 0 when the count is empty or not a whole number.
        /// </summary>
        public int VoucherObjectCount
        {
            get
            {
                int count;
                return int.TryParse(voucherCountTextBox.Text, out count) ? count : 0;
            }
        }

        public string VoucherObjectName
        {
            get { return voucherNameTextBox.Text; }
        }

        public VoucherOrderType VoucherObjectOrderType
        {
            get { return (VoucherOrderType)voucherOrderTypeComboBox.SelectedItem; }
        }

        public Voucher SelectedVoucher
        {
            get { return voucherGrid.SelectedItem as Voucher; }
        }

        private void AddVoucherButton_Click(object sender, RoutedEventArgs e)
        {
            AddVoucherObjectClicked?.Invoke(this, EventArgs.Empty);
            voucherCountTextBox.Clear();
            voucherNameTextBox.Clear();
        }

        private void RemoveVoucherButton_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedVoucher != null)
            {
                RemoveVoucherObjectClicked?.Invoke(this, EventArgs.Empty);
            }
        }

        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var results = Entity.Validate();
            if (results.IsValid)
            {
                SaveClicked?.Invoke(this, EventArgs.Empty);

                // Set before Close, or OnClosing would restore the backup and undo the saved edits.
                wasOkClicked = true;
                Close();
            }
            else
            {
                // The window stays open so the entry can be corrected.
                DisplayValidationErrorMessages(results);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs for Cancel, Escape and the title-bar close alike; unless a save passed validation,
        /// the form letter reverts to the snapshot taken when it was assigned.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!wasOkClicked && Entity != null)
            {
                Entity.Restore(formLetterBackup);
            }
        }
    }
}
