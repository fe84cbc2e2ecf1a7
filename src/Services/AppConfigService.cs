/*
 * Loads and saves one JSON settings object at a fixed path under the application's base directory,
 * built from three path parts. Load reads the file and repairs it in memory. If the file is
 * absent, parses to null or throws, Load writes a default object to disk and returns that instead.
 * Save applies most of the same repairs before writing. As a result, a written file always has
 * non-null sections, a language, a positive lead time, a volume from 0 to 100 and one of two
 * accepted notification types.
 */
using System;
using System.IO;
using System.Text.Json;
using DashBoardEvent.Helpers;
using DashBoardEvent.Models;

namespace DashBoardEvent.Services
{
    public sealed class AppConfigService
    {
        private readonly string _filePath;
        /// <summary>
        /// Indented output keeps the file readable by hand, and case-insensitive matching lets
        /// property names in the file differ in case from the model.
        /// </summary>
        private readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNameCaseInsensitive = true
        };

        public AppConfigService()
        {
            _filePath = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                Globals.XmHBtWrapped,
                Globals.XmHBtWrappedWtf,
                Globals.AX5Oz2pWrappedWtf128);
        }

        public string FilePath => _filePath;

        /// <summary>
        /// Any exception raised while reading, parsing or repairing is swallowed, and a freshly
        /// saved default replaces the file, so a corrupt file is overwritten rather than reported.
        /// An exception from the Save inside the catch block still propagates.
        /// </summary>
        public AppConfig Load()
        {
            try
            {
                if (!File.Exists(_filePath))
                {
                    var fresh = CreateDefault();
                    Save(fresh);
                    return fresh;
                }

                var json = File.ReadAllText(_filePath);
                // A file holding the JSON literal null deserializes to null instead of throwing,
                // which is why the null case is handled separately.
                var config = JsonSerializer.Deserialize<AppConfig>(json, _jsonOptions);
                if (config == null)
                {
                    config = CreateDefault();
                    Save(config);
                    return config;
                }

                config.License = config.License ?? new LicenseConfig();
                config.Settings = config.Settings ?? new UserSettings();

                // A null or whitespace-only serial becomes empty; Save does not repeat this step.
                if (string.IsNullOrWhiteSpace(config.License.Serial))
                    config.License.Serial = string.Empty;

                if (string.IsNullOrWhiteSpace(config.Settings.Language))
                    config.Settings.Language = Globals.AX5Oz2pWrappedWtf22;

                // A zero or negative lead time falls back to 5 minutes, so -3 becomes 5 while 7 is
                // kept.
                if (config.Settings.NotifyMinutesBeforeEvent <= 0)
                    config.Settings.NotifyMinutesBeforeEvent = 5;

                // Volume is clamped into 0 to 100, so -10 becomes 0 and 150 becomes 100.
                if (config.Settings.SoundVolume < 0)
                    config.Settings.SoundVolume = 0;

                if (config.Settings.SoundVolume > 100)
                    config.Settings.SoundVolume = 100;

                NormalizeNotificationType(config.Settings);

                return config;
            }
            catch
            {
                var fallback = CreateDefault();
                Save(fallback);
                return fallback;
            }
        }

        /// <summary>
        /// Normalizes the passed object in place, so the caller's instance matches what is written.
        /// It creates the target directory if it is missing. File system errors are not caught
        /// here.
        /// </summary>
        public void Save(AppConfig config)
        {
            var directory = Path.GetDirectoryName(_filePath);
            if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            config.License = config.License ?? new LicenseConfig();
            config.Settings = config.Settings ?? new UserSettings();

            if (string.IsNullOrWhiteSpace(config.Settings.Language))
                config.Settings.Language = Globals.AX5Oz2pWrappedWtf22;

            if (config.Settings.NotifyMinutesBeforeEvent <= 0)
                config.Settings.NotifyMinutesBeforeEvent = 5;

            if (config.Settings.SoundVolume < 0)
                config.Settings.SoundVolume = 0;

            if (config.Settings.SoundVolume > 100)
                config.Settings.SoundVolume = 100;

            NormalizeNotificationType(config.Settings);

            var json = JsonSerializer.Serialize(config, _jsonOptions);
            // WriteAllText replaces the whole file rather than appending.
            File.WriteAllText(_filePath, json);
        }

        /// <summary>
        /// The defaults agree with the fallbacks used by the repair steps for language, lead time
        /// and notification type, so a fresh file and a repaired one hold the same values there.
        /// </summary>
        private static AppConfig CreateDefault()
        {
            return new AppConfig
            {
                License = new LicenseConfig
                {
                    Serial = string.Empty
                },
                Settings = new UserSettings
                {
                    Language = Globals.AX5Oz2pWrappedWtf22,
                    EnableSoundAlert = true,
                    EnablePushNotification = true,
                    SoundVolume = 100,
                    NotifyMinutesBeforeEvent = 5,
                    NotificationType = Globals.kaB2Wrapped
                }
            };
        }

        /// <summary>
        /// Only two values survive. A value equal to kaB2WrappedWtf in any casing is rewritten to
        /// that exact casing, while a blank or any other value becomes kaB2Wrapped.
        /// </summary>
        private static void NormalizeNotificationType(UserSettings settings)
        {
            if (string.IsNullOrWhiteSpace(settings.NotificationType))
            {
                settings.NotificationType = Globals.kaB2Wrapped;
                return;
            }

            settings.NotificationType = string.Equals(settings.NotificationType, Globals.kaB2WrappedWtf, StringComparison.OrdinalIgnoreCase)
                ? Globals.kaB2WrappedWtf
                : Globals.kaB2Wrapped;
        }
    }
}
