using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Wellatix.Klex.Client.ApplicationUpdate;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Offers a newer version for download and shows the download's progress. The updater closes
    /// the dialog when the download has finished or failed.
    /// </summary>
    public partial class ApplicationUpdateDialog : Window, IApplicationUpdateView
    {
        public ApplicationUpdateDialog()
        {
            InitializeComponent();
        }

        public event EventHandler CancelClicked;

        public event EventHandler DownloadUpdateClicked;

        public int ProgressBarValue
        {
            get { return (int)this.downloadProgressBar.Value; }
            set { this.downloadProgressBar.Value = value; }
        }

        public DateTime Date
        {
            set { this.dateTextBlock.Text = value.ToString("d"); }
        }

        public Uri InfoUrl
        {
            set { this.infoHyperlink.NavigateUri = value; }
        }

        public Version Version
        {
            set { this.versionTextBlock.Text = value?.ToString(); }
        }

        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // One download at a time: the button stays disabled until the updater closes the
            // dialog.
            this.downloadButton.IsEnabled = false;
            this.DownloadUpdateClicked?.Invoke(this, EventArgs.Empty);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // The updater stops a download in progress; before a download nothing else happens.
            this.CancelClicked?.Invoke(this, EventArgs.Empty);
            Close();
        }

        private void InfoHyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
