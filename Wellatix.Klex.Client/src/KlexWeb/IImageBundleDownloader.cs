/*
 * Downloads an exhibition's image bundle asynchronously, keyed by the exhibition's ID.
 */
using System;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client.KlexWeb
{
    public interface IImageBundleDownloader
    {
        Task DownloadIfUpdated(Guid exhibitionId);
    }
}
