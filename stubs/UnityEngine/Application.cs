// Stand-in for UnityEngine.Application and Debug: paths, scene loading, the system language and
// the log (printed one line each). Not Unity's code.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum SystemLanguage
    {
        Chinese,
        Danish,
        English,
        Finnish,
        Norwegian,
        Russian,
        Swedish,
        Unknown,
    }

    public sealed class Application
    {
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandInPlayer");
        public static readonly bool isEditor = false;
        public static string loadedLevelName = string.Empty;
        /// <summary>
        /// Fixed at local-network reachability in this stub, unlike Unity, which reports the
        /// device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = FromCulture(CultureInfo.CurrentUICulture);

        private static SystemLanguage FromCulture(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "zh": return SystemLanguage.Chinese;
                case "da": return SystemLanguage.Danish;
                case "en": return SystemLanguage.English;
                case "fi": return SystemLanguage.Finnish;
                case "nb":
                case "nn":
                case "no": return SystemLanguage.Norwegian;
                case "ru": return SystemLanguage.Russian;
                case "sv": return SystemLanguage.Swedish;
                // Only these eight languages exist here, so any other culture gives Unknown, where
                // Unity would name the language.
                default: return SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            EngineHost.Print("OpenURL", url);
        }
    }

    public sealed class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Print("Log", Convert.ToString(message));
        }

        public static void LogWarning(object message)
        {
            EngineHost.Print("Warning", Convert.ToString(message));
        }

        public static void LogException(Exception exception)
        {
            EngineHost.Print("Error", exception.ToString());
        }
    }
}
