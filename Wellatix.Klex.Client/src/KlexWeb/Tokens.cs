namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// The access and refresh token the web platform issued at sign-in.
    /// </summary>
    public struct Tokens
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }
    }
}
