/*
 * Joins strings with a separator, skipping null, empty or whitespace-only entries so no doubled
 * separators appear; for example "a", " ", "b" joined with ", " gives "a, b".
 */
using System.Collections.Generic;
using System.Text;

namespace Wellatix.Klex.Common
{
  public static class StringFunctions
  {
    public static string JoinNonNullOrEmpty(this IEnumerable<string> strings, string separator)
    {
      var sb = new StringBuilder();

      foreach (string str in strings)
      {
        if (string.IsNullOrWhiteSpace(str))
          continue;

        if (sb.Length > 0)
          sb.Append(separator);

        sb.Append(str);
      }
      return sb.ToString();
    }
  }
}
