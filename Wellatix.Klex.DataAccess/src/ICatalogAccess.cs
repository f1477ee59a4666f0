/*
 * Declares catalog persistence: saving catalogs and single items, filling a non-generic list for
 * an exhibition, and adding or reading web catalog links keyed by an integer catalog id.
 */
using System.Collections;
using System.Collections.Generic;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.DataAccess
{
    public interface ICatalogAccess
    {
        void Save(Catalog catalog);
        void SaveCatalogItem(CatalogItem item);
        void FillCatalogsByExhibition(IList list, Exhibition exhibition);
        void AddCatalogLink(WebCatalogFile item);
        IEnumerable<WebCatalogFile> GetCatalogLinks(int catalogId);
    }
}
