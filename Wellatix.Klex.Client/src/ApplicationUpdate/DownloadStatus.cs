/*
 * Final outcome of a download, reported by UpdateDownloader's StatusChanged event.
 */
namespace Wellatix.Klex.Client.ApplicationUpdate
{
    public enum DownloadStatus : byte
	{
		DownloadFailed = 1,
		DownloadFinished = 2
	}
}
