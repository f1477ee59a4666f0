/*
 * Static helpers for report expressions: they join strings while skipping null or empty ones,
 * combine a node's breed and color, unwrap raw data from a report data object and list
 * organization codes. The public join overloads pack their arguments into an array and pass it to
 * one private method, which fixes the separator and hands off to StringFunctions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Telerik.Reporting.Processing;

namespace Wellatix.Klex.Reports
{
    public static class ReportFunctions
    {
        public static string JoinNonNullOrEmpty(string separator, string string1, string string2)
        {
            return JoinNonNullOrEmpty(separator, new[] { string1, string2 });
        }

        public static string JoinNonNullOrEmpty(string separator, string string1, string string2, string string3)
        {
            return JoinNonNullOrEmpty(separator, new[] { string1, string2, string3 });
        }

        public static string JoinNonNullOrEmpty(string separator, string string1, string string2, string string3, string string4)
        {
            return JoinNonNullOrEmpty(separator, new[] { string1, string2, string3, string4 });
        }

        private static string JoinNonNullOrEmpty(string separator, IEnumerable<string> strings)
        {
            // A separator passed as the literal four characters backslash, r, backslash, n becomes
            // a real carriage return and line feed; other separators pass through unchanged.
            separator = separator == @"\r\n" ? "\r\n" : separator;

            return StringFunctions.JoinNonNullOrEmpty(strings, separator);
        }

        public static string CombineBreedAndColor(string separator, Node node)
        {
            return CombineBreedAndColor(separator, node, null);
        }

        public static string CombineBreedAndColor(string separator, Node node, string language)
        {
            return Node.CombineBreedAndColor(separator, node, language);
        }

        public static T ExtractRawData<T>(object fields) 
        {
            // Throws InvalidCastException if fields is not an IDataObject or its RawData is not a
            // T.
            return (T)((IDataObject)fields).RawData;
        }

        public static string GetOrganizationList(IEnumerable organizations)
        {
            var stringBuilder = new StringBuilder();
            bool includeComma = false;
            if (organizations != null)
            {
                foreach (Organization organization in organizations)
                {
                    // The first item is appended with no comma check; later items get a leading
                    // comma only if their code is not blank, so codes "A", "", "B" give "A, B".
                    if (includeComma && !string.IsNullOrWhiteSpace(organization.Code))
                    {
                        stringBuilder.Append(", ");
                    }
                    else
                    {
                        includeComma = true;
                    }
                    stringBuilder.Append(organization.Code);
                }
            }
            return stringBuilder.ToString();
        }
    }
}
