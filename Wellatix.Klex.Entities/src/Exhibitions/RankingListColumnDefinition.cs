/*
 * Base definition of a ranking list column, with visitor dispatch and a two-step cloning scheme.
 * Clone asks the virtual CreateClone for an instance of the right subclass, which copies its own
 * fields, then copies Code, ReportColumnWidth, Sort and Name onto it. Only Sort raises change
 * notification through SetAndNotify; the other setters assign directly.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities.Exhibitions
{
	public class RankingListColumnDefinition : EntityWithKey<int>
	{
        private string code;
        public string Code
		{
			get
			{
				return this.code;
			}
            set
            {
                code = value;
            }
		}

	    private int sort;

        [Editable]
		public int Sort
		{
			get
			{
				return this.sort;
			}
			set
			{
				this.SetAndNotify<int>(value, ref this.sort, "Sort");
			}
		}

	    private int reportColumnWidth;

        [Editable]
		public int ReportColumnWidth
		{
			get
			{
				return this.reportColumnWidth;
			}
			set
			{
				this.reportColumnWidth = value;
			}
		}

        private string name;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        private string tmpName;

        public string TmpName
        {
            get
            {
                return this.tmpName;
            }
            set
            {
                this.tmpName = value;
            }
        }

	    /// <summary>
	    /// Subclasses override this to reach a typed Visit overload; the base falls back to
	    /// VisitDefault.
	    /// </summary>
	    public virtual void Accept(IRankingListColumnVisitor visitor)
        {
            visitor.VisitDefault(this);
        }

	    /// <summary>
	    /// TmpName is not copied here, so a clone's TmpName is null.
	    /// </summary>
	    public RankingListColumnDefinition Clone()
	    {
            RankingListColumnDefinition result = CreateClone();
            result.Code = this.Code;
            result.ReportColumnWidth = this.ReportColumnWidth;
            result.Sort = this.Sort;
            result.Name = this.Name;
            return result;
        }

	    /// <summary>
	    /// Overrides return a new instance of their own type with subclass-only fields set; the
	    /// common fields are filled in by Clone afterwards.
	    /// </summary>
	    protected virtual RankingListColumnDefinition CreateClone()
        {
            return new RankingListColumnDefinition();
        }
	}
}
