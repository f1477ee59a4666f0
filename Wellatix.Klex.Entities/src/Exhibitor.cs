namespace Wellatix.Klex.Entities
{
	using System;
	using Common;

	/// <summary>
	/// Entity for exhibitors.
	/// </summary>
	/// <remarks>
	/// Wellatix.Klex.Entities.Exhibitor
	/// </remarks>
	public class Exhibitor : EntityWithKey<Guid>
	{
		private Individual individual;
		private bool isSouvenirMedalPickedUp;
		private bool isCatalogPickedUp;

		/// <summary>
		/// Occurs, if the object provides a reference to a requested object.
		/// </summary>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.ReferenceRequest
		/// </remarks>
		public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

		/// <summary>
		/// Raises the <see cref="E:ReferenceRequest" /> event.
		/// </summary>
		/// <param name="e">The <see cref="ReferenceRequestEventArgs"/> instance containing the event data.</param>
		/// <remarks>
		/// Pointer to the objects that provide requests for references.
		/// </remarks>
		protected void OnReferenceRequest(ReferenceRequestEventArgs e)
		{
			// Without a subscriber nothing answers, and the reference object stays as the event
			// arguments left it.
			ReferenceRequest?.Invoke(this, e);
		}

		/// <summary>
		/// Gets or sets the exhibition.
		/// </summary>
		/// <value>
		/// The exhibition.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.Exhibition
		/// </remarks>
		public Exhibition Exhibition
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the individual.
		/// </summary>
		/// <value>
		/// The individual.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.Individual
		/// </remarks>
		public Individual Individual
		{
			get
			{
				// Asked again on every read while no individual has been supplied.
				if (this.individual == null)
				{
					ObjectReferenceRequestEventArgs e = new ObjectReferenceRequestEventArgs("Individual");
					OnReferenceRequest(e);
					// A handler that does not answer leaves the result null; the cast throws if it
					// supplies some other type.
					this.individual = (Individual)e.ReferenceObject;
				}

				return this.individual;
			}

			set
			{
				this.SetAndNotify(value, ref this.individual, "Individual");
			}
		}

		/// <summary>
		/// The individual's name, last name first, with the city.
		/// </summary>
		public string NameWithCity
		{
			get { return new[] { Individual?.FullNameReversed, Individual?.City }.JoinNonNullOrEmpty(", "); }
		}

		/// <summary>
		/// Gets a value indicating whether an individual is a youtng breeder.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is individual young breeder; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.IsIndividualYoungBreeder
		/// </remarks>
		public bool IsIndividualYoungBreeder
		{
			get
			{
				// Throws when Individual or Exhibition is null.
				return this.Individual.WasYoungBreaderAt(this.Exhibition.Deadline);
			}
		}

		/// <summary>
		/// Gets or sets the count of catalog orders.
		/// </summary>
		/// <value>
		/// The count of catalog orders.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.CatalogOrderCount
		/// </remarks>
		public int CatalogOrderCount
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the souvenir medal order count.
		/// </summary>
		/// <value>
		/// The souvenir medal order count.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.SouvenirMedalOrderCount
		/// </remarks>
		public int SouvenirMedalOrderCount
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether souvenir medal is picked up.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is souvenir medal picked up; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.IsSouvenirMedalPickedUp
		/// </remarks>
		[Editable]
		public bool IsSouvenirMedalPickedUp
		{
			get
			{
				return this.isSouvenirMedalPickedUp;
			}

			set
			{
				// Raises a notification for this flag only; CatalogOrderCount and
				// SouvenirMedalOrderCount do not notify.
				this.SetAndNotify(value, ref this.isSouvenirMedalPickedUp, "IsSouvenirMedalPickedUp");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether catalog is picked up.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is catalog picked up; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.IsCatalogPickedUp
		/// </remarks>
		[Editable]
		public bool IsCatalogPickedUp
		{
			get
			{
				return this.isCatalogPickedUp;
			}

			set
			{
				this.SetAndNotify(value, ref this.isCatalogPickedUp, "IsCatalogPickedUp");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to send the catalog solely by email.
		/// </summary>
		/// <value>
		/// <c>true</c> if [catalog by email]; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Exhibitor.CatalogByEmail
		/// </remarks>
		public bool CatalogByEmail
		{
			get;
			set;
		}
	}
}
