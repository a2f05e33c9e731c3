/*
 * Registers custom items that are loaded from asset bundles embedded in this assembly. Each Item
 * constructor loads its prefab through PrefabManager, points the item's shared name and
 * description at "$item_<name>" tokens, and adds itself to the static Item.items list. The Harmony
 * patches then read that list. The ZNetScene.Awake prefix adds the prefabs, and the ObjectDB.Awake
 * postfix adds the items, one recipe per configured crafting station, and the localized words. The
 * SetupLanguage postfix adds the words again whenever a language is set up. Items therefore have
 * to be constructed before ZNetScene and ObjectDB wake, or they are never registered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BepInEx.Configuration;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;

namespace ItemManager
{
    internal enum CraftingTable
    {
        /// <summary>
        /// StationPrefabName reads this attribute to find the station prefab, so Workbench resolves
        /// to "piece_workbench".
        /// </summary>
        [InternalName("piece_workbench")] Workbench,
        Custom
    }

    internal enum Trader
    {
    }

    [PublicAPI]
    internal class Requirement
    {
        public string itemName = "";
        public int amount = 1;
        /// <summary>
        /// When this is set, its current Value replaces amount at the moment the recipes are built.
        /// </summary>
        public ConfigEntry<int> amountConfig;
        public int quality = 0;
    }

    [PublicAPI]
    internal class DropTarget
    {
        public string creature = "";
        public float chance = 1f;
        public int min = 1;
        public int max = 1;
        public bool levelMultiplier = true;
    }

    [PublicAPI]
    internal class CraftingStationConfig
    {
        public CraftingTable Table = CraftingTable.Workbench;
        public int level = 1;
        /// <summary>
        /// Read only when Table is Custom, and it must then be the station's prefab name in
        /// ZNetScene.
        /// </summary>
        public string custom;
    }

    /// <summary>
    /// Texts per language; the selected language falls back to English.
    /// </summary>
    [PublicAPI]
    internal class LocalizeKey
    {
        /// <summary>
        /// Keyed by the name of the setter that stored the text, for example German("x") stores
        /// texts["German"] = "x". A later call for the same language overwrites the earlier one.
        /// </summary>
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public void English(string text) => Set(text);
        public void Portuguese_Brazilian(string text) => Set(text);
        public void Chinese(string text) => Set(text);
        public void Danish(string text) => Set(text);
        public void French(string text) => Set(text);
        public void German(string text) => Set(text);
        public void Greek(string text) => Set(text);
        public void Icelandic(string text) => Set(text);
        public void Italian(string text) => Set(text);
        public void Russian(string text) => Set(text);
        public void Spanish(string text) => Set(text);

        /// <summary>
        /// CallerMemberName fills language with the calling method's name, so each public setter
        /// above needs no key of its own.
        /// </summary>
        private void Set(string text, [CallerMemberName] string language = "") => texts[language] = text;

        /// <summary>
        /// Tries the selected language first, then English, and gives null when neither was set.
        /// For example, with only English("Ship") set, For("French") returns "Ship".
        /// </summary>
        internal string For(string language)
            => texts.TryGetValue(language, out string text) || texts.TryGetValue("English", out text) ? text : null;
    }

    /// <summary>
    /// When the world starts the item goes into ObjectDB and ZNetScene, and each crafting station given
    /// to it gets a recipe.
    /// </summary>
    [PublicAPI]
    internal class Item
    {
        /// <summary>
        /// Shared by the Harmony patches in PrefabManager, which register every item added here.
        /// </summary>
        internal static readonly List<Item> items = new List<Item>();

        public readonly GameObject Prefab;
        public readonly LocalizeKey Name = new LocalizeKey();
        public readonly LocalizeKey Description = new LocalizeKey();
        public readonly RequiredResourceList RequiredItems = new RequiredResourceList();
        public readonly CraftingStationList Crafting = new CraftingStationList();
        public int CraftAmount = 1;

        public Item(string assetBundleFileName, string prefabName)
        {
            Prefab = PrefabManager.RegisterPrefab(assetBundleFileName, prefabName);
            ItemDrop.ItemData.SharedData shared = Prefab.GetComponent<ItemDrop>().m_itemData.m_shared;
            // The "$" marks a localization token. For a prefab named "MyItem" the name becomes
            // "$item_myitem" and the description "$item_myitem_description", which are the keys
            // AddWords fills.
            shared.m_name = "$" + Key;
            shared.m_description = "$" + Key + "_description";
            items.Add(this);
        }

        private string Key => "item_" + Prefab.name.ToLower();

        /// <summary>
        /// Lazy: a recipe is built only when the sequence is enumerated, which happens in AddItems
        /// while ObjectDB wakes. The station lookup goes through ZNetScene.instance, so ZNetScene
        /// must already exist at that point.
        /// </summary>
        internal IEnumerable<Recipe> Recipes(ObjectDB objectDB)
            => Crafting.Stations.Select(station =>
            {
                Recipe recipe = ScriptableObject.CreateInstance<Recipe>();
                // Every station's recipe for one item gets this same name.
                recipe.name = "Recipe_" + Prefab.name;
                recipe.m_item = Prefab.GetComponent<ItemDrop>();
                recipe.m_amount = CraftAmount;
                recipe.m_minStationLevel = station.level;
                recipe.m_craftingStation = ZNetScene.instance.GetPrefab(StationPrefabName(station)).GetComponent<CraftingStation>();
                // Each resource item is looked up by prefab name in the ObjectDB that is waking.
                recipe.m_resources = RequiredItems.Requirements.Select(r => new Piece.Requirement
                {
                    m_resItem = objectDB.GetItemPrefab(r.itemName).GetComponent<ItemDrop>(),
                    m_amount = r.amountConfig?.Value ?? r.amount
                }).ToArray();
                return recipe;
            });

        private static string StationPrefabName(CraftingStationConfig station)
            => station.Table == CraftingTable.Custom
                ? station.custom
                : typeof(CraftingTable).GetField(station.Table.ToString()).GetCustomAttribute<InternalName>().internalName;

        /// <summary>
        /// Adds the name and description words of every registered item for the language currently
        /// selected in the given Localization.
        /// </summary>
        internal static void AddWords(Localization localization)
        {
            string language = localization.GetSelectedLanguage();
            foreach (Item item in items)
            {
                localization.AddWord(item.Key, item.Name.For(language));
                localization.AddWord(item.Key + "_description", item.Description.For(language));
            }
        }
    }

    /// <summary>
    /// Loads prefabs from the asset bundles that this assembly embeds; registered prefabs go into
    /// ZNetScene when the world starts.
    /// </summary>
    [PublicAPI]
    internal static class PrefabManager
    {
        private static readonly List<GameObject> prefabs = new List<GameObject>();

        public static GameObject RegisterPrefab(string assetBundleFileName, string prefabName)
        {
            // Reuses a bundle that is already loaded under this name, so several prefabs from one
            // bundle file load it only once. Setting the name after loading is what lets that
            // lookup match next time.
            AssetBundle assets = AssetBundle.GetAllLoadedAssetBundles().FirstOrDefault(a => a.name == assetBundleFileName);
            if (assets == null)
            {
                // The bundle is the manifest resource named exactly like assetBundleFileName in
                // the assembly this code is compiled into.
                assets = AssetBundle.LoadFromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(assetBundleFileName));
                assets.name = assetBundleFileName;
            }

            GameObject prefab = assets.LoadAsset<GameObject>(prefabName);
            prefabs.Add(prefab);
            return prefab;
        }

        [HarmonyPatch]
        private static class Patches
        {
            /// <summary>
            /// A prefix, so the prefabs are already in m_prefabs when ZNetScene's own Awake code
            /// reads that list.
            /// </summary>
            [HarmonyPatch(typeof(ZNetScene), "Awake")]
            [HarmonyPrefix]
            private static void AddPrefabs(ZNetScene __instance) => __instance.m_prefabs.AddRange(prefabs);

            [HarmonyPatch(typeof(ObjectDB), "Awake")]
            [HarmonyPostfix]
            private static void AddItems(ObjectDB __instance)
            {
                // Item prefabs go in before the recipes are built on the next line.
                __instance.m_items.AddRange(Item.items.Select(item => item.Prefab));
                __instance.m_recipes.AddRange(Item.items.SelectMany(item => item.Recipes(__instance)));
                // Adds the words now for the language that is already set up. The SetupLanguage
                // postfix below covers any language set up later.
                Item.AddWords(Localization.instance);
            }

            [HarmonyPatch(typeof(Localization), nameof(Localization.SetupLanguage))]
            [HarmonyPostfix]
            private static void AddWords(Localization __instance) => Item.AddWords(__instance);
        }
    }
}
