/*
 * Exposes a WPF Selector as the client's language menu. The adapter owns an observable collection
 * and installs it as the selector's items source, so AddItem and RemoveItem change the displayed
 * entries directly. SelectedItem reads and writes the selector's own selection.
 */
using Wellatix.Klex.Client;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;

namespace Wellatix.Klex.UI.Wpf
{
    class LanguageMenuAdapter : ILanguageMenu
    {
        private Selector languageMenu;
        private ObservableCollection<ILanguageMenuItem> languageMenuItems;

        public LanguageMenuAdapter(Selector languageMenuControl)
        {
            this.languageMenu = languageMenuControl;
            this.languageMenuItems = new ObservableCollection<ILanguageMenuItem>();
            // Replaces any items source that was set on the control earlier.
            this.languageMenu.ItemsSource = this.languageMenuItems;
        }

        public void AddItem(ILanguageMenuItem item)
        {
            this.languageMenuItems.Add(item);
        }

        public void RemoveItem(ILanguageMenuItem item)
        {
            this.languageMenuItems.Remove(item);
        }

        public ILanguageMenuItem CreateItem()
        {
            return new LanguageMenuItem();
        }

        public ILanguageMenuItem SelectedItem
        {
            get
            {
                // The selection is cast to LanguageMenuItem, the type that CreateItem returns.
                return (LanguageMenuItem)this.languageMenu.SelectedItem;
            }

            set
            {
                this.languageMenu.SelectedItem = value;
            }
        }
    }
}
