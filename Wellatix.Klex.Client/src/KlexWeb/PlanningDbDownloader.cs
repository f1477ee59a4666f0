using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Downloads an exhibition's planning database (an SQLite file) from the web platform.
    /// </summary>
    public class PlanningDbDownloader : IPlanningDbDownloader
    {
        private readonly HttpClient httpClient;
        private readonly Auth auth;

        public PlanningDbDownloader(HttpClient httpClient, Auth auth)
        {
            this.httpClient = httpClient;
            this.auth = auth;
        }

        /// <summary>
        /// AuthenticationCancelled when the user does not sign in; a failed request throws its
        /// HttpRequestException.
        /// </summary>
        public async Task<ResultContainer<Stream>> DownloadPlanningDatabase(Guid exhibitionId)
        {
            var response = await httpClient.SendAuthorized(auth, new HttpRequestMessage(HttpMethod.Get, string.Format(AppSettings.ExhibitionDatabaseUrlTemplate, exhibitionId)));
            return response == null ? ResultContainer.AuthenticationCancelled<Stream>() : ResultContainer.FromResult(await response.Content.ReadAsStreamAsync());
        }
    }
}
