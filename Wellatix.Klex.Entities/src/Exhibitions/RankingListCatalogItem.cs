/*
 * Abstract base for ranking list catalog items that adds a required Competition and an optional
 * Title to CatalogItem. Both setters go through SetAndNotify, and Validate overrides the base to
 * run this class's validator attributes.
 */
using Wellatix.Klex.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities.Exhibitions
{
	public abstract class RankingListCatalogItem : CatalogItem
	{
        private Competition competition;
        [Editable]
        [NotNullValidator(MessageTemplateResourceName = "rankingListCompetitionError", ResourceProviderType = typeof(CaptionResourceProvider))]
        public Competition Competition
        {
            get { return competition; }
            set { SetAndNotify(value, ref competition, "Competition"); }
        }

	    private string title;

        /// <summary>
        /// Null passes through the Or composition; any other title is limited to 200 characters.
        /// </summary>
        [Editable]
        [ValidatorComposition(CompositionType.Or)]
        [NotNullValidator(Negated = true)]
        [StringLengthValidator(200)]
        public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.title, "Title");
			}
		}

	    public override ValidationResults Validate()
	    {
	        return Validation.Validate(this);
	    }
	}
}
