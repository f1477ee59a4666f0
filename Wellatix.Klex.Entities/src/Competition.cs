namespace Wellatix.Klex.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// A competition.
	///</summary>
	/// <remarks>
	/// Wellatix.Klex.Entities.Competition
	///</remarks>
	public abstract class Competition : EntityWithKey<Guid>
	{
		private ObservableReferenceCollection<CompetitionOrganization> competitionOrganizations;

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Competition.Name
		/// </remarks>
		public string Name
		{
			get;
			set;
		}
	
		/// <summary>
		/// Gets or sets the type of the rating.
		/// </summary>
		/// <value>
		/// The type of the rating.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Competition.RatingType
		/// </remarks>
		public RatingType RatingType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the exhibition.
		/// </summary>
		/// <value>
		/// The exhibition.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Competition.Exhibition
		/// </remarks>
		public Exhibition Exhibition
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the reference provider.
		/// </summary>
		/// <value>
		/// The reference provider.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Competition.ReferenceProvider
		/// </remarks>
		public IReferenceProvider<Competition> ReferenceProvider
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the organizations.
		/// </summary>
		/// <value>
		/// The organizations.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Competition.Organizations
		/// </remarks>
		public IEnumerable<Organization> Organizations
		{
			get
			{
				// Reads the lazily loaded collection, so the provider may be asked here.
				return this.CompetitionOrganizations.Select(co => co.Organization);
			}
		}

		/// <summary>
		/// Gets or sets the competition organizations.
		/// </summary>
		/// <value>
		/// The competition organizations.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Competition.CompetitionOrganizations
		/// </remarks>
		public IReferenceCollection<CompetitionOrganization> CompetitionOrganizations
		{
			get
			{
				// Loaded once and cached. Unlike the units in the derived class, no change handler
				// is attached here.
				if (this.competitionOrganizations == null)
				{
					this.competitionOrganizations = new ObservableReferenceCollection<CompetitionOrganization>();

					if (this.ReferenceProvider != null)
					{
						ReferenceContainer container = new ReferenceContainer
						{
							ReferenceObject = this.competitionOrganizations
						};

						this.ReferenceProvider.ProvideReference(this, container, "CompetitionOrganizations");
						// Changes are only accepted when the provider has supplied items. Without
						// a provider the collection is left as it is.
						this.competitionOrganizations.AcceptChanges();
					}
				}

				return this.competitionOrganizations;
			}
		}

		/// <summary>
		/// Creates new registration competition.
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// Wellatix.Klex.Entities.Competition.CreateRegistrationCompetitionBase
		/// </remarks>
		public abstract RegistrationCompetition CreateRegistrationCompetitionBase(Registration registration);

		/// <summary>
		/// Gets the registration competitions.
		/// </summary>
		/// <value>
		/// The registration competitions.
		/// </value>
		public IEnumerable<RegistrationCompetition> RegistrationCompetitions
		{
			get
			{
				// A new list filled on every read, so changes to it are never stored back. It is
				// empty when there is no provider.
				var registrationCompetitions = new List<RegistrationCompetition>();

				if (this.ReferenceProvider != null)
				{
					ReferenceContainer container = new ReferenceContainer();
					container.ReferenceObject = registrationCompetitions;

					this.ReferenceProvider.ProvideReference(this, container, "RegistrationCompetitions");
				}

				return registrationCompetitions;
			}
		}
	}
}
