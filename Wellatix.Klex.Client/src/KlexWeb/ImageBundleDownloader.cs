using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Keeps the open exhibition's breed pictures (ExhibitionStorage.CurrentImageBundlePath) as
    /// new as the web platform's.
    /// </summary>
    public class ImageBundleDownloader : IImageBundleDownloader
    {
        private readonly HttpClient httpClient;
        private readonly Auth auth;
        private readonly ExhibitionStorage exhibitionStorage;

        public ImageBundleDownloader(HttpClient httpClient, Auth auth, ExhibitionStorage exhibitionStorage)
        {
            this.httpClient = httpClient;
            this.auth = auth;
            this.exhibitionStorage = exhibitionStorage;
        }

        /// <summary>
        /// Asks for the bundle only if it changed since the file's time, which is set to the
        /// bundle's Last-Modified. Does nothing when the user is not signed in, and keeps the file
        /// when the bundle is unchanged (304) or the request fails, e.g. offline.
        /// </summary>
        public async Task DownloadIfUpdated(Guid exhibitionId)
        {
            if (!auth.IsLoggedIn)
            {
                return;
            }

            var path = exhibitionStorage.CurrentImageBundlePath;
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, string.Format(AppSettings.BreedImagesUrlTemplate, exhibitionId));
                if (File.Exists(path))
                {
                    request.Headers.IfModifiedSince = File.GetLastWriteTimeUtc(path);
                }

                var response = await httpClient.SendAuthorized(auth, request);
                if (response != null)
                {
                    File.WriteAllBytes(path, await response.Content.ReadAsByteArrayAsync());
                    File.SetLastWriteTimeUtc(path, (response.Content.Headers.LastModified ?? DateTimeOffset.UtcNow).UtcDateTime);
                }
            }
            catch (Exception)
            {
                // A 304 Not Modified lands here too, as it is no success status; the pictures are
                // optional, so no failure may stop the exhibition from opening.
            }
        }
    }
}
