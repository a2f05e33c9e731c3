// The host's part, and no more: BepInEx's config folder, the plugin component (its Awake runs), the
// game world, then what the plugin put into the game.
using BepInEx;
using OdinShip;
using UnityEngine;
using static System.Console;

// Takes the first argument as the config folder, or "BepInEx/config" under the working directory,
// and makes it absolute. This has to happen before the plugin component exists, because
// BaseUnityPlugin's constructor builds its ConfigFile path from Paths.ConfigPath.
Paths.ConfigPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine("BepInEx", "config"));
// AddComponent runs the plugin's Awake right away, so whatever it registers and patches is in
// place before the world starts below.
new GameObject("BepInEx_Manager").AddComponent<OdinShipPlugin>();
ZNetScene.StartWorld();

string Costs(Piece.Requirement[] requirements) =>
    string.Join(", ", requirements.Select(r => $"{r.m_resItem.name} x{r.m_amount}"));

PieceTable hammer = ZNetScene.instance.GetPrefab("Hammer").GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces;
WriteLine($"Hammer pieces ({hammer.m_pieces.Count}):");
foreach (Piece piece in hammer.m_pieces.Select(p => p.GetComponent<Piece>()))
    WriteLine($"  {piece.name} \"{Localization.instance.Localize(piece.m_name)}\" at {piece.m_craftingStation.name}: {Costs(piece.m_resources)}");

WriteLine($"Recipes ({ObjectDB.instance.m_recipes.Count}):");
foreach (Recipe recipe in ObjectDB.instance.m_recipes)
    WriteLine($"  {recipe.m_item.name} \"{Localization.instance.Localize(recipe.m_item.m_itemData.m_shared.m_name)}\" x{recipe.m_amount}" +
              $" at {recipe.m_craftingStation.name} level {recipe.m_minStationLevel}: {Costs(recipe.m_resources)}");

// Counts the bundle prefabs whose name resolves in ZNetScene to that same object. A game prefab
// that only shares a name is not counted.
int registered = AssetBundle.GetAllLoadedAssetBundles().SelectMany(b => b.LoadAllAssets<GameObject>())
    .Count(prefab => ZNetScene.instance.GetPrefab(prefab.name) == prefab);
WriteLine($"Prefabs from the plugin's bundle in ZNetScene: {registered}");
// The file name here is written out by hand and must match the plugin's GUID, because
// BaseUnityPlugin names its config "<GUID>.cfg".
WriteLine($"Config: {Path.Combine(Paths.ConfigPath, "quaririx.OdinShip.cfg")}");
