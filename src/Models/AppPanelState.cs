/*
 * A flattened snapshot of panel data, read by the event and streamer mappers; it has no behaviour
 * of its own.
 */
using System.Collections.Generic;
using DashBoardEvent.Models.PanelApiModels;
using DashBoardEvent.ViewModels;

namespace DashBoardEvent.Models
{
    public sealed class AppPanelState
    {
        public string Domain { get; set; }
        public string Status { get; set; }
        public string Title { get; set; }
        public int Nivel { get; set; }
        public string ExpiresAt { get; set; }
        public string ExpiresAtDate { get; set; }
        public string ExpiresAtDateTime { get; set; }
        public string AvatarUrl { get; set; }

        public string TimezoneName { get; set; }
        public string TimezoneNowLocal { get; set; }
        public string TimezoneNowUtc { get; set; }
        /// <summary>
        /// Zero when the response had no timezone.
        /// </summary>
        public int TimezoneOffsetSeconds { get; set; }
        public string TimezoneOffsetLabel { get; set; }

        public bool DiscordConfigured { get; set; }
        /// <summary>
        /// Defaults to false here, but PanelStateMapper sets true when the Discord section is
        /// absent, so the value depends on how the object was built.
        /// </summary>
        public bool DiscordIsEnabled { get; set; }
        public string DiscordChannelId { get; set; }
        public bool DiscordValidationOk { get; set; }
        public int DiscordValidationStatus { get; set; }
        public string DiscordValidationMessage { get; set; }
        public string DiscordValidationHint { get; set; }
        public string DiscordServerId { get; set; }
        public string DiscordServerName { get; set; }
        public string DiscordInvite { get; set; }
        public int DiscordPresenceCount { get; set; }
        /// <summary>
        /// Lists start non-null, yet the setters accept null, and the event and streamer code
        /// checks for it.
        /// </summary>
        public List<DiscordChannelItem> DiscordChannels { get; set; } = new List<DiscordChannelItem>();
        public List<DiscordMember> DiscordMembers { get; set; } = new List<DiscordMember>();

        public bool TwitcastingIsEnabled { get; set; }

        public List<PanelEvent> Events { get; set; } = new List<PanelEvent>();

        /// <summary>
        /// Stored rather than computed from OnlineStreamers, so the two can disagree if set
        /// separately; LiveStreamerMapper needs both.
        /// </summary>
        public bool HasOnlineStreamer { get; set; }
        public List<PanelOnlineStreamer> OnlineStreamers { get; set; } = new List<PanelOnlineStreamer>();
    }
}
