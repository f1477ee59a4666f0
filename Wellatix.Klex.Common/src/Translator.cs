/*
 * Provides one lazily created translator for the process that picks one of three Swiss cultures
 * and serves captions for it. TrySetLanguage maps a requested culture to a supported one, loads
 * captions.xml from the assembly folder or a fixed fallback path, and otherwise returns keys
 * unchanged. Each switch raises CultureChanged for listeners.
 */
using System;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Reflection;

namespace Wellatix.Klex.Common
{
    public class Translator
    {
        static Translator instance;
        public event EventHandler CultureChanged;

        private Translator()
        {
            SupportedLanguages = new Language[]
            {
                new Language(){Id="de", Name="Deutsch", Culture=new CultureInfo("de-CH")},
                new Language(){Id="fr", Name="Français", Culture=new CultureInfo("fr-CH")},
                new Language(){Id="it", Name="Italiano", Culture=new CultureInfo("it-CH")},
            };

            // Running the switch here sets Language and Captions before Instance hands out the
            // object.
            TrySetLanguage(new CultureInfo("de-CH"));
        }

        public string this[string key]
        {
            get { return Captions[key]; }
        }

        public static Translator Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Translator();
                }
                return instance;
            }
        }

        
        /// <summary>
        /// An exact culture match ends the search; otherwise the last supported culture with the
        /// same two-letter name is kept, so fr-FR yields fr-CH, while en-US matches nothing and
        /// falls to index 0, de-CH.
        /// </summary>
        public CultureInfo TrySetLanguage(CultureInfo culture)
        {
            CultureInfo lang = null;

            foreach (Language language in SupportedLanguages)
            {
                if (language.Culture.Equals(culture))
                {
                    lang = language.Culture;
                    break;
                }

                if (language.Culture.TwoLetterISOLanguageName == culture.TwoLetterISOLanguageName)
                {
                    lang = language.Culture;
                }

            }

            if (lang == null)
            {
                lang = SupportedLanguages[0].Culture;
            }

            Language = lang;

            string filePath = null;
            string preferedFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "captions.xml");
            string temporaryPath = @"C:\Dev\klex\Source\UI.Wpf\Captions.xml"; //Falls noch kein neuer Installer verwendet wird, bei dem captions.xml im selben Folder wie klex.exe abgelegt wird.

            // The assembly folder wins; the fixed path is read only when captions.xml is absent
            // there.
            if (File.Exists(preferedFilePath))
            {
                filePath = preferedFilePath;
            } 
            else if (File.Exists(temporaryPath))
            {
                filePath = temporaryPath;
            }

            if (filePath != null)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(filePath);
                Captions = new XmlCaptionProvider(lang, doc);
            }
            else
            {
                Captions = new KeyAsCaptionProvider();
            }

            // Raised after Captions is replaced, so handlers already read the new language.
            OnCultureChanged();

            return lang;
        }

        public CultureInfo Language { get; private set; }

        void OnCultureChanged()
        {
            CultureChanged?.Invoke(this, EventArgs.Empty);
        }

        public ICaptionProvider Captions { get; private set; }

        public Language[] SupportedLanguages { get; }

        class KeyAsCaptionProvider : ICaptionProvider
        {
            /// <summary>
            /// Used when no captions file exists: every lookup returns its key, ignoring
            /// languageId.
            /// </summary>
            public string this[string key] => key;

            public string this[string key, string languageId] => key;
        }
    }
}
