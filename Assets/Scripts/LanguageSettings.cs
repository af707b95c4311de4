/*
 * Picks the interface language once at construction and hands it to Globalizer. The first
 * candidate that passes is kept: the override argument, then the value saved in PlayerPrefs, then
 * the lower-cased system language, then english. The chosen value is written back to PlayerPrefs.
 */
using UnityEngine;

public class LanguageSettings
{
    public const string SETTINGS_JSON_URL = "http://developer.example/live/Ocean_Adventure/settings.json";
    public const string DEFAULT_LANGUAGE = "english";

    /// <summary>
    /// Set to true only at the end of LoadLanguage.
    /// </summary>
    public bool isLoaded = false;

    private string language = string.Empty;

    public LanguageSettings(string pLanguageOverride)
    {
        LoadLanguage(pLanguageOverride);
    }

    public void LoadLanguage(string pLanguageOverride)
    {
        // Language given by argument
        string language = pLanguageOverride;

        // The override only has to be non-empty and not the Unknown marker. It is not checked
        // against the supported list.
        if (!SupportedLanguages.IsLanguage(language))
        {
            // Language saved in the profile
            language = PlayerPrefs.GetString(Globalizer.defaultLanguageKey, null);

            Debug.Log(string.Format("Fetched language from player prefs: \"{0}\"", language));

            if (string.IsNullOrEmpty(language) || !SupportedLanguages.IsSupported(language))
            {
                // System language
                language = Application.systemLanguage.ToString().ToLower();

                Debug.Log(string.Format("System language: \"{0}\"", language));

                if (language.Equals(SupportedLanguages.Unknown) || !SupportedLanguages.IsSupported(language))
                {
                    // Default language
                    language = LanguageSettings.DEFAULT_LANGUAGE;

                    Debug.Log(string.Format("Default language: \"{0}\"", language));
                }
            }
        }
        SetLanguage(language);

        // English is registered as the default before the chosen language is loaded.
        Globalizer.SetDefaultLanguage(LanguageSettings.DEFAULT_LANGUAGE);

        Globalizer.LoadLanguage(language);

        isLoaded = true;
    }

    public string CurrentLanguage
    {
        get { return language; }
    }

    public void SetLanguage(string pLanguage)
    {
        language = pLanguage;
        PlayerPrefs.SetString(Globalizer.defaultLanguageKey, language);

        Debug.Log(string.Format("Set current system language: \"{0}\"", language));
    }
}
