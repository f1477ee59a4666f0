/*
 * Wraps an action as a command that can run only while its associated control has a selection, on
 * top of what the base ActionCommand requires. The constructor subscribes to the selection-change
 * event of a WPF Selector, a Telerik DataControl or an ISelectionControl, and records whether
 * anything is selected now. Each handler updates areItemsSelected and raises CanExecuteChanged
 * only when that state actually changes.
 */
using Wellatix.Klex.Client;
using Telerik.Windows.Controls;
using System.Windows.Controls.Primitives;
using System;
using System.Windows.Controls;

namespace Wellatix.Klex.UI.Wpf
{
    class ItemActionCommand : ActionCommand
    {
        /// <summary>
        /// The cached selection state read by CanExecute, kept current by the three selection
        /// handlers.
        /// </summary>
        private bool areItemsSelected;

        public ItemActionCommand(IAction action, Object selector)
            : base(action)
        {
            if (selector is Selector)
            {
                Selector selectorControl = (Selector)selector;
                selectorControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(selector_SelectionChanged);
                this.areItemsSelected = selectorControl.SelectedItem != null;                
            }
            else if (selector is DataControl)
            {
                DataControl dataControl = (DataControl)selector;
                dataControl.SelectionChanged += new EventHandler<SelectionChangeEventArgs>(DataControl_SelectionChanged);
                this.areItemsSelected = dataControl.SelectedItem != null;
            }
            else if (selector is ISelectionControl)
            {
                ISelectionControl selectionControl = (ISelectionControl)selector;
                selectionControl.SelectionChanged += this.ListControl_SelectionChanged;
                this.areItemsSelected = selectionControl.AreItemsSelected;
            }
            else
            {
                // Any other object type is rejected at construction.
                throw new InvalidOperationException("Only instances of classes that extend Selector or DataControl are allowed as selector.");
            }

            // This is raised at construction only when a selection already exists, so bound
            // controls query CanExecute again and become enabled.
            if (this.areItemsSelected)
            {
                this.OnCanExecuteChanged();
            }
        }

        void DataControl_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Only the items added by this change count: a change that adds none sets the state to
            // false, and one that adds any sets it to true.
            if (this.areItemsSelected != (e.AddedItems.Count != 0))
            {
                this.areItemsSelected = e.AddedItems.Count != 0;
                this.OnCanExecuteChanged();
            }
        }

        void selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.areItemsSelected != (e.AddedItems.Count != 0))
            {
                this.areItemsSelected = e.AddedItems.Count != 0;
                this.OnCanExecuteChanged();
            }
        }

        void ListControl_SelectionChanged(object sender, System.EventArgs e)
        {
            // Here the control itself reports whether anything is selected, so the sender must be
            // the ISelectionControl subscribed in the constructor.
            if (this.areItemsSelected != ((ISelectionControl)sender).AreItemsSelected)
            {
                this.areItemsSelected = ((ISelectionControl)sender).AreItemsSelected;
                this.OnCanExecuteChanged();
            }
        }

        public override bool CanExecute(object parameter)
        {
            return base.CanExecute(parameter) && this.areItemsSelected;
        }
    }
}
