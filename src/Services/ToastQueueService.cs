using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DashBoardEvent.ViewModels;

namespace DashBoardEvent.Services
{
    /// <summary>
    /// Shows queued toasts one at a time, in the order they came, through the display the program
    /// hands in; the display's task completes when its toast has gone.
    /// </summary>
    public sealed class ToastQueueService
    {
        private readonly Queue<ToastNotificationItem> _queue = new Queue<ToastNotificationItem>();
        private readonly Func<ToastNotificationItem, Task> _display;
        private bool _isShowing;

        public ToastQueueService(Func<ToastNotificationItem, Task> display)
        {
            _display = display;
        }

        public void Enqueue(ToastNotificationItem item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
                if (_isShowing)
                {
                    return;
                }

                _isShowing = true;
            }

            _ = ShowQueuedAsync();
        }

        private async Task ShowQueuedAsync()
        {
            while (true)
            {
                ToastNotificationItem next;
                lock (_queue)
                {
                    if (_queue.Count == 0)
                    {
                        _isShowing = false;
                        return;
                    }

                    next = _queue.Dequeue();
                }

                await _display(next);
            }
        }
    }
}
