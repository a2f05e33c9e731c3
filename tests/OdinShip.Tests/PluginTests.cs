/*
 * Checks the plugin's startup and shutdown through the shared World fixture: the config file it
 * writes, the ServerSync locking entry, the Harmony patches it applies, live reload of an edited
 * file, saving on destroy, and the HarmonyCore console logger. Private statics are read and reset
 * with Harmony's Traverse. The plugin, its config file and HarmonyCore's instance are shared by
 * every test in the collection, so each test that changes them puts the locking entry back to true
 * or clears the instance in a finally block.
 */
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using HarmonyLibs;
using ItemManager;
using ServerSync;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace OdinShip.Tests;

public class PluginTests : WorldTest
{
    private readonly World _world;

    public PluginTests(World world) => _world = world;

    /// <summary>
    /// Reads the private static field on every access, so it always shows the entry as the latest
    /// reload left it.
    /// </summary>
    private static ConfigEntry<bool> Locked => Traverse.Create<OdinShipPlugin>().Field<ConfigEntry<bool>>("_serverConfigLocked").Value;

    /// <summary>
    /// WriteAllText replaces the whole file, so only the General section and the locking entry
    /// remain on disk afterwards.
    /// </summary>
    private static void Edit(string value) =>
        File.WriteAllText(World.ConfigFile, $"[General]\n\n## Force Server Config [Synced with Server]\nForce Server Config = {value}\n");

    [Fact]
    public void Load_WritesTheLockingEntryAndRegistersItWithServerSync()
    {
        string[] lines = File.ReadAllLines(World.ConfigFile);
        Assert.Equal("[General]", lines[0]);
        Assert.Contains("## Force Server Config [Synced with Server]", lines);
        Assert.Contains("Force Server Config = true", lines);

        // Assert.Same checks that ServerSync's locking entry wraps the very ConfigEntry the plugin
        // holds, not another entry with the same key.
        var sync = Traverse.Create<OdinShipPlugin>().Field<ConfigSync>("ConfigSync").Value;
        Assert.Same(Locked, sync.LockingConfig.BaseConfig);
        Assert.True(sync.LockingConfig.SynchronizedConfig);
    }

    [Fact]
    public void Load_AppliesEveryPatchClassUnderThePluginId()
    {
        // Gathers the declaring types of all prefixes, postfixes and transpilers owned by
        // "quaririx.OdinShip" on every patched method; finalizers are not counted.
        var applied = Harmony.GetAllPatchedMethods().Select(Harmony.GetPatchInfo)
            .SelectMany(info => info.Prefixes.Concat(info.Postfixes).Concat(info.Transpilers))
            .Where(patch => patch.owner == "quaririx.OdinShip")
            .Select(patch => patch.PatchMethod.DeclaringType).ToHashSet();
        var patchClasses = typeof(OdinShipPlugin).Assembly.GetTypes()
            .Where(t => t.Namespace == "OdinShip" && t.GetCustomAttributes<HarmonyPatch>().Any()).ToList();

        // Pins the number of HarmonyPatch classes in the OdinShip namespace, so adding or removing
        // one also means changing this count.
        Assert.Equal(7, patchClasses.Count);
        Assert.All(patchClasses, patchClass => Assert.Contains(patchClass, applied));
    }

    [Fact]
    public void LiveReload_TakesAnEditedValue()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
        try
        {
            Edit("false");
            // WaitFor polls at most 100 times at 50 ms, about five seconds, and gives up silently;
            // the Assert on the next line is what fails if the reload never arrives.
            WaitFor(() => !Locked.Value);
            Assert.False(Locked.Value);
        }
        finally
        {
            Edit("true");
            WaitFor(() => Locked.Value);
        }
    }

    [Fact]
    public void LiveReload_LogsAValueItCannotReadAndGoesOn()
    {
        // "maybe" cannot be read as a bool; Capture waits until the logged text contains "Please
        // check" or the wait runs out.
        string output = Capture(() => Edit("maybe"), text => text.Contains("Please check"));

        Assert.Contains("There was an issue loading your quaririx.OdinShip.cfg", output);
        Assert.Contains("Please check your config entries for spelling and format!", output);
        // The unreadable value leaves the entry at its previous true.
        Assert.True(Locked.Value);
        // Running the reload test afterwards shows that the watcher still works after the failed
        // read, and it leaves the file at true.
        LiveReload_TakesAnEditedValue();
    }

    [Fact]
    public void Destroy_SavesTheConfig()
    {
        // Only the in-memory value changes; the file still says true, so finding false on disk
        // proves that destroying the plugin saved it.
        Locked.Value = false;
        try
        {
            Object.Destroy(_world.Plugin);
            Assert.Contains("Force Server Config = false", File.ReadAllLines(World.ConfigFile));
        }
        finally
        {
            Locked.Value = true;
            Edit("true");
        }
    }

    [Fact]
    public void HarmonyCore_PrintsThroughTheConsoleInColour()
    {
        string output = Capture(() =>
        {
            // Init returns the instance, so the calls chain; Verde logs at Info with the bright
            // green code 92 and Vermelho at Error with the bright red code 91, each prefixed with
            // the mod name.
            HarmonyCore.Instance.Init("OdinShip").Verde("hello");
            HarmonyCore.Instance.Vermelho("failed");
        });

        Assert.Contains("[Info     : BepInEx] \u001b[92mOdinShip: hello", output);
        Assert.Contains("[Error    : BepInEx] \u001b[91mOdinShip: failed", output);
    }

    [Fact]
    public void HarmonyCore_FallsBackToALogSourceNamedAfterTheModWhenTheConsoleIsDisabled()
    {
        // Clearing _instance makes Instance build a new HarmonyCore while the console stream is
        // null, so it takes the fallback path.
        var instance = Traverse.Create<HarmonyCore>().Field<HarmonyCore>("_instance");
        TextWriter console = BepInEx.ConsoleManager.StandardOutStream;
        BepInEx.ConsoleManager.StandardOutStream = null;
        instance.Value = null;
        try
        {
            // The second Init(null) must not clear the name set by the first, since the expected
            // log source is still OdinShip.
            string output = Capture(() => HarmonyCore.Instance.Init("OdinShip").Init(null).Vermelho("failed"));

            Assert.Equal("[Info   :OdinShip] [Error] failed", output.Trim());
        }
        finally
        {
            BepInEx.ConsoleManager.StandardOutStream = console;
            // Clearing the instance again lets later tests get a HarmonyCore built with the
            // restored console.
            instance.Value = null;
        }
    }

    [Fact]
    public void ModSettings_FillDropsRequirementsAndStations()
    {
        var drops = new DropTargets();
        drops.Add("x", 0.5f, 2);
        var requirements = new RequiredResourceList();
        // The entry is bound in a throwaway file in the temp folder, so nothing is written to the
        // plugin's config.
        var amount = new ConfigFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), false).Bind("Costs", "Wood", 7);
        requirements.Add("Wood", amount);
        var stations = new CraftingStationList();
        stations.Add("CarpentersTable", 1);

        // Add("x", 0.5f, 2) gives a drop whose min and max are both 2.
        Assert.Equal((2, 2), (drops.Drops[0].min, drops.Drops[0].max));
        Assert.Same(amount, requirements.Requirements[0].amountConfig);
        // The amount stays 1 while the config entry holding 7 is kept beside it on the
        // requirement.
        Assert.Equal(1, requirements.Requirements[0].amount);
        // A station name that is not a built-in table is stored as CraftingTable.Custom together
        // with that name.
        Assert.Equal((CraftingTable.Custom, "CarpentersTable", 1), (stations.Stations[0].Table, stations.Stations[0].custom, stations.Stations[0].level));
    }
}
