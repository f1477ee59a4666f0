using System;

namespace Wellatix.Klex.DataAccess
{
    /// <summary>
    /// Wraps a database exception and pulls a reference code out of its text.
    /// </summary>
    public class SqlReferenceException : Exception
    {
        string referenceCode;
        object data;

        public SqlReferenceException()
        {
        }

        public SqlReferenceException(string message) : base(message)
        {
        }

        /// <summary>
        /// The message is null, so the base class supplies its default message; the reference code
        /// is parsed at once.
        /// </summary>
        public SqlReferenceException(Exception exception) : base(null, exception)
        {
            ParseException(exception);
        }

        public string ReferenceCode
        {
            get { return referenceCode; }
        }

        /// <summary>
        /// Hides Exception.Data with a settable object of its own.
        /// </summary>
        public object Data
        {
          get { return data; }
          set { data = value; }
        }
        /// <summary>
        /// Splits the full exception text on '[', ']' and '=' and takes the third piece, trimmed.
        /// Text with fewer than three pieces leaves the reference code null.
        /// </summary>
        void ParseException(Exception exception)
        {
            char[] delimiter = new char[] { '[', ']', '=' };
            string[] split = exception.ToString().Split(delimiter);
            if (split.Length > 2)
                referenceCode = split[2].Trim();
        }
    }
}
