/*
 * Holds one process-wide dictionary of translated texts that every caller reads. SetLanguage swaps
 * in a whole new dictionary, so the last call decides the texts for everyone. TranslationKeys
 * holds key strings, each equal to its own name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using DashBoardEvent.Helpers;

namespace DashBoardEvent.Localization
{
    /// <summary>
    /// Texts of the chosen language, read from Localization/{language}.json beside the program. A
    /// language without a file falls back to en-US, and a key without text comes back as itself.
    /// </summary>
    public sealed class TranslationService
    {
        public static TranslationService Instance { get; } = new TranslationService();

        private Dictionary<string, string> _texts;

        private TranslationService()
        {
            // Loading here makes Instance usable before App applies the configured language.
            SetLanguage(Globals.AX5Oz2pWrappedWtf22);
        }

        public string this[string key] => Translate(key);

        public void SetLanguage(string language)
        {
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localization");
            var path = Path.Combine(folder, language + ".json");
            if (!File.Exists(path))
            {
                path = Path.Combine(folder, Globals.AX5Oz2pWrappedWtf22 + ".json");
            }

            // The field is assigned only after reading and parsing succeed, so if either throws,
            // the previous dictionary stays in place. If the fallback file is also missing,
            // File.ReadAllText throws.
            _texts = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
        }

        public string Translate(string key)
        {
            // Returning the key itself keeps a missing text visible in the UI instead of failing,
            // as MonitorTests checks with "NoSuchKey".
            return _texts.TryGetValue(key, out var text) ? text : key;
        }
    }

    public static class TranslationKeys
    {
        public const string ExecutableNotFoundFormat = "ExecutableNotFoundFormat";
        public const string ErrorTitle = "ErrorTitle";
        public const string ErrorStartingExecutableFormat = "ErrorStartingExecutableFormat";
        public const string ErrorStartingExecutableTitle = "ErrorStartingExecutableTitle";
    }
}
