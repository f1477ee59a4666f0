using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// The signed-in user's exhibitions on the web platform. Null when the user does not sign in
    /// or the platform cannot be reached, so the list shows the local exhibitions only.
    /// </summary>
    public class RemoteExhibitionService : IRemoteExhibitionService
    {
        private readonly HttpClient httpClient;
        private readonly Auth auth;

        public RemoteExhibitionService(HttpClient httpClient, Auth auth)
        {
            this.httpClient = httpClient;
            this.auth = auth;
        }

        public async Task<IEnumerable<T>> GetRemoteExhibitions<T>(Func<IRemoteExhibition, T> exhibitionFactory)
        {
            try
            {
                var response = await httpClient.SendAuthorized(auth, new HttpRequestMessage(HttpMethod.Get, AppSettings.MyExhibitionsUrl));
                return response == null ? null : (await response.ReadJson<RemoteExhibition[]>()).Select(exhibitionFactory).ToList();
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        private class RemoteExhibition : IRemoteExhibition
        {
            public Guid ExhibitionId { get; set; }

            public string ExhibitionName { get; set; }

            public string City { get; set; }

            public DateTime StartDate { get; set; }

            public DateTime EndDate { get; set; }
        }
    }
}
