/*
 * Supplies strings by name from the translator's caption provider; Init must run first, since
 * GetString returns null until then, and repeated Init calls keep the first provider.
 */
namespace Wellatix.Klex.Entities
{
    using Common;
    using Microsoft.Practices.EnterpriseLibrary.Validation;

    public class CaptionResourceProvider : IStringResourceProvider
    {
        private ICaptionProvider captions;

        public string GetString(string name)
        {
            return captions?[name];
        }

        public void Init()
        {
            if (captions == null)
            {
                captions = Translator.Instance.Captions;
            }
        }
    }
}
