/*
 * Reads the minimum required WPF app version and its version date from the WpfAppInfo table of the
 * database at the given path and returns them as a WpfAppInfo. Only the first row counts, and an
 * empty table is an error rather than a null result.
 */
using System;
using System.Threading.Tasks;
using Wellatix.Klex.DataAccess.Infrastructure;

namespace Wellatix.Klex.BasicDataAccess.Infrastructure
{
    /// <summary>
    /// Data Access layer to provides and manages WpfAppInfo
    /// stored in the Planning-Database.
    /// </summary>
    internal class PlanningDbWpfAppInfoAccess : IPlanningDbWpfAppInfoAccess
    {
        public async Task<WpfAppInfo> GetWpfAppInfo(string dbPath)
        {
            using (var connection = BasicDataAccessFactory.CreateConnection(dbPath))
            {
                var cmd = connection.CreateCommand();
                cmd.CommandText = "SELECT MinRequiredWpfAppVersion, VersionDate FROM WpfAppInfo";
                await connection.OpenAsync();
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    // The loop body returns on the first row, so any further rows are ignored.
                    while (await reader.ReadAsync())
                    {
                        var minRequiredWpfAppVersionText = reader.GetString(0);
                        var versionDate = reader.GetString(1);
                        return new WpfAppInfo
                        {
                            MinRequiredWpfAppVersion = Version.Parse(minRequiredWpfAppVersionText),
                            VersionDate = versionDate
                        };
                    }
                }
                // This is reached only when the query returns no rows.
                throw new Exception("WpfAppInfo data missing in " + dbPath);
            }
        }
    }
}
