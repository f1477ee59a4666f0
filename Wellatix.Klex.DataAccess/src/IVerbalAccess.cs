/*
 * Declares a verbal lookup by integer id, and filling a non-generic list for a standard.
 */
using System.Collections;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IVerbalAccess
    {
        Verbal GetVerbalById(int id);
        void FillVerbalsByStandard(IList list, AnimalStandard standard);
    }
}
