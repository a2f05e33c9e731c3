/*
 * Registers the mod's content with the game at startup. Awake builds the ship and decoration build
 * pieces, a custom crafting station, the crafting materials and ballista bolts, and a long list of
 * effect, sound and projectile prefabs, all loaded from the one embedded asset bundle "odinship"
 * through PieceManager and ItemManager. Awake also binds a server-lockable config entry through
 * the config helper, which registers each entry it binds with the shared ConfigSync instance. It
 * then starts a file watcher that reloads the config whenever the file changes on disk. Harmony
 * patches are applied last, after all content and the watcher exist, and the config is saved again
 * when the plugin object is destroyed.
 */
using System;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using ItemManager;
using PieceManager;
using ServerSync;
using UnityEngine;
using Logger = BepInEx.Logging.Logger;

namespace OdinShip
{
    /// <summary>
    /// BepInEx will not load this plugin when a plugin with GUID "quaririx.OdinShipPlus" is present,
    /// so only one of the two runs.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    [BepInIncompatibility("quaririx.OdinShipPlus")]
    public class OdinShipPlugin : BaseUnityPlugin
    {
        // ReSharper disable once InconsistentNaming
        private class ConfigurationManagerAttributes
        {
            /// <summary>
            /// The ConfigurationManager plugin looks for a class with exactly this name by
            /// reflection when an instance of it is passed in a ConfigDescription's tags. Browsable
            /// = false then hides that entry from its in-game settings window, while the entry
            /// stays in the .cfg file and keeps working.
            /// </summary>
            public bool? Browsable = false;
        }

        /// <summary>
        /// ModName is also the name of the log source, the ConfigSync display name and the hammer
        /// category string passed to every Category.Set call below. Every piece therefore shows up
        /// in a tab with this text, and renaming it moves them all to a new tab.
        /// </summary>
        internal const string ModName = "OdinShip";
        /// <summary>
        /// ModVersion feeds both the BepInPlugin attribute and ConfigSync's CurrentVersion and
        /// MinimumRequiredVersion. A peer that reports a lower version fails the ServerSync version
        /// check: raising this to 0.8.8 on a server turns away clients still on 0.8.7.
        /// </summary>
        internal const string ModVersion = "0.8.7";
        /// <summary>
        /// Author is the first half of ModGUID, so changing it has the same effects as changing the
        /// GUID: a new config file name, a new Harmony id and a new sync channel.
        /// </summary>
        internal const string Author = "quaririx";
        /// <summary>
        /// The GUID "quaririx.OdinShip" also names the Harmony instance, the ConfigSync channel and
        /// the config file. Changing it starts a fresh config file and stops syncing with peers
        /// that still use the old GUID.
        /// </summary>
        private const string ModGUID = Author + "." + ModName;
        /// <summary>
        /// BepInEx names a plugin's default config file after its GUID plus ".cfg", so this string
        /// matches the file that Config reads and saves. The watcher filter in SetupWatcher relies
        /// on that match.
        /// </summary>
        private static string ConfigFileName = ModGUID + ".cfg";

        /// <summary>
        /// Joins BepInEx's config directory and the file name with the platform's separator.
        /// ReadConfigValues tests this exact path before it reloads, so a path that does not match
        /// the real file would make every reload return early.
        /// </summary>
        private static string
            ConfigFileFullPath = BepInEx.Paths.ConfigPath + Path.DirectorySeparatorChar + ConfigFileName;

        /// <summary>
        /// The using alias makes Logger mean BepInEx.Logging.Logger here, not the
        /// UnityEngine.Logger that the UnityEngine import would otherwise bring in. CreateLogSource
        /// registers a source whose lines carry ModName as their tag. The field is public and
        /// static so code outside this class can log through the same source.
        /// </summary>
        public static readonly BepInEx.Logging.ManualLogSource OdinShipLogger = Logger.CreateLogSource(ModName);

        /// <summary>
        /// The Harmony id is the plugin GUID, so these patches can be told apart from other mods'
        /// patches. Creating the instance patches nothing: that happens only in the PatchAll call
        /// at the end of Awake.
        /// </summary>
        private readonly Harmony _harmony = new(ModGUID);

        /// <summary>
        /// One static sync object for the whole plugin, keyed by the GUID. ModRequired = true makes
        /// ServerSync expect the mod on both sides of a connection, and with MinimumRequiredVersion
        /// equal to CurrentVersion no older build passes the check. Because the field is static
        /// readonly, it is built when the class is first used, before Awake runs, so the entries
        /// added later attach to an object that already exists.
        /// </summary>
        private static readonly ConfigSync ConfigSync = new(ModGUID)
            { DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion, ModRequired = true };


        /// <summary>
        /// Holds the lock entry once Awake has bound it; it is null until then. It is the only
        /// config entry this code creates.
        /// </summary>
        private static ConfigEntry<bool> _serverConfigLocked = null;

        /// <summary>
        /// Keeps the config-file watcher alive for the plugin's lifetime. A watcher that nothing
        /// references is collected and stops raising events.
        /// </summary>
        private FileSystemWatcher _watcher;

        /// <summary>
        /// BepInEx calls Awake once, when the plugin component is created. The order matters at
        /// both ends: the audio routing and the config lock come before any asset is loaded, and
        /// the watcher and Harmony patches come after every piece, item and prefab has been
        /// registered.
        /// </summary>
        public void Awake()
        { 
            // Runs before any BuildPiece, Item or RegisterPrefab call in this method, so it sees
            // the plugin instance before the "odinship" bundle is touched by the libraries below.
            ValheimAudio.ValheimSfxMixerFix.RouteEmbeddedBundlesToSfx(this);

            // Through the string overload of config, this binds section "General", key "Force
            // Server Config", default true, with the description stored as "Force Server Config
            // [Synced with Server]", because synchronizedSetting defaults to true.
            _serverConfigLocked = config("General", "Force Server Config", true, "Force Server Config");
            // Turning the entry into ServerSync's lock means that while the server's value is
            // true, clients cannot override synced entries with their local values. If the server
            // sets it to false, each client keeps its own values.
            ConfigSync.AddLockingConfigEntry(_serverConfigLocked);

            #region build-pieces

            // The first argument names the embedded asset bundle and the second the prefab inside
            // it. Every BuildPiece, Item and RegisterPrefab call in this method uses the same
            // bundle name, so renaming the bundle means changing all of them, and a prefab renamed
            // in the bundle must be renamed here too.
            var Mercant_ship = new PieceManager.BuildPiece("odinship", "MercantShip");
            // Setting the workbench as crafting station means the piece can only be placed within
            // range of a workbench. Every build piece in this method uses the same setting,
            // including the CarpentersTable itself.
            Mercant_ship.Crafting.Set(PieceManager.CraftingTable.Workbench);
            // A string category gives the piece its own hammer tab named after ModName instead of
            // one of the game's built-in tabs.
            Mercant_ship.Category.Set(ModName);
            // False lets any player build the piece, not only admins. Every piece here sets the
            // same value.
            Mercant_ship.SpecialProperties.AdminOnly = false;
            // Each call stores the text for one game language. For this piece the Description
            // calls below repeat the Name texts word for word, so the tooltip shows the name
            // twice.
            Mercant_ship.Name.Portuguese_Brazilian("Barco do Mercador");
            Mercant_ship.Name.Chinese("商船");
            Mercant_ship.Name.Danish("Købmandens båd");
            Mercant_ship.Name.English("Merchant's boat");
            Mercant_ship.Name.French("Bateau marchand");
            Mercant_ship.Name.German("Handelsschiff");
            Mercant_ship.Name.Greek("εμπορικό σκάφος");
            Mercant_ship.Name.Icelandic("kaupbátur");
            Mercant_ship.Name.Italian("Barca mercantile");
            Mercant_ship.Name.Polish("Łódź kupiecka");
            Mercant_ship.Name.Russian("купеческая лодка");
            Mercant_ship.Name.Spanish("Barco mercante");
            Mercant_ship.Description.Portuguese_Brazilian("Barco do Mercador");
            Mercant_ship.Description.Chinese("商船");
            Mercant_ship.Description.Danish("Købmandens båd");
            Mercant_ship.Description.English("Merchant's boat");
            Mercant_ship.Description.French("Bateau marchand");
            Mercant_ship.Description.German("Handelsschiff");
            Mercant_ship.Description.Greek("εμπορικό σκάφος");
            Mercant_ship.Description.Icelandic("kaupbátur");
            Mercant_ship.Description.Italian("Barca mercantile");
            Mercant_ship.Description.Polish("Łódź kupiecka");
            Mercant_ship.Description.Russian("купеческая лодка");
            Mercant_ship.Description.Spanish("Barco mercante");
            // The third argument is PieceManager's recover flag, which refunds the material when
            // the piece is torn down. As a worked cost: the 40 ResinWood come from four
            // CarpentersTable crafts at 10 each (40 RoundLog and 40 Resin), and the 2 ShipRope
            // cost 5 LeatherScraps each (10 in all). ClothShip, ResinWood and ShipRope are the
            // Items created further down this method.
            Mercant_ship.RequiredItems.Add("ClothShip", 4, true);
            Mercant_ship.RequiredItems.Add("ResinWood", 40, true);
            Mercant_ship.RequiredItems.Add("IronNails", 100, true);
            Mercant_ship.RequiredItems.Add("ShipRope", 2, true);
            // Registers this prefab with PieceManager's material replacer using the UseUnityShader
            // mode, so the replacer handles the materials of the bundle prefab. The same call with
            // the same mode follows every BuildPiece in this method.
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(Mercant_ship.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            //////////////////// CargoShip /////////////////////////////
            ///////////////////////////////////////////////////////////
            var CargoShip = new PieceManager.BuildPiece("odinship", "CargoShip");
            // The cargo ship is set up the same way as the merchant's boat: workbench, mod tab,
            // open to all players, and the same four materials in the same amounts. Only the
            // prefab name "CargoShip" and the texts differ.
            CargoShip.Crafting.Set(PieceManager.CraftingTable.Workbench);
            CargoShip.Category.Set(ModName);
            CargoShip.SpecialProperties.AdminOnly = false;
            CargoShip.Name.Portuguese_Brazilian("Barco de carga");
            CargoShip.Name.Chinese("货船");
            CargoShip.Name.Danish("Lastskib");
            CargoShip.Name.English("Cargo Ship");
            CargoShip.Name.French("bateau cargo");
            CargoShip.Name.German("Frachtschiff");
            CargoShip.Name.Greek("Φορτηγό πλοίο");
            CargoShip.Name.Icelandic("Flutningaskip");
            CargoShip.Name.Italian("Nave cargo");
            CargoShip.Name.Polish("Duża łódź towarowa");
            CargoShip.Name.Russian("Грузовое судно");
            CargoShip.Name.Spanish("Carguero");
            CargoShip.Description.Portuguese_Brazilian("Barco de carga");
            CargoShip.Description.Chinese("货船");
            CargoShip.Description.Danish("Lastskib");
            CargoShip.Description.English("Cargo Ship");
            CargoShip.Description.French("bateau cargo");
            CargoShip.Description.German("Frachtschiff");
            CargoShip.Description.Greek("Φορτηγό πλοίο");
            CargoShip.Description.Icelandic("Flutningaskip");
            CargoShip.Description.Italian("Nave cargo");
            CargoShip.Description.Polish("Duża łódź towarowa");
            CargoShip.Description.Russian("Грузовое судно");
            CargoShip.Description.Spanish("Carguero");
            // This recipe repeats the merchant's boat's numbers but is a separate list, so
            // changing one leaves the other as it is.
            CargoShip.RequiredItems.Add("ClothShip", 4, true);
            CargoShip.RequiredItems.Add("ResinWood", 40, true);
            CargoShip.RequiredItems.Add("IronNails", 100, true);
            CargoShip.RequiredItems.Add("ShipRope", 2, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(CargoShip.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////////
            ////////////////////// Big_CargoShip ////////////////////////////
            /////////////////////////////////////////////////////////////////
            var Big_CargoShip = new PieceManager.BuildPiece("odinship", "BigCargoShip");
            // The big cargo ship keeps the same station, tab and admin setting as the smaller
            // ships but takes a costlier recipe.
            Big_CargoShip.Crafting.Set(PieceManager.CraftingTable.Workbench);
            Big_CargoShip.Category.Set(ModName);
            Big_CargoShip.SpecialProperties.AdminOnly = false;
            Big_CargoShip.Name.Portuguese_Brazilian("Barco de Carga Grande");
            Big_CargoShip.Name.Chinese("大型货船");
            Big_CargoShip.Name.Danish("Stort fragtskib");
            Big_CargoShip.Name.English("Big Cargo Ship");
            Big_CargoShip.Name.French("Grand cargo");
            Big_CargoShip.Name.German("Großes Frachtschiff");
            Big_CargoShip.Name.Greek("Μεγάλο φορτηγό πλοίο");
            Big_CargoShip.Name.Icelandic("Stórt flutningaskip");
            Big_CargoShip.Name.Italian("Grande nave da carico");
            Big_CargoShip.Name.Russian("Большое грузовое судно");
            Big_CargoShip.Name.Spanish("Gran buque de carga");
            Big_CargoShip.Description.Portuguese_Brazilian("Barco de Carga Grande");
            Big_CargoShip.Description.Chinese("大型货船");
            Big_CargoShip.Description.Danish("Stort fragtskib");
            Big_CargoShip.Description.English("Big Cargo Ship");
            Big_CargoShip.Description.French("Grand cargo");
            Big_CargoShip.Description.German("Großes Frachtschiff");
            Big_CargoShip.Description.Greek("Μεγάλο φορτηγό πλοίο");
            Big_CargoShip.Description.Icelandic("Stórt flutningaskip");
            Big_CargoShip.Description.Italian("Grande nave da carico");
            Big_CargoShip.Description.Russian("Большое грузовое судно");
            Big_CargoShip.Description.Spanish("Gran buque de carga");
            // The costs are 4 ClothShip, 50 CaulkedWood, 150 IronNails and 4 ShipRope. The 50
            // CaulkedWood take five CarpentersTable crafts at 10 each, which comes to 50 FineWood,
            // 50 Resin and 50 Coal, and the 4 ShipRope take 20 LeatherScraps. All are refunded on
            // teardown through the recover flag.
            Big_CargoShip.RequiredItems.Add("ClothShip", 4, true);
            Big_CargoShip.RequiredItems.Add("CaulkedWood", 50, true);
            Big_CargoShip.RequiredItems.Add("IronNails", 150, true);
            Big_CargoShip.RequiredItems.Add("ShipRope", 4, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(Big_CargoShip.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            /////////////////// RowingCanoe /////////////////////////////
            ///////////////////////////////////////////////////////////
            var RowingCanoe = new PieceManager.BuildPiece("odinship", "RowingCanoe");
            // The rowing canoe uses the same station, tab and admin settings as the other pieces.
            RowingCanoe.Crafting.Set(PieceManager.CraftingTable.Workbench);
            RowingCanoe.Category.Set(ModName);
            RowingCanoe.SpecialProperties.AdminOnly = false;
            RowingCanoe.Name.Portuguese_Brazilian("Canoa a remo");
            RowingCanoe.Name.Chinese("划独木舟");
            RowingCanoe.Name.Danish("Roning kano");
            RowingCanoe.Name.English("Rowing canoe");
            RowingCanoe.Name.French("Canoë à rames");
            RowingCanoe.Name.German("Ruderkanu");
            RowingCanoe.Name.Greek("Κωπηλατικό κανό");
            RowingCanoe.Name.Icelandic("Róa kanó");
            RowingCanoe.Name.Italian("Canoa a remi");
            RowingCanoe.Name.Russian("Гребное каноэ");
            RowingCanoe.Name.Spanish("Canoa de remo");
            RowingCanoe.Description.Portuguese_Brazilian("Canoa a remo");
            RowingCanoe.Description.Chinese("划独木舟");
            RowingCanoe.Description.Danish("Roning kano");
            RowingCanoe.Description.English("Rowing canoe");
            RowingCanoe.Description.French("Canoë à rames");
            RowingCanoe.Description.German("Ruderkanu");
            RowingCanoe.Description.Greek("Κωπηλατικό κανό");
            RowingCanoe.Description.Icelandic("Róa kanó");
            RowingCanoe.Description.Italian("Canoa a remi");
            RowingCanoe.Description.Russian("Гребное каноэ");
            RowingCanoe.Description.Spanish("Canoa de remo");
            // This recipe uses only Resin and Wood, two materials this method does not create, so
            // the canoe needs none of the CarpentersTable products.
            RowingCanoe.RequiredItems.Add("Resin", 8, true);
            RowingCanoe.RequiredItems.Add("Wood", 20, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(RowingCanoe.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            //////////// RowingCanoe_Double /////////////////////////////
            /////////////////////////////////////////////////////////////
            var RowingCanoe_Double = new PieceManager.BuildPiece("odinship", "DoubleRowingCanoe");
            // The double canoe is set up like the single one, with its own prefab name
            // "DoubleRowingCanoe".
            RowingCanoe_Double.Crafting.Set(PieceManager.CraftingTable.Workbench);
            RowingCanoe_Double.Category.Set(ModName);
            RowingCanoe_Double.SpecialProperties.AdminOnly = false;
            RowingCanoe_Double.Name.Portuguese_Brazilian("Canoa de remo duplo");
            RowingCanoe_Double.Name.Chinese("双人划独木舟");
            RowingCanoe_Double.Name.Danish("Dobbelt roende kano");
            RowingCanoe_Double.Name.English("Double rowing canoe");
            RowingCanoe_Double.Name.French("Canoë à rames double");
            RowingCanoe_Double.Name.German("Doppel-Ruderkanu");
            RowingCanoe_Double.Name.Greek("Διπλό κανό κωπηλασίας");
            RowingCanoe_Double.Name.Icelandic("Tvöfaldur róðra kanó");
            RowingCanoe_Double.Name.Italian("Canoa a doppio canottaggio");
            RowingCanoe_Double.Name.Russian("Двухместное гребное каноэ");
            RowingCanoe_Double.Name.Spanish("Canoa de doble remo");
            RowingCanoe_Double.Description.Portuguese_Brazilian("Canoa de remo duplo");
            RowingCanoe_Double.Description.Chinese("双人划独木舟");
            RowingCanoe_Double.Description.Danish("Dobbelt roende kano");
            RowingCanoe_Double.Description.English("Double rowing canoe");
            RowingCanoe_Double.Description.French("Canoë à rames double");
            RowingCanoe_Double.Description.German("Doppel-Ruderkanu");
            RowingCanoe_Double.Description.Greek("Διπλό κανό κωπηλασίας");
            RowingCanoe_Double.Description.Icelandic("Tvöfaldur róðra kanó");
            RowingCanoe_Double.Description.Italian("Canoa a doppio canottaggio");
            RowingCanoe_Double.Description.Russian("Двухместное гребное каноэ");
            RowingCanoe_Double.Description.Spanish("Canoa de doble remo");
            // It costs 10 Resin and 25 Wood, which is 2 Resin and 5 Wood more than the single
            // canoe's 8 and 20.
            RowingCanoe_Double.RequiredItems.Add("Resin", 10, true);
            RowingCanoe_Double.RequiredItems.Add("Wood", 25, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(RowingCanoe_Double.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////
            ///////////// LittleBoat ///////////////////////////////
            ///////////////////////////////////////////////////////
            var LittleBoat = new PieceManager.BuildPiece("odinship", "LittleBoat");
            // The little boat uses the same station, tab and admin settings as the other pieces.
            LittleBoat.Crafting.Set(PieceManager.CraftingTable.Workbench);
            LittleBoat.Category.Set(ModName);
            LittleBoat.SpecialProperties.AdminOnly = false;
            LittleBoat.Name.Portuguese_Brazilian("Barco pequeno");
            LittleBoat.Name.Chinese("小船");
            LittleBoat.Name.Danish("Lille båd");
            LittleBoat.Name.English("Little Boat");
            LittleBoat.Name.French("Petit bateau");
            LittleBoat.Name.German("Kleines Boot");
            LittleBoat.Name.Greek("Μικρή βάρκα");
            LittleBoat.Name.Icelandic("Litli báturinn");
            LittleBoat.Name.Italian("Piccola barca");
            LittleBoat.Name.Russian("Маленькая лодка");
            LittleBoat.Name.Spanish("Pequeño bote");
            LittleBoat.Description.Portuguese_Brazilian("Barco pequeno");
            LittleBoat.Description.Chinese("小船");
            LittleBoat.Description.Danish("Lille båd");
            LittleBoat.Description.English("Little Boat");
            LittleBoat.Description.French("Petit bateau");
            LittleBoat.Description.German("Kleines Boot");
            LittleBoat.Description.Greek("Μικρή βάρκα");
            LittleBoat.Description.Icelandic("Litli báturinn");
            LittleBoat.Description.Italian("Piccola barca");
            LittleBoat.Description.Russian("Маленькая лодка");
            LittleBoat.Description.Spanish("Pequeño bote");
            // The little boat is built from 8 LeatherScraps and 40 Wood, neither of which is made
            // at the CarpentersTable, so it can be placed before that table exists.
            LittleBoat.RequiredItems.Add("LeatherScraps", 8, true);
            LittleBoat.RequiredItems.Add("Wood", 40, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(LittleBoat.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            ////////////////////// WarShip //////////////////////////////
            /////////////////////////////////////////////////////////////
            var WarShip = new PieceManager.BuildPiece("odinship", "WarShip");
            // The war ship uses the same station, tab and admin settings as the other ships.
            WarShip.Crafting.Set(PieceManager.CraftingTable.Workbench);
            WarShip.Category.Set(ModName);
            WarShip.SpecialProperties.AdminOnly = false;
            WarShip.Name.Portuguese_Brazilian("Barco de Guerra");
            WarShip.Name.Chinese("战舰");
            WarShip.Name.Danish("Krigsskib");
            WarShip.Name.English("War Ship");
            WarShip.Name.French("Navire de guerre");
            WarShip.Name.German("Kriegsboot");
            WarShip.Name.Greek("Πολεμικό πλοίο");
            WarShip.Name.Icelandic("Herskip");
            WarShip.Name.Italian("Nave da guerra");
            WarShip.Name.Russian("Военный корабль");
            WarShip.Name.Spanish("Buque de guerra");
            WarShip.Description.Portuguese_Brazilian("Barco de Guerra");
            WarShip.Description.Chinese("战舰");
            WarShip.Description.Danish("Krigsskib");
            WarShip.Description.English("War Ship");
            WarShip.Description.French("Navire de guerre");
            WarShip.Description.German("Kriegsboot");
            WarShip.Description.Greek("Πολεμικό πλοίο");
            WarShip.Description.Icelandic("Herskip");
            WarShip.Description.Italian("Nave da guerra");
            WarShip.Description.Russian("Военный корабль");
            WarShip.Description.Spanish("Buque de guerra");
            // The costs are 4 ClothShip, 50 CaulkedWood, 120 IronNails and 2 ShipRope. That is the
            // same wood as the big cargo ship but 30 fewer nails and half the rope.
            WarShip.RequiredItems.Add("ClothShip", 4, true);
            WarShip.RequiredItems.Add("CaulkedWood", 50, true);
            WarShip.RequiredItems.Add("IronNails", 120, true);
            WarShip.RequiredItems.Add("ShipRope", 2, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(WarShip.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            ///////////////////////////////////////////////////////////
            ////////////////// ShipConstruction /////////////////////
            /////////////////////////////////////////////////////////
            var ShipConstruction = new PieceManager.BuildPiece("odinship", "ShipConstruction");
            // The ship construction piece sits in the same tab as the working ships and shares
            // their station and admin settings.
            ShipConstruction.Crafting.Set(PieceManager.CraftingTable.Workbench);
            ShipConstruction.Category.Set(ModName);
            ShipConstruction.SpecialProperties.AdminOnly = false;
            ShipConstruction.Name.Portuguese_Brazilian("Barco em construção decorativo");
            ShipConstruction.Name.Chinese("装饰船建造");
            ShipConstruction.Name.Danish("Dekorativ skibskonstruktion");
            ShipConstruction.Name.English("Decorative Ship Construction");
            ShipConstruction.Name.French("Construction de navires décoratifs");
            ShipConstruction.Name.German("Dekorativer Schiffsbau");
            ShipConstruction.Name.Greek("Διακοσμητική Κατασκευή Πλοίων");
            ShipConstruction.Name.Icelandic("Skipasmíði til skreytinga");
            ShipConstruction.Name.Italian("Costruzione navale decorativa");
            ShipConstruction.Name.Russian("Декоративная судостроительная конструкция");
            ShipConstruction.Name.Spanish("Construcción decorativa de barcos");
            ShipConstruction.Description.Portuguese_Brazilian("Barco em construção decorativo");
            ShipConstruction.Description.Chinese("装饰船建造");
            ShipConstruction.Description.Danish("Dekorativ skibskonstruktion");
            ShipConstruction.Description.English("Decorative Ship Construction");
            ShipConstruction.Description.French("Construction de navires décoratifs");
            ShipConstruction.Description.German("Dekorativer Schiffsbau");
            ShipConstruction.Description.Greek("Διακοσμητική Κατασκευή Πλοίων");
            ShipConstruction.Description.Icelandic("Skipasmíði til skreytinga");
            ShipConstruction.Description.Italian("Costruzione navale decorativa");
            ShipConstruction.Description.Russian("Декоративная судостроительная конструкция");
            ShipConstruction.Description.Spanish("Construcción decorativa de barcos");
            // It costs 20 FineWood, 10 IronNails and 10 ElderBark, with no CarpentersTable
            // material in the list.
            ShipConstruction.RequiredItems.Add("FineWood", 20, true);
            ShipConstruction.RequiredItems.Add("IronNails", 10, true);
            ShipConstruction.RequiredItems.Add("ElderBark", 10, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(ShipConstruction.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            ////////////////// PulleyCobia /////////////////////////////
            ///////////////////////////////////////////////////////////
            var PulleyCobia = new PieceManager.BuildPiece("odinship", "PulleyCobia");
            // The three pulley pieces that follow each have their own prefab and texts but are
            // configured the same way.
            PulleyCobia.Crafting.Set(PieceManager.CraftingTable.Workbench);
            PulleyCobia.Category.Set(ModName);
            PulleyCobia.SpecialProperties.AdminOnly = false;
            PulleyCobia.Name.Portuguese_Brazilian("Guincho decorativo Cobia");
            PulleyCobia.Name.Chinese("装饰滑轮军曹鱼");
            PulleyCobia.Name.Danish("Dekorativ remskive Cobia");
            PulleyCobia.Name.English("Decorative Pulley Cobia");
            PulleyCobia.Name.French("Poulie décorative Cobia");
            PulleyCobia.Name.German("Dekorative Riemenscheibe Cobia");
            PulleyCobia.Name.Greek("Διακοσμητική Τροχαλία Cobia");
            PulleyCobia.Name.Icelandic("Skreyttar trissur Cobia");
            PulleyCobia.Name.Italian("Puleggia decorativa Cobia");
            PulleyCobia.Name.Russian("Декоративный шкив Cobia");
            PulleyCobia.Name.Spanish("Cobia Polea Decorativa");
            PulleyCobia.Description.Portuguese_Brazilian("Guincho decorativo Cobia");
            PulleyCobia.Description.Chinese("装饰滑轮军曹鱼");
            PulleyCobia.Description.Danish("Dekorativ remskive Cobia");
            PulleyCobia.Description.English("Decorative Pulley Cobia");
            PulleyCobia.Description.French("Poulie décorative Cobia");
            PulleyCobia.Description.German("Dekorative Riemenscheibe Cobia");
            PulleyCobia.Description.Greek("Διακοσμητική Τροχαλία Cobia");
            PulleyCobia.Description.Icelandic("Skreyttar trissur Cobia");
            PulleyCobia.Description.Italian("Puleggia decorativa Cobia");
            PulleyCobia.Description.Russian("Декоративный шкив Cobia");
            PulleyCobia.Description.Spanish("Cobia Polea Decorativa");
            // 10 Wood and 4 LeatherScraps. The two pulleys after this one repeat these exact
            // numbers in lists of their own.
            PulleyCobia.RequiredItems.Add("Wood", 10, true);
            PulleyCobia.RequiredItems.Add("LeatherScraps", 4, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(PulleyCobia.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            ////////////////// PulleyElephantSeal ///////////////////////
            /////////////////////////////////////////////////////////////
            var PulleyElephantSeal = new PieceManager.BuildPiece("odinship", "PulleyElephantSeal");
            // Same setup as the previous pulley, with the prefab name "PulleyElephantSeal".
            PulleyElephantSeal.Crafting.Set(PieceManager.CraftingTable.Workbench);
            PulleyElephantSeal.Category.Set(ModName);
            PulleyElephantSeal.SpecialProperties.AdminOnly = false;
            PulleyElephantSeal.Name.Portuguese_Brazilian("Guincho decorativo Elefante Marinho");
            PulleyElephantSeal.Name.Chinese("装饰滑轮大象海豹");
            PulleyElephantSeal.Name.Danish("Dekorativ remskive elefant segl");
            PulleyElephantSeal.Name.English("Decorative Pulley Elephant Seal");
            PulleyElephantSeal.Name.French("Poulie décorative éléphant de mer");
            PulleyElephantSeal.Name.German("Dekorative Riemenscheibe Seehund");
            PulleyElephantSeal.Name.Greek("Διακοσμητική σφραγίδα ελέφαντα τροχαλιών");
            PulleyElephantSeal.Name.Icelandic("Skreytt trisa fíla innsigli");
            PulleyElephantSeal.Name.Italian("Puleggia decorativa Elefante Sigillo");
            PulleyElephantSeal.Name.Russian("Декоративный шкив Морской слон");
            PulleyElephantSeal.Name.Spanish("Elefante marino de polea decorativa");
            PulleyElephantSeal.Description.Portuguese_Brazilian("Guincho decorativo Elefante Marinho");
            PulleyElephantSeal.Description.Chinese("装饰滑轮大象海豹");
            PulleyElephantSeal.Description.Danish("Dekorativ remskive elefant segl");
            PulleyElephantSeal.Description.English("Decorative Pulley Elephant Seal");
            PulleyElephantSeal.Description.French("Poulie décorative éléphant de mer");
            PulleyElephantSeal.Description.German("Dekorative Riemenscheibe Seehund");
            PulleyElephantSeal.Description.Greek("Διακοσμητική σφραγίδα ελέφαντα τροχαλιών");
            PulleyElephantSeal.Description.Icelandic("Skreytt trisa fíla innsigli");
            PulleyElephantSeal.Description.Italian("Puleggia decorativa Elefante Sigillo");
            PulleyElephantSeal.Description.Russian("Декоративный шкив Морской слон");
            PulleyElephantSeal.Description.Spanish("Elefante marino de polea decorativa");
            // Same 10 Wood and 4 LeatherScraps as the other pulleys.
            PulleyElephantSeal.RequiredItems.Add("Wood", 10, true);
            PulleyElephantSeal.RequiredItems.Add("LeatherScraps", 4, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(PulleyElephantSeal.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            ////////////////// PulleyMarlin /////////////////////////////
            /////////////////////////////////////////////////////////////
            var PulleyMarlin = new PieceManager.BuildPiece("odinship", "PulleyMarlin");
            // Same setup as the other pulleys, with the prefab name "PulleyMarlin".
            PulleyMarlin.Crafting.Set(PieceManager.CraftingTable.Workbench);
            PulleyMarlin.Category.Set(ModName);
            PulleyMarlin.SpecialProperties.AdminOnly = false;
            PulleyMarlin.Name.Portuguese_Brazilian("Guincho decorativo Marlin Azul");
            PulleyMarlin.Name.Chinese("装饰滑轮蓝枪鱼");
            PulleyMarlin.Name.Danish("Dekorativ remskive blå marlin");
            PulleyMarlin.Name.English("Decorative Pulley Blue Marlin");
            PulleyMarlin.Name.French("Marlin bleu poulie décorative");
            PulleyMarlin.Name.German("Dekorative Riemenscheibe Blauer Marlin");
            PulleyMarlin.Name.Greek("Διακοσμητική Τροχαλία Μπλε Μάρλιν");
            PulleyMarlin.Name.Icelandic("Skreytt trissa blámerlingur");
            PulleyMarlin.Name.Italian("Puleggia decorativa blu Marlin");
            PulleyMarlin.Name.Russian("Декоративный шкив Blue Marlin");
            PulleyMarlin.Name.Spanish("Polea decorativa Blue Marlin");
            PulleyMarlin.Description.Portuguese_Brazilian("Guincho decorativo Marlin Azul");
            PulleyMarlin.Description.Chinese("装饰滑轮蓝枪鱼");
            PulleyMarlin.Description.Danish("Dekorativ remskive blå marlin");
            PulleyMarlin.Description.English("Decorative Pulley Blue Marlin");
            PulleyMarlin.Description.French("Marlin bleu poulie décorative");
            PulleyMarlin.Description.German("Dekorative Riemenscheibe Blauer Marlin");
            PulleyMarlin.Description.Greek("Διακοσμητική Τροχαλία Μπλε Μάρλιν");
            PulleyMarlin.Description.Icelandic("Skreytt trissa blámerlingur");
            PulleyMarlin.Description.Italian("Puleggia decorativa blu Marlin");
            PulleyMarlin.Description.Russian("Декоративный шкив Blue Marlin");
            PulleyMarlin.Description.Spanish("Polea decorativa Blue Marlin");
            // Same 10 Wood and 4 LeatherScraps as the other pulleys.
            PulleyMarlin.RequiredItems.Add("Wood", 10, true);
            PulleyMarlin.RequiredItems.Add("LeatherScraps", 4, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(PulleyMarlin.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            ////////////////// Enguias ////////////////////////////
            /////////////////////////////////////////////////////////////
            var Enguias = new PieceManager.BuildPiece("odinship", "Enguias");
            // The prefab name "Enguias" is used as it stands; the player sees only the localized
            // texts set below.
            Enguias.Crafting.Set(PieceManager.CraftingTable.Workbench);
            Enguias.Category.Set(ModName);
            Enguias.SpecialProperties.AdminOnly = false;
            Enguias.Name.Portuguese_Brazilian("Enguias");
            Enguias.Name.Chinese("鳗鱼");
            Enguias.Name.Danish("Ål");
            Enguias.Name.English("eels");
            Enguias.Name.French("Anguilles");
            Enguias.Name.German("Aale");
            Enguias.Name.Greek("Χέλια");
            Enguias.Name.Icelandic("álar");
            Enguias.Name.Italian("anguille");
            Enguias.Name.Russian("Угрей");
            Enguias.Name.Spanish("Anguilas");
            Enguias.Description.Portuguese_Brazilian("Enguias");
            Enguias.Description.Chinese("鳗鱼");
            Enguias.Description.Danish("Ål");
            Enguias.Description.English("eels");
            Enguias.Description.French("Anguilles");
            Enguias.Description.German("Aale");
            Enguias.Description.Greek("Χέλια");
            Enguias.Description.Icelandic("álar");
            Enguias.Description.Italian("anguille");
            Enguias.Description.Russian("Угрей");
            Enguias.Description.Spanish("Anguilas");
            // 4 Wood and 2 FishRaw, refunded on teardown like every other piece requirement here.
            Enguias.RequiredItems.Add("Wood", 4, true);
            Enguias.RequiredItems.Add("FishRaw", 2, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(Enguias.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            //////////////// Peixes /////////////////////////////////
            /////////////////////////////////////////////////////////////
            var Peixes = new PieceManager.BuildPiece("odinship", "Peixes");
            // The prefab name "Peixes" is used as it stands. The English text shown to players is
            // "fish dryer".
            Peixes.Crafting.Set(PieceManager.CraftingTable.Workbench);
            Peixes.Category.Set(ModName);
            Peixes.SpecialProperties.AdminOnly = false;
            Peixes.Name.Portuguese_Brazilian("Secador de peixes");
            Peixes.Name.Chinese("鱼烘干机");
            Peixes.Name.Danish("Fisketørrer");
            Peixes.Name.English("fish dryer");
            Peixes.Name.French("séchoir à poissons");
            Peixes.Name.German("Fischtrockner");
            Peixes.Name.Greek("στεγνωτήριο ψαριών");
            Peixes.Name.Icelandic("fiskþurrkari");
            Peixes.Name.Italian("essiccatoio per pesci");
            Peixes.Name.Russian("сушилка для рыбы");
            Peixes.Name.Spanish("Secador de pescado");
            Peixes.Description.Portuguese_Brazilian("Secador de peixes");
            Peixes.Description.Chinese("鱼烘干机");
            Peixes.Description.Danish("Fisketørrer");
            Peixes.Description.English("fish dryer");
            Peixes.Description.French("séchoir à poissons");
            Peixes.Description.German("Fischtrockner");
            Peixes.Description.Greek("στεγνωτήριο ψαριών");
            Peixes.Description.Icelandic("fiskþurrkari");
            Peixes.Description.Italian("essiccatoio per pesci");
            Peixes.Description.Russian("сушилка для рыбы");
            Peixes.Description.Spanish("Secador de pescado");
            // Same 4 Wood and 2 FishRaw as the piece above, in a list of its own.
            Peixes.RequiredItems.Add("Wood", 4, true);
            Peixes.RequiredItems.Add("FishRaw", 2, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(Peixes.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            ////////////////// RedePesca ///////////////////////////////
            /////////////////////////////////////////////////////////////
            var RedePesca = new PieceManager.BuildPiece("odinship", "RedePesca");
            // The prefab name "RedePesca" is used as it stands; the English text shown is "Fishing
            // net".
            RedePesca.Crafting.Set(PieceManager.CraftingTable.Workbench);
            RedePesca.Category.Set(ModName);
            RedePesca.SpecialProperties.AdminOnly = false;
            RedePesca.Name.Portuguese_Brazilian("Rede de pesca");
            RedePesca.Name.Chinese("渔网");
            RedePesca.Name.Danish("Fiskenet");
            RedePesca.Name.English("Fishing net");
            RedePesca.Name.French("Filet de pêche");
            RedePesca.Name.German("Fischernetz");
            RedePesca.Name.Greek("Δίχτυα αλιείας");
            RedePesca.Name.Icelandic("Fiskinet");
            RedePesca.Name.Italian("Rete da pesca");
            RedePesca.Name.Russian("Рыболовная сеть");
            RedePesca.Name.Spanish("Red de pesca");
            RedePesca.Description.Portuguese_Brazilian("Rede de pesca");
            RedePesca.Description.Chinese("渔网");
            RedePesca.Description.Danish("Fiskenet");
            RedePesca.Description.English("Fishing net");
            RedePesca.Description.French("Filet de pêche");
            RedePesca.Description.German("Fischernetz");
            RedePesca.Description.Greek("Δίχτυα αλιείας");
            RedePesca.Description.Icelandic("Fiskinet");
            RedePesca.Description.Italian("Rete da pesca");
            RedePesca.Description.Russian("Рыболовная сеть");
            RedePesca.Description.Spanish("Red de pesca");
            // 3 Wood and 10 LeatherScraps.
            RedePesca.RequiredItems.Add("Wood", 3, true);
            RedePesca.RequiredItems.Add("LeatherScraps", 10, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(RedePesca.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            ////////////////////////////////////////////////////////////
            //////////////////////// Totem 1//////////////////////////
            /////////////////////////////////////////////////////////
            var Totem1 = new PieceManager.BuildPiece("odinship", "Totem1");
            // This is the only totem piece registered here; its prefab name is "Totem1".
            Totem1.Crafting.Set(PieceManager.CraftingTable.Workbench);
            Totem1.Category.Set(ModName);
            Totem1.SpecialProperties.AdminOnly = false;
            Totem1.Name.Portuguese_Brazilian("Totem decorativo 1");
            Totem1.Name.Chinese("装饰图腾 1");
            Totem1.Name.Danish("Dekorativ Totem 1");
            Totem1.Name.English("Decorative Totem 1");
            Totem1.Name.French("Totem décoratif 1");
            Totem1.Name.German("Dekoratives Totem 1");
            Totem1.Name.Greek("Διακοσμητικό Τοτέμ 1");
            Totem1.Name.Icelandic("Skreytt tótem 1");
            Totem1.Name.Italian("Totem decorativo 1");
            Totem1.Name.Russian("Декоративный тотем 1");
            Totem1.Name.Spanish("Tótem decorativo 1");
            Totem1.Description.Portuguese_Brazilian("Totem decorativo 1");
            Totem1.Description.Chinese("装饰图腾 1");
            Totem1.Description.Danish("Dekorativ Totem 1");
            Totem1.Description.English("Decorative Totem 1");
            Totem1.Description.French("Totem décoratif 1");
            Totem1.Description.German("Dekoratives Totem 1");
            Totem1.Description.Greek("Διακοσμητικό Τοτέμ 1");
            Totem1.Description.Icelandic("Skreytt tótem 1");
            Totem1.Description.Italian("Totem decorativo 1");
            Totem1.Description.Russian("Декоративный тотем 1");
            Totem1.Description.Spanish("Tótem decorativo 1");
            // 2 RoundLog and 2 Wood.
            Totem1.RequiredItems.Add("RoundLog", 2, true);
            Totem1.RequiredItems.Add("Wood", 2, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(Totem1.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            /////////////////////////////////////////////////////////////
            //////////////////// OilPress //////////////////////////
            /////////////////////////////////////////////////////////
            var OilPress = new PieceManager.BuildPiece("odinship", "OilPress");
            // The oil press uses the same station, tab and admin settings as the other pieces.
            OilPress.Crafting.Set(PieceManager.CraftingTable.Workbench);
            OilPress.Category.Set(ModName);
            OilPress.SpecialProperties.AdminOnly = false;
            OilPress.Name.Portuguese_Brazilian("Extrator de óleo");
            OilPress.Name.Chinese("榨油机");
            OilPress.Name.Danish("Olieudsugning");
            OilPress.Name.English("Oil extractor");
            OilPress.Name.French("Extracteur d’huile");
            OilPress.Name.German("Ölabsauger");
            OilPress.Name.Greek("Εξολκέας λαδιού");
            OilPress.Name.Icelandic("Olíuskilja");
            OilPress.Name.Italian("Estrattore di olio");
            OilPress.Name.Russian("Маслоэкстрактор");
            OilPress.Name.Spanish("Extractor de aceite");
            // Unlike most pieces above, the oil press has a description that differs from its
            // name, so its tooltip shows both texts.
            OilPress.Description.Portuguese_Brazilian("Prensa de óleo usada na extração de óleo de peixe");
            OilPress.Description.Chinese("用于鱼油提取的榨油机");
            OilPress.Description.Danish("Oliepresse, der anvendes til udvinding af fiskeolie");
            OilPress.Description.English("Oil press used in fish oil extraction");
            OilPress.Description.French("Presse à huile utilisée dans l’extraction de l’huile de poisson");
            OilPress.Description.German("Ölpresse für die Fischölgewinnung");
            OilPress.Description.Greek("Ελαιοτριβείο που χρησιμοποιείται στην εξόρυξη ιχθυελαίου");
            OilPress.Description.Icelandic("Olíupressa notuð við fisklýsisvinnslu");
            OilPress.Description.Italian("Frantoio utilizzato nell'estrazione dell'olio di pesce");
            OilPress.Description.Russian("Маслопресс, используемый в добыче рыбьего жира");
            OilPress.Description.Spanish("Prensa de aceite utilizada en la extracción de aceite de pescado");
            // 20 Wood, 2 Iron and 10 IronNails, all recovered on teardown.
            OilPress.RequiredItems.Add("Wood", 20, true);
            OilPress.RequiredItems.Add("Iron", 2, true);
            OilPress.RequiredItems.Add("IronNails", 10, true);
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(OilPress.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);

            #region FishExtract

            // ItemManager's Item loads an item prefab from the same bundle. Only its localized
            // name and description are set in this region.
            var FishExtract = new ItemManager.Item("odinship", "FishExtract");
            FishExtract.Name.Portuguese_Brazilian("Extrato de peixe");
            FishExtract.Name.Chinese("鱼提取物");
            FishExtract.Name.Danish("Ekstrakt af fisk");
            FishExtract.Name.English("Fish extract");
            FishExtract.Name.French("Extrait de poisson");
            FishExtract.Name.German("Fischextrakt");
            FishExtract.Name.Greek("Εκχύλισμα ψαριών");
            FishExtract.Name.Icelandic("Fiskakjarni");
            FishExtract.Name.Italian("Estratto di pesce");
            FishExtract.Name.Russian("Экстракт рыбы");
            FishExtract.Name.Spanish("Extracto de pescado");
            FishExtract.Description.Portuguese_Brazilian("Extrato de peixe te deixa muito mais forte");
            FishExtract.Description.Chinese("鱼提取物让你更强壮");
            FishExtract.Description.Danish("Fiskeekstrakt gør dig meget stærkere");
            FishExtract.Description.English("Fish extract makes you much stronger");
            FishExtract.Description.French("L’extrait de poisson vous rend beaucoup plus fort");
            FishExtract.Description.German("Fischextrakt macht Sie viel stärker");
            FishExtract.Description.Greek("Το εκχύλισμα ψαριού σας κάνει πολύ πιο δυνατούς");
            FishExtract.Description.Icelandic("Fiskþykkni gerir þig miklu sterkari");
            FishExtract.Description.Italian("L'estratto di pesce ti rende molto più forte");
            FishExtract.Description.Russian("Экстракт рыбы делает вас намного сильнее");
            FishExtract.Description.Spanish("El extracto de pescado te hace mucho más fuerte");
            #endregion
            // Each RegisterPrefab call loads the named prefab from the bundle and registers it
            // with the game so it can be found by its prefab name at runtime. These six names are
            // used exactly as they appear in the bundle.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "DestruidoBCS");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "DestruidoCS");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "DestruidoDRC");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "DestruidoLB");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "DestruidoRC");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "DestruidoWS");
            // The turret projectile is registered the same way, as a prefab that the game looks up
            // by name.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "Turret_projectile_odinship");

            #endregion build-pieces
            #region crafting stations
            // The prefab name "CarpentersTable" is also the station name that every Crafting.Add
            // call below passes. Renaming this prefab without changing those strings would leave
            // the items tied to a station that does not exist.
            var CarpentersTable = new PieceManager.BuildPiece("odinship", "CarpentersTable");
            CarpentersTable.Name.Portuguese_Brazilian("Mesa do Carpinteiro");
            // The table itself is placed from a workbench, so a player needs a workbench first and
            // only then can reach the items crafted at this table.
            CarpentersTable.Crafting.Set(PieceManager.CraftingTable.Workbench);
            CarpentersTable.SpecialProperties.AdminOnly = false;
            CarpentersTable.RequiredItems.Add("Bronze", 1, true); //1 Bronze
            CarpentersTable.RequiredItems.Add("Wood", 40, true); // 40 Wood
            CarpentersTable.RequiredItems.Add("BronzeNails", 20, true); // 20 BronzeNails
            CarpentersTable.Name.Chinese("木匠表");
            CarpentersTable.Name.Danish("Tømrere bord");
            CarpentersTable.Name.English("Carpenters Table");
            CarpentersTable.Name.French("Table des charpentiers");
            CarpentersTable.Name.German("Tischler Tisch");
            CarpentersTable.Name.Greek("Τραπέζι Ξυλουργών");
            CarpentersTable.Name.Icelandic("Trésmiðir Tafla");
            CarpentersTable.Name.Italian("Tavolo dei carpentieri");
            CarpentersTable.Name.Russian("Стол плотников");
            CarpentersTable.Name.Spanish("Mesa de carpinteros");
            // The table goes into the same ModName tab as the ships.
            CarpentersTable.Category.Set(ModName);
            CarpentersTable.Description.Portuguese_Brazilian("Mesa usada na preparação de madeira para navios.");
            CarpentersTable.Description.Chinese("用于制备船舶木材的桌子。");
            CarpentersTable.Description.Danish("Bord anvendt til fremstilling af træ til skibe.");
            CarpentersTable.Description.English("Table used in the preparation of wood for ships.");
            CarpentersTable.Description.French("Table utilisée dans la préparation du bois pour les navires.");
            CarpentersTable.Description.German("Tisch, der bei der Vorbereitung von Holz für Schiffe verwendet wird.");
            CarpentersTable.Description.Greek("Πίνακας που χρησιμοποιείται στην προετοιμασία ξύλου για πλοία.");
            CarpentersTable.Description.Icelandic("Tafla sem er notuð við undirbúning á viði fyrir skip.");
            CarpentersTable.Description.Italian("Tabella utilizzata nella preparazione del legno per le navi.");
            CarpentersTable.Description.Russian("Стол, используемый при подготовке древесины для судов.");
            CarpentersTable.Description.Spanish("Mesa utilizada en la preparación de madera para barcos.");

            #region item_manager
            // Same material registration as every other build piece in this method.
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(CarpentersTable.Prefab,
                PieceManager.MaterialReplacer.ShaderType.UseUnityShader);
            ///////////////////////////////////////////////
            //SLIME_P Resin_Wood
            var ResinWood = new ItemManager.Item("odinship", "ResinWood");
            // ResinWood is the plank material consumed by the merchant's boat and the cargo ship
            // recipes above.
            ResinWood.Name.Portuguese_Brazilian("Madeira Resinada");
            ResinWood.Name.Chinese("树脂木");
            ResinWood.Name.Danish("Harpiks træ");
            ResinWood.Name.English("Resin Wood");
            ResinWood.Name.French("Bois de résine");
            ResinWood.Name.German("Harzholz");
            ResinWood.Name.Greek("Ξύλο ρητίνης");
            ResinWood.Name.Icelandic("Resínviður");
            ResinWood.Name.Italian("Legno resina");
            ResinWood.Name.Russian("Смоляное дерево");
            ResinWood.Name.Spanish("Madera de resina");
            ResinWood.Description.Portuguese_Brazilian("Táboa de madeira para contrução de barcos");
            ResinWood.Description.Chinese("造船用木板");
            ResinWood.Description.Danish("Træplade til bådebygning");
            ResinWood.Description.English("Wooden board for boat building");
            ResinWood.Description.French("Planches en bois pour la construction de bateaux");
            ResinWood.Description.German("Holzbrett für den Bootsbau");
            ResinWood.Description.Greek("Ξύλινη σανίδα για την κατασκευή σκαφών");
            ResinWood.Description.Icelandic("Tréplata fyrir bátasmíði");
            ResinWood.Description.Italian("Tavola di legno per la costruzione di barche");

            ResinWood.Description.Russian("Деревянная доска для судостроения");
            ResinWood.Description.Spanish("Tabla de madera para la construcción de barcos");
            // The string names the custom station created above, and 1 is the lowest station level
            // at which the recipe appears.
            ResinWood.Crafting.Add("CarpentersTable", 1);
            // The requirements are counted per craft, not per item produced.
            ResinWood.RequiredItems.Add("RoundLog", 10);
            ResinWood.RequiredItems.Add("Resin", 10);
            // One craft turns 10 RoundLog and 10 Resin into 10 ResinWood, so each plank costs one
            // log and one resin. The 40 ResinWood a merchant's boat needs take four crafts.
            ResinWood.CraftAmount = 10;

            //SLIME_P Cauked_wood
            var CaulkedWood = new ItemManager.Item("odinship", "CaulkedWood");
            // CaulkedWood is the plank material used by the big cargo ship and the war ship.
            CaulkedWood.Name.Portuguese_Brazilian("Madeira Calafetada");
            CaulkedWood.Name.Chinese("填缝木");
            CaulkedWood.Name.Danish("Caulked træ");
            CaulkedWood.Name.English("Caulked Wood");
            CaulkedWood.Name.French("Bois calfeutré");
            CaulkedWood.Name.German("Abgedichtetes Holz");
            CaulkedWood.Name.Greek("Καλαφατισμένο ξύλο");
            CaulkedWood.Name.Icelandic("Gegndræpur viður");
            CaulkedWood.Name.Italian("Legno calafatato.");
            CaulkedWood.Name.Russian("Уплотненная древесина");
            CaulkedWood.Name.Spanish("Madera sellada");
            CaulkedWood.Description.Portuguese_Brazilian("Táboa de madeira para contrução de barcos");
            CaulkedWood.Description.Chinese("造船用木板");
            CaulkedWood.Description.Danish("Træplade til bådebygning");
            CaulkedWood.Description.English("Wooden board for boat building");
            CaulkedWood.Description.French("Planches en bois pour la construction de bateaux");
            CaulkedWood.Description.German("Holzbrett für den Bootsbau");
            CaulkedWood.Description.Greek("Ξύλινη σανίδα για την κατασκευή σκαφών");
            CaulkedWood.Description.Icelandic("Tréplata fyrir bátasmíði");
            CaulkedWood.Description.Italian("Tavola di legno per la costruzione di barche");
            CaulkedWood.Description.Russian("Деревянная доска для судостроения");
            CaulkedWood.Description.Spanish("Tabla de madera para la construcción de barcos");
            // Like ResinWood, it is crafted only at the CarpentersTable at level 1 or higher.
            CaulkedWood.Crafting.Add("CarpentersTable", 1);
            CaulkedWood.RequiredItems.Add("FineWood", 10);
            CaulkedWood.RequiredItems.Add("Resin", 10);
            CaulkedWood.RequiredItems.Add("Coal", 10);
            // One craft of 10 FineWood, 10 Resin and 10 Coal yields 10 CaulkedWood. A 50-plank
            // recipe therefore costs 50 of each input across five crafts.
            CaulkedWood.CraftAmount = 10;

            //ClothRoller_small
            var ClothShip = new ItemManager.Item("odinship", "ClothShip");
            // ClothShip is the sail material that every sailing ship recipe above asks for, 4 at a
            // time.
            ClothShip.Name.Portuguese_Brazilian("Lona para velas");
            ClothShip.Name.Chinese("帆布");
            ClothShip.Name.Danish("Sejl lærred");
            ClothShip.Name.English("Sail Canvas");
            ClothShip.Name.French("Toile de voile");
            ClothShip.Name.German("Segeltuch");
            ClothShip.Name.Greek("Καμβάς πανιών");
            ClothShip.Name.Icelandic("segl striga");
            ClothShip.Name.Italian("Tela vela");
            ClothShip.Name.Russian("Парусное полотно");
            ClothShip.Name.Spanish("Lienzo de vela");
            ClothShip.Description.Portuguese_Brazilian("Tecido resistente usado na fabricação de sail para barcos");
            ClothShip.Description.Chinese("用于制造船帆的抗性织物");
            ClothShip.Description.Danish("Modstandsdygtigt stof, der anvendes til fremstilling af sejl til både");
            ClothShip.Description.English("Resistant fabric used in the manufacture of sail for boats");
            ClothShip.Description.French("Tissu résistant utilisé dans la fabrication de voiles pour bateaux");
            ClothShip.Description.German("Widerstandsfähiges Gewebe, das bei der Herstellung von Segeln für Boote verwendet wird");
            ClothShip.Description.Greek("Ανθεκτικό ύφασμα που χρησιμοποιείται στην κατασκευή πανιών για σκάφη");
            ClothShip.Description.Icelandic("Þolið efni notað í framleiðslu segla fyrir báta");
            ClothShip.Description.Italian("Tessuto resistente utilizzato nella fabbricazione di vele per imbarcazioni");
            ClothShip.Description.Russian("Прочная ткань, используемая при изготовлении паруса для лодок");
            ClothShip.Description.Spanish("Tejido resistente utilizado en la fabricación de velas para embarcaciones");
            // ClothShip is crafted at the CarpentersTable too. No CraftAmount is set, so
            // ItemManager's default amount per craft applies.
            ClothShip.Crafting.Add("CarpentersTable", 1);
            // Each craft consumes 5 DeerHide.
            ClothShip.RequiredItems.Add("DeerHide", 5);

            var ShipRope = new ItemManager.Item("odinship", "ShipRope");
            // ShipRope appears in the merchant's boat, cargo ship, big cargo ship and war ship
            // recipes.
            ShipRope.Name.Portuguese_Brazilian("Corda Marítima");
            ShipRope.Name.Chinese("海洋绳索");
            ShipRope.Name.Danish("Marine reb");
            ShipRope.Name.English("Marine Rope");
            ShipRope.Name.French("Corde marine");
            ShipRope.Name.German("Marine Seil");
            ShipRope.Name.Greek("Θαλάσσιο σχοινί");
            ShipRope.Name.Icelandic("Sæstrengur");
            ShipRope.Name.Italian("Corda marina");
            ShipRope.Name.Russian("Морская веревка");
            ShipRope.Name.Spanish("Cuerda marina");
            ShipRope.Description.Portuguese_Brazilian("Corda usada na amarração de barcos");
            ShipRope.Description.Chinese("系泊船中使用的绳索");
            ShipRope.Description.Danish("Reb brugt i fortøjningsbåde");
            ShipRope.Description.English("Rope used in mooring boats");
            ShipRope.Description.French("Corde utilisée dans les bateaux d’amarrage");
            ShipRope.Description.German("Seil zum Festmachen von Booten");
            ShipRope.Description.Greek("Σχοινί που χρησιμοποιείται σε αγκυροβόλια σκαφών");
            ShipRope.Description.Icelandic("Reipi notað í legufærum báta");
            ShipRope.Description.Italian("Corda utilizzata nell'ormeggio delle barche");
            ShipRope.Description.Russian("Веревка, используемая в швартовых лодках");
            ShipRope.Description.Spanish("Cuerda utilizada en el amarre de barcos");
            // ShipRope is crafted at the CarpentersTable level 1, with the library's default craft
            // amount.
            ShipRope.Crafting.Add("CarpentersTable", 1);
            // Each craft costs 5 LeatherScraps, so the 4 ShipRope of the big cargo ship take 20.
            ShipRope.RequiredItems.Add("LeatherScraps", 5);

            //AMMO BONE//////
            // AMMO_BONES1  BoltBone_OdinShip
            var AMMO_BONES1 = new ItemManager.Item("odinship", "BoltBone_OdinShip");
            
            // The four bolt items that follow differ only in their metal input and their texts.
            // All are made at the CarpentersTable in batches of 20.
            AMMO_BONES1.Name.Portuguese_Brazilian("Seta de Osso");
            AMMO_BONES1.Name.Chinese("弩炮骨箭");
            AMMO_BONES1.Name.Danish("Ballista knoglepil");
            AMMO_BONES1.Name.English("Ballista Bone Arrow");
            AMMO_BONES1.Name.French("Flèche d’os de baliste");
            AMMO_BONES1.Name.German("Ballisten-Knochenpfeil");
            AMMO_BONES1.Name.Greek("Ballista Bone Βέλος");
            AMMO_BONES1.Name.Icelandic("Ballista bein ör");
            AMMO_BONES1.Name.Italian("Freccia d'osso balista");
            AMMO_BONES1.Name.Russian("Баллиста Костяная Стрела");
            AMMO_BONES1.Name.Spanish("Flecha de hueso de balista");
            AMMO_BONES1.Description.Portuguese_Brazilian("Seta de balista usada nos barcos do OdinShip");
            AMMO_BONES1.Description.Chinese("弩炮螺栓用于奥丁战舰");
            AMMO_BONES1.Description.Danish("Ballista Bolt brugt på Odin Ship Warships");
            AMMO_BONES1.Description.English("Ballista Bolt used on Odin Ship Warships");
            AMMO_BONES1.Description.French("Boulon de baliste utilisé sur les navires de guerre Odin");
            AMMO_BONES1.Description.German("Ballistenbolzen für Odin-Schiffskriegsschiffe");
            AMMO_BONES1.Description.Greek("Ballista Bolt που χρησιμοποιείται σε πολεμικά πλοία πλοίων Odin");
            AMMO_BONES1.Description.Icelandic("Ballista Bolt notað á herskipum Óðins");
            AMMO_BONES1.Description.Italian("Dardo di balista usato sulle navi da guerra della nave Odin");
            AMMO_BONES1.Description.Russian("Болт-баллиста, используемый на военных кораблях кораблей Одина");
            AMMO_BONES1.Description.Spanish("Rayo de balista usado en naves de guerra Odín");
            // Bolt recipes are tied to the custom station by its prefab name, the same way the
            // plank recipes are.
            AMMO_BONES1.Crafting.Add("CarpentersTable", 1);
            AMMO_BONES1.RequiredItems.Add("RoundLog", 5);
            AMMO_BONES1.RequiredItems.Add("BoneFragments", 2);
            // One craft of 5 RoundLog and 2 BoneFragments yields 20 bolts, so a stack of 100 takes
            // five crafts: 25 RoundLog and 10 BoneFragments.
            AMMO_BONES1.CraftAmount = 20;
            // AMMO_BRONZE2 BoltBronze_OdinShip
            var AMMO_BRONZE2 = new ItemManager.Item("odinship", "BoltBronze_OdinShip");
            AMMO_BRONZE2.Name.Portuguese_Brazilian("Seta de Bronze");
            AMMO_BRONZE2.Name.Chinese("弩炮的青铜箭头");
            AMMO_BRONZE2.Name.Danish("Bronzepil til ballista");
            AMMO_BRONZE2.Name.English("Ballista Bronze Arrow");
            AMMO_BRONZE2.Name.French("Flèche en bronze pour baliste");
            AMMO_BRONZE2.Name.German("Bronzepfeil für Balliste");
            AMMO_BRONZE2.Name.Greek("Χάλκινο βέλος για ballista");
            AMMO_BRONZE2.Name.Icelandic("Bronsör fyrir ballista");
            AMMO_BRONZE2.Name.Italian("Freccia di bronzo per balista");
            AMMO_BRONZE2.Name.Russian("Бронзовая стрела для баллисты");
            AMMO_BRONZE2.Name.Spanish("Flecha de bronce para balista");
            AMMO_BRONZE2.Description.Portuguese_Brazilian("Seta de balista usada nos barcos do OdinShip");
            AMMO_BRONZE2.Description.Chinese("弩炮螺栓用于奥丁战舰");
            AMMO_BRONZE2.Description.Danish("Ballista Bolt brugt på Odin Ship Warships");
            AMMO_BRONZE2.Description.English("Ballista Bolt used on Odin Ship Warships");
            AMMO_BRONZE2.Description.French("Boulon de baliste utilisé sur les navires de guerre Odin");
            AMMO_BRONZE2.Description.German("Ballistenbolzen für Odin-Schiffskriegsschiffe");
            AMMO_BRONZE2.Description.Greek("Ballista Bolt που χρησιμοποιείται σε πολεμικά πλοία πλοίων Odin");
            AMMO_BRONZE2.Description.Icelandic("Ballista Bolt notað á herskipum Óðins");
            AMMO_BRONZE2.Description.Italian("Dardo di balista usato sulle navi da guerra della nave Odin");
            AMMO_BRONZE2.Description.Russian("Болт-баллиста, используемый на военных кораблях кораблей Одина");
            AMMO_BRONZE2.Description.Spanish("Rayo de balista usado en naves de guerra Odín");
            AMMO_BRONZE2.Crafting.Add("CarpentersTable", 1);
            AMMO_BRONZE2.RequiredItems.Add("RoundLog", 5);
            AMMO_BRONZE2.RequiredItems.Add("Bronze", 1);
            // Same batch of 20 as the bone bolt, with 1 Bronze replacing the 2 BoneFragments.
            AMMO_BRONZE2.CraftAmount = 20;
            // AMMO_IRON3 BoltIron_OdinShip
            var AMMO_IRON3 = new ItemManager.Item("odinship", "BoltIron_OdinShip");
            AMMO_IRON3.Name.Portuguese_Brazilian("Seta de Ferro");
            AMMO_IRON3.Name.Chinese("弩炮铁箭");
            AMMO_IRON3.Name.Danish("Ballista jernpil");
            AMMO_IRON3.Name.English("Ballista Iron Arrow");
            AMMO_IRON3.Name.French("Baliste Flèche de fer");
            AMMO_IRON3.Name.German("Ballisten-Eisenpfeil");
            AMMO_IRON3.Name.Greek("Σιδερένιο βέλος για Ballista");
            AMMO_IRON3.Name.Icelandic("Járnör Fyrir Ballista");
            AMMO_IRON3.Name.Italian("Freccia di ferro per balista");
            AMMO_IRON3.Name.Russian("Железная стрела для баллисты");
            AMMO_IRON3.Name.Spanish("Flecha de hierro para balista");
            AMMO_IRON3.Description.Portuguese_Brazilian("Seta de balista usada nos barcos do OdinShip");
            AMMO_IRON3.Description.Chinese("弩炮螺栓用于奥丁战舰");
            AMMO_IRON3.Description.Danish("Ballista Bolt brugt på Odin Ship Warships");
            AMMO_IRON3.Description.English("Ballista Bolt used on Odin Ship Warships");
            AMMO_IRON3.Description.French("Boulon de baliste utilisé sur les navires de guerre Odin");
            AMMO_IRON3.Description.German("Ballistenbolzen für Odin-Schiffskriegsschiffe");
            AMMO_IRON3.Description.Greek("Ballista Bolt που χρησιμοποιείται σε πολεμικά πλοία πλοίων Odin");
            AMMO_IRON3.Description.Icelandic("Ballista Bolt notað á herskipum Óðins");
            AMMO_IRON3.Description.Italian("Dardo di balista usato sulle navi da guerra della nave Odin");
            AMMO_IRON3.Description.Russian("Болт-баллиста, используемый на военных кораблях кораблей Одина");
            AMMO_IRON3.Description.Spanish("Rayo de balista usado en naves de guerra Odín");
            AMMO_IRON3.Crafting.Add("CarpentersTable", 1);
            AMMO_IRON3.RequiredItems.Add("RoundLog", 5);
            AMMO_IRON3.RequiredItems.Add("Iron", 1);
            // Same batch of 20, with 1 Iron as the metal input.
            AMMO_IRON3.CraftAmount = 20;
            // AMMO_SILVER4 BoltSilver_OdinShip
            var AMMO_SILVER4 = new ItemManager.Item("odinship", "BoltSilver_OdinShip");
            AMMO_SILVER4.Name.Portuguese_Brazilian("Seta de Prata");
            AMMO_SILVER4.Name.Chinese("弩炮银箭");
            AMMO_SILVER4.Name.Danish("Sølvpil til ballista");
            AMMO_SILVER4.Name.English("Ballista Silver Arrow");
            AMMO_SILVER4.Name.French("Flèche d’argent pour baliste");
            AMMO_SILVER4.Name.German("Silberpfeil für Balliste");
            AMMO_SILVER4.Name.Greek("Ασημένιο βέλος για ballista");
            AMMO_SILVER4.Name.Icelandic("Silfurör fyrir ballista");
            AMMO_SILVER4.Name.Italian("Freccia d'argento per balista");
            AMMO_SILVER4.Name.Russian("Серебряная стрела для баллисты");
            AMMO_SILVER4.Name.Spanish("Flecha de plata para balista");
            AMMO_SILVER4.Description.Portuguese_Brazilian("Seta de balista usada nos barcos do OdinShip");
            AMMO_SILVER4.Description.Chinese("弩炮螺栓用于奥丁战舰");
            AMMO_SILVER4.Description.Danish("Ballista Bolt brugt på Odin Ship Warships");
            AMMO_SILVER4.Description.English("Ballista Bolt used on Odin Ship Warships");
            AMMO_SILVER4.Description.French("Boulon de baliste utilisé sur les navires de guerre Odin");
            AMMO_SILVER4.Description.German("Ballistenbolzen für Odin-Schiffskriegsschiffe");
            AMMO_SILVER4.Description.Greek("Ballista Bolt που χρησιμοποιείται σε πολεμικά πλοία πλοίων Odin");
            AMMO_SILVER4.Description.Icelandic("Ballista Bolt notað á herskipum Óðins");
            AMMO_SILVER4.Description.Italian("Dardo di balista usato sulle navi da guerra della nave Odin");
            AMMO_SILVER4.Description.Russian("Болт-баллиста, используемый на военных кораблях кораблей Одина");
            AMMO_SILVER4.Description.Spanish("Rayo de balista usado en naves de guerra Odín");
            AMMO_SILVER4.Crafting.Add("CarpentersTable", 1);
            AMMO_SILVER4.RequiredItems.Add("RoundLog", 5);
            AMMO_SILVER4.RequiredItems.Add("Silver", 1);
            // Same batch of 20, with 1 Silver as the metal input.
            AMMO_SILVER4.CraftAmount = 20;
            #endregion
            #endregion


            #region OdinShip

            // These two prefabs, and every RegisterPrefab call down to the end of this region, are
            // loaded from the "odinship" bundle and registered so the game can find them by prefab
            // name.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "chest_close");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "chest_open");

            // The sound prefabs for building, destruction and impacts; their names must match the
            // bundle assets exactly.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_build_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_odinship_destroyed");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_odinship_impact");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_odinship_waterimpact");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_wood_destroyed_odinship");

            // The visual effect prefabs for hits, damage, placement and water impacts, registered
            // in the same way.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_clubhitodinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Damaged_big");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Damaged_little");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Damaged_medium");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Place_big");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Place_little");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Place_medium");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Place_OdinShip");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_placePQ");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_SawDust_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_WaterImpact_big");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_WaterImpact_little");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_WaterImpact_Medium");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "watersplash");

            // The turret effect prefabs, plus the arrow hit sound and visual, registered next to
            // the projectile prefab registered earlier.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_press_tap");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "fx_turret_addammo_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "fx_turret_fire_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "fx_turret_newtarget_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "fx_turret_notarget_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "fx_turret_reload_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "fx_turret_warmup_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_arrow_hit_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_arrowhit_odinship");

            // Placement, fishing, pickup and sail effect prefabs.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Place_wood_floor_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_fisheridle_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_fishingrod_swing_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_pickable_pick_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_pickable_pick_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_ship_sailposition_odinship");

            // The extract effect and sound prefabs.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_DryFishExtract");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_FishExtract");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_extract_start");

            // The effect and sound prefabs for the workbench, hammer, extension and carpenter
            // table, plus the coin sound and the merchant ship's destroyed effect.
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Place_workbench_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_build_hammer_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Extension_odinship");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_craft_carpentertable");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_craft_carpentertable_end");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_craft_carpentertable_repair");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "sfx_addcoins_fisherman");
            ItemManager.PrefabManager.RegisterPrefab("odinship", "vfx_Destroyed_MercantShip");

            #endregion OdinShip

            // The watcher is started only after all content is registered, so a reload caused by
            // an early file change finds the lock entry already bound.
            SetupWatcher();
            // With no arguments, PatchAll applies every Harmony patch class found in this
            // assembly. Doing it last means the patches run against a plugin whose pieces, items
            // and config are already set up.
            _harmony.PatchAll();
        }


        /// <summary>
        /// Unity calls OnDestroy when the plugin's GameObject is destroyed, for example when the
        /// game shuts down.
        /// </summary>
        private void OnDestroy()
        {
            // Writes the current entry values back to the .cfg file, including values changed
            // while the game was running.
            Config.Save();
        }

        /// <summary>
        /// Keeps the running config in step with edits made to the .cfg file while the game is
        /// running. It has to be called after Config exists, which BepInEx sets up before Awake.
        /// </summary>
        private void SetupWatcher()
        {
            // Watches the BepInEx config directory for files matching ConfigFileName only, so
            // edits to other plugins' configs raise no events.
            _watcher = new FileSystemWatcher(BepInEx.Paths.ConfigPath, ConfigFileName);
            // Changed, Created and Renamed all lead to the same reload. Renamed also covers
            // editors that save by writing a temporary file and renaming it over the original.
            // Deletion has no handler.
            _watcher.Changed += ReadConfigValues;
            _watcher.Created += ReadConfigValues;
            _watcher.Renamed += ReadConfigValues;
            // With subdirectories included, a file of the same name in a folder below the config
            // directory also raises events. ReadConfigValues still checks and reloads only the
            // top-level file.
            _watcher.IncludeSubdirectories = true;
            // FileSystemWatcher raises its events on a thread-pool thread. The synchronizing
            // object marshals them through BepInEx's threading helper, so Config.Reload runs on
            // the Unity main thread rather than beside game code.
            _watcher.SynchronizingObject = BepInEx.ThreadingHelper.SynchronizingObject;
            // Enabled last, once the filter, handlers and synchronizing object are all in place,
            // so no event arrives at a half-configured watcher.
            _watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// One save in an editor can raise several events, so this may run more than once per save.
        /// Each run rereads the whole file.
        /// </summary>
        private void ReadConfigValues(object sender, FileSystemEventArgs e)
        {
            // A rename that moves the file away, or an event for a same-named file in a subfolder
            // while the top-level file is absent, finds no file at this path, and the method
            // returns without reloading.
            if (!File.Exists(ConfigFileFullPath)) return;
            try
            {
                // Logged at debug level, so it only appears when debug logging is enabled.
                OdinShipLogger.LogDebug("ReadConfigValues called");
                // Reload rereads the file and updates the bound entries from it.
                Config.Reload();
            }
            catch
            {
                // Any exception from the reload is caught here and turned into two error lines, so
                // it never propagates out of the watcher's event handler.
                OdinShipLogger.LogError($"There was an issue loading your {ConfigFileName}");
                OdinShipLogger.LogError("Please check your config entries for spelling and format!");
            }
        }


        #region ConfigOptions

        /// <summary>
        /// Binds an entry and registers it with ConfigSync in one step. By default the entry is
        /// synchronized, so the server's value overrides the client's whenever the lock entry
        /// allows it.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description,
            bool synchronizedSetting = true)
        {
            // Builds a new description that appends a sync marker to the text and keeps the
            // original acceptable values and tags. Passing false for synchronizedSetting turns a
            // text like "Speed" into "Speed [Not Synced with Server]".
            ConfigDescription extendedDescription =
                new(
                    description.Description +
                    (synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]"),
                    description.AcceptableValues, description.Tags);
            // Bind takes the value already in the file for this section and key; the default is
            // used only when the key is absent.
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

            // Every entry bound through this helper is handed to ServerSync, including the
            // unsynchronized ones; the flag on the next line decides whether its value is actually
            // shared.
            SyncedConfigEntry<T> syncedConfigEntry = ConfigSync.AddConfigEntry(configEntry);
            // False keeps a registered entry local to each client even while the server lock is
            // on.
            syncedConfigEntry.SynchronizedConfig = synchronizedSetting;

            // The plain ConfigEntry is returned, so callers read and watch it like any other
            // BepInEx entry.
            return configEntry;
        }

        /// <summary>
        /// Convenience overload that wraps a plain string in a ConfigDescription with no acceptable
        /// values or tags and forwards to the helper above. The lock entry in Awake is bound
        /// through this overload.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description,
            bool synchronizedSetting = true) =>
            config(group, name, value, new ConfigDescription(description), synchronizedSetting);

        #endregion
    }
}
