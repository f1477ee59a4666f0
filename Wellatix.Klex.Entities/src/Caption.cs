/*
 * Holds one translated text and its language identifier, both settable after construction, and
 * ToString renders them as "language: text".
 */
namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Serializable translation caption
    /// </summary>
    public class Caption
    {
        public Caption()
        {
        }

        public Caption(string languageId, string text)
        {
            LanguageId = languageId;
            Text = text;
        }

        public string Text { get; set; }
        public string LanguageId { get; set; }

        public override string ToString()
        {
            return $"{LanguageId}: {Text}";
        }
    }
}
