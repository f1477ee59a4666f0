using System;
using System.Data.SQLite;
using System.Threading.Tasks;
using Wellatix.Klex.DataAccess.Infrastructure;

namespace Wellatix.Klex.BasicDataAccess.Infrastructure
{
    /// <summary>
    /// Data Access layer to provides and manages the database version
    /// </summary>
    internal class RatingDbVersionAccess : IRatingDbVersionAccess
    {
        /// <summary>
        /// Gets the version of the given database (from the Version table).
        /// </summary>
        public async Task<Version> GetRatingDatabaseVersion(string dbPath)
        {
            using (var connection = BasicDataAccessFactory.CreateConnection(dbPath))
            {
                var cmd = connection.CreateCommand();
                cmd.CommandText = "SELECT VersionNumber FROM Version";
                await connection.OpenAsync();
                var result = await cmd.ExecuteScalarAsync();
                // Reads the first row; a NULL or non-version text in VersionNumber throws here.
                return new Version((string)result);
            }
        }
	}
}
