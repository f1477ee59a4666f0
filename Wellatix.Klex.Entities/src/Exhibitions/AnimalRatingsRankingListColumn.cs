/*
 * Ranking list column subtype that adds a sub-column count and a decimal-place count, and sends
 * visitors to their AnimalRatingsRankingListColumn overload instead of VisitDefault. Its
 * CreateClone copies both fields, while the base Clone fills in the shared column settings.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities.Exhibitions
{
	public class AnimalRatingsRankingListColumn : RankingListColumnDefinition
	{
        public const string RatingRankingListColumnCode = "animalRatingsColumn";

	    private int subColumnCount;

        public int SubColumnCount
		{
			get
			{
				return this.subColumnCount;
			}
			set
			{
				this.SetAndNotify<int>(value, ref this.subColumnCount, "SubColumnCount");
			}
		}

		public override void Accept(IRankingListColumnVisitor visitor)
		{
			visitor.Visit(this);
		}

	    protected override RankingListColumnDefinition CreateClone()
	    {
            return new AnimalRatingsRankingListColumn()
            {
                SubColumnCount = this.SubColumnCount,
                NrOfDecimalPlaces = this.NrOfDecimalPlaces
            };
        }

	    private int nrOfDecimalPlaces;
        /// <summary>
        /// Unlike SubColumnCount, this setter assigns directly without SetAndNotify.
        /// </summary>
        [Editable]
        public int NrOfDecimalPlaces
        {
            get { return nrOfDecimalPlaces; }
            set { nrOfDecimalPlaces = value; }
        }
	}
}
