/*
 * Fixed set of language names used by LanguageSettings. IsLanguage rejects null, empty and the
 * Unknown marker. IsSupported also needs an exact, case-sensitive match in languages, so "english"
 * passes but "English" fails.
 */
using System;

public static class SupportedLanguages
{
    public const string Unknown = "NO_LANGUAGE";
    public const string Chinese = "chinese";
    public const string Danish = "danish";
    public const string English = "english";
    public const string Finnish = "finnish";
    public const string Norwegian = "norwegian";
    public const string Russian = "russian";
    public const string Swedish = "swedish";

    /// <summary>
    /// Unknown is listed, but IsSupported still rejects it because IsLanguage is checked first.
    /// </summary>
    public static readonly string[] languages = new string[]
    {
        Unknown, Chinese, Danish, English, Finnish, Norwegian, Russian, Swedish,
    };

    public static bool IsLanguage(string pLanguage)
    {
        return !string.IsNullOrEmpty(pLanguage) && !pLanguage.Equals(Unknown);
    }

    public static bool IsSupported(string pLanguage)
    {
        return IsLanguage(pLanguage) && Array.Exists(languages, (lang) => lang.Equals(pLanguage));
    }
}
