/*
 * Extension helpers that read typed values from an IDataReader row, by ordinal or by column name,
 * and turn database nulls into the default of the requested type. The other helpers build on
 * GetValue: some read stored text and parse it into a Guid or DateTime, others read 64-bit integer
 * columns and either narrow them to int or compare them with 1 to get a bool.
 */
using System;
using System.Data;

namespace Wellatix.Klex.BasicDataAccess
{
    internal static class DataUtil
    {
        /// <summary>
        /// This is an unboxing cast, not a conversion, so the stored value must already be a T. For
        /// example, a long column read as int throws InvalidCastException.
        /// </summary>
        public static T GetValue<T>(this IDataReader reader, int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return default(T);
            else
                return (T)reader[columnIndex];
        }

        public static T GetValue<T>(this IDataReader reader, string columnName)
        {
            if (reader.IsDBNull(reader.GetOrdinal(columnName)))
                return default(T);
            else
                return (T)reader[columnName];
        }

        /// <summary>
        /// A null column yields a null string, and Guid.Parse rejects it.
        /// </summary>
        public static Guid GetGuid(this IDataReader reader, string columnName)
        {
            return Guid.Parse(reader.GetValue<string>(columnName));
        }

        public static bool LongAsBool(this IDataReader reader, string columnName)
        {
            // A null column reads as 0, so it gives false, and any value other than 1, such as 2,
            // also gives false.
            return reader.GetValue<long>(columnName) == 1;
        }

        public static int LongAsInt(this IDataReader reader, string columnName)
        {
            return (int)reader.GetValue<long>(columnName);
        }

        public static int LongAsInt(this IDataReader reader, int columnIndex)
        {
            return (int)reader.GetValue<long>(columnIndex);
        }

        public static bool? NullableIntAsNullableBool(this IDataReader reader, string columnName)
        {
            // Null is checked here first because LongAsInt would turn a null into 0 and so into
            // false, which would lose the null.
            if (reader.IsDBNull(reader.GetOrdinal(columnName)))
                return null;

            return reader.LongAsInt(columnName) == 1;
        }

        public static DateTime StringAsDateTime(this IDataReader reader, string columnName)
        {
            // DateTime.Parse uses the current culture's formats, so stored text must match them.
            return DateTime.Parse(reader.GetValue<string>(columnName));
        }

        public static DateTime StringAsDateTime(this IDataReader reader, int columnIndex)
        {
            return DateTime.Parse(reader.GetValue<string>(columnIndex));
        }
    }
}
