/*
 * A popup window that hosts a list control and confirms a selection by running an action through a
 * command. ListView must be set before SelectionConfirmedAction, because the command is built from
 * the content present at that moment. The OK button and a confirming double-click in the list both
 * run that same command, and the window closes once the action reports it has executed; Cancel
 * closes without running it.
 */
using System;
using System.Windows;
using Wellatix.Klex.Client;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    ///     Interaction logic for SelectionWindow.xaml
    /// </summary>
    public partial class SelectionWindow : ISelectionPopup
    {
        private ActionCommand selectionConfirmedCommand;

        public SelectionWindow()
        {
            InitializeComponent();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #region ISelectionPopup Members

        public object ListView
        {
            get { return listPresenter.Content; }
            set
            {
                if (listPresenter.Content != value)
                {
                    listPresenter.Content = value;

                    var listControl = value as ISelectionControl;
                    if (listControl != null)
                    {
                        // Makes the list raise SelectionConfirmed on double-click, which is routed
                        // to the same command as the OK button.
                        listControl.MustConfirmOnDoubleClick = true;
                        listControl.SelectionConfirmed += listControl_SelectionConfirmed;
                    }
                }
            }
        }

        public IAction SelectionConfirmedAction
        {
            set
            {
                // Captures the current list content, so this needs ListView assigned first;
                // setting the action again builds a new command.
                selectionConfirmedCommand = new ItemActionCommand(value, listPresenter.Content);
                okButton.Command = selectionConfirmedCommand;
                value.ActionExecuted += ConfirmAction_ActionExecuted;
            }
        }

        private void ConfirmAction_ActionExecuted(object sender, EventArgs e)
        {
            Close();
        }

        private void listControl_SelectionConfirmed(object sender, EventArgs e)
        {
            // Requires SelectionConfirmedAction to have been set, since the command field is only
            // assigned there.
            selectionConfirmedCommand.Execute(null);
        }

        string ISelectionPopup.Icon
        {
            set
            {
                // The value is a file name resolved under the application's images folder through
                // a pack URI.
                var source = new Uri("pack://application:,,,/images/" + value);
                Icon = System.Windows.Media.Imaging.BitmapFrame.Create(source);
            }
        }

        #endregion
    }
}
