/*
 * Fills an about window with the version number, localized link targets and the application log,
 * and lets the user open those links or empty the log. Everything is filled in by the Loaded
 * handler; the constructor only builds the XAML tree.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Telerik.Windows.Controls;
using Wellatix.Klex.Common;
using Wellatix.Klex.Client;

namespace Wellatix.Klex.UI.Wpf
{
    public partial class AboutWindow : Window, IAboutWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Passes the link's absolute URI to Process.Start; marking the event handled keeps the
            // window from trying to navigate itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The translated "version" caption, a space, then the entry assembly's four-part
            // version number.
            this.versionTextBlock.Text = Translator.Instance.Captions["version"] + " " + Assembly.GetEntryAssembly().GetName().Version.ToString();
            this.urlDownloadDomainLink.NavigateUri = new System.Uri(Translator.Instance.Captions["urlDownloadDomain"]);
            this.urlManufacturerDomainLink.NavigateUri = new System.Uri(Translator.Instance.Captions["urlManufacturer"]);
            this.mailSmallAnimalSwiss.NavigateUri = new System.Uri(Translator.Instance.Captions["mailSmallAnimalsSwiss"]);
            this.supportMail3.NavigateUri = new System.Uri(Translator.Instance.Captions["supportMail3"]);
            this.supportMail4.NavigateUri = new System.Uri(Translator.Instance.Captions["supportMail4"]);
            this.manufacturerMailLink.NavigateUri = new System.Uri(Translator.Instance.Captions["mailManufacturer"]);

            // The whole log is read into the text box at once, and both usings dispose the reader
            // and stream afterward.
            using (var stream = Logger.GetLog())
            using (var reader = new StreamReader(stream))
            {
                this.logFileTextBox.Text = reader.ReadToEnd();
            }
        }

        private void clearLogButton_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from clearing is swallowed, and the text box is emptied only when
            // ClearLog returns normally, so a failed clear leaves the old text shown.
            try
            {
                Logger.ClearLog();
                this.logFileTextBox.Text = string.Empty;
            }
            catch
            {
            }
        }
    }
}
