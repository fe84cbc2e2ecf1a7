/*
 * Serves a fixed set of library assemblies from resources embedded in this assembly when the
 * runtime cannot find them on disk. Attach must run before the first use of any of those
 * libraries, because the handler only sees resolve requests raised after it is added.
 */
using System;
using System.Reflection;

namespace DashBoardEvent.Models
{
    public static class DllLoader
    {
        public static void Attach()
        {
            // Each call adds another handler; the runtime raises this event only after its normal
            // probing fails.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // Version, culture and key are dropped, so "Wpf.Ui, Version=…, Culture=neutral"
                // becomes "Wpf.Ui.dll" and any requested version gets the same embedded copy.
                var name = new AssemblyName(args.Name).Name + ".dll";

                string resourceName = null;

                switch (name)
                {
                    case "MySqlConnector.dll":
                        resourceName = "DashBoardEvent.Content.MySqlConnector.dll";
                        break;

                    case "Wpf.Ui.dll":
                        resourceName = "DashBoardEvent.Content.Wpf.Ui.dll";
                        break;

                    case "Microsoft.Extensions.Primitives.dll":
                        resourceName = "DashBoardEvent.Content.Microsoft.Extensions.Primitives.dll";
                        break;

                    case "Microsoft.Extensions.Logging.Abstractions.dll":
                        resourceName = "DashBoardEvent.Content.Microsoft.Extensions.Logging.Abstractions.dll";
                        break;

                    case "Microsoft.Extensions.Logging.dll":
                        resourceName = "DashBoardEvent.Content.Microsoft.Extensions.Logging.dll";
                        break;

                    case "Microsoft.Extensions.DependencyInjection.Abstractions.dll":
                        resourceName = "DashBoardEvent.Content.Microsoft.Extensions.DependencyInjection.Abstractions.dll";
                        break;

                    case "Microsoft.Extensions.DependencyInjection.dll":
                        resourceName = "DashBoardEvent.Content.Microsoft.Extensions.DependencyInjection.dll";
                        break;

                    case "System.Runtime.InteropServices.RuntimeInformation.dll":
                        resourceName = "DashBoardEvent.Content.System.Runtime.InteropServices.RuntimeInformation.dll";
                        break;
                }

                // Returning null leaves the request unresolved, so other handlers may answer or
                // the load fails as usual.
                if (resourceName == null)
                    return null;

                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    if (stream == null)
                        return null;

                    var data = new byte[stream.Length];
                    stream.Read(data, 0, data.Length);
                    // Loading from bytes gives an assembly with no file location on disk.
                    return Assembly.Load(data);
                }
            };
        }
    }
}
