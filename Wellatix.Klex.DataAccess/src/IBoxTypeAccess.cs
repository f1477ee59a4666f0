/*
 * Declares box type reads: a lookup by Guid, and filling a caller-supplied list for an exhibition.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IBoxTypeAccess
    {
        BoxType GetBoxTypeById(Guid id);
        void FillBoxTypesByExhibition(IList<BoxType> list, Exhibition exhibition);
    }
}
