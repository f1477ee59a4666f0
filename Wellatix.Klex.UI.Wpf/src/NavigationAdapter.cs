/*
 * Backs the navigation view with an observable collection bound as a control's items source, so
 * adding or removing INavigationItem objects updates the displayed entries. AddItem raises
 * ItemAdded on every call, while RemoveItem raises ItemRemoved only when the item was actually in
 * the collection. ClearItems empties the collection without raising either event.
 */
using System;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Wellatix.Klex.Client;
using System.Collections.Generic;

namespace Wellatix.Klex.UI.Wpf
{
    class NavigationAdapter : INavigationView
    {
        private ObservableCollection<INavigationItem> navigationItems;

        public NavigationAdapter(ItemsControl navigationControl)
        {
            this.navigationItems = new ObservableCollection<INavigationItem>();
            navigationControl.ItemsSource = this.navigationItems;
        }

        protected void OnItemAdded()
        {
            if (this.ItemAdded != null)
            {
                this.ItemAdded(this, EventArgs.Empty);
            }
        }

        protected void OnItemRemoved()
        {
            if (this.ItemRemoved != null)
            {
                this.ItemRemoved(this, EventArgs.Empty);
            }
        }

        public void RemoveItem(INavigationItem item)
        {
            // Remove returns false for an item that is not in the list, so no event fires for it.
            if (this.navigationItems.Remove(item))
            {
                this.OnItemRemoved();
            }
        }

        public void AddItem(INavigationItem item)
        {
            this.navigationItems.Add(item);
            this.OnItemAdded();
        }

        public INavigationItem CreateItem()
        {
            return new NavigationItem();
        }

        public void ClearItems()
        {
            this.navigationItems.Clear();
        }

        public event EventHandler ItemAdded;

        public event EventHandler ItemRemoved;
    }
}
