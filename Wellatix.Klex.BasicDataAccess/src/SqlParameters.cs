/*
 * Database extension methods that pass Guids to commands as uppercase strings. One overload
 * declares a parameter without a value so SetGuidParameterValue can fill it later, letting one
 * command run repeatedly; a null Guid? becomes a null parameter value.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;

namespace Wellatix.Klex.BasicDataAccess
{
    public static class SqlParameters
    {
        public static void AddGuidParameter(this Database db, DbCommand command, string parameterName)
        {
            db.AddInParameter(command, parameterName, DbType.String);
        }

        public static void AddGuidParameter(this Database db, DbCommand command, string parameterName, Guid? value)
        {
            db.AddInParameter(command, parameterName, DbType.String, value.HasValue ? value.Value.ToParameterString() : null);
        }

        public static void SetGuidParameterValue(this Database db, DbCommand command, string parameterName, Guid? value)
        {
            db.SetParameterValue(command, parameterName, value.HasValue ? value.Value.ToParameterString() : null);
        }

        /// <summary>
        /// Guid.ToString gives lowercase hex with hyphens, so uppercasing makes every Guid written
        /// through these helpers use the same text form.
        /// </summary>
        public static string ToParameterString(this Guid guid)
        {
            return guid.ToString().ToUpperInvariant();
        }
    }
}
