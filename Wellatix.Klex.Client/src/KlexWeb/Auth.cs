/*
 * Gets an access token for the client, first by trading a stored refresh token at the token
 * endpoint and, if that fails, by showing a login dialog whose controller sends a username and
 * password. Both paths use the token store: refreshed or logged-in tokens are saved there, and a
 * failed refresh or a logout clears it. The nested controller is passed to the view factory and
 * keeps any tokens it gets on itself. Authenticate reads those tokens once LoginWithDialog
 * returns. AuthChanged is raised after a dialog login that produced tokens and after logout.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Wellatix.Klex.Common;
using Newtonsoft.Json;

namespace Wellatix.Klex.Client.KlexWeb
{
    public class Auth
    {
        private readonly IAuthTokenStore authTokenStore;
        private readonly IKlexClientViewFactory viewFactory;

        private readonly HttpClient authenticationHttpClient;
        private readonly IUserSettingsService userSettingsService;

        public Auth(IAuthTokenStore authTokenStore, IKlexClientViewFactory viewFactory, HttpClient authenticationHttpClient, IUserSettingsService userSettingsService)
        {
            this.authTokenStore = authTokenStore;
            this.viewFactory = viewFactory;
            this.authenticationHttpClient = authenticationHttpClient;
            this.userSettingsService = userSettingsService;
        }

        /// <summary>
        /// Returns an access token, or null when the refresh failed and the dialog produced no
        /// tokens. If the refresh returns an empty or whitespace access token, it counts as a
        /// failure: the store is cleared and the dialog is shown.
        /// </summary>
        public async Task<string> Authenticate()
        {
            var tokens = authTokenStore.Get();

            if (tokens?.RefreshToken != null)
            {
                tokens = await RefreshTokens(tokens.Value.RefreshToken);

                // The null-conditional covers both the null that RefreshTokens returns on any
                // error and a response whose access_token was blank.
                if (string.IsNullOrWhiteSpace(tokens?.AccessToken))
                {
                    authTokenStore.Clear();
                }
                else
                {
                    authTokenStore.Store(tokens.Value);
                    return tokens.Value.AccessToken;
                }
            }

            // The controller holds this instance so its Login can reach RequestTokens and the user
            // settings service.
            var controller = new LoginViewController(this);

            viewFactory.LoginWithDialog(controller);

            // Tokens stays null unless Login got past ExtractTokens, so a cancelled or failed
            // login leaves the store unchanged and raises no event.
            if (controller.Tokens != null)
            {
                authTokenStore.Store(controller.Tokens.Value);
                OnAuthChanged();
            }

            return controller.Tokens?.AccessToken;
        }

        private async Task<HttpResponseMessage> RequestTokens(ICredentials credentials, CancellationToken cancellationToken)
        {
            var payload = MakeTokenRequestPayload(credentials);

            return await authenticationHttpClient.PostAsync(AppSettings.TokenUrl, payload, cancellationToken);
        }

        /// <summary>
        /// Form body for the OAuth 2.0 password grant, sent to the same endpoint as the refresh
        /// grant.
        /// </summary>
        private FormUrlEncodedContent MakeTokenRequestPayload(ICredentials credentials)
        {
            return new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", credentials.Username),
                new KeyValuePair<string, string>("password", credentials.Password),
                new KeyValuePair<string, string>("client_id", AppSettings.ClientId),
            });
        }

        /// <summary>
        /// Any exception is swallowed and reported as null, which Authenticate treats as a failed
        /// refresh. This includes network failures, a non-success status thrown by
        /// EnsureSuccessStatusCode, and unreadable JSON.
        /// </summary>
        private async Task<Tokens?> RefreshTokens(string refreshToken)
        {
            var payload = MakeTokenRefreshPayload(refreshToken);

            try
            {
                var response = await authenticationHttpClient.PostAsync(AppSettings.TokenUrl, payload);
                response.EnsureSuccessStatusCode();
                var tokens = await ExtractTokens(response);
                authTokenStore.Store(tokens);
                return tokens;
            }
            catch
            {
                return null;
            }
        }

        private FormUrlEncodedContent MakeTokenRefreshPayload(string refreshToken)
        {
            return new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
                new KeyValuePair<string, string>("client_id", AppSettings.ClientId),
                new KeyValuePair<string, string>("refresh_token", refreshToken),
            });
        }

        /// <summary>
        /// The anonymous object only gives Json.NET the shape to read, namely the access_token and
        /// refresh_token fields of the response body.
        /// </summary>
        private static async Task<Tokens> ExtractTokens(HttpResponseMessage response)
        {
            var tokenResponse = new
            {
                access_token = "",
                refresh_token = ""
            };

            var anonymousSchemaTokens = JsonConvert.DeserializeAnonymousType(await response.Content.ReadAsStringAsync(), tokenResponse);
            return new Tokens
            {
                AccessToken = anonymousSchemaTokens.access_token,
                RefreshToken = anonymousSchemaTokens.refresh_token
            };
        }

        /// <summary>
        /// Only checks whether the store returns a value; it does no expiry check and makes no
        /// server call.
        /// </summary>
        public bool IsLoggedIn => authTokenStore.Get() != null;

        public void Logout()
        {
            authTokenStore.Clear();
            OnAuthChanged();
        }

        public event EventHandler AuthChanged;

        private void OnAuthChanged() => AuthChanged?.Invoke(this, EventArgs.Empty);

        private class LoginViewController : ILoginViewController
        {
            private readonly Auth auth;

            public LoginViewController(Auth auth)
            {
                this.auth = auth;
            }

            public Tokens? Tokens { get; set; }

            /// <summary>
            /// On success, the tokens are kept on the controller and the username is written to
            /// user settings before the collector hears of it. Each failure type is mapped to its
            /// own collector call.
            /// </summary>
            public async Task Login(ICredentials credentials, ILoginResultCollector collector, CancellationToken cancellationToken)
            {
                // Declared outside the try block so the exception filter below can read the status
                // code.
                HttpResponseMessage response = null;

                try
                {
                    response = await auth.RequestTokens(credentials, cancellationToken);

                    response.EnsureSuccessStatusCode();

                    this.Tokens = await ExtractTokens(response);

                    var userSettings = auth.userSettingsService.Get();
                    userSettings.Username = credentials.Username;
                    auth.userSettingsService.Save(userSettings);

                    collector.Success();
                }
                catch (TaskCanceledException)
                {
                    // HttpClient reports cancellation, including its own timeout, as
                    // TaskCanceledException.
                    collector.Canceled();
                }
                catch (HttpRequestException) when (response != null && response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    // Only a 400 from the token endpoint is read as rejected credentials; other
                    // HTTP errors fall through to UnexpectedError.
                    collector.WrongUsernameOrPassword();
                }
                catch (Exception)
                {
                    collector.UnexpectedError();
                }
            }
        }
    }
}
