// Stand-in for Xam.Plugins.Settings (not served by NuGet here): the app's key-value settings, kept
// as JSON in settings.json in CrossSettings.Folder, so that they outlive the app as on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        void AddOrUpdateValue(string key, string value);
        void Remove(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        /// <summary>
        /// Where the settings file lives; DORLEDEX_SETTINGS names it, else the user's local app data.
        /// </summary>
        public static string Folder { get; set; } = Environment.GetEnvironmentVariable("DORLEDEX_SETTINGS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DorleDex");

        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        string FilePath => Path.Combine(CrossSettings.Folder, "settings.json");

        Dictionary<string, string> Read()
        {
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        void Write(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(CrossSettings.Folder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return Read().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public void AddOrUpdateValue(string key, string value)
        {
            var values = Read();
            values[key] = value;
            Write(values);
        }

        public void Remove(string key)
        {
            var values = Read();
            if (values.Remove(key))
                Write(values);
        }
    }
}
