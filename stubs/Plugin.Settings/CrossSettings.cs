// Stand-in for the Plugin.Settings package (not served here): the app's way to the settings store.
using System;
using System.IO;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    /// <summary>
    /// <see cref="Current"/> is a JSON file store, created on first use. Its file is
    /// PLUGIN_SETTINGS_FILE when that variable is set, else
    /// LocalApplicationData/QuraanWordsAna/settings.json.
    /// </summary>
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> current =
            new Lazy<ISettings>(() => new JsonFileSettings(SettingsFilePath()));

        public static ISettings Current => current.Value;

        private static string SettingsFilePath()
        {
            string path = Environment.GetEnvironmentVariable("PLUGIN_SETTINGS_FILE");
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }

            string folder = Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Path.Combine(folder, "QuraanWordsAna", "settings.json");
        }
    }
}
