/*
 * Language selection menu whose items each pair display text with a CultureInfo; the menu creates
 * items, then adds or removes them.
 */
namespace Wellatix.Klex.Client
{
	using System.Globalization;

    public interface ILanguageMenu
    {
        void AddItem(ILanguageMenuItem item);
        void RemoveItem(ILanguageMenuItem item);
        ILanguageMenuItem CreateItem();
        ILanguageMenuItem SelectedItem { get; set; }
	}

	public interface ILanguageMenuItem
	{
		string Text { get; set; }
		CultureInfo Culture { get; set; }
	}
}
