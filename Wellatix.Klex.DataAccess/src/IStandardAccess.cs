/*
 * Declares animal standard reads by Guid or into an exhibition's list, with the create, read,
 * update and delete events of INotifyingEntityAccess.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IStandardAccess : INotifyingEntityAccess
    {
        AnimalStandard GetStandardById(Guid id);
        void FillStandardsByExhibition(IList<AnimalStandard> list, Exhibition exhibition);
    }
}
