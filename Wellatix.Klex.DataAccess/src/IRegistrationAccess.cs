/*
 * Declares registration access: filling an exhibition's registrations into a list, testing whether
 * any registration uses a standard, and batch or single updates of awards, the picked-up flag and
 * whole registrations.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IRegistrationAccess
    {
        void FillRegistrationsByExhibition(IList<Registration> list, Exhibition exhibition);
        bool HasRegistrationsOfStandard(AnimalStandard standard);
        void UpdateRegistrationCompetitionsAward(IEnumerable<DefaultRegistrationCompetition> registrationCompetitions);
        void UpdateIsAwardPickedUp(Registration registration);
        void Update(IEnumerable<Registration> registrations);
    }
}
