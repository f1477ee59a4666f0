namespace Wellatix.Klex.Entities
{
	/// <summary>
	/// A competition unit.
	///</summary>
	/// <remarks>
	/// Wellatix.Klex.Entities.CompetitionUnit
	///</remarks>
	public class CompetitionUnit
	{
		/// <summary>
		/// Gets or sets a value indicating whether gender of animal is mandatory.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is gender line mandatory; otherwise, <c>false</c>.
		/// </value>
		public bool IsGenderMandatory
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is strike result allowed.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is strike result allowed; otherwise, <c>false</c>.
		/// </value>
		public bool IsStrikeResultAllowed
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [has following strike result].
		/// </summary>
		/// <value>
		///   <c>true</c> if [has following strike result]; otherwise, <c>false</c>.
		/// </value>
		public bool HasFollowingStrikeResult
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [has at least one male].
		/// </summary>
		/// <value>
		///   <c>true</c> if [has at least one male]; otherwise, <c>false</c>.
		/// </value>
		public bool HasAtLeastOneMale
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the competition.
		/// </summary>
		/// <value>
		/// The competition.
		/// </value>
		public DefaultCompetition Competition
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the unit.
		/// </summary>
		/// <value>
		/// The unit.
		/// </value>
		public Unit Unit
		{
			get;
			set;
		}
	}
}
