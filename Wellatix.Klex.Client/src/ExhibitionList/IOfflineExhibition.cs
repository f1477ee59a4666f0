/*
 * Read-only details of an exhibition stored locally, including the directory that holds its files.
 */
namespace Wellatix.Klex.Client.ExhibitionList
{
    using System;

    public interface IOfflineExhibition
	{
		Guid ExhibitionId { get; }
		string ExhibitionName { get; }
		string City { get; }
		DateTime StartDate { get; }
		DateTime EndDate { get; }
        string ExhibitionDirectory { get; }
	}
}
