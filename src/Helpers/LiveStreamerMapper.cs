/*
 * Copies the panel's online streamers into view models, keeping only non-null entries flagged live
 * and marking each result as online.
 */
using System.Collections.Generic;
using DashBoardEvent.Models;
using DashBoardEvent.ViewModels;

namespace DashBoardEvent.Helpers
{
    public static class LiveStreamerMapper
    {
        public static List<LiveStreamerViewModel> Map(AppPanelState state)
        {
            var result = new List<LiveStreamerViewModel>();

            // Returns an empty list, never null, when the state is missing or HasOnlineStreamer is
            // false, even if OnlineStreamers still holds entries.
            if (state == null || !state.HasOnlineStreamer || state.OnlineStreamers == null || state.OnlineStreamers.Count == 0)
            {
                return result;
            }

            foreach (var stream in state.OnlineStreamers)
            {
                // Entries that are null or not live are skipped, so the result may be shorter than
                // the input or empty.
                if (stream == null || !stream.Live)
                {
                    continue;
                }

                result.Add(new LiveStreamerViewModel
                {
                    IsOnline = true,
                    Id = stream.Id,
                    Account = stream.Account,
                    Twitch = stream.Twitch,
                    Status = stream.Status,
                    Title = stream.Title,
                    GameName = stream.GameName,
                    ViewerCount = stream.ViewerCount,
                    StartedAt = stream.StartedAt,
                    ThumbnailUrl = stream.ThumbnailUrl
                });
            }

            return result;
        }
    }
}
