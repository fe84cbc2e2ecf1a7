/*
 * Integration test that runs stubs/panel-api/server.py with python3, fetches from the address the
 * server prints, and compares the mapped events with the schedule in panel.json.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using DashBoardEvent.Helpers;
using DashBoardEvent.Services;
using Xunit;

namespace DashBoardEvent.Tests
{
    public class PanelServiceTests
    {
        [Fact]
        public async Task FetchedEventsCarryTheTimesOfTheStandIn()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until it reaches the folder that holds
            // stubs/panel-api/server.py.
            while (!File.Exists(Path.Combine(folder, "stubs", "panel-api", "server.py")))
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            var standIn = Path.Combine(folder, "stubs", "panel-api");
            var start = new ProcessStartInfo("python3", "server.py 0")
            {
                WorkingDirectory = standIn,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };

            using (var server = Process.Start(start))
            {
                try
                {
                    // Blocks until the server prints its first line, which is used as the request
                    // address.
                    var address = server.StandardOutput.ReadLine();
                    var state = PanelStateMapper.Map(await new PanelApiService(address).FetchAsync());
                    var schedule = JsonDocument.Parse(File.ReadAllText(Path.Combine(standIn, "panel.json")))
                        .RootElement.GetProperty("schedule").EnumerateArray().ToList();

                    var items = EventTabBuilder.BuildEventItems(state);

                    Assert.Equal("Local server", state.DiscordServerName);
                    // Expects one event item per schedule entry, in the same order.
                    Assert.Equal(schedule.Count, items.Count);
                    for (var i = 0; i < items.Count; i++)
                    {
                        // Both sides are sorted, so the order of the times does not matter.
                        var expected = schedule[i].GetProperty("times").EnumerateArray().Select(x => x.GetString()).OrderBy(x => x);
                        // Each time, rounded to the minute, is one of the schedule's clock times.
                        Assert.Equal(expected, items[i].HourTimes.Select(x => x.AddSeconds(30).ToString("HH:mm")).OrderBy(x => x));
                        // Every next occurrence must fall within one day of now.
                        Assert.True(items[i].GetRemaining(DateTime.Now) <= TimeSpan.FromDays(1));
                    }
                }
                finally
                {
                    // Kill in finally stops the server even when an assertion fails. using then
                    // disposes the Process object.
                    server.Kill();
                }
            }
        }
    }
}
