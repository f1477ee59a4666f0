/*
 * A plain data holder that pairs a menu label with the culture it selects; it is created by
 * LanguageMenuAdapter.CreateItem and raises no change notifications.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using Wellatix.Klex.Client;
    using globalization = System.Globalization;

    class LanguageMenuItem : ILanguageMenuItem
    {
        private string text;
        private globalization.CultureInfo culture;

        #region ILanguageMenuItem Members

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        public globalization.CultureInfo Culture
        {
            get
            {
                return this.culture;
            }
            set
            {
                this.culture = value;
            }
        }

        #endregion
    }
}
