/*
 * Read-only details of an exhibition as listed remotely, without a local directory.
 */
namespace Wellatix.Klex.Client.ExhibitionList
{
    using System;

    public interface IRemoteExhibition
    {
        Guid ExhibitionId { get; }
        string ExhibitionName { get; }
        string City { get; }
        DateTime StartDate { get; }
        DateTime EndDate { get; }
    }
}
