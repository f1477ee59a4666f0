using System;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Fetches an exhibition's image bundle when it has changed.
    /// </summary>
    public interface IImageBundleDownloader
    {
        void DownloadIfUpdated(Guid exhibitionId);
    }
}
