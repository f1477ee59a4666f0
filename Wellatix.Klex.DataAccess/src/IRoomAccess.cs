/*
 * Declares one read that fills a caller-supplied room list for an exhibition.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface IRoomAccess
    {
        void FillRoomsByExhibition(IList<Room> list, Exhibition exhibition);
    }
}
