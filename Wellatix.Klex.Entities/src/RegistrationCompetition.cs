/*
 * Pairs one registration with one competition, and both references raise change notifications
 * through SetAndNotify when reassigned. Both are required by the internal constructor, while IsNew
 * reports only what SetIsNew last stored.
 */
using System;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Represents a registration in a competition.
    /// </summary>
    public class RegistrationCompetition : Entity
    {
        /// <summary>
        /// Backing flag for IsNew; it stays false until SetIsNew is called.
        /// </summary>
        private bool isNew;

        public override bool IsNew
        {
            get
            {
                return this.isNew;
            }
        }

        /// <summary>
        /// This is the only way to change IsNew, because the override reads nothing else.
        /// </summary>
        public void SetIsNew(bool isNew)
        {
            this.isNew = isNew;
        }

        /// <summary>
        /// Throws ArgumentNullException for the first null argument, checking registration before
        /// competition; the setters below do not repeat these checks.
        /// </summary>
        internal RegistrationCompetition(Registration registration, Competition competition)
        {
            if (registration == null)
            {
                throw new ArgumentNullException("registration");
            }
            if (competition == null)
            {
                throw new ArgumentNullException("competition");
            }
            this.registration = registration;
            this.competition = competition;
        }

        private Registration registration;

        /// <summary>
        /// Gets or sets the registration.
        /// </summary>
        /// <value>The registration.</value>
        public Registration Registration
        {
            get { return this.registration; }
            set
            {
                this.SetAndNotify(value, ref this.registration, "Registration");
            }
        }

        private Competition competition;
        /// <summary>
        /// Gets or sets the competition.
        /// </summary>
        /// <value>The competition.</value>
        public Competition Competition
        {
            get { return this.competition; }
            set
            {
                this.SetAndNotify(value, ref this.competition, "Competition");
            }
        }
    }
}
