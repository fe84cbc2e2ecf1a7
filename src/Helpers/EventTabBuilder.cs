/*
 * Turns the panel's events into display items with absolute local target times, then works on that
 * list: building up to four filter entries, discarding a selected category that no item has,
 * filtering and sorting, and wording the minutes left. NormalizeSelectedCategoryId turns a stale
 * selection into null, so callers can pass its result to BuildFilters and ApplyFilter, where null
 * means all categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DashBoardEvent.Models;
using DashBoardEvent.Models.PanelApiModels;
using DashBoardEvent.ViewModels;

namespace DashBoardEvent.Helpers
{
    public static class EventTabBuilder
    {
        public static List<PanelEventViewItem> BuildEventItems(AppPanelState panelState)
        {
            var items = new List<PanelEventViewItem>();

            if (panelState?.Events == null || panelState.Events.Count == 0)
            {
                return items;
            }

            // Read once so that all offsets share one instant.
            var now = DateTime.Now;

            foreach (var panelEvent in panelState.Events)
            {
                var hourTimes = new List<DateTime>();

                // TimesRemaining wins over NextTimeSeconds. Zero and negative values are dropped
                // and the rest are sorted, so at 10:00:00 the values 120, 0 and 30 become 10:00:30
                // and 10:02:00. A list holding only non-positive values yields no time and never
                // reaches the fallback.
                if (panelEvent.TimesRemaining != null && panelEvent.TimesRemaining.Count > 0)
                {
                    foreach (var seconds in panelEvent.TimesRemaining.Where(x => x > 0).OrderBy(x => x))
                    {
                        hourTimes.Add(now.AddSeconds(seconds));
                    }
                }
                else if (panelEvent.NextTimeSeconds.HasValue && panelEvent.NextTimeSeconds.Value > 0)
                {
                    hourTimes.Add(now.AddSeconds(panelEvent.NextTimeSeconds.Value));
                }

                // A missing category sequence becomes 999, which places such events after
                // categories with lower sequences when sorted.
                items.Add(new PanelEventViewItem(
                    panelEvent.Id,
                    panelEvent.CategoryId,
                    panelEvent.Category?.Name,
                    panelEvent.Category?.Sequence ?? 999,
                    panelEvent.Name ?? LanguageManager.EventFallbackName,
                    panelEvent.ImageUrl,
                    hourTimes
                ));
            }

            return items;
        }

        public static List<EventCategoryFilterItem> BuildFilters(List<PanelEventViewItem> allEvents, int? selectedCategoryId)
        {
            var filters = new List<EventCategoryFilterItem>
            {
                new EventCategoryFilterItem
                {
                    Key = LanguageManager.EventFilterAllKey,
                    Name = LanguageManager.EventFilterAll,
                    IsSelected = !selectedCategoryId.HasValue
                }
            };

            // Name and sequence come from each group's first item. Only the first three
            // categories, by sequence and then name, get a filter, so a selected fourth category
            // leaves no entry selected.
            var categories = allEvents
                .GroupBy(x => x.CategoryId)
                .Select(g => new
                {
                    CategoryId = g.Key,
                    CategoryName = g.First().CategoryName ?? LanguageManager.EventFilterUnknown,
                    Sequence = g.First().CategorySequence
                })
                .OrderBy(x => x.Sequence)
                .ThenBy(x => x.CategoryName)
                .Take(3)
                .ToList();

            foreach (var category in categories)
            {
                filters.Add(new EventCategoryFilterItem
                {
                    Key = category.CategoryId.ToString(),
                    Name = category.CategoryName,
                    IsSelected = selectedCategoryId == category.CategoryId
                });
            }

            return filters;
        }

        public static int? NormalizeSelectedCategoryId(List<PanelEventViewItem> allEvents, int? selectedCategoryId)
        {
            if (!selectedCategoryId.HasValue)
            {
                return null;
            }

            var exists = allEvents.Any(x => x.CategoryId == selectedCategoryId.Value);
            return exists ? selectedCategoryId : null;
        }

        public static List<PanelEventViewItem> ApplyFilter(List<PanelEventViewItem> allEvents, int? categoryId)
        {
            // Within each category sequence, events sort by earliest target time, then by name.
            // Events with no time go last because they are compared as DateTime.MaxValue.
            return allEvents
                .Where(x => !categoryId.HasValue || x.CategoryId == categoryId.Value)
                .OrderBy(x => x.CategorySequence)
                .ThenBy(x => x.TargetLocalTime ?? DateTime.MaxValue)
                .ThenBy(x => x.Name)
                .ToList();
        }

        public static string FormatMinutesNotification(TimeSpan ts)
        {
            // Minutes round up, so 1 minute 30 seconds reads as 2. Anything under a minute,
            // including a negative span, gets the about-to-begin text.
            if (ts.TotalMinutes >= 1)
            {
                return string.Format(LanguageManager.NotificationRemainMinutesFormat, (int)Math.Ceiling(ts.TotalMinutes));
            }

            return LanguageManager.NotificationAboutBeginning;
        }
    }
}
