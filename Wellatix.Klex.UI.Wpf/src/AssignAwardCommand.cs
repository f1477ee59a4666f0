/*
 * Enables an award action only when the grid's selected row is a DefaultRegistrationCompetition
 * whose competition offers the requested award, and runs the supplied action when executed.
 * CanExecute is re-evaluated on WPF's requery cycle, not directly on selection change.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using Entities;
    using System;
    using System.Diagnostics;
    using System.Windows.Input;
    using Telerik.Windows.Controls;

    internal class AssignAwardCommand : ICommand
    {
        /// <summary>
        /// Forwarding to CommandManager.RequerySuggested lets WPF re-check CanExecute after input
        /// events, so nothing here raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        private RadGridView registrationGrid;
        private Award? award;
        private Action method;

        public AssignAwardCommand(RadGridView registrationGrid, Award? award, Action method)
        {
            this.registrationGrid = registrationGrid;
            this.award = award;
            this.method = method;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            if (registrationGrid != null)
            {
                DefaultRegistrationCompetition registrationCompetition = registrationGrid.SelectedItem as DefaultRegistrationCompetition;
                if (registrationCompetition != null)
                {
                    // This cast throws if the competition is not a DefaultCompetition.
                    DefaultCompetition competition = (DefaultCompetition)registrationCompetition.Competition;

                    switch (award)
                    {
                        case Award.Gold:
                            return competition.HasGold;
                        case Award.Silver:
                            return competition.HasSilver;
                        case Award.Bronze:
                            return competition.HasBronze;
                        // A null award enables the command when the competition has any of the
                        // three awards.
                        default: return competition.HasGold || competition.HasSilver || competition.HasBronze;
                    }
                }
            }
            // Reached when there is no grid or the selected row is not a
            // DefaultRegistrationCompetition.
            return false;
        }

        public void Execute(object parameter)
        {
            // The parameter is ignored, so the action alone decides what gets assigned.
            method();
        }
    }
}
