/*
 * Starts the WPF application and runs its start-up sequence. Main calls DllLoader.Attach before
 * the App runs. OnStartup then loads the configuration, applies its language to the shared
 * TranslationService and shows the main window, and only after that awaits the launch of the
 * configured executables.
 */
using System;
using System.Windows;
using DashBoardEvent.Localization;
using DashBoardEvent.Models;
using DashBoardEvent.Services;

namespace DashBoardEvent
{
    public sealed class App : Application
    {
        [STAThread]
        public static void Main()
        {
            DllLoader.Attach();
            new App().Run();
        }

        /// <summary>
        /// Loads the settings, shows the main window, then starts the configured programs.
        /// </summary>
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var config = new AppConfigService().Load();
            TranslationService.Instance.SetLanguage(config.Settings.Language);
            MainWindow = new MainWindow(config.Settings);
            MainWindow.Show();
            await new ExecutableLauncherService().LaunchAsync(config.Executables);
        }
    }
}
