/*
 * Internal type whose constructor takes a data access factory and two exhibitions.
 */
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client
{
    internal class ExhibitionCopier
    {

        public ExhibitionCopier(IDataAccessFactory dataAccessFactory,
            Exhibition originalExhibition,
            Exhibition targetExhibition)
        {
        }
    }
}
