using System;

namespace Wellatix.Renvovo.DataAccess
{
    /// <summary>
    /// Exceptions that are thrown for Data related exceptions.
    /// </summary>
    public class DbConnectionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the DbConnectionException which is used for database connection errors like incorrect password, wrong database name etc.
        /// </summary>
        /// <param name="message">A message, which should describe the cause in a human readable way</param>
        /// <param name="innerException">The exception Object from the .NET Framework SqlClient classes, which were thrown.</param>
        public DbConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
