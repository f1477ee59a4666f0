using System.Drawing;
using System.Drawing.Text;
using System.Linq;

namespace Wellatix.Klex.Common
{
  public static class Fonts
  {
    public static string ReportFont { get; set; }

    /// <summary>
    /// Sucht auf dem System, das preferierte Font(Lucida Sans Unicode) und
    /// gibt dessen Namen zurück.
    /// Sollte das preferierte Font auf dem System nicht existieren wird
    /// Arial zurückgegeben.
    /// </summary>
    public static string GetSuggestedFont()
    {
      // The collection is disposed on exit, so only a name string leaves the method, never a
      // FontFamily.
      using (var fonts = new InstalledFontCollection())
      {
        // Tried in this order. A family qualifies only if it offers both Regular and Bold.
        string[] preferedFonts = { "Lucida Sans Unicode", "Lucida Sans" };

        for (int i = 0; i < preferedFonts.Length; i++)
        {
          string fontName = preferedFonts[i];
          var candidate = fonts.Families.FirstOrDefault(f => f.IsStyleAvailable(FontStyle.Regular) && f.IsStyleAvailable(FontStyle.Bold)
            && string.Equals(f.Name, fontName, System.StringComparison.InvariantCultureIgnoreCase));

          if (candidate != null)
            return candidate.Name;
        }

        // Returned by name without checking that it is installed.
        return "Arial";
      }
    }
  }
}
