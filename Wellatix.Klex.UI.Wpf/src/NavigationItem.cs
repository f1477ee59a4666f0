/*
 * A navigation entry meant for binding. Setting Text raises PropertyChanged through ViewModelBase,
 * and setting Action builds a matching ActionCommand exposed as Command. Children are kept in an
 * observable collection, while the explicitly implemented Parent always returns null. ImageData is
 * write-only and is stored in string form for ImagePath.
 */
using Wellatix.Klex.Client;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Wellatix.Klex.UI.Wpf
{
    class NavigationItem : ViewModelBase, INavigationItem
    {
        private IAction action;
        private string text;
        /// <summary>
        /// Derived from the action field and replaced whenever a different action is set.
        /// </summary>
        private ActionCommand command;
        private string imagePath;

        private ObservableCollection<INavigationItem> children;

        public NavigationItem()
        {
            this.children = new ObservableCollection<INavigationItem>();
        }

        #region properties

        public ActionCommand Command
        {
            get
            {
                return this.command;
            }
        }

        #endregion

        #region INavigationItem Members

        /// <summary>
        /// This is visible only through INavigationItem, and children added with AddChild get no
        /// link back to this item.
        /// </summary>
        INavigationItem INavigationItem.Parent
        {
            get
            {
                return null;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                // Equal text is skipped, so no change notification is raised for it.
                if (this.text != value)
                {
                    this.text = value;
                    this.OnPropertyChanged("Text");
                }
            }
        }

        public IAction Action
        {
            get
            {
                return this.action;
            }

            set
            {
                // Setting the same action again keeps the existing command, and setting null
                // clears Command.
                if (this.action != value)
                {
                    if (value != null)
                    {
                        this.command = new ActionCommand(value);
                    }
                    else
                    {
                        this.command = null;
                    }

                    this.action = value;
                }
            }
        }

        public void AddChild(INavigationItem child)
        {
            this.children.Add(child);
        }

        public IEnumerable<INavigationItem> Children
        {
            get
            {
                return this.children;
            }
        }

        public object ImageData
        {
            set
            {
                // A null value is ignored and keeps the previous path; any other object is stored
                // through ToString.
                if (value != null)
                {
                    this.imagePath = value.ToString();
                }
            }
        }

        public string ImagePath
        {
            get
            {
                return this.imagePath;
            }
        }
        #endregion
    }
}
