using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Calls to the web platform on behalf of the signed-in user.
    /// </summary>
    internal static class AuthorizedHttp
    {
        /// <summary>
        /// Sends the request with the user's bearer token; null when the user does not sign in.
        /// A status other than success throws HttpRequestException.
        /// </summary>
        public static async Task<HttpResponseMessage> SendAuthorized(this HttpClient httpClient, Auth auth, HttpRequestMessage request)
        {
            var accessToken = await auth.Authenticate();
            if (accessToken == null)
            {
                return null;
            }

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            var response = await httpClient.SendAsync(request);
            response.EnsureSuccessStatusCode();
            return response;
        }

        public static async Task<T> ReadJson<T>(this HttpResponseMessage response)
        {
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
    }
}
