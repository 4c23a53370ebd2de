// Stand-in for Xamarin.Essentials, whose published package throws off a device: Preferences in memory, AppInfo from the manifest.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        /// <summary>
        /// Held only in memory for the process, unlike Xamarin.Essentials, which persists them
        /// across launches.
        /// </summary>
        static readonly ConcurrentDictionary<string, string> values = new();

        public static string Get(string key, string defaultValue) => values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void Set(string key, string value)
        {
            if (value == null)
                values.TryRemove(key, out _);
            else
                values[key] = value;
        }
    }

    public static class AppInfo
    {
        public static string PackageName { get; } = (string)XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Attribute("package");
    }
}
