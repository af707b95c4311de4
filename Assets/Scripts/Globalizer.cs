using System.Collections.Generic;
using RalneTor;
using UnityEngine;

/// <summary>
/// The current and the default language, their phrase tables (Resources "Languages/&lt;language&gt;",
/// a JSON object of key to phrase) and fonts (Resources "Fonts/&lt;language&gt;", a FontDatabase).
/// </summary>
public static class Globalizer
{
    public static string defaultLanguageKey = "language";

    private static string _currentLanguage = SupportedLanguages.English;
    private static string _defaultLanguage = SupportedLanguages.English;
    private static readonly Dictionary<string, JSONNode> _tables = new Dictionary<string, JSONNode>();

    /// <summary>
    /// Saved under defaultLanguageKey when set, so the next launch starts from it.
    /// </summary>
    public static string CurrentLanguage
    {
        get { return _currentLanguage; }
        set
        {
            _currentLanguage = value;
            PlayerPrefs.SetString(defaultLanguageKey, value);
        }
    }

    public static tk2dFont CurrentFontNormal
    {
        get { return CurrentFonts.fontNormal; }
    }

    public static tk2dFont CurrentFontLarge
    {
        get { return CurrentFonts.fontLarge; }
    }

    /// <summary>
    /// A language without fonts of its own uses the default language's.
    /// </summary>
    private static FontDatabase CurrentFonts
    {
        get
        {
            return Resources.Load("Fonts/" + _currentLanguage) as FontDatabase
                ?? Resources.Load("Fonts/" + _defaultLanguage) as FontDatabase;
        }
    }

    public static void SetDefaultLanguage(string pLanguage)
    {
        _defaultLanguage = pLanguage;
    }

    public static void LoadLanguage(string pLanguage)
    {
        _currentLanguage = pLanguage;
        _tables.Remove(pLanguage);
        Table(pLanguage);
    }

    /// <summary>
    /// The phrase in the current language, else in the default language, else the key itself.
    /// </summary>
    public static string GetLocalizedPhrase(string pKey)
    {
        return Phrase(_currentLanguage, pKey) ?? Phrase(_defaultLanguage, pKey) ?? pKey;
    }

    private static string Phrase(string pLanguage, string pKey)
    {
        var table = Table(pLanguage);
        var phrase = table == null ? null : table[pKey];
        return phrase == null ? null : phrase.asText;
    }

    private static JSONNode Table(string pLanguage)
    {
        JSONNode table;
        if (!_tables.TryGetValue(pLanguage, out table))
        {
            var text = Resources.Load("Languages/" + pLanguage, typeof(TextAsset)) as TextAsset;
            table = text == null ? null : JSONNode.CreateFromString(text.text);
            _tables[pLanguage] = table;
        }
        return table;
    }
}
