/*
 * Tree node for navigation, with text, an image, an action and child items under one parent.
 */
namespace Wellatix.Klex.Client
{
	using System.Collections.Generic;

    public interface INavigationItem
	{
        INavigationItem Parent { get; }
		string Text { get; set; }
		IAction Action { get; set; }
		object ImageData { set; }
	    IEnumerable<INavigationItem> Children { get; }

		void AddChild(INavigationItem navigationItem);
	}
}
