/*
 * Content of one toast, queued by ToastQueueService and bound as the DataContext of a ToastWindow.
 */
namespace DashBoardEvent.ViewModels
{
    public sealed class ToastNotificationItem
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string AppName { get; set; }
        public string ImageUrl { get; set; }
    }
}
