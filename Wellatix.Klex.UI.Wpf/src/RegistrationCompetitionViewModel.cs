/*
 * Presents whether a registration takes part in one competition as a bindable bool, adding or
 * removing the matching RegistrationCompetition in the registration's Competitions. The entry
 * removed on deselect is kept and added back on a later select. Toggling off and on therefore
 * restores the same object instead of creating a new one.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using System;
    using System.Linq;

    using Wellatix.Klex.Entities;

    internal class RegistrationCompetitionViewModel
    {
        private Registration registration;
        private Competition competition;
        /// <summary>
        /// Entry to add on the next select: created once by the competition, then replaced by
        /// whichever entry a deselect removes.
        /// </summary>
        private RegistrationCompetition preservedRegistrationCompetition;

        public RegistrationCompetitionViewModel(Registration registration, Competition competition)
        {
            this.registration = registration;
            this.competition = competition;
        }

        public bool IsSelected
        {
            get
            {
                // Membership is matched by competition Id here.
                return this.registration.Competitions.Count(rc => (rc.Competition.Id == this.competition.Id)) > 0;
            }

            set
            {
                // Assigning the current state does nothing, so a select cannot add a second entry
                // and a deselect never runs when no entry exists.
                if (value != this.IsSelected)
                {
                    if (value)
                    {
                        if (this.preservedRegistrationCompetition == null)
                        {
                            this.preservedRegistrationCompetition = this.competition.CreateRegistrationCompetitionBase(this.registration);
                        }
                        this.registration.Competitions.Add(this.preservedRegistrationCompetition);
                    }
                    else
                    {
                        // Removal matches by Equals rather than Id, and Single throws if no entry
                        // or more than one entry matches.
                        var registrationCompetitionToRemove = this.registration.Competitions.Single(rc => rc.Competition.Equals(this.competition));
                        this.registration.Competitions.Remove(registrationCompetitionToRemove);
                        this.preservedRegistrationCompetition = registrationCompetitionToRemove;
                    }
                }
            }
        }

        public Competition Competition
        {
            get
            {
                return this.competition;
            }
        }
    }
}
