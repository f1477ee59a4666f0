/*
 * Formats a date with the round-trip "o" pattern, keeping ticks and kind.
 */
using System;

namespace Wellatix.Klex.BasicDataAccess
{
    public static class Format
    {
        public static string FromDate(DateTime date)
        {
            return date.ToString("o");
        }
    }
}
