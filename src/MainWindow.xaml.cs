/*
 * Drives the dashboard from the panel API. Two dispatcher timers share state. The refresh replaces
 * _allEvents and rebinds every list. The reminder check reads whatever _allEvents holds at that
 * moment. _selectedCategoryId persists across refreshes, and ShowEvents re-checks it against each
 * new event list. The first successful refresh also runs an initial-load reminder check.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DashBoardEvent.Helpers;
using DashBoardEvent.Models;
using DashBoardEvent.Services;
using DashBoardEvent.ViewModels;

namespace DashBoardEvent
{
    /// <summary>
    /// Refreshes the panel every minute and checks the event reminders every 15 seconds.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// PanelApiUrl is read once when the window is created, so a changed App.config value takes
        /// effect only on the next start.
        /// </summary>
        private readonly PanelApiService _panelApi = new PanelApiService(ConfigurationManager.AppSettings["PanelApiUrl"]);
        private readonly EventNotificationService _notifications;
        private List<PanelEventViewItem> _allEvents = new List<PanelEventViewItem>();
        private int? _selectedCategoryId;
        private bool _hasLoaded;

        public MainWindow(UserSettings settings)
        {
            InitializeComponent();
            // The settings lambda returns the same UserSettings object that App loaded, so changes
            // to that object are seen at every reminder check.
            _notifications = new EventNotificationService(new ToastQueueService(ToastWindow.ShowAsync), () => settings);

            var refreshTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            // Ticks run on the dispatcher thread, so a refresh and a reminder check interleave
            // only at the refresh's await. A fetch slower than a minute lets a second refresh
            // start before the first ends.
            refreshTimer.Tick += async (s, e) => await RefreshAsync();
            refreshTimer.Start();

            var notifyTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(15) };
            // Before the first successful refresh this checks the initial empty list.
            notifyTimer.Tick += (s, e) => _notifications.CheckAndNotify(_allEvents);
            notifyTimer.Start();

            // Loaded gives the first refresh at once instead of after the first one-minute tick.
            Loaded += async (s, e) => await RefreshAsync();
        }

        /// <summary>
        /// A failed fetch is logged beside the program and the window keeps what it had.
        /// </summary>
        private async Task RefreshAsync()
        {
            AppPanelState state;
            try
            {
                // Mapping sits inside the try, so a mapper exception is logged and skipped like a
                // failed fetch.
                state = PanelStateMapper.Map(await _panelApi.FetchAsync());
            }
            catch (Exception ex)
            {
                FileLogger.Log(AppDomain.CurrentDomain.BaseDirectory, "error.log", nameof(RefreshAsync), ex);
                return;
            }

            // The whole event list is replaced. ShowEvents then drops a selected category that no
            // longer appears.
            _allEvents = EventTabBuilder.BuildEventItems(state);
            ShowEvents();

            StreamerList.ItemsSource = LiveStreamerMapper.Map(state);
            ServerName.Text = state.DiscordServerName;
            PresenceCount.Text = state.DiscordPresenceCount.ToString();
            // Channels are sorted by Position before they are wrapped for display.
            ChannelList.ItemsSource = state.DiscordChannels
                .OrderBy(x => x.Position)
                .Select(x => new DiscordChannelViewItem { Id = x.Id, Name = x.Name, Position = x.Position })
                .ToList();
            MemberList.ItemsSource = state.DiscordMembers
                .Select(x => new DiscordMemberViewItem { Username = x.Username, Status = x.Status, AvatarUrl = x.AvatarUrl, GameName = x.GameName })
                .ToList();

            // The flag is set only after a successful refresh, so a failed first fetch defers the
            // initial-load check to the next success. isInitialLoad lets events already inside the
            // lead time be announced, as NotificationTests shows with an event two minutes away.
            if (!_hasLoaded)
            {
                _hasLoaded = true;
                _notifications.CheckAndNotify(_allEvents, isInitialLoad: true);
            }
        }

        private void ShowEvents()
        {
            // A category id missing from the new list becomes null, meaning All. PanelTests shows
            // 9 becoming null while 4 is kept.
            _selectedCategoryId = EventTabBuilder.NormalizeSelectedCategoryId(_allEvents, _selectedCategoryId);
            FilterList.ItemsSource = EventTabBuilder.BuildFilters(_allEvents, _selectedCategoryId);

            // One "now" serves every row, so all remaining times are measured from the same
            // moment.
            var now = DateTime.Now;
            EventList.ItemsSource = EventTabBuilder.ApplyFilter(_allEvents, _selectedCategoryId)
                .Select(x => new
                {
                    x.Name,
                    Next = x.TargetLocalTime?.ToString(Globals.kAD4xQPWrapped),
                    Remaining = x.GetRemaining(now) is TimeSpan remaining ? EventTabBuilder.FormatMinutesNotification(remaining) : null
                })
                .ToList();
        }

        private void OnFilterClick(object sender, RoutedEventArgs e)
        {
            var filter = (EventCategoryFilterItem)((FrameworkElement)sender).DataContext;
            // The "all" key maps to null. Every other key is a category id written as text and is
            // parsed back to an int.
            _selectedCategoryId = filter.Key == LanguageManager.EventFilterAllKey ? (int?)null : int.Parse(filter.Key);
            ShowEvents();
        }
    }
}
