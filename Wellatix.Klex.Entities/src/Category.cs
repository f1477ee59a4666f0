using Microsoft.Practices.EnterpriseLibrary.Validation;
using System;

namespace Wellatix.Klex.Entities
{
    public class Category : EntityWithKey<Guid>, IComparable
    {
        private AnimalStandard standard;

        public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

        /// <summary>
        /// Raises the Category.ReferenceRequest event.
        /// </summary>
        protected void OnReferenceRequest(ReferenceRequestEventArgs e)
        {
            ReferenceRequest?.Invoke(this, e);
        }

        /// <summary>
        /// The Name of this Category.
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// Loaded lazily: while the field is null, each read raises ReferenceRequest, and a handler
        /// must fill ReferenceObject or the result stays null and is asked for again next time.
        /// </summary>
        public AnimalStandard Standard
        {
            get
            {
                if (standard == null)
                {
                    // Ask for standard.
                    ObjectReferenceRequestEventArgs args = new ObjectReferenceRequestEventArgs(nameof(Standard));
                    OnReferenceRequest(args);
                    standard = (AnimalStandard)args.ReferenceObject;
                }

                return standard;
            }

            set
            {
                SetAndNotify(value, ref standard, nameof(Standard));
            }
        }

        public int Sort { get; set; }

        #region IComparable Members

        /// <summary>
        /// Compares two Categories by their Sort value.
        /// </summary>
        /// <param name="obj">The object to compare to. Must be of type Category.</param>
        /// <returns>
        /// <para>-1 if obj is greater than this instance.</para>
        /// <para>0 if obj equals this instance.</para>
        /// <para>1 if this instance is greater than obj.</para>
        /// </returns>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            Category other;

            try
            {
                // Any non-Category argument fails the cast and is reported as ArgumentException
                // instead of InvalidCastException.
                other = (Category)obj;
            }
            catch
            {
                throw new ArgumentException($"Cannot compare an instance of type {GetType().Name} to an instance of type {obj.GetType().Name}");
            }

            if (other.Sort == Sort)
            {
                // The same.
                return 0;
            }
            else if (other.Sort > Sort)
            {
                // other greater (preceeds / comes first).
                return -1;
            }
            else
            {
                // this greater (preceeds).
                return 1;
            }
        }

        #endregion

        public override string ToString()
        {
            return CategoryName;
        }
    }
}
