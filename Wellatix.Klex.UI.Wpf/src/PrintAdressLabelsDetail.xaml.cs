/*
 * Dialog window whose button reports acceptance by closing it with DialogResult true.
 */
using System.Windows;


namespace Wellatix.Klex.UI.Wpf
{
    public partial class PrintAdressLabelsDetail : Window
    {
        public PrintAdressLabelsDetail()
        {
            InitializeComponent();
        }

        private void ZF3421Button_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns this value to the caller.
            this.DialogResult = true;
            this.Close();
        }

    }
}
