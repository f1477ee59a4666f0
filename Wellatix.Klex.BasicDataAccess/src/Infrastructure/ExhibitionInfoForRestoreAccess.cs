using System;
using System.Threading.Tasks;
using Wellatix.Klex.DataAccess.Infrastructure;

namespace Wellatix.Klex.BasicDataAccess.Infrastructure
{
	/// <summary>
	/// Data Access layer to provides and manages exhibition info
	/// stored in the Readonly Planning-Database as long as MultipleDestinations
	/// are not supported yet.
	/// </summary>
	internal class ExhibitionInfoForRestoreAccess : IExhibitionInfoAccess
	{
		public async Task<ExhibitionInfo> GetExhibitionInfo(string dbPath)
		{
			using (var connection = BasicDataAccessFactory.CreateConnection(dbPath))
			{
				var cmd = connection.CreateCommand();
				cmd.CommandText = "SELECT ExhibitionId, ExhibitionName, StartDate, EndDate, City FROM Exhibition";
				await connection.OpenAsync();
				// Only the first row is read; any further exhibition rows are ignored.
				using (var reader = await cmd.ExecuteReaderAsync())
				{
					while (await reader.ReadAsync())
					{
						// GetString throws if a column is NULL, and Guid.Parse throws if ExhibitionId
						// is not a GUID string.
						return new ExhibitionInfo
						{
						    ExhibitionId = Guid.Parse(reader.GetString(0)),
						    ExhibitionName = reader.GetString(1),
						    StartDate = DataUtil.StringAsDateTime(reader, 2),
						    EndDate = DataUtil.StringAsDateTime(reader, 3),
						    City = reader.GetString(4)
						};
					}
				}

			    // An empty Exhibition table gives null rather than an exception.
			    return null;
			}
		}
	}
}
