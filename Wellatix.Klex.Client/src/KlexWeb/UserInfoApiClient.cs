using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Reads the signed-in user's name and e-mail address from the web platform.
    /// </summary>
    public class UserInfoApiClient
    {
        private readonly HttpClient httpClient;
        private readonly Auth auth;

        public UserInfoApiClient(HttpClient httpClient, Auth auth)
        {
            this.httpClient = httpClient;
            this.auth = auth;
        }

        /// <summary>
        /// Null when the user does not sign in.
        /// </summary>
        public async Task<UserInfo> GetUserInfo()
        {
            var response = await httpClient.SendAuthorized(auth, new HttpRequestMessage(HttpMethod.Get, AppSettings.UserInfoUrl));
            return response == null ? null : await response.ReadJson<UserInfo>();
        }
    }

    public class UserInfo
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("given_name")]
        public string GivenName { get; set; }

        [JsonProperty("family_name")]
        public string FamilyName { get; set; }
    }
}
