/*
 * Flattens the nested panel API response into one AppPanelState. Each missing section is replaced
 * with defaults, so collections are never null and flags and numbers get fixed values.
 */
using System.Collections.Generic;
using DashBoardEvent.Models;
using DashBoardEvent.Models.PanelApiModels;

namespace DashBoardEvent.Helpers
{
    public static class PanelStateMapper
    {
        public static AppPanelState Map(PanelApiResponse response)
        {
            // The response itself is dereferenced and must not be null; only a missing Data is
            // replaced with an empty one.
            var data = response.Data ?? new PanelApiData();
            // HasOnlineStreamer below counts these entries whatever their Live flag;
            // LiveStreamerMapper filters on Live later.
            var streamers = data.OnlineStreamers ?? new List<PanelOnlineStreamer>();

            // When the Discord or Twitcasting section is missing, IsEnabled defaults to true while
            // Configured and ValidationOk default to false, so a missing section reads as enabled
            // but unconfigured. A missing timezone gives an offset of 0, and a missing validation
            // status gives 0.
            return new AppPanelState
            {
                Domain = data.Domain,
                Status = data.Status,
                Title = data.Title,
                Nivel = data.Nivel,
                ExpiresAt = data.ExpiresAt,
                ExpiresAtDate = data.ExpiresAtDate,
                ExpiresAtDateTime = data.ExpiresAtDateTime,
                AvatarUrl = data.AvatarUrl,
                TimezoneName = data.Timezone?.Name,
                TimezoneNowLocal = data.Timezone?.NowLocal,
                TimezoneNowUtc = data.Timezone?.NowUtc,
                TimezoneOffsetSeconds = data.Timezone?.OffsetSeconds ?? 0,
                TimezoneOffsetLabel = data.Timezone?.OffsetLabel,
                DiscordConfigured = data.Discord?.Configured ?? false,
                DiscordIsEnabled = data.Discord?.IsEnabled ?? true,
                DiscordChannelId = data.Discord?.DiscordChannelId,
                DiscordValidationOk = data.Discord?.Validation?.Ok ?? false,
                DiscordValidationStatus = data.Discord?.Validation?.Status ?? 0,
                DiscordValidationMessage = data.Discord?.Validation?.Message,
                DiscordValidationHint = data.Discord?.Validation?.Hint,
                DiscordServerId = data.Discord?.Validation?.Payload?.Id,
                DiscordServerName = data.Discord?.Validation?.Payload?.Name,
                DiscordInvite = data.Discord?.Validation?.Payload?.InstantInvite,
                DiscordPresenceCount = data.Discord?.Validation?.Payload?.PresenceCount ?? 0,
                DiscordChannels = data.Discord?.Validation?.Payload?.Channels ?? new List<DiscordChannelItem>(),
                DiscordMembers = data.Discord?.Validation?.Payload?.Members ?? new List<DiscordMember>(),
                TwitcastingIsEnabled = data.Twitcasting?.IsEnabled ?? true,
                Events = data.Events ?? new List<PanelEvent>(),
                HasOnlineStreamer = streamers.Count > 0,
                OnlineStreamers = streamers
            };
        }
    }
}
