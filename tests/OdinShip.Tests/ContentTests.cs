/*
 * Checks what the plugin registers in the world shared through the fixture, reading through the
 * ZNetScene, ObjectDB and Localization singletons. This covers hammer pieces, names in several
 * languages, the carpenter's table recipes, bundle prefabs, sound routing and recipes built from
 * config. Tests that change shared state, such as the language or Item.items, restore it in
 * finally so the other tests in the collection see the starting state.
 */
using BepInEx.Configuration;
using ItemManager;
using PieceManager;
using UnityEngine;
using Xunit;

namespace OdinShip.Tests;

public class ContentTests : WorldTest
{
    /// <summary>
    /// The piece table that StartWorld attaches to the Hammer prefab; the tests expect the plugin's
    /// pieces to be added to this table.
    /// </summary>
    private static PieceTable Hammer =>
        ZNetScene.instance.GetPrefab("Hammer").GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces;

    private static Piece PieceOf(string name) => ZNetScene.instance.GetPrefab(name).GetComponent<Piece>();

    /// <summary>
    /// Formats each requirement as "name amount" joined by ", ". For example, ResinWood 40 and
    /// IronNails 100 give "ResinWood 40, IronNails 100". The expected strings below therefore also
    /// fix the order of the requirements.
    /// </summary>
    private static string Costs(Piece.Requirement[] requirements) =>
        string.Join(", ", requirements.Select(r => $"{r.m_resItem.name} {r.m_amount}"));

    private static string Text(string token) => Localization.instance.Localize(token);

    [Fact]
    public void HammerPieces_AreListedWithCategoryStationAndCosts()
    {
        Assert.Equal(
            "MercantShip CargoShip BigCargoShip RowingCanoe DoubleRowingCanoe LittleBoat WarShip ShipConstruction PulleyCobia " +
            "PulleyElephantSeal PulleyMarlin Enguias Peixes RedePesca Totem1 OilPress CarpentersTable",
            string.Join(" ", Hammer.m_pieces.Select(p => p.name)));
        foreach (Piece piece in Hammer.m_pieces.Select(p => p.GetComponent<Piece>()))
        {
            // The label is found by position: the index of the piece's category in m_categories
            // selects the entry in m_categoryLabels. The two lists must stay aligned for this
            // lookup to work.
            Assert.Equal("OdinShip", Hammer.m_categoryLabels[Hammer.m_categories.IndexOf(piece.m_category)]);
            Assert.Same(ZNetScene.instance.GetPrefab("piece_workbench").GetComponent<CraftingStation>(), piece.m_craftingStation);
            Assert.All(piece.m_resources, r => Assert.True(r.m_recover));
            Assert.Equal(MaterialReplacer.ShaderType.UseUnityShader, MaterialReplacer.ObjectsForShaderReplace[piece.gameObject]);
        }
        Assert.Equal("ClothShip 4, ResinWood 40, IronNails 100, ShipRope 2", Costs(PieceOf("MercantShip").m_resources));
        Assert.Equal("Bronze 1, Wood 40, BronzeNails 20", Costs(PieceOf("CarpentersTable").m_resources));
    }

    [Fact]
    public void Names_ReadInTheSelectedLanguageAndFallBackToEnglish()
    {
        Assert.Equal("Merchant's boat", Text(PieceOf("MercantShip").m_name));
        Assert.Equal("Fish extract", Text(ObjectDB.instance.GetItemPrefab("FishExtract").GetComponent<ItemDrop>().m_itemData.m_shared.m_name));
        // English is restored in finally because Localization.instance is shared by every test in
        // the collection. Without it, later tests that expect English text would fail.
        try
        {
            Localization.instance.SetupLanguage("Portuguese_Brazilian");
            Assert.Equal("Barco do Mercador", Text(PieceOf("MercantShip").m_name));
            Assert.Equal("Extrato de peixe", Text("$item_fishextract"));

            Localization.instance.SetupLanguage("Polish");
            Assert.Equal("Łódź kupiecka", Text(PieceOf("MercantShip").m_name));
            // English is expected here while the merchant boat's name is Polish. A token without a
            // Polish text is therefore expected to fall back to English one token at a time.
            Assert.Equal("Big Cargo Ship", Text(PieceOf("BigCargoShip").m_name));
            Assert.Equal("Fish extract makes you much stronger", Text("$item_fishextract_description"));
        }
        finally
        {
            Localization.instance.SetupLanguage("English");
        }
    }

    [Fact]
    public void CarpentersTable_CraftsTheShipMaterialsAndBolts()
    {
        var station = PieceOf("CarpentersTable").GetComponent<CraftingStation>();
        string[] items = { "ResinWood", "CaulkedWood", "ClothShip", "ShipRope", "BoltBone_OdinShip", "BoltBronze_OdinShip", "BoltIron_OdinShip", "BoltSilver_OdinShip", "FishExtract" };
        Assert.All(items, item => Assert.NotNull(ObjectDB.instance.GetItemPrefab(item)));

        // Maps each recipe's item name to "costs -> amount". For example, ResinWood gives
        // "RoundLog 10, Resin 10 -> 10". ToDictionary throws on a duplicate key, so two recipes
        // for one item fail the test.
        var recipes = ObjectDB.instance.m_recipes.ToDictionary(r => r.m_item.name, r => $"{Costs(r.m_resources)} -> {r.m_amount}");
        // Every recipe in ObjectDB, not only the ones listed below, must use this table at level
        // 1. The tuple compares both values at once.
        Assert.All(ObjectDB.instance.m_recipes, r => Assert.Equal((station, 1), (r.m_craftingStation, r.m_minStationLevel)));
        Assert.Equal("RoundLog 10, Resin 10 -> 10", recipes["ResinWood"]);
        Assert.Equal("FineWood 10, Resin 10, Coal 10 -> 10", recipes["CaulkedWood"]);
        Assert.Equal("DeerHide 5 -> 1", recipes["ClothShip"]);
        Assert.Equal("LeatherScraps 5 -> 1", recipes["ShipRope"]);
        Assert.Equal("RoundLog 5, BoneFragments 2 -> 20", recipes["BoltBone_OdinShip"]);
        Assert.Equal("RoundLog 5, Bronze 1 -> 20", recipes["BoltBronze_OdinShip"]);
        Assert.Equal("RoundLog 5, Iron 1 -> 20", recipes["BoltIron_OdinShip"]);
        Assert.Equal("RoundLog 5, Silver 1 -> 20", recipes["BoltSilver_OdinShip"]);
        // FishExtract exists as an item (checked above) but is expected to have no recipe.
        Assert.False(recipes.ContainsKey("FishExtract"));
    }

    [Fact]
    public void Prefabs_OfTheBundleAreKnownToZNetScene()
    {
        // Single throws unless exactly one loaded bundle is named "odinship".
        GameObject[] prefabs = AssetBundle.GetAllLoadedAssetBundles().Single(b => b.name == "odinship").LoadAllAssets<GameObject>();

        // Pins the bundle's content: adding or removing a prefab requires this count to change.
        Assert.Equal(80, prefabs.Length);
        // Assert.Same requires the scene to hold the very object from the bundle, not just one
        // with the same name.
        Assert.All(prefabs, prefab => Assert.Same(prefab, ZNetScene.instance.GetPrefab(prefab.name)));
    }

    [Fact]
    public void Sounds_OfTheBundlePlayThroughTheSfxGroup()
    {
        AudioSource[] sources = AssetBundle.GetAllLoadedAssetBundles().Single(b => b.name == "odinship")
            .LoadAllAssets<GameObject>().SelectMany(p => p.GetComponentsInChildren<AudioSource>(true)).ToArray();

        Assert.NotEmpty(sources);
        // The null-conditional turns a source without a mixer group into a failed comparison with
        // null rather than an exception. "SFX" matches a group of the master mixer that AudioMan
        // builds.
        Assert.All(sources, s => Assert.Equal("SFX", s.outputAudioMixerGroup?.name));
    }

    [Fact]
    public void Recipe_TakesAmountsFromConfigAndStationsFromTheTable()
    {
        // A fresh item for the bundle's ShipRope. Removing it in finally leaves the shared
        // Item.items list as the other tests expect.
        var item = new Item("odinship", "ShipRope");
        try
        {
            // A config file under a random temp name keeps this entry apart from the plugin's own
            // config; its default is 7.
            ConfigEntry<int> wood = new ConfigFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), false).Bind("Costs", "Wood", 7);
            item.RequiredItems.Add("Wood", wood);
            item.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
            // The value changes after the entry was added, and the recipe is expected to have 9.
            // Recipes must therefore read the entry's value when it is called, not when Add ran.
            wood.Value = 9;

            Recipe recipe = item.Recipes(ObjectDB.instance).Single();

            // Workbench is expected to resolve to the piece_workbench prefab created in
            // StartWorld, with the level 2 passed to Crafting.Add.
            Assert.Equal(("piece_workbench", 2), (recipe.m_craftingStation.name, recipe.m_minStationLevel));
            Assert.Equal(9, recipe.m_resources.Single().m_amount);
        }
        finally
        {
            Item.items.Remove(item);
        }
    }
}
