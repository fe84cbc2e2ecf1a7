/*
 * Starts each enabled, user-configured program in list order, skipping null entries and blank
 * paths. A missing file or a failed start shows an error dialog over the main window, and the loop
 * then moves on to the next entry. One bad entry therefore does not stop the rest.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DashBoardEvent.Helpers;
using DashBoardEvent.Localization;
using DashBoardEvent.Models;

namespace DashBoardEvent.Services
{
    public sealed class ExecutableLauncherService
    {
        private readonly TranslationService _translation = TranslationService.Instance;

        /// <summary>
        /// A null sequence does nothing. The filter is materialized once with ToList, so the source
        /// is enumerated a single time before any program starts.
        /// </summary>
        public async Task LaunchAsync(IEnumerable<ExecutableConfig> executables)
        {
            if (executables == null)
            {
                return;
            }

            var toRun = executables
                .Where(x => x != null && x.Enabled && !string.IsNullOrWhiteSpace(x.Path))
                .ToList();

            foreach (var executable in toRun)
            {
                try
                {
                    if (!File.Exists(executable.Path))
                    {
                        CustomMessageBox.Show(
                            System.Windows.Application.Current.MainWindow,
                            string.Format(_translation[TranslationKeys.ExecutableNotFoundFormat], executable.Path),
                            _translation[TranslationKeys.ErrorTitle],
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Error);
                        continue;
                    }

                    // Shell execute lets non-executable paths open with their associated program;
                    // working directory is the file's folder.
                    // The returned Process only holds a handle to the started program; it is
                    // released at once, and is null when no new process was started.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = executable.Path,
                        UseShellExecute = true,
                        WorkingDirectory = Path.GetDirectoryName(executable.Path)
                                           ?? System.AppDomain.CurrentDomain.BaseDirectory
                    })?.Dispose();

                    // Yielding returns control to the caller's context between launches instead of
                    // starting every program in one uninterrupted run.
                    await Task.Yield();
                }
                catch (System.Exception ex)
                {
                    // This message names the entry by Name, while the not-found message above
                    // shows its Path.
                    CustomMessageBox.Show(
                                                   System.Windows.Application.Current.MainWindow,
                        string.Format(_translation[TranslationKeys.ErrorStartingExecutableFormat], executable.Name, ex.Message),
                                                   _translation[TranslationKeys.ErrorStartingExecutableTitle],
                                                   System.Windows.MessageBoxButton.OK,
                                                   System.Windows.MessageBoxImage.Error);
                }
            }
        }
    }
}
