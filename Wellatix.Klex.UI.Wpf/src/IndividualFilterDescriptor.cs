/*
 * Filters Individual records for a Telerik data control by one quick-search string. A record is
 * kept when the string appears, ignoring case, in its first name, its last name, either name
 * joined to the other, or its member number. The filtering expression and SatisfiesFilter share
 * one rule, because the expression delegates to the method.
 */
using System;
using System.Linq;
using Telerik.Windows.Data;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf
{
    class IndividualFilterDescriptor : FilterDescriptor<Individual>
    {
        private string quickSearchString;

        public IndividualFilterDescriptor(string quickSearchString)
        {
            this.quickSearchString = quickSearchString;
            this.FilteringExpression = individual => SatisfiesFilter(individual);
        }

        #region IFilterDescriptor Members

        public bool SatisfiesFilter(object dataItem)
        {
            string search = this.quickSearchString.ToUpper();
            Individual individual = dataItem as Individual;

            string firstnameLastname = (individual.FirstName ?? string.Empty).ToUpper() + (individual.LastName ?? string.Empty).ToUpper();
            string lastnameFirstname = (individual.LastName ?? string.Empty).ToUpper() + (individual.FirstName ?? string.Empty).ToUpper();

            // An empty search keeps every record, and a record is dropped only when all five tests
            // fail. With the search "ann smith", the spaces are removed to give "ANNSMITH". That
            // matches FirstName "Ann" joined to LastName "Smith". The joined tests apply only when
            // both names are set, and the single-name tests need the whole string inside one name.
            if (!string.IsNullOrEmpty(search))
            {
                if ((individual.FirstName == null || !individual.FirstName.ToUpper().Contains(search)) &&
                    (individual.LastName == null || !individual.LastName.ToUpper().Contains(search)) &&
                    (individual.FirstName == null || individual.LastName == null || !firstnameLastname.Contains(search.Replace(" ", ""))) &&
                    (individual.FirstName == null || individual.LastName == null || !lastnameFirstname.Contains(search.Replace(" ", ""))) &&
                    (individual.MemberNumber.ToString() == null || !individual.MemberNumber.ToString().ToLower().Contains(search)))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
        


    }
}
