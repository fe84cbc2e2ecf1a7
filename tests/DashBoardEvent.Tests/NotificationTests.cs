/*
 * Tests EventNotificationService through a real ToastQueueService. The display records each toast
 * and returns a task that stays pending until the test completes it, which makes the queue's
 * one-at-a-time showing visible. The settings lambda returns the shared _settings, so changing its
 * lead time mid-test reaches the service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DashBoardEvent.Models;
using DashBoardEvent.Services;
using DashBoardEvent.ViewModels;
using Xunit;

namespace DashBoardEvent.Tests
{
    public class NotificationTests
    {
        private readonly List<ToastNotificationItem> _shown = new List<ToastNotificationItem>();
        /// <summary>
        /// One pending task per shown toast. Completing one lets the queue show the next.
        /// </summary>
        private readonly List<TaskCompletionSource<bool>> _open = new List<TaskCompletionSource<bool>>();
        private readonly UserSettings _settings = new UserSettings { NotifyMinutesBeforeEvent = 5 };
        private readonly EventNotificationService _service;

        public NotificationTests()
        {
            var queue = new ToastQueueService(item =>
            {
                _shown.Add(item);
                var toast = new TaskCompletionSource<bool>();
                _open.Add(toast);
                return toast.Task;
            });
            _service = new EventNotificationService(queue, () => _settings);
        }

        private static List<PanelEventViewItem> Events(string name, double secondsFromNow)
        {
            // Times are relative to DateTime.Now when the list is built, and only milliseconds
            // pass before the check.
            var at = DateTime.Now.AddSeconds(secondsFromNow);
            return new List<PanelEventViewItem> { new PanelEventViewItem(1, 1, "C", 1, name, "img", new List<DateTime> { at }) };
        }

        [Fact]
        public void ToastsOncePerEventAndLeadTimeAndOneAtATime()
        {
            // 270 s is 4.5 minutes, inside the 5-minute lead time. The message reads "in 5
            // minutes".
            var events = Events("Boss", 270);

            _service.CheckAndNotify(events);
            // The same event with the same lead time is not toasted again.
            _service.CheckAndNotify(events);

            var toast = Assert.Single(_shown);
            Assert.Equal("Boss", toast.Title);
            Assert.Equal("DashBoardEvent", toast.AppName);
            Assert.Equal("img", toast.ImageUrl);
            Assert.Equal($"Boss starts at {events[0].TargetLocalTime:HH:mm}, in 5 minutes.", toast.Message);

            // At 6 minutes the event is below the rolling window, so only the changed key lets it in.
            _settings.NotifyMinutesBeforeEvent = 6;
            // The new lead time queues a second toast, but it waits because the first display task
            // is still pending.
            _service.CheckAndNotify(events, isInitialLoad: true);
            Assert.Single(_shown);

            // Completing the first toast lets the queue take the next item, and the test expects
            // it shown before the assertion.
            _open[0].SetResult(true);
            Assert.Equal(2, _shown.Count);
        }

        [Fact]
        public void OnlyTheInitialLoadToastsBelowTheWindow()
        {
            // Two minutes out is under the 5-minute lead, but a regular check does not announce
            // it.
            var events = Events("Arena", 120);

            _service.CheckAndNotify(events);
            Assert.Empty(_shown);

            _service.CheckAndNotify(events, isInitialLoad: true);
            Assert.Equal("Arena starts at " + events[0].TargetLocalTime.Value.ToString("HH:mm") + ", in 2 minutes.", Assert.Single(_shown).Message);
        }

        [Fact]
        public void LastMinuteReadsLessThanAMinute()
        {
            _settings.NotifyMinutesBeforeEvent = 1;

            // A null name gives the title "Event". Thirty seconds reads as less than a minute.
            _service.CheckAndNotify(Events(null, 30));

            var toast = Assert.Single(_shown);
            Assert.Equal("Event", toast.Title);
            Assert.EndsWith("in less than a minute.", toast.Message);
        }
    }
}
