/*
 * Downloads one file asynchronously with WebClient and reports progress percentages and a final
 * DownloadStatus through two events. Both events are posted to the SynchronizationContext captured
 * when StartDownload was called, so subscribers run on that thread.
 */
namespace Wellatix.Klex.Client.ApplicationUpdate
{
    using Common;
    using System;    
    using System.IO;
    using System.Net;
    using System.Threading;

    class UpdateDownloader
	{
		public event EventHandler<DataEventArgs> StatusChanged;
		public event EventHandler<DataEventArgs> ProgressChanged;

		private WebClient webClient;
		private SynchronizationContext originalSynchronizationContext;

		/// <summary>
		/// Call this from a thread with a SynchronizationContext. Any existing file at the target
		/// is deleted first, and a failure there is reported as DownloadFailed instead of being
		/// thrown.
		/// </summary>
		public void StartDownload(Uri downloadFileUrl, string downloadFileTargetPath)
		{
			this.originalSynchronizationContext = SynchronizationContext.Current;

			try
			{
				if (File.Exists(downloadFileTargetPath))
				{
					File.Delete(downloadFileTargetPath);
				}

				this.DownloadSetup(downloadFileUrl, downloadFileTargetPath);
			}
			catch
			{
                this.OnStatusChanged(DownloadStatus.DownloadFailed);
			}
		}

		private void DownloadSetup(Uri downloadFileUrl, string downloadFileTargetPath)
		{
			try
			{
                this.webClient = new WebClient();
                this.webClient.DownloadProgressChanged += this.Webclient_DownloadProgressChanged;
                this.webClient.DownloadFileCompleted += this.WebClient_DownloadFileCompleted;

                this.webClient.DownloadFileAsync(downloadFileUrl, downloadFileTargetPath);
			}
			catch
			{
                this.OnStatusChanged(DownloadStatus.DownloadFailed);
			}
		}

		private void WebClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
            // The client is disposed on every completion, so one instance serves a single
            // download.
            this.webClient.Dispose();

			if (e.Error != null)
			{
                this.OnStatusChanged(DownloadStatus.DownloadFailed);
				return;
			}

			// A cancelled download raises no status at all.
			if (!e.Cancelled)
			{
                this.OnStatusChanged(DownloadStatus.DownloadFinished);
			}
		}

		public void CancelDownload()
		{
			this.webClient.CancelAsync();
		}

		private void Webclient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			if (this.ProgressChanged != null)
			{
				this.originalSynchronizationContext.Post((object obj) =>
				{
					this.ProgressChanged.Invoke(this, new DataEventArgs(obj));
				}, e.ProgressPercentage);
			}
		}

		/// <summary>
		/// The status travels boxed as the Post state and reaches subscribers as
		/// DataEventArgs.Data.
		/// </summary>
		private void OnStatusChanged(DownloadStatus status)
		{
			if (this.StatusChanged != null)
			{
				this.originalSynchronizationContext.Post((object obj) =>
				{
					this.StatusChanged.Invoke(this, new DataEventArgs(obj));
				}, status);
			}
		}
    }
}
