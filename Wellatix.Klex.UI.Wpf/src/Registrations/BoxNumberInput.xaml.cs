using System.Windows;

namespace Wellatix.Klex.UI.Wpf.Registrations
{
    /// <summary>
    /// Asks for the number of the box to look for. After ShowDialog, BoxNumber holds the number, or
    /// 0 when the dialog was cancelled or nothing usable was typed.
    /// </summary>
    public partial class BoxNumberInput : Window
    {
        /// <param name="typedKey">
        /// The digit already typed in the list, which starts the number; null for an empty box.
        /// </param>
        public BoxNumberInput(int? typedKey)
        {
            InitializeComponent();

            this.Owner = Application.Current?.MainWindow;
            this.boxNumberTextBox.Text = typedKey?.ToString();
        }

        public int BoxNumber { get; private set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The caret goes behind the typed digit, so the next digits follow it.
            this.boxNumberTextBox.Focus();
            this.boxNumberTextBox.CaretIndex = this.boxNumberTextBox.Text.Length;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            int number;
            this.BoxNumber = int.TryParse(this.boxNumberTextBox.Text, out number) ? number : 0;
            Close();
        }
    }
}
