namespace Wellatix.Klex.UI.Wpf
{
    using Wellatix.Klex.Client;
    using Microsoft.Win32;

    /// <summary>
    /// Class that wraps the save file dialog from the Microsoft.Win32 library to allow
    /// the save file dialog to be used from the presenter through an interface.
    /// </summary>
    internal class SaveFileDialogWrapper : ISaveFileDialog
    {
        /// <summary>
        /// One dialog per wrapper, so Filter and InitialDirectory set beforehand apply when
        /// ShowDialog runs.
        /// </summary>
        private readonly SaveFileDialog innerDialog = new SaveFileDialog();

        /// <summary>
        /// Gets or sets a string containing the filter for a saved file.
        /// </summary>
        public string Filter
        {
            get
            {
                return this.innerDialog.Filter;
            }

            set
            {
                this.innerDialog.Filter = value;
            }
        }

        /// <summary>
        /// Gets or sets initial folder location for saving of a file.
        /// </summary>
        public string InitialDirectory
        {
            get
            {
                return this.innerDialog.InitialDirectory;
            }

            set
            {
                this.innerDialog.InitialDirectory = value;
            }
        }

        /// <summary>
        /// True only when the user accepted a file name. Read FileName only after that.
        /// </summary>
        public bool? ShowDialog()
        {
            return this.innerDialog.ShowDialog();
        }

        /// <summary>
        /// Read-only because the name is chosen in the dialog.
        /// </summary>
        public string FileName
        {
            get { return this.innerDialog.FileName; }
        }
    }
}
