/*
 * Decides which upcoming events should raise a toast and queues at most one toast per event
 * occurrence. Each check reads the current settings through a delegate, so a changed lead time
 * applies on the next call. A set kept across calls holds a key built from event id, target time
 * and lead time for each announced occurrence. After each non-empty pass, keys for events no
 * longer listed, or more than ten minutes past, are dropped. The method must be called repeatedly,
 * because an event fires only while its remaining time falls inside a one-minute window during
 * some call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DashBoardEvent.Localization;
using DashBoardEvent.Models;
using DashBoardEvent.ViewModels;
using DashBoardEvent.Helpers;

namespace DashBoardEvent.Services
{
    public sealed class EventNotificationService
    {
        private readonly HashSet<string> _notifiedKeys = new HashSet<string>();
        private readonly ToastQueueService _toastQueueService;
        private readonly Func<UserSettings> _settingsProvider;

        public EventNotificationService(ToastQueueService toastQueueService, Func<UserSettings> settingsProvider)
        {
            _toastQueueService = toastQueueService;
            _settingsProvider = settingsProvider;
        }

        /// <summary>
        /// With a lead time of 5 minutes, the trigger is 300 s and the window starts at 240 s. An
        /// event with 290 s left fires, while one with 230 s left is skipped unless this is the
        /// initial load. An empty list returns before cleanup, so the existing keys are kept.
        /// </summary>
        public void CheckAndNotify(List<PanelEventViewItem> events, bool isInitialLoad = false)
        {
            if (events.Count == 0)
            {
                return;
            }

            var now = DateTime.Now;
            var translation = TranslationService.Instance;
            var settings = _settingsProvider();
            // The lead time is clamped to at least 1 minute, so the trigger is at least 60 s and
            // the window start at least 0.
            var notifyMinutesBeforeEvent = Math.Max(1, settings.NotifyMinutesBeforeEvent);
            var triggerSeconds = notifyMinutesBeforeEvent * 60.0;
            var rollingWindowStartSeconds = Math.Max(0, triggerSeconds - 60.0);

            foreach (var item in events)
            {
                var remaining = item.GetRemaining(now);
                var target = item.TargetLocalTime;
                if (!remaining.HasValue || !target.HasValue)
                {
                    continue;
                }

                if (remaining.Value.TotalSeconds < 0)
                {
                    continue;
                }

                // Because the lead time is part of the key, changing the setting produces new
                // keys, and an occurrence already announced under the old lead time can fire
                // again.
                var key = string.Format(Globals.HzwGVrWrapped, item.Id, target.Value, notifyMinutesBeforeEvent);
                if (_notifiedKeys.Contains(key))
                {
                    continue;
                }

                var shouldNotify =
                    remaining.Value.TotalSeconds <= triggerSeconds &&
                    remaining.Value.TotalSeconds > rollingWindowStartSeconds;

                // On the first load, an event already past the window but still inside the lead
                // time, such as 100 s left against a 300 s trigger, notifies once. This way,
                // opening the app late does not silently miss it.
                if (!shouldNotify && isInitialLoad && remaining.Value.TotalSeconds > 0 && remaining.Value.TotalSeconds < triggerSeconds)
                {
                    shouldNotify = true;
                }

                if (!shouldNotify)
                {
                    continue;
                }

                _notifiedKeys.Add(key);

                var eventName = string.IsNullOrWhiteSpace(item.Name) ? translation.Translate(Globals.pSrrgnWrapped) : item.Name;
                _toastQueueService.Enqueue(new ToastNotificationItem
                {
                    Title = eventName,
                    Message = string.Format(
                        translation.Translate(Globals.zYwQcKwWrapped),
                        eventName,
                        target.Value.ToString(Globals.kAD4xQPWrapped),
                        FormatRemainingForNotification(remaining.Value)),
                    AppName = translation.Translate(Globals.FYyj4Wrapped),
                    ImageUrl = item.ImageUrl
                });
            }

            CleanupOldKeys(events, now, notifyMinutesBeforeEvent);
        }

        private void CleanupOldKeys(List<PanelEventViewItem> events, DateTime now, int notifyMinutes)
        {
            var validKeys = new HashSet<string>();

            foreach (var item in events)
            {
                var target = item.TargetLocalTime;
                if (!target.HasValue)
                {
                    continue;
                }

                // Only occurrences whose target is at most ten minutes past keep their key, so a
                // recently passed event cannot refire. Keys are rebuilt with the current lead
                // time, which also discards keys made under an older one.
                if (target.Value < now.AddMinutes(-10))
                {
                    continue;
                }

                validKeys.Add(string.Format(Globals.HzwGVrWrapped, item.Id, target.Value, notifyMinutes));
            }

            // The stale keys are copied with ToList before removal, because changing a HashSet
            // while enumerating it throws.
            var staleKeys = _notifiedKeys.Where(x => !validKeys.Contains(x)).ToList();
            foreach (var staleKey in staleKeys)
            {
                _notifiedKeys.Remove(staleKey);
            }
        }

        /// <summary>
        /// A remaining time of at most 60 s gets one translated phrase. Above that, minutes are
        /// rounded up, so 61 s gives 2 and 150 s gives 3.
        /// </summary>
        private static string FormatRemainingForNotification(TimeSpan remaining)
        {
            var translation = TranslationService.Instance;

            if (remaining.TotalSeconds <= 60)
            {
                return translation.Translate(Globals.bJ1XEWrapped);
            }

            var minutesLeft = (int)Math.Ceiling(remaining.TotalMinutes);
            if (minutesLeft <= 1)
            {
                return Globals.edZgqAWrapped + translation.Translate(Globals.bKCMVWrapped);
            }

            return string.Format(Globals.jBUgbBDWrapped, minutesLeft, translation.Translate(Globals.jBUgbBDWrappedWtf));
        }
    }
}
