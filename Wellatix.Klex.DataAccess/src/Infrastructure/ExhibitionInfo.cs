/*
 * Settable data holder for an exhibition's Guid, name, start and end dates and city, which
 * IExhibitionInfoAccess returns.
 */
using System;

namespace Wellatix.Klex.DataAccess.Infrastructure
{
    public class ExhibitionInfo
    {
        public Guid ExhibitionId { get; set; }
        public string ExhibitionName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string City { get; set; }
    }
}
