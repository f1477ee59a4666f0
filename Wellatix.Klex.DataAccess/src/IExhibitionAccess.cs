/*
 * Declares a parameterless exhibition read and an update that takes an IRatingExhibition.
 */
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IExhibitionAccess
    {
        Exhibition GetExhibition();
        void Update(IRatingExhibition exhibition);
    }
}
