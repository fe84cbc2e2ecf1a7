/*
 * Tests AppConfigService against its real FilePath, so every test shares one file and first writes
 * or deletes it to set its case. Together they cover creation with defaults, replacement of
 * unreadable JSON, repair of out-of-range values, and the round trip of executables.
 */
using System.Collections.Generic;
using System.IO;
using DashBoardEvent.Models;
using DashBoardEvent.Services;
using Xunit;

namespace DashBoardEvent.Tests
{
    public class SettingsTests
    {
        private readonly AppConfigService _service = new AppConfigService();

        private void WriteFile(string json)
        {
            // The folder may not exist yet on a fresh machine.
            Directory.CreateDirectory(Path.GetDirectoryName(_service.FilePath));
            File.WriteAllText(_service.FilePath, json);
        }

        [Fact]
        public void MissingFileIsCreatedWithDefaults()
        {
            // Deleting the file forces the missing-file path.
            if (File.Exists(_service.FilePath))
                File.Delete(_service.FilePath);

            var config = _service.Load();

            Assert.True(File.Exists(_service.FilePath));
            Assert.Equal("en-US", config.Settings.Language);
            Assert.Equal("Discord", config.Settings.NotificationType);
            Assert.Equal(5, config.Settings.NotifyMinutesBeforeEvent);
        }

        [Fact]
        public void UnreadableFileIsReplacedByDefaults()
        {
            // Invalid JSON makes Load fall back to defaults and rewrite the file.
            WriteFile("{ not json");

            var config = _service.Load();

            Assert.Equal(100, config.Settings.SoundVolume);
            // The rewritten file uses the PascalCase key "Language" and a ": " separator.
            Assert.Contains("\"Language\": \"en-US\"", File.ReadAllText(_service.FilePath));
        }

        [Fact]
        public void OutOfRangeValuesAreRepaired()
        {
            // Lower-case keys are still read. Blank language, volume 150, lead time 0 and
            // lower-case "windows" are each out of range or non-canonical.
            WriteFile("{\"settings\":{\"language\":\" \",\"soundVolume\":150,\"notifyMinutesBeforeEvent\":0,\"notificationType\":\"windows\"}}");

            var settings = _service.Load().Settings;

            Assert.Equal("en-US", settings.Language);
            // 150 is clamped to 100. Lead time 0 returns to the default 5, and "windows" is
            // normalized to "Windows".
            Assert.Equal(100, settings.SoundVolume);
            Assert.Equal(5, settings.NotifyMinutesBeforeEvent);
            Assert.Equal("Windows", settings.NotificationType);
        }

        [Fact]
        public void SaveAndLoadKeepExecutables()
        {
            _service.Save(new AppConfig
            {
                Settings = new UserSettings { SoundVolume = -3, NotificationType = "Email" },
                Executables = new List<ExecutableConfig> { new ExecutableConfig { Name = "Tool", Path = "/opt/tool", Enabled = true } }
            });

            var config = _service.Load();

            var executable = Assert.Single(config.Executables);
            Assert.Equal("Tool", executable.Name);
            Assert.Equal("/opt/tool", executable.Path);
            Assert.True(executable.Enabled);
            // -3 is clamped to 0, and "Email" falls back to "Discord".
            Assert.Equal(0, config.Settings.SoundVolume);
            Assert.Equal("Discord", config.Settings.NotificationType);
        }
    }
}
