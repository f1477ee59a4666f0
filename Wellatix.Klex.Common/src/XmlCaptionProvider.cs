/*
 * Loads one caption per key for a single culture from an XML document when the provider is
 * constructed, storing them in a dictionary keyed by the lowercased key. Other languages are
 * served by querying the kept document on demand. Key lookups ignore case, and an unknown key
 * yields "n/a".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;

namespace Wellatix.Klex.Common
{
  /// <summary>
  /// Captionprovider for Xml-Documents
  /// </summary>
  internal class XmlCaptionProvider : ICaptionProvider
  {
    private readonly Dictionary<string, string> captions;
    private readonly CultureInfo culture;
    private readonly XmlDocument doc;

    /// <summary>
    /// If this property is true an exception will be thrown when
    /// there is a duplicate key found in the captions document
    /// </summary>
    public bool MustThrowDuplicateKeyException { get; set; }

    /// <summary>
    /// CTOR
    /// </summary>
    public XmlCaptionProvider(CultureInfo culture, XmlDocument doc)
    {
      this.culture = culture ?? throw new ArgumentNullException("culture");
      this.doc = doc;

      captions = new Dictionary<string, string>();
      LoadCaptions(doc);
    }

    /// <summary>
    /// Load captions from xml-document
    /// </summary>
    private void LoadCaptions(XmlDocument doc)
    {
      string cultureName = culture.Name;

      // Only direct children of the root named caption are read; for each, the first child whose
      // language attribute equals culture.Name exactly, such as de-CH, supplies the trimmed inner
      // XML, and a caption with no such child gets no entry.
      foreach (XmlNode captionNode in doc.DocumentElement.ChildNodes)
      {
        if (captionNode.Name != "caption")
          continue;

        string key = captionNode.Attributes["key"].Value.ToLower();
        if (!captions.ContainsKey(key))
        {
          foreach (XmlNode node in captionNode.ChildNodes)
          {
            if (node.Attributes["language"].Value == cultureName)
            {
              string caption = string.IsNullOrEmpty(node.InnerXml) ? string.Empty : node.InnerXml.Trim();
              captions.Add(key, caption);
              break;
            }
          }
        }
        else
        {
          // A repeated key keeps its first entry; a later one either throws or only writes this
          // message to the console.
          string message = "Der Key \"" + key + "\" ist mehrfach im XML Dokument enthalten.";
          if (MustThrowDuplicateKeyException)
            throw new InvalidOperationException(message);
          System.Console.WriteLine(message);
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "already checked")]
    public string this[string key]
    {
      get
      {
        // A null key gives null, whereas a missing key gives n/a.
        if (key == null)
          return null;

        if (captions.TryGetValue(key.ToLower(), out string value))
          return value;

        return "n/a";
      }
    }

    public string this[string key, string languageId]
    {
      get
      {
        if (string.Equals(culture.TwoLetterISOLanguageName, languageId, StringComparison.InvariantCultureIgnoreCase))
          return this[key];

        // For other languages the region is fixed to CH, so languageId "FR" searches labels tagged
        // fr-CH; the key is lowercased on both sides to match without regard to case, and the
        // document is queried on every call.
        string xpath = "/captions/caption[translate(@key, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='" + key.ToLower() + "']" +
          "/label[@language='" + languageId.ToLower() + "-CH']";
        var label = doc.CreateNavigator().SelectSingleNode(xpath);

        if (label == null)
          return "n/a";

        return label.Value;
      }
    }
  }
}
