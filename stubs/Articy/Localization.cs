// Stand-in for the articy:draft importer's localization (ArticyDatabase.Localization): string tables per language, the current language and its change event.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Articy.Unity.Internationalization
{
    public class LanguageChangedEvent
    {
        readonly List<Action<string, string>> listeners = new List<Action<string, string>>();

        public void AddListener(Action<string, string> aListener)
        {
            listeners.Add(aListener);
        }

        public void RemoveListener(Action<string, string> aListener)
        {
            listeners.Remove(aListener);
        }

        public void Invoke(string aOldLanguage, string aNewLanguage)
        {
            foreach (Action<string, string> listener in listeners.ToArray())
            {
                listener(aOldLanguage, aNewLanguage);
            }
        }
    }

    public class ArticyLocalizationManager
    {
        readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>
        {
            { "en", new Dictionary<string, string>() }
        };
        string language = "en";

        public LanguageChangedEvent OnLanguageChanged { get; } = new LanguageChangedEvent();

        public List<string> AvailableLanguages
        {
            get { return tables.Keys.ToList(); }
        }

        public string Language
        {
            get { return language; }
            set
            {
                if (!tables.ContainsKey(value))
                {
                    throw new ArgumentException("Language " + value + " is not available");
                }
                string oldLanguage = language;
                language = value;
                if (oldLanguage != value)
                {
                    OnLanguageChanged.Invoke(oldLanguage, value);
                }
            }
        }

        // Adds a text of the string table of that language (the language becomes available).
        public void Add(string aLanguage, string aKey, string aText)
        {
            if (!tables.ContainsKey(aLanguage))
            {
                tables[aLanguage] = new Dictionary<string, string>();
            }
            tables[aLanguage][aKey] = aText;
        }

        // The text of that key in the current language; the key itself when the table lacks it.
        public string Localize(string aKey)
        {
            if (aKey == null)
            {
                return string.Empty;
            }
            return tables[language].TryGetValue(aKey, out string text) ? text : aKey;
        }
    }
}
