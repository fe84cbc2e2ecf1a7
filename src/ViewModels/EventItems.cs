using System;
using System.Collections.Generic;

namespace DashBoardEvent.ViewModels
{
    /// <summary>
    /// One event of the events tab, with its upcoming local times in ascending order.
    /// </summary>
    public sealed class PanelEventViewItem
    {
        public PanelEventViewItem(int id, int categoryId, string categoryName, int categorySequence, string name, string imageUrl, List<DateTime> hourTimes)
        {
            Id = id;
            CategoryId = categoryId;
            CategoryName = categoryName;
            CategorySequence = categorySequence;
            Name = name;
            ImageUrl = imageUrl;
            HourTimes = hourTimes;
        }

        public int Id { get; }
        public int CategoryId { get; }
        public string CategoryName { get; }
        public int CategorySequence { get; }
        public string Name { get; }
        public string ImageUrl { get; }
        public List<DateTime> HourTimes { get; }

        /// <summary>
        /// The next time, or null when the event has none.
        /// </summary>
        public DateTime? TargetLocalTime => HourTimes.Count > 0 ? HourTimes[0] : (DateTime?)null;

        public TimeSpan? GetRemaining(DateTime now) => TargetLocalTime - now;
    }

    public sealed class EventCategoryFilterItem
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
