/*
 * Declares organization reads: by number as a sequence, by member Guid into a caller-supplied
 * list, or all of them into a list.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IOrganizationAccess
    {
        IEnumerable<Organization> GetOrganizationsByNumber(int number);
        void FillOrganizationsByMemberId(IList<Organization> list, Guid memberId);
        void FillOrganizations(IList<Organization> list);
    }
}
