/*
 * Unit tests for three helpers: the presence text of a Discord member row, FileLogger's
 * append-per-call error log, and the two fallbacks of TranslationService.
 */
using System;
using System.IO;
using DashBoardEvent.Helpers;
using DashBoardEvent.Localization;
using DashBoardEvent.ViewModels;
using Xunit;

namespace DashBoardEvent.Tests
{
    public class MonitorTests
    {
        [Theory]
        [InlineData("online", null, "Online")]
        [InlineData("dnd", null, "Do not disturb")]
        [InlineData("Online", null, "Unknown")]
        [InlineData("offline", "Chess", "Playing Chess")]
        public void PresenceTextShowsGameThenStatus(string status, string game, string expected)
        {
            Assert.Equal(expected, new DiscordMemberViewItem { Status = status, GameName = game }.PresenceText);
        }

        [Fact]
        public void LogAppendsOneLinePerException()
        {
            // A fresh temporary folder per run keeps earlier logs from adding lines.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);

            FileLogger.Log(folder, "error.log", "Refresh", new InvalidOperationException("first"));
            FileLogger.Log(folder, "error.log", "Refresh", new TimeoutException("second"));

            var lines = File.ReadAllLines(Path.Combine(folder, "error.log"));
            Assert.Equal(2, lines.Length);
            // Each line ends with the context, the exception's type name and its message,
            // separated by " | ".
            Assert.EndsWith("| Refresh | InvalidOperationException | first", lines[0]);
            Assert.EndsWith("| Refresh | TimeoutException | second", lines[1]);
        }

        [Fact]
        public void UnknownLanguageAndKeyFallBack()
        {
            // With no pt-BR file, the fallback file supplies "Error". This switches the
            // process-wide singleton's language.
            TranslationService.Instance.SetLanguage("pt-BR");

            Assert.Equal("Error", TranslationService.Instance[TranslationKeys.ErrorTitle]);
            Assert.Equal("NoSuchKey", TranslationService.Instance.Translate("NoSuchKey"));
        }
    }
}
