/*
 * Declares one read that fills a caller-supplied category list for an exhibition.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface ICategoryAccess
    {
        void FillCategoriesByExhibition(IList<Category> list, Exhibition exhibition);
    }
}
