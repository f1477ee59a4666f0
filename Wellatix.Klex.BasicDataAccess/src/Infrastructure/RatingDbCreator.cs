/*
 * Creates a new SQLite rating database in two steps. First it runs an init script, embedded in the
 * assembly, on a fresh connection. Then it hands the file to the injected structure upgrader,
 * which brings it to the latest schema version. If either step fails, the partly built file is
 * deleted and the exception is rethrown.
 */
using System.IO;
using System.Threading.Tasks;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.DataAccess.Infrastructure;

namespace Wellatix.Klex.BasicDataAccess.Infrastructure
{
	public class RatingDbCreator : IRatingDbCreator
	{
	    private readonly IRatingDbStructureUpgrader dbStructureUpgrader;

	    public RatingDbCreator(IRatingDbStructureUpgrader dbStructureUpgrader)
	    {
	        this.dbStructureUpgrader = dbStructureUpgrader;
	    }

        /// <summary>
		/// Creates a new rating database at the specified path.
		/// </summary>
		/// <param name="dbPath">Full path to database, including the filename of the sqlite database. Uses BasicDataAccessFactory to create a connection for this.</param>
		public async Task CreateRatingDatabase(string dbPath)
		{
			var initScript = GetInitScript();
			// The assembly version is written into the script in place of the macro, so a new
			// database starts at that version before the upgrader runs.
			initScript = ReplaceVersion(initScript, GetType().Assembly.GetName().Version.ToString());
			try
			{
                using (var connection = BasicDataAccessFactory.CreateConnection(dbPath))
                {
                    await connection.OpenAsync();
                    var createCmd = new System.Data.SQLite.SQLiteCommand()
                    {
                        CommandText = initScript,
                        Connection = connection
                    };
                    await createCmd.ExecuteNonQueryAsync();
                }
			    // This runs after the creation connection is disposed. The upgrader then opens its
			    // own connection and compares the version written by the init script with its own
			    // upgrade steps.
			    await dbStructureUpgrader.UpgradeDatabase(dbPath);
			}
			catch
			{
				// remove file if exists
				if (File.Exists(dbPath))
				{
					// The using block has already disposed the connection by the time this catch
					// runs, so the file can be deleted.
					File.Delete(dbPath);
				}
				throw;
			}
		}

		private string GetInitScript()
		{
			const string resourcePath = "Wellatix.Klex.BasicDataAccess.Infrastructure.InitializeRatingDatabase.sql";
			using (var resourceStream = GetType().Assembly.GetManifestResourceStream(resourcePath))
			using (var streamReader = new StreamReader(resourceStream))
			{
				return streamReader.ReadToEnd();
			}
		}

		private string ReplaceVersion(string script, string version)
		{
			const string macro = "'Replaced by RatingDatabaseCreator.cs'";
			return script.Replace(macro, string.Concat("'", version, "'"));
		}
	}
}
