// Stand-in for Microsoft Enterprise Library (Data), written for Klex from its callers, because no registry serves the library.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            // This stub stores a null or empty connection string or a null factory without a
            // check, unlike Enterprise Library, whose constructor throws for them.
            this.connectionString = connectionString;
            this.factory = dbProviderFactory;
        }

        public virtual string BuildParameterName(string name)
        {
            return name;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return CreateCommand(CommandType.Text, query);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType)
        {
            AddInParameter(command, name, dbType, null);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = factory.CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.DbType = dbType;
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public virtual void SetParameterValue(DbCommand command, string parameterName, object value)
        {
            command.Parameters[BuildParameterName(parameterName)].Value = value ?? DBNull.Value;
        }

        // Not opened: callers open it (and begin their transactions) themselves.
        public virtual DbConnection CreateConnection()
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        public virtual int ExecuteNonQuery(DbCommand command)
        {
            using (DbConnection connection = OpenConnection(command))
            {
                return command.ExecuteNonQuery();
            }
        }

        public virtual int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            Bind(command, transaction);
            return command.ExecuteNonQuery();
        }

        // The reader owns its connection and closes it when it is closed.
        public virtual IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = OpenConnection(command);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return ExecuteReader(CreateCommand(commandType, commandText));
        }

        public virtual object ExecuteScalar(DbCommand command)
        {
            using (DbConnection connection = OpenConnection(command))
            {
                return command.ExecuteScalar();
            }
        }

        public virtual object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            Bind(command, transaction);
            return command.ExecuteScalar();
        }

        public virtual object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(CreateCommand(commandType, commandText));
        }

        public DbDataAdapter GetDataAdapter()
        {
            return factory.CreateDataAdapter();
        }

        private DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            DbCommand command = factory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        private DbConnection OpenConnection(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            command.Connection = connection;
            command.Transaction = null;
            return connection;
        }

        private static void Bind(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
        }
    }
}
