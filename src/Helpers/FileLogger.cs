/*
 * Appends one line per exception to a file under the given directory, and swallows any failure so
 * that logging never throws.
 */
using System;
using System.IO;

namespace DashBoardEvent.Helpers
{
    public static class FileLogger
    {
        public static void Log(string baseDirectory, string fileName, string origin, Exception ex)
        {
            try
            {
                var path = Path.Combine(baseDirectory, fileName);
                // Stack trace and inner exceptions are not written.
                var line = $"{DateTime.Now:O} | {origin} | {ex.GetType().Name} | {ex.Message}{Environment.NewLine}";
                File.AppendAllText(path, line);
            }
            catch
            {
            }
        }
    }
}
