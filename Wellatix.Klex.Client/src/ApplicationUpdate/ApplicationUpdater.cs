/*
 * Checks a remote manifest for a newer application version on a background thread and, when one
 * exists, shows an update dialog back on the thread that called Run. Clicking download fetches the
 * file named by the manifest into the temp directory through UpdateDownloader, and its percentage
 * progress is fed to the dialog. A finished download closes the dialog, starts the downloaded file
 * and closes the main shell; a failed one closes the dialog and shows an error. The UpdateChecker
 * and UpdateDownloader instances are kept in fields because later handlers read their results.
 */
namespace Wellatix.Klex.Client.ApplicationUpdate
{
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Common;

	class ApplicationUpdater
    {
        private string updateManifestUrl;
        private IApplicationUpdateView updateDialog;
        private UpdateDownloader updateDownloader;
        private UpdateChecker updateChecker;
        private string downloadFileTargetPath;
        private KlexClient klexClient;
        /// <summary>
        /// Captured in Run so that the checker's Finished event, raised on the worker thread, can
        /// get back to the caller's thread.
        /// </summary>
        private SynchronizationContext originalSynchronizationContext;

        public ApplicationUpdater(KlexClient klexClient)
        {
            this.updateManifestUrl = AppSettings.UpdateManifestUrl;
            this.klexClient = klexClient;
        }

        public delegate void InvokeDelegate();

        /// <summary>
        /// Must be called on a thread that has a SynchronizationContext, such as the UI thread;
        /// UpdateChecker_Finished posts to the context captured here.
        /// </summary>
        public void Run()
        {
            this.updateChecker = new UpdateChecker();
			this.updateChecker.UpdateManifestUrl = this.updateManifestUrl;
            this.updateChecker.Finished += this.UpdateChecker_Finished;

            this.originalSynchronizationContext = SynchronizationContext.Current;
			Thread thread = new Thread(new ThreadStart(this.updateChecker.CheckForUpdate));
            thread.Start();
		}

        /// <summary>
        /// Runs on the worker thread; NoUpdate and UpdateFailed end here without any message to the
        /// user.
        /// </summary>
        private void UpdateChecker_Finished(object sender, System.EventArgs e)
        {
            if (this.updateChecker.UpdateStatus == UpdateStatus.NewVersionAvailable)
            {
                this.originalSynchronizationContext.Post((object obj) =>
                {
                    this.ShowUpdateDialog();
                }, null);
            }
        }

        public void ShowUpdateDialog()
        {
            this.updateDialog = this.klexClient.ViewFactory.GetApplicationUpdateView();

            this.updateDialog.InfoUrl = this.updateChecker.InfoUrl;
            this.updateDialog.Version = this.updateChecker.UpdateVersion;
            this.updateDialog.Date = this.updateChecker.Date;          
            this.updateDialog.DownloadUpdateClicked += this.UpdateDialog_DownloadUpdateClicked;
            this.updateDialog.CancelClicked += this.UpdateDialog_CancelClicked;

            this.klexClient.Shell.ShowInPopup(this.updateDialog);
        }        

        private void UpdateDialog_CancelClicked(object sender, System.EventArgs e)
        {
            // The downloader stays null until download is clicked, so cancelling before that does
            // nothing.
            this.updateDownloader?.CancelDownload();
        }

        private void UpdateDialog_DownloadUpdateClicked(object sender, System.EventArgs e)
        {
            this.updateDownloader = new UpdateDownloader();
            this.updateDownloader.ProgressChanged += this.UpdateDownloader_progressChanged;
            this.updateDownloader.StatusChanged += this.UpdateDownloader_statusChanged;

            // Create temporary file
            this.downloadFileTargetPath = Path.GetTempPath();
            // For example, a download URL ending in /Setup.exe gives Setup.exe, which is placed
            // directly in the user's temp folder.
            string downloadFileName = Path.GetFileName(this.updateChecker.DownloadFileUrl.ToString());
            this.downloadFileTargetPath = Path.Combine(this.downloadFileTargetPath, downloadFileName);           

            this.updateDownloader.StartDownload(this.updateChecker.DownloadFileUrl, this.downloadFileTargetPath);
        }

        private void UpdateDownloader_statusChanged(object sender, DataEventArgs e)
        {
            if (e.Data != null)
            {
                // The downloader posts the status boxed in Data, so this cast unboxes it.
                DownloadStatus downloadStatus = (DownloadStatus)e.Data;
                if (downloadStatus == DownloadStatus.DownloadFinished)
                {
                    this.updateDialog.Close();
                    Process.Start(this.downloadFileTargetPath);
                    this.klexClient.Shell.Close();
                }

                if (downloadStatus == DownloadStatus.DownloadFailed)
                {
                    this.updateDialog.Close();
                    this.klexClient.Shell.ShowError(Translator.Instance.Captions["downloadUpdateErrorMessage"]);
                }
            }
        }

        private void UpdateDownloader_progressChanged(object sender, DataEventArgs e)
        {
            if (e.Data != null)
            {
                // Data carries WebClient's ProgressPercentage, a value from 0 to 100.
                this.updateDialog.ProgressBarValue = (int)e.Data;
            }
        }     
    }
}
