/*
 * Row data for one live stream. LiveStreamerMapper fills it only from PanelOnlineStreamer entries
 * with Live set, and those rows show IsOnline as true, as PanelTests checks.
 */
namespace DashBoardEvent.ViewModels
{
    public sealed class LiveStreamerViewModel
    {
        public bool IsOnline { get; set; }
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
