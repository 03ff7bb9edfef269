// Stands in for the Plugin.Settings package (Xam.Plugins.Settings), which no registry here serves.
// The settings live in one JSON file in the phone's storage (the folder that PHONE_STORAGE names),
// so a saved value outlives a restart of the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static Settings Current { get; } = new Settings();
    }

    public class Settings
    {
        readonly object _gate = new object();

        static readonly string FilePath = Path.Combine(Environment.GetEnvironmentVariable("PHONE_STORAGE") ?? "phone-storage", "settings.json");

        Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            lock (_gate)
            {
                return Load().TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : defaultValue;
            }
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            lock (_gate)
            {
                var values = Load();
                values[key] = JsonSerializer.Serialize(value);
                Save(values);
                return true;
            }
        }

        public void Remove(string key)
        {
            lock (_gate)
            {
                var values = Load();
                if (values.Remove(key))
                    Save(values);
            }
        }
    }
}
