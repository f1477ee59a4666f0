/*
 * Configuration screen exposing a language menu and a save event.
 */
namespace Wellatix.Klex.Client
{
	using System;

	public interface IConfigurationView
	{
		ILanguageMenu LanguageMenu { get; }

        event EventHandler SaveClicked;
	}
}
