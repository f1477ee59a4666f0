/*
 * Exposes the application's configuration values as static string properties. Each property reads
 * its key from the appSettings section of the config file on every access, with no caching. A key
 * that is absent yields null, so callers choose the fallback. Logger, for instance, replaces a
 * null or empty LogPath with a file under the local application data folder, and a LogLevel it
 * cannot parse with Error.
 */
using System.Configuration;

namespace Wellatix.Klex.Common
{
  public static class AppSettings
  {
    /// <summary>
    /// Like every property here, returns the raw string without checking that it is a well-formed
    /// URL.
    /// </summary>
    public static string UpdateManifestUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["UpdateManifestUrl"];
      }
    }

    public static string LogPath
    {
      get
      {
        return ConfigurationManager.AppSettings["LogPath"];
      }
    }

    /// <summary>
    /// Kept as text; Logger parses it by enum name, such as Info, and a missing or unknown value
    /// falls back to Error.
    /// </summary>
    public static string LogLevel
    {
      get
      {
        return ConfigurationManager.AppSettings["LogLevel"];
      }
    }

    public static string UserRegistrationUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["UserRegistrationUrl"];
      }
    }

    public static string TokenUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["TokenUrl"];
      }
    }

    public static string ClientId
    {
      get
      {
        return ConfigurationManager.AppSettings["ClientId"];
      }
    }

    public static string CatalogUploadUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["CatalogUploadUrl"];
      }
    }

    public static string UserInfoUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["UserInfoUrl"];
      }
    }

    public static string CatalogPublishUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["CatalogPublishUrl"];
      }
    }

    public static string ForgotPasswordUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["ForgotPasswordUrl"];
      }
    }

    public static string ViewPublicationUrlTemplate
    {
      get
      {
        return ConfigurationManager.AppSettings["ViewPublicationUrlTemplate"];
      }
    }

    public static string MyProfileUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["MyProfileUrl"];
      }
    }

    public static string MyExhibitionsUrl
    {
      get
      {
        return ConfigurationManager.AppSettings["MyExhibitionsUrl"];
      }
    }

    /// <summary>
    /// Only the template text is returned; no values are substituted here.
    /// </summary>
    public static string ExhibitionDatabaseUrlTemplate
    {
      get
      {
        return ConfigurationManager.AppSettings["ExhibitionDatabaseUrlTemplate"];
      }
    }

    public static string BreedImagesUrlTemplate
    {
      get
      {
        return ConfigurationManager.AppSettings["BreedImagesUrlTemplate"];
      }
    }

    public static string RegistrationUrlTemplate
    {
      get
      {
        return ConfigurationManager.AppSettings["RegistrationUrlTemplate"];
      }
    }
  }
}
