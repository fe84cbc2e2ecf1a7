/*
 * Unit tests for the panel pipeline: PanelStateMapper on a full response and an empty response,
 * EventTabBuilder's time building, filters, ordering and minute text, and LiveStreamerMapper's
 * choice of live entries. Items are built from one shared Now, so their relative times compare
 * exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using DashBoardEvent.Helpers;
using DashBoardEvent.Models;
using DashBoardEvent.Models.PanelApiModels;
using DashBoardEvent.ViewModels;
using Xunit;

namespace DashBoardEvent.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// Captured once, so every Item in a test is placed relative to the same moment.
        /// </summary>
        private static readonly DateTime Now = DateTime.Now;

        /// <summary>
        /// Category names follow the pattern "C" plus the id. The sequence is passed separately,
        /// and there is no image.
        /// </summary>
        private static PanelEventViewItem Item(int id, int categoryId, int sequence, string name, params int[] minutesFromNow)
        {
            return new PanelEventViewItem(id, categoryId, "C" + categoryId, sequence, name, null,
                minutesFromNow.Select(m => Now.AddMinutes(m)).ToList());
        }

        [Fact]
        public void MapsFullResponse()
        {
            // camelCase keys match the PascalCase properties only because of
            // PropertyNameCaseInsensitive.
            const string json = @"{""data"":{""title"":""Panel"",""nivel"":2,
                ""timezone"":{""offsetSeconds"":-10800},
                ""discord"":{""configured"":true,""isEnabled"":false,""validation"":{""ok"":true,""status"":200,
                    ""payload"":{""name"":""Server"",""presenceCount"":3,""channels"":[{""id"":""1"",""name"":""general"",""position"":0}],
                    ""members"":[{""username"":""ann"",""status"":""idle""}]}}},
                ""events"":[{""id"":7,""categoryId"":1,""name"":""Boss"",""timesRemaining"":[60]}],
                ""onlineStreamers"":[{""live"":false,""account"":""bob""}]}}";
            var response = JsonSerializer.Deserialize<PanelApiResponse>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

            var state = PanelStateMapper.Map(response);

            Assert.Equal("Panel", state.Title);
            Assert.Equal(2, state.Nivel);
            Assert.Equal(-10800, state.TimezoneOffsetSeconds);
            Assert.True(state.DiscordConfigured);
            // An explicit false is kept. In the next test a missing value becomes true.
            Assert.False(state.DiscordIsEnabled);
            Assert.Equal(200, state.DiscordValidationStatus);
            Assert.Equal("Server", state.DiscordServerName);
            Assert.Equal(3, state.DiscordPresenceCount);
            Assert.Equal("general", Assert.Single(state.DiscordChannels).Name);
            Assert.Equal("idle", Assert.Single(state.DiscordMembers).Status);
            Assert.Equal(60, Assert.Single(Assert.Single(state.Events).TimesRemaining));
            // True here although the only streamer has live false, so the flag reflects a
            // non-empty list, not the Live values.
            Assert.True(state.HasOnlineStreamer);
        }

        [Fact]
        public void MapsResponseWithoutData()
        {
            // A response with no Data still maps without error to defaults.
            var state = PanelStateMapper.Map(new PanelApiResponse());

            Assert.True(state.DiscordIsEnabled);
            Assert.True(state.TwitcastingIsEnabled);
            Assert.Equal(0, state.TimezoneOffsetSeconds);
            Assert.Empty(state.Events);
            Assert.Empty(state.DiscordMembers);
            Assert.False(state.HasOnlineStreamer);
        }

        [Fact]
        public void BuildsEventItemsFromTimesRemainingBeforeNextTimeSeconds()
        {
            var state = new AppPanelState
            {
                Events = new List<PanelEvent>
                {
                    new PanelEvent { Id = 1, TimesRemaining = new List<int> { 120, 0, 30 }, NextTimeSeconds = 600 },
                    new PanelEvent { Id = 2, TimesRemaining = new List<int>(), NextTimeSeconds = 600, Category = new PanelEventCategory { Name = "A", Sequence = 2 } },
                    new PanelEvent { Id = 3, NextTimeSeconds = 0 }
                }
            };
            // Rounding to whole seconds absorbs the time between this and the build.
            var before = DateTime.Now;

            var items = EventTabBuilder.BuildEventItems(state);

            Assert.Equal(new[] { 30.0, 120.0 }, items[0].HourTimes.Select(t => Math.Round((t - before).TotalSeconds)));
            Assert.Equal("Event", items[0].Name);
            // A missing category sorts last with sequence 999.
            Assert.Equal(999, items[0].CategorySequence);
            Assert.Equal(600, Math.Round((items[1].TargetLocalTime.Value - before).TotalSeconds));
            Assert.Equal(2, items[1].CategorySequence);
            Assert.Null(items[2].TargetLocalTime);
            Assert.Null(items[2].GetRemaining(DateTime.Now));
        }

        [Fact]
        public void FiltersOfferAllAndTheFirstThreeCategories()
        {
            var events = new List<PanelEventViewItem>
            {
                Item(1, 4, 4, "d"), Item(2, 3, 3, "c"), Item(3, 1, 1, "a"), Item(4, 2, 2, "b"), Item(5, 1, 1, "a2")
            };

            // Category 2 is selected.
            var filters = EventTabBuilder.BuildFilters(events, 2);

            // "all" comes first, then distinct category ids by sequence, capped at three. Category
            // 1 appears once despite two events, and category 4 gets no button.
            Assert.Equal(new[] { "all", "1", "2", "3" }, filters.Select(f => f.Key));
            Assert.Equal(new[] { false, false, true, false }, filters.Select(f => f.IsSelected));
            Assert.True(EventTabBuilder.BuildFilters(events, null)[0].IsSelected);
            // 4 is kept because an event has it, even without a button. 9 matches no event and
            // becomes null.
            Assert.Equal(4, EventTabBuilder.NormalizeSelectedCategoryId(events, 4));
            Assert.Null(EventTabBuilder.NormalizeSelectedCategoryId(events, 9));
        }

        [Fact]
        public void FilterKeepsTheCategoryAndOrdersBySequenceTimeAndName()
        {
            var events = new List<PanelEventViewItem>
            {
                Item(1, 2, 2, "late"), Item(2, 1, 1, "untimed"), Item(3, 1, 1, "b", 30), Item(4, 1, 1, "a", 30), Item(5, 1, 1, "soon", 5)
            };

            // Within sequence 1, "soon" (5 min) comes before "a" and "b" (both 30 min, ordered by
            // name), and "untimed" comes after the timed events. Sequence 2's "late" comes last.
            Assert.Equal(new[] { "soon", "a", "b", "untimed", "late" }, EventTabBuilder.ApplyFilter(events, null).Select(x => x.Name));
            Assert.Equal(new[] { "late" }, EventTabBuilder.ApplyFilter(events, 2).Select(x => x.Name));
        }

        [Fact]
        public void RemainingMinutesRoundUp()
        {
            // 70 s is 1.17 minutes, which rounds up to 2. 59 s, under a minute, reads as "about to
            // begin".
            Assert.Equal("in 2 min", EventTabBuilder.FormatMinutesNotification(TimeSpan.FromSeconds(70)));
            Assert.Equal("about to begin", EventTabBuilder.FormatMinutesNotification(TimeSpan.FromSeconds(59)));
        }

        [Fact]
        public void LiveStreamerMapperKeepsOnlyLiveEntries()
        {
            var state = new AppPanelState
            {
                HasOnlineStreamer = true,
                OnlineStreamers = new List<PanelOnlineStreamer>
                {
                    new PanelOnlineStreamer { Live = true, Account = "ann", ViewerCount = 5 },
                    new PanelOnlineStreamer { Live = false, Account = "bob" },
                    null
                }
            };

            var streamer = Assert.Single(LiveStreamerMapper.Map(state));
            Assert.Equal("ann", streamer.Account);
            Assert.Equal(5, streamer.ViewerCount);
            Assert.True(streamer.IsOnline);
        }
    }
}
