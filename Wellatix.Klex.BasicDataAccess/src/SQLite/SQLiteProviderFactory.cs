using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;

namespace Wellatix.Klex.BasicDataAccess.SQLite
{
    using SQLite = System.Data.SQLite;

    /// <summary>
    ///     SQLite implementation of DbProviderFactory
    /// </summary>
    public sealed class SQLiteProviderFactory : DbProviderFactory
    {
        private readonly string pathOfDbToAttach;
        
        /// <summary>
        ///     Constructor
        /// </summary>
        public SQLiteProviderFactory(string pathOfDbToAttach = null)
        {
            this.pathOfDbToAttach = pathOfDbToAttach;
        }

        /// <summary>
        ///     Creates an instance for SQLiteCommand
        /// </summary>
        /// <returns></returns>
        public override DbCommand CreateCommand()
        {
            return new SQLite.SQLiteCommand();
        }

        /// <summary>
        ///     Creeates an instance for SQLiteCommandBuilder
        /// </summary>
        /// <returns></returns>
        public override DbCommandBuilder CreateCommandBuilder()
        {
            return new SQLite.SQLiteCommandBuilder();
        }
        

        /// <summary>
        ///     Creates a new instance of SQLiteConnection
        /// </summary>
        /// <returns></returns>
        public override DbConnection CreateConnection()
        {
            // A connection only attaches the second database when a path was given to this
            // factory.
            SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection();

            if (!string.IsNullOrWhiteSpace(pathOfDbToAttach))
            {
                connection.StateChange += this.Connection_StateChange;
            }

            return connection;
        }

        /// <summary>
        /// Runs on every state change, so the attach is repeated each time the connection is opened
        /// again, matching the fresh schema of each open.
        /// </summary>
        private void Connection_StateChange(object sender, StateChangeEventArgs e)
        {
            // Tables of the attached file are addressed with this prefix, e.g. planning.TableName.
            const string DB_NAME = "planning";

            //Attach database when connection is set to OPEN
            if (e.CurrentState == ConnectionState.Open)
            {
                var commandAttachDatabase = ((SQLite.SQLiteConnection)sender).CreateCommand();
                
                // The path is passed as a parameter, so quotes or spaces in it need no escaping;
                // only the schema name is concatenated.
                commandAttachDatabase.CommandText = "ATTACH DATABASE $pathOfDbToAttach as " + DB_NAME; ;
                commandAttachDatabase.Parameters.AddWithValue("$pathOfDbToAttach", pathOfDbToAttach);
                // A failing attach throws out of the Open call itself, so the connection cannot be
                // used without the second database.
                commandAttachDatabase.ExecuteNonQuery();
            }
        }

        /// <summary>
        ///     Allocates and returns a new SQLiteConnectionStringBuilder object.
        /// </summary>
        /// <returns></returns>
        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new SQLite.SQLiteConnectionStringBuilder();
        }


        /// <summary>
        ///     Allocates and returns a new SQLiteDataAdapter object.
        /// </summary>
        /// <returns></returns>
        public override DbDataAdapter CreateDataAdapter()
        {
            return new SQLite.SQLiteDataAdapter();
        }


        /// <summary>
        ///     Allocates and returns a new SQLiteParameter object.
        /// </summary>
        /// <returns></returns>
        public override DbParameter CreateParameter()
        {
            return new SQLite.SQLiteParameter();
        }
    }
}
