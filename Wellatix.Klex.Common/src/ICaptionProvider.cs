/*
 * Looks up caption text by key, for the default or a named language.
 */
namespace Wellatix.Klex.Common
{
  public interface ICaptionProvider
  {
    string this[string key] { get; }
    string this[string key, string languageId] { get; }
  }
}
