/*
 * Declares individual reads by Guid, by number as a sequence that may hold several, or into a
 * caller-supplied list with two exhibition overloads. The create, read, update and delete events
 * come from INotifyingEntityAccess.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IIndividualAccess : INotifyingEntityAccess
    {
        Individual GetIndividualById(Guid id);
        IEnumerable<Individual> GetIndividualsByNumber(int number);
        void FillIndividuals(IList<Individual> list);
        void FillIndividuals(IList<Individual> list, Exhibition exhibition);
        void FillIndividualsByExhibition(IList<Individual> list, Exhibition exhibition);
    }
}
