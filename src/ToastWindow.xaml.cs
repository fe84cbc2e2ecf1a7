using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DashBoardEvent.ViewModels;

namespace DashBoardEvent
{
    /// <summary>
    /// A toast in the bottom-right corner of the screen that closes itself after a few seconds.
    /// </summary>
    public partial class ToastWindow : Window
    {
        private ToastWindow(ToastNotificationItem item)
        {
            InitializeComponent();
            DataContext = item;
            Loaded += (s, e) =>
            {
                Left = SystemParameters.WorkArea.Right - ActualWidth - 10;
                Top = SystemParameters.WorkArea.Bottom - ActualHeight - 10;
            };

            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(6) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Close();
            };
            timer.Start();
        }

        /// <summary>
        /// The display handed to ToastQueueService: completes when the toast has closed.
        /// </summary>
        public static Task ShowAsync(ToastNotificationItem item)
        {
            var closed = new TaskCompletionSource<bool>();
            var window = new ToastWindow(item);
            window.Closed += (s, e) => closed.TrySetResult(true);
            window.Show();
            return closed.Task;
        }
    }
}
