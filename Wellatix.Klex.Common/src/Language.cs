/*
 * Describes a language by Id, display Name and CultureInfo; equality and hashing use Id alone, so
 * two instances with the same Id but different names count as one in sets or as dictionary keys.
 */
using System.Globalization;

namespace Wellatix.Klex.Common
{
  public class Language
  {
    private string id;
    private string name;
    private CultureInfo culture;

    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        name = value;
      }
    }

    public override bool Equals(object obj)
    {
      Language other = obj as Language;

      // Null and non-Language objects are never equal.
      return other != null && other.Id == this.Id;
    }

    public override int GetHashCode()
    {
      return this.Id.GetHashCode();
    }

    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    /// <summary>
    /// Die auf diese Sprache bezogene CultureInfo.
    /// </summary>
    public CultureInfo Culture
    {
      get { return culture; }
      set { culture = value; }
    }


    /// <summary>
    /// Gibt den Name zurück.
    /// </summary>
    public override string ToString()
    {
      return this.Name;
    }
  }
}
