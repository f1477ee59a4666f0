/*
 * Supplies Telerik controls with their display strings from the application's shared caption table
 * instead of Telerik's own texts.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using Wellatix.Klex.Common;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Wrapper class for telerik specific localization.
    /// </summary>
    public class CaptionTelerikLocalizationManager : LocalizationManager
    {
        public override string GetStringOverride(string key)
        {
            // A null key goes to the base lookup rather than being used as a caption key.
            if (key == null)
            {
                return base.GetStringOverride(key);
            }

            return Translator.Instance.Captions[key];
        }
    }
}
