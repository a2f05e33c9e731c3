/*
 * Small holder types that collect item configuration: trade offers, creature drop entries,
 * crafting requirements and crafting station levels. Each list class exposes a readonly list plus
 * Add overloads that each build one entry per call and append it. Entries are kept in call order,
 * and duplicates are not filtered out.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;

namespace ItemManager
{
    [PublicAPI]
    internal class Trade
    {
        public Trader Trader;
        public uint Price;
        public uint Stack = 1;
        public string RequiredGlobalKey;
    }

    [PublicAPI]
    internal class DropTargets
    {
        public readonly List<DropTarget> Drops = new List<DropTarget>();

        /// <summary>
        /// When max is omitted it equals min, so Add(name, 0.5f, 2) stores a fixed drop of 2 at
        /// chance 0.5.
        /// </summary>
        public void Add(string creatureName, float chance, int min = 1, int? max = null, bool levelMultiplier = true)
            => Drops.Add(new DropTarget
            {
                creature = creatureName,
                chance = chance,
                min = min,
                max = max ?? min,
                levelMultiplier = levelMultiplier
            });
    }

    [PublicAPI]
    internal class RequiredResourceList
    {
        public readonly List<Requirement> Requirements = new List<Requirement>();
        public bool Free = false;

        public void Add(string itemName, int amount, int quality = 0)
            => Requirements.Add(new Requirement
            {
                itemName = itemName,
                amount = amount,
                quality = quality
            });

        /// <summary>
        /// This overload leaves amount unset and stores the config entry instead, so the amount can
        /// follow the config value.
        /// </summary>
        public void Add(string itemName, ConfigEntry<int> amountConfig, int quality = 0)
            => Requirements.Add(new Requirement
            {
                itemName = itemName,
                amountConfig = amountConfig,
                quality = quality
            });
    }

    [PublicAPI]
    internal class CraftingStationList
    {
        public readonly List<CraftingStationConfig> Stations = new List<CraftingStationConfig>();

        public void Add(CraftingTable table, int level)
            => Stations.Add(new CraftingStationConfig { Table = table, level = level });

        /// <summary>
        /// A named custom table is stored as CraftingTable.Custom, with its name kept in custom.
        /// </summary>
        public void Add(string customTable, int level)
            => Stations.Add(new CraftingStationConfig { Table = CraftingTable.Custom, level = level, custom = customTable });
    }

    internal class InternalName : Attribute
    {
        public readonly string internalName;

        public InternalName(string internalName) => this.internalName = internalName;
    }
}
