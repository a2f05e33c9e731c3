// Stand-in for BepInEx.Configuration: entries bound to a plain file of "[Section]" headers, "## description"
// lines and "key = value" lines.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;

namespace BepInEx.Configuration
{
    public abstract class AcceptableValueBase
    {
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
            Tags = tags;
        }

        public string Description { get; }

        public AcceptableValueBase AcceptableValues { get; }

        public object[] Tags { get; }
    }

    public abstract class ConfigEntryBase
    {
        internal string Section;
        internal string Key;

        public ConfigDescription Description { get; internal set; }

        public abstract object BoxedValue { get; }

        public string GetSerializedValue() =>
            BoxedValue is bool flag ? (flag ? "true" : "false") : TypeDescriptor.GetConverter(BoxedValue).ConvertToInvariantString(BoxedValue);

        /// <summary>Throws when the text does not convert to the entry's type.</summary>
        public abstract void SetSerializedValue(string value);
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        /// <summary>
        /// Plain property: setting it neither enforces AcceptableValues nor raises SettingChanged,
        /// unlike BepInEx, where the setter clamps the value and fires the event.
        /// </summary>
        public T Value { get; set; }

        public override object BoxedValue => Value;

        public override void SetSerializedValue(string value) =>
            Value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
    }

    public class ConfigFile
    {
        private readonly List<ConfigEntryBase> m_entries = new List<ConfigEntryBase>();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            ConfigFilePath = configPath;
            if (saveOnInit)
                Save();
        }

        public string ConfigFilePath { get; }

        /// <summary>Takes the value the file holds, else the default, and saves.</summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            // Binding the same section and key again adds a second entry here, unlike BepInEx,
            // which returns the entry already bound.
            var entry = new ConfigEntry<T> { Section = section, Key = key, Description = configDescription, Value = defaultValue };
            if (Read().TryGetValue((section, key), out string stored))
                entry.SetSerializedValue(stored);
            m_entries.Add(entry);
            Save();
            return entry;
        }

        public void Reload()
        {
            Dictionary<(string, string), string> values = Read();
            foreach (ConfigEntryBase entry in m_entries)
                if (values.TryGetValue((entry.Section, entry.Key), out string value))
                    entry.SetSerializedValue(value);
        }

        public void Save()
        {
            var text = new StringBuilder();
            foreach (IGrouping<string, ConfigEntryBase> section in m_entries.GroupBy(e => e.Section))
            {
                text.AppendLine($"[{section.Key}]").AppendLine();
                foreach (ConfigEntryBase entry in section)
                {
                    if (entry.Description != null)
                        text.AppendLine("## " + entry.Description.Description);
                    text.AppendLine($"{entry.Key} = {entry.GetSerializedValue()}").AppendLine();
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            File.WriteAllText(ConfigFilePath, text.ToString());
        }

        private Dictionary<(string, string), string> Read()
        {
            var values = new Dictionary<(string, string), string>();
            if (!File.Exists(ConfigFilePath))
                return values;
            string section = "";
            foreach (string line in File.ReadAllLines(ConfigFilePath).Select(l => l.Trim()))
            {
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2);
                else if (!line.StartsWith("#") && equals > 0)
                    values[(section, line.Substring(0, equals).Trim())] = line.Substring(equals + 1).Trim();
            }
            return values;
        }
    }
}
