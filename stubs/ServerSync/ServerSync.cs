// Stand-in for the ServerSync library. Syncing runs over the game's network, which is not rebuilt: this
// keeps the entries it is given, which of them are synchronized, and the locking entry.
using System.Collections.Generic;
using System.Linq;
using BepInEx.Configuration;

namespace ServerSync
{
    public class OwnConfigEntryBase
    {
        public ConfigEntryBase BaseConfig;

        public bool SynchronizedConfig = true;
    }

    public class SyncedConfigEntry<T> : OwnConfigEntryBase
    {
    }

    public class ConfigSync
    {
        public readonly string Name;
        public string DisplayName;
        public string CurrentVersion;
        public string MinimumRequiredVersion;
        public bool ModRequired;

        public readonly List<OwnConfigEntryBase> allConfigs = new List<OwnConfigEntryBase>();

        public ConfigSync(string name) => Name = name;

        public OwnConfigEntryBase LockingConfig { get; private set; }

        public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
        {
            if (allConfigs.FirstOrDefault(c => c.BaseConfig == configEntry) is SyncedConfigEntry<T> known)
                return known;
            var synced = new SyncedConfigEntry<T> { BaseConfig = configEntry };
            allConfigs.Add(synced);
            return synced;
        }

        public OwnConfigEntryBase AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) => LockingConfig = AddConfigEntry(lockingConfig);
    }
}
