using System;
using System.Collections.Generic;
using System.Linq;

namespace Wellatix.Klex.BasicDataAccess
{
    /// <summary>
    ///     Simple helper class that provides access to some extended SQL calls that are not allowed in "SpecificSQL". This is particularly useful in case of using
    ///     extended date functions. In these cases a simple string assignment is not possible.
    /// </summary>
    /// <remarks>
    ///     This Class was intentionally constructed in modest fashion and given the purpose it serves in most cases will only support simple SQL queries. More
    ///     complex SQL queries that lead to crash this class should always be avoided!
    /// </remarks>
    internal class SqlQuery
    {
        private readonly List<string> outputFields;
        private readonly List<string> conditions;

        /// <summary>
        ///     Initiates the creation of SQL query class that provides access to particular SQL strings.
        /// </summary>
        public SqlQuery()
        {
            outputFields = new List<string>();
            conditions = new List<string>();
        }

        /// <summary>
        /// Builds the statement from the collected parts; conditions are joined with "and", so each
        /// one must be a complete expression that does not rely on OR precedence across entries.
        /// </summary>
        public override string ToString()
        {
            // Throws rather than returning an incomplete statement; no output fields, or a blank
            // FROM, is a caller error.
            if (outputFields.Any() == false || String.IsNullOrWhiteSpace(From))
            {
                throw new InvalidOperationException("Some output fields and a from clause must be set at least.");
            }

            // With no conditions the WHERE keyword is left out entirely, so the query selects
            // every row of the FROM clause.
            string whereClause = conditions.Any() ? " WHERE " + String.Join(" and ", conditions).Trim() : String.Empty;
            return "SELECT " + String.Join(", ", outputFields) + " FROM " + From + whereClause;
        }

        #region Output

        /// <summary>
        ///     Adds a field that should be selected, like "SUM(Field_A)" or "strwq.Title" or even "Distinct NewsId"
        /// </summary>
        public IList<string> OutputFields
        {
            get
            {
                return outputFields;
            }
        }

        #endregion Output

        #region Condition

        /// <summary>
        ///     Adds a condition that should be use (in "Where {...}"), if not selected use unconditioned SQL
        /// </summary>
        public IList<string> Conditions
        {
            get
            {
                return conditions;
            }
        }

        #endregion Condition

        #region Table

        /// <summary>
        ///     Sets the FROM clause of the SQL statement, e.g. "Article"
        /// </summary>
        public string From { get; set; }

        #endregion Table
    }
}
