using System.ComponentModel;
using System.Windows;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Asks for the first box number and the order in which the boxes are numbered. OK closes the
    /// dialog unless a handler of OkClicked cancels.
    /// </summary>
    public partial class AssignBoxDetail : Window, IAssignBoxNumbersView
    {
        public AssignBoxDetail()
        {
            InitializeComponent();

            this.FirstNumberToAssign = 1;
        }

        public event CancelEventHandler OkClicked;

        public AssignationSortMode AssignationSortMode
        {
            get { return (AssignationSortMode)this.sortModeComboBox.SelectedItem; }
        }

        /// <summary>
        /// 0 when the text is not a whole number.
        /// </summary>
        public int FirstNumberToAssign
        {
            get
            {
                int number;
                return int.TryParse(this.firstNumberTextBox.Text, out number) ? number : 0;
            }
            set
            {
                this.firstNumberTextBox.Text = value.ToString();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.firstNumberTextBox.Focus();
            this.firstNumberTextBox.SelectAll();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Box numbers start at 1; anything else stays in the box to be corrected.
            if (this.FirstNumberToAssign < 1)
            {
                this.firstNumberTextBox.Focus();
                this.firstNumberTextBox.SelectAll();
                return;
            }

            var cancelEventArgs = new CancelEventArgs();
            this.OkClicked?.Invoke(this, cancelEventArgs);
            if (!cancelEventArgs.Cancel)
            {
                Close();
            }
        }
    }
}
