// Stand-in for the PieceManager library, written from the plugin's calls only. A BuildPiece loads its
// prefab from the asset bundle embedded in the calling assembly; when the world starts, the prefab goes
// into ZNetScene and the piece into the Hammer's piece table with its requirements, station, category,
// and name and description words for the selected language (English where it has none).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using HarmonyLib;
using UnityEngine;

namespace PieceManager
{
    /// <summary>
    /// Only Workbench exists in this stub, while the library's enum also lists the other crafting
    /// stations.
    /// </summary>
    public enum CraftingTable
    {
        Workbench
    }

    public struct SpecialProperties
    {
        public bool AdminOnly;
    }

    public class LocalizeKey
    {
        private readonly Dictionary<string, string> m_texts = new Dictionary<string, string>();

        public void English(string text) => Set(text);
        public void Portuguese_Brazilian(string text) => Set(text);
        public void Chinese(string text) => Set(text);
        public void Danish(string text) => Set(text);
        public void French(string text) => Set(text);
        public void German(string text) => Set(text);
        public void Greek(string text) => Set(text);
        public void Icelandic(string text) => Set(text);
        public void Italian(string text) => Set(text);
        public void Polish(string text) => Set(text);
        public void Russian(string text) => Set(text);
        public void Spanish(string text) => Set(text);

        private void Set(string text, [CallerMemberName] string language = "") => m_texts[language] = text;

        internal string For(string language) =>
            m_texts.TryGetValue(language, out string text) || m_texts.TryGetValue("English", out text) ? text : null;
    }

    public class RequiredResourcesList
    {
        internal readonly List<(string item, int amount, bool recover)> m_items = new List<(string, int, bool)>();

        public void Add(string itemName, int amount, bool recover) => m_items.Add((itemName, amount, recover));
    }

    public class CraftingStationList
    {
        internal CraftingTable? m_table;

        public void Set(CraftingTable table) => m_table = table;
    }

    public class BuildingPieceCategoryList
    {
        internal string m_category;

        public void Set(string category) => m_category = category;
    }

    public static class MaterialReplacer
    {
        public enum ShaderType
        {
            UseUnityShader
        }

        /// <summary>Shaders are swapped by the renderer, which is not rebuilt: the registrations are kept.</summary>
        public static readonly Dictionary<GameObject, ShaderType> ObjectsForShaderReplace = new Dictionary<GameObject, ShaderType>();

        public static void RegisterGameObjectForShaderSwap(GameObject go, ShaderType shaderType) => ObjectsForShaderReplace[go] = shaderType;
    }

    [HarmonyPatch]
    public class BuildPiece
    {
        private static readonly List<BuildPiece> s_pieces = new List<BuildPiece>();

        public readonly GameObject Prefab;
        public readonly LocalizeKey Name = new LocalizeKey();
        public readonly LocalizeKey Description = new LocalizeKey();
        public readonly RequiredResourcesList RequiredItems = new RequiredResourcesList();
        public readonly CraftingStationList Crafting = new CraftingStationList();
        public readonly BuildingPieceCategoryList Category = new BuildingPieceCategoryList();
        /// <summary>
        /// Stored but never read here, so AdminOnly has no effect in this stub, unlike the library,
        /// where it limits the piece to admins.
        /// </summary>
        public SpecialProperties SpecialProperties;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildPiece(string assetBundleFileName, string prefabName)
        {
            AssetBundle bundle = AssetBundle.GetAllLoadedAssetBundles().FirstOrDefault(b => b.name == assetBundleFileName);
            if (bundle == null)
            {
                bundle = AssetBundle.LoadFromStream(Assembly.GetCallingAssembly().GetManifestResourceStream(assetBundleFileName));
                bundle.name = assetBundleFileName;
            }
            Prefab = bundle.LoadAsset<GameObject>(prefabName);
            if (s_pieces.Count == 0)
                new Harmony("org.bepinex.helpers.PieceManager").PatchAll(typeof(BuildPiece).Assembly);
            s_pieces.Add(this);
        }

        private string Key => "piece_" + Prefab.name.ToLower();

        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        [HarmonyPrefix]
        private static void AddPrefabs(ZNetScene __instance) => __instance.m_prefabs.AddRange(s_pieces.Select(p => p.Prefab));

        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        [HarmonyPostfix]
        private static void AddPieces(ZNetScene __instance)
        {
            PieceTable hammer = __instance.GetPrefab("Hammer").GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces;
            foreach (BuildPiece buildPiece in s_pieces)
            {
                Piece piece = buildPiece.Prefab.GetComponent<Piece>();
                piece.m_name = "$" + buildPiece.Key;
                piece.m_description = "$" + buildPiece.Key + "_description";
                piece.m_resources = buildPiece.RequiredItems.m_items.Select(r => new Piece.Requirement
                    { m_resItem = __instance.GetPrefab(r.item).GetComponent<ItemDrop>(), m_amount = r.amount, m_recover = r.recover }).ToArray();
                // Only Workbench is resolved here. A piece with no table set keeps whatever
                // station its prefab already had.
                if (buildPiece.Crafting.m_table == CraftingTable.Workbench)
                    piece.m_craftingStation = __instance.GetPrefab("piece_workbench").GetComponent<CraftingStation>();
                if (buildPiece.Category.m_category != null)
                {
                    if (!hammer.m_categoryLabels.Contains(buildPiece.Category.m_category))
                    {
                        hammer.m_categories.Add(Piece.PieceCategory.Max + hammer.m_categories.Count);
                        hammer.m_categoryLabels.Add(buildPiece.Category.m_category);
                    }
                    piece.m_category = hammer.m_categories[hammer.m_categoryLabels.IndexOf(buildPiece.Category.m_category)];
                }
                hammer.m_pieces.Add(buildPiece.Prefab);
            }
            AddWords(Localization.instance);
        }

        [HarmonyPatch(typeof(Localization), nameof(Localization.SetupLanguage))]
        [HarmonyPostfix]
        private static void AddWords(Localization __instance)
        {
            string language = __instance.GetSelectedLanguage();
            foreach (BuildPiece piece in s_pieces)
            {
                __instance.AddWord(piece.Key, piece.Name.For(language));
                __instance.AddWord(piece.Key + "_description", piece.Description.For(language));
            }
        }
    }
}
