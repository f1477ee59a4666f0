/*
 * Turns a selection control into the enabled state of a WPF command. The constructor accepts a WPF
 * Selector, a Telerik DataControl or an ISelectionControl, subscribes to its selection-changed
 * event and records whether anything is selected. Each handler recomputes that flag from the
 * sender and raises CanExecuteChanged only when the flag flips, so bound buttons enable and
 * disable as the selection empties or fills. CanExecute reports the flag, and Execute calls the
 * supplied delegate without passing the command parameter on.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Telerik.Windows.Controls;

namespace Wellatix.Klex.UI.Wpf {
    /// <summary>
    /// The control's event subscription holds a reference to this command, so the command stays
    /// reachable at least as long as the control it watches.
    /// </summary>
    class ItemCommand : ICommand {
        private Boolean areItemsSelected;
        private ExecuteMethod executeMethod;
        
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Anything that is not one of the three recognised control kinds, including null, ends in
        /// an InvalidOperationException.
        /// </summary>
        public ItemCommand(ExecuteMethod executeMethod, Object selector) {            
            this.executeMethod = executeMethod;

            if (selector is System.Windows.Controls.Primitives.Selector) {
                var selectorInstance = (System.Windows.Controls.Primitives.Selector)selector;
                selectorInstance.SelectionChanged += selector_SelectionChanged;
                this.areItemsSelected = selectorInstance.SelectedItem != null;
            }
            else if (selector is Telerik.Windows.Controls.DataControl) {
                var selectorInstance = (Telerik.Windows.Controls.DataControl)selector;
                selectorInstance.SelectionChanged += DataControl_SelectionChanged;
                this.areItemsSelected = selectorInstance.SelectedItem != null;
            }
            else if (selector is ISelectionControl) {
                var selectorInstance = (ISelectionControl)selector;
                selectorInstance.SelectionChanged += ListControl_SelectionChanged;
                this.areItemsSelected = selectorInstance.AreItemsSelected;
            }
            else {
                throw new InvalidOperationException("Only instances of classes that extend Selector or DataControl are allowed as selector.");
            }

            if (this.areItemsSelected) {
                this.OnCanExecuteChanged();
            }
        }

        private void DataControl_SelectionChanged(Object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e) {
            // The state is read back from the control's current selection. The event fires only when the flag
            // flips, so bound controls requery only on real transitions.
            if (this.areItemsSelected != (((Telerik.Windows.Controls.DataControl)sender).SelectedItem != null)) {
                this.areItemsSelected = ((Telerik.Windows.Controls.DataControl)sender).SelectedItem != null;
                this.OnCanExecuteChanged();
            }
        }

        private void selector_SelectionChanged(Object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // Moving the selection from one item to another keeps SelectedItem non-null, so the
            // flag stays true and no event is raised.
            if (this.areItemsSelected != (((System.Windows.Controls.Primitives.Selector)sender).SelectedItem != null)) {
                this.areItemsSelected = ((System.Windows.Controls.Primitives.Selector)sender).SelectedItem != null;
                this.OnCanExecuteChanged();
            }
        }

        private void ListControl_SelectionChanged(Object sender, EventArgs e) {
            // Here the control reports its own selection state, so no item is inspected.
            if (this.areItemsSelected != ((ISelectionControl)sender).AreItemsSelected) {
                this.areItemsSelected = ((ISelectionControl)sender).AreItemsSelected;
                this.OnCanExecuteChanged();
            }
        }

        protected void OnCanExecuteChanged() {
            if (this.CanExecuteChanged != null) {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        #region ICommand Members
        public Boolean CanExecute(Object parameter) {
            return this.areItemsSelected;
        }

        /// <summary>
        /// The parameter is ignored, and the delegate runs whatever CanExecute would currently
        /// return.
        /// </summary>
        public void Execute(Object parameter) {
            this.executeMethod();
        }
        #endregion
    }
}
