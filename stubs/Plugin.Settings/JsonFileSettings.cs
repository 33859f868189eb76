// Stand-in for the Plugin.Settings package (not served here): settings kept in a JSON file, as a device keeps its preferences.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    /// <summary>
    /// One JSON object of key to string, integer or boolean. The file is read on first use and
    /// written again after each change. A value stored as another type reads as the default
    /// unless it converts (e.g. the string "5" read as an int).
    /// </summary>
    internal sealed class JsonFileSettings : ISettings
    {
        private readonly string path;
        private readonly object gate = new object();
        private JObject values;

        public JsonFileSettings(string path)
        {
            this.path = path;
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            JToken token = Find(key);
            if (token == null || token.Type == JTokenType.Null)
            {
                return defaultValue;
            }

            return (string)token;
        }

        public int GetValueOrDefault(string key, int defaultValue)
        {
            JToken token = Find(key);
            switch (token?.Type)
            {
                case JTokenType.Integer:
                    return (int)token;
                case JTokenType.String:
                    return int.TryParse((string)token, out int parsed) ? parsed : defaultValue;
                default:
                    return defaultValue;
            }
        }

        public bool GetValueOrDefault(string key, bool defaultValue)
        {
            JToken token = Find(key);
            switch (token?.Type)
            {
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.String:
                    return bool.TryParse((string)token, out bool parsed) ? parsed : defaultValue;
                default:
                    return defaultValue;
            }
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            return value == null ? Remove(key) : Store(key, new JValue(value));
        }

        public bool AddOrUpdateValue(string key, int value)
        {
            return Store(key, new JValue(value));
        }

        public bool AddOrUpdateValue(string key, bool value)
        {
            return Store(key, new JValue(value));
        }

        private JToken Find(string key)
        {
            CheckKey(key);
            lock (gate)
            {
                return Values()[key];
            }
        }

        private bool Store(string key, JValue value)
        {
            CheckKey(key);
            lock (gate)
            {
                JObject all = Values();
                if (JToken.DeepEquals(all[key], value))
                {
                    return false;
                }

                all[key] = value;
                Save(all);
                return true;
            }
        }

        private bool Remove(string key)
        {
            CheckKey(key);
            lock (gate)
            {
                JObject all = Values();
                if (!all.Remove(key))
                {
                    return false;
                }

                Save(all);
                return true;
            }
        }

        private static void CheckKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("A settings key must not be empty.", nameof(key));
            }
        }

        /// <summary>The values, read from the file the first time (empty when it is missing or unreadable).</summary>
        private JObject Values()
        {
            if (values != null)
            {
                return values;
            }

            values = new JObject();
            if (File.Exists(path))
            {
                try
                {
                    values = JObject.Parse(File.ReadAllText(path, Encoding.UTF8));
                }
                catch (JsonException e)
                {
                    Console.Error.WriteLine($"settings: ignoring unreadable {path}: {e.Message}");
                }
            }

            return values;
        }

        /// <summary>Writes to a side file first, then moves it over the settings file.</summary>
        private void Save(JObject all)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            string temporary = path + ".tmp";
            File.WriteAllText(temporary, all.ToString(Formatting.Indented), new UTF8Encoding(false));
            if (File.Exists(path))
            {
                File.Replace(temporary, path, null);
            }
            else
            {
                File.Move(temporary, path);
            }
        }
    }
}
