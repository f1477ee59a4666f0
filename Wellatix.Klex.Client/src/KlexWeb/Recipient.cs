namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Someone the web platform mails a published catalog to; Language is a two-letter id.
    /// </summary>
    public class Recipient
    {
        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Language { get; set; }
    }
}
