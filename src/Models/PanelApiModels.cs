/*
 * Data-transfer types for the panel API's JSON. The tree runs from the response's data down to
 * timezone, Discord (validation with a server payload of channels and members), Twitcasting,
 * events with their category, and online streamers. Dates and times stay as strings here. Only
 * PanelStateMapper and EventTabBuilder turn these values into state and times.
 */
using System.Collections.Generic;

namespace DashBoardEvent.Models.PanelApiModels
{
    /// <summary>
    /// The panel API's response, read case-insensitively. Values that PanelStateMapper defaults when
    /// missing are nullable.
    /// </summary>
    public sealed class PanelApiResponse
    {
        /// <summary>
        /// A response without "data" leaves this null. PanelTests shows the mapper still returning
        /// enabled flags, offset 0 and empty lists.
        /// </summary>
        public PanelApiData Data { get; set; }
    }

    public sealed class PanelApiData
    {
        public string Domain { get; set; }
        public string Status { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// A non-nullable int, so a missing value reads as 0.
        /// </summary>
        public int Nivel { get; set; }
        public string ExpiresAt { get; set; }
        public string ExpiresAtDate { get; set; }
        public string ExpiresAtDateTime { get; set; }
        public string AvatarUrl { get; set; }
        public PanelTimezone Timezone { get; set; }
        public PanelDiscord Discord { get; set; }
        public PanelTwitcasting Twitcasting { get; set; }
        public List<PanelEvent> Events { get; set; }
        public List<PanelOnlineStreamer> OnlineStreamers { get; set; }
    }

    public sealed class PanelTimezone
    {
        public string Name { get; set; }
        public string NowLocal { get; set; }
        public string NowUtc { get; set; }
        /// <summary>
        /// Carried into TimezoneOffsetSeconds unchanged (-10800 stays -10800), and it becomes 0
        /// when missing.
        /// </summary>
        public int? OffsetSeconds { get; set; }
        public string OffsetLabel { get; set; }
    }

    public sealed class PanelDiscord
    {
        public bool Configured { get; set; }
        /// <summary>
        /// PanelTests shows an explicit false kept and a missing value mapped to true.
        /// </summary>
        public bool? IsEnabled { get; set; }
        public string DiscordChannelId { get; set; }
        public PanelDiscordValidation Validation { get; set; }
    }

    public sealed class PanelDiscordValidation
    {
        public bool Ok { get; set; }
        public int? Status { get; set; }
        public string Message { get; set; }
        public string Hint { get; set; }
        public DiscordServerPayload Payload { get; set; }
    }

    public sealed class DiscordServerPayload
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string InstantInvite { get; set; }
        public int? PresenceCount { get; set; }
        public List<DiscordChannelItem> Channels { get; set; }
        public List<DiscordMember> Members { get; set; }
    }

    public sealed class DiscordChannelItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// MainWindow sorts channels by this before display.
        /// </summary>
        public int Position { get; set; }
    }

    public sealed class DiscordMember
    {
        public string Username { get; set; }
        public string Status { get; set; }
        public string AvatarUrl { get; set; }
        public string GameName { get; set; }
    }

    public sealed class PanelTwitcasting
    {
        /// <summary>
        /// When missing, the mapped TwitcastingIsEnabled is true, per PanelTests.
        /// </summary>
        public bool? IsEnabled { get; set; }
    }

    public sealed class PanelEvent
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// Can be null. PanelTests shows a missing category giving CategorySequence 999.
        /// </summary>
        public PanelEventCategory Category { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        /// <summary>
        /// Seconds from the response's time to the event's next occurrences.
        /// </summary>
        public List<int> TimesRemaining { get; set; }
        /// <summary>
        /// Used only when TimesRemaining has no entries. PanelTests turns [120, 0, 30] plus 600
        /// into times at 30 s and 120 s, turns an empty list plus 600 into one time at 600 s, and
        /// turns no list plus 0 into no time at all.
        /// </summary>
        public int? NextTimeSeconds { get; set; }
    }

    public sealed class PanelEventCategory
    {
        public string Name { get; set; }
        /// <summary>
        /// Orders both the category filters and the events of the events tab.
        /// </summary>
        public int Sequence { get; set; }
    }

    public sealed class PanelOnlineStreamer
    {
        /// <summary>
        /// Only entries with true here become live streamer rows.
        /// </summary>
        public bool Live { get; set; }
        public int Id { get; set; }
        public string Account { get; set; }
        public string Twitch { get; set; }
        public string Status { get; set; }
        public string Title { get; set; }
        public string GameName { get; set; }
        public int ViewerCount { get; set; }
        public string StartedAt { get; set; }
        public string ThumbnailUrl { get; set; }
    }
}
