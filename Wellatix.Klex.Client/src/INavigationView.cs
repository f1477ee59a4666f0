/*
 * Navigation area that creates, adds, removes and clears items, and raises events when items are
 * added or removed.
 */
namespace Wellatix.Klex.Client
{
    public interface INavigationView
	{    
        void RemoveItem(INavigationItem item);
        void AddItem(INavigationItem item);
		void ClearItems();
		INavigationItem CreateItem();

        event System.EventHandler ItemAdded;
        event System.EventHandler ItemRemoved;
	}
}
