/*
 * Declares filling a caller-supplied list with an exhibition's competitions, and updating one
 * default competition's last calculation time.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface ICompetitionAccess
    {
        void FillCompetitionsByExhibition(IList<Competition> list, Exhibition exhibition);
        void UpdateLastCalculationUtc(DefaultCompetition competition);
    }
}
