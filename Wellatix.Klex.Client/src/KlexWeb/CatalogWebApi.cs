/*
 * Sends catalog uploads and publications to the web platform through SendAuthorized, which adds
 * the bearer token and throws on a status other than success. Upload and publish are separate
 * calls, and each asks Auth for a token on its own. The upload's reply gives a linked file id and
 * upload time, while a publication is serialized to JSON and answered with its id and time.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Uploads a catalog file to the web platform and publishes it to its recipients. Both
    /// return null when the user does not sign in.
    /// </summary>
    public class CatalogWebApi
    {
        private readonly HttpClient httpClient;
        private readonly Auth auth;

        public CatalogWebApi(HttpClient httpClient, Auth auth)
        {
            this.httpClient = httpClient;
            this.auth = auth;
        }

        /// <summary>
        /// exhibitionName is escaped into the query string, so spaces or ampersands in it do not
        /// break the URL; a null name makes Uri.EscapeDataString throw.
        /// </summary>
        public async Task<CatalogUploadResult?> UploadCatalog(byte[] catalogPdf, string exhibitionName)
        {
            var content = new ByteArrayContent(catalogPdf);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
            var request = new HttpRequestMessage(HttpMethod.Post, AppSettings.CatalogUploadUrl + "?exhibitionName=" + Uri.EscapeDataString(exhibitionName)) { Content = content };
            var response = await httpClient.SendAuthorized(auth, request);
            // CatalogUploadResult is a struct, so a nullable is returned to tell "no sign-in"
            // apart from a result.
            return response == null ? (CatalogUploadResult?)null : await response.ReadJson<CatalogUploadResult>();
        }

        public async Task<PublicationResult> Publish(PublicationDto publication)
        {
            var content = new StringContent(JsonConvert.SerializeObject(publication), Encoding.UTF8, "application/json");
            var response = await httpClient.SendAuthorized(auth, new HttpRequestMessage(HttpMethod.Post, AppSettings.CatalogPublishUrl) { Content = content });
            return response == null ? null : await response.ReadJson<PublicationResult>();
        }
    }

    /// <summary>
    /// Filled from the upload response's JSON by Newtonsoft, which matches property names
    /// regardless of case.
    /// </summary>
    public struct CatalogUploadResult
    {
        public Guid LinkedFileId { get; set; }

        public DateTime FileUploadedUtc { get; set; }
    }

    public class PublicationResult
    {
        public Guid PublicationId { get; set; }

        public DateTime PublicationUtc { get; set; }
    }
}
