/*
 * Enterprise Library database over a SQLite file, whose provider factory may attach a second
 * database when a connection opens.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace Wellatix.Klex.BasicDataAccess.SQLite
{
	internal class SQLiteDatabase : GenericDatabase
	{
		public SQLiteDatabase(string dbPath, string pathOfDbToAttach = null)
			: base(SQLiteConnectionString(dbPath), new SQLiteProviderFactory(pathOfDbToAttach))
		{
		}


		public override string BuildParameterName(string name)
		{
			// "Id" becomes "$Id" while "$Id" is kept as is, so the prefix is never doubled.
			return name?.Substring(0, 1) == "$" ? name : "$" + name;
		}

		public static string SQLiteConnectionString(string dbPath)
		{
			return $"Data Source={dbPath}";
		}
	}
}
