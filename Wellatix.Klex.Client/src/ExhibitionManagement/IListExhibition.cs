/*
 * Read-only summary of an exhibition: its name, city, start and end dates, and start year.
 */
using System;

namespace Wellatix.Klex.Client.ExhibitionManagement
{
    public interface IListExhibition
    {
        string ExhibitionName { get; }
        string City { get; }
        DateTime StartDate { get; }
        DateTime EndDate { get; }
        int StartYear { get; }
    }
}
