using System;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using Wellatix.Klex.Client;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Lets the user save the open exhibition to a zip file or restore one from a zip file. The
    /// chosen file is in Path when BackupClicked or RestoreClicked is raised.
    /// </summary>
    public partial class BackupRestoreWindow : Window, IBackupRestoreView
    {
        private string exhibitionName;

        public BackupRestoreWindow()
        {
            InitializeComponent();
        }

        public event EventHandler BackupClicked;

        public event EventHandler RestoreClicked;

        public string Path { get; private set; }

        public void SetExhibitionName(string value)
        {
            this.exhibitionName = value;
            this.exhibitionNameTextBlock.Text = value;
        }

        public void SetIsBackupPossible(bool value)
        {
            this.backupButton.IsEnabled = value;
        }

        /// <summary>
        /// Asks where to save a backup of the exhibition, proposing its name and the current time
        /// as file name. Returns the chosen path, or null when the dialog is cancelled.
        /// </summary>
        public static string ShowSaveFileCreateBackupDialog(string exhibitionName)
        {
            var captions = Translator.Instance.Captions;
            var invalidChars = System.IO.Path.GetInvalidFileNameChars();
            var name = new string((exhibitionName ?? string.Empty).Where(c => !invalidChars.Contains(c)).ToArray()).Trim();
            var saveFileDialog = new SaveFileDialog
            {
                Title = captions["createBackup"],
                FileName = (name.Length != 0 ? name + " " : string.Empty) + DateTime.Now.ToString("yyyy-MM-dd HH-mm"),
                DefaultExt = ".zip",
                Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true
            };

            if (saveFileDialog.ShowDialog() != true)
            {
                return null;
            }

            // The backup is written as a new zip file, which fails if the file exists. The dialog
            // has already asked whether to replace it, so the old file goes.
            if (File.Exists(saveFileDialog.FileName))
            {
                File.Delete(saveFileDialog.FileName);
            }

            return saveFileDialog.FileName;
        }

        private void BackupButton_Click(object sender, RoutedEventArgs e)
        {
            var path = ShowSaveFileCreateBackupDialog(this.exhibitionName);
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.Path = path;
                this.BackupClicked?.Invoke(this, EventArgs.Empty);
                Close();
            }
        }

        private void RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = Translator.Instance.Captions["restoreBackup"],
                Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*",
                FilterIndex = 1,
                CheckFileExists = true
            };

            if (openFileDialog.ShowDialog() == true)
            {
                this.Path = openFileDialog.FileName;
                this.RestoreClicked?.Invoke(this, EventArgs.Empty);
                Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
