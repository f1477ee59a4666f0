/*
 * Declares adding a catalog publication and reading a catalog's publications by its integer id.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.DataAccess
{
    public interface IPublicationAccess
    {
        void AddCatalogPublication(Publication publication);
        IEnumerable<Publication> GetPublicationsByCatalog(int catalogId);
    }
}
