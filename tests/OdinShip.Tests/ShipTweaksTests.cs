/*
 * Tests the ship tweaks: extra thrust for rowing canoes, a longer camera distance while the local
 * player steers, water effects muted inside an "EffectTriggerOff" trigger, and replacement of the
 * "sailing" music with osp_music*.ogg files. Ships are turned by QuarterTurn, so thrust along
 * their forward shows up in velocity.x alone. The music tests reset the patch's private
 * musicLoaded flag, write the files, run one MusicMan update while capturing the console, and then
 * delete the files and restore the playlist and the sailing entry.
 */
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace OdinShip.Tests;

public class ShipTweaksTests : WorldTest
{
    /// <summary>Turned a quarter about y, so that forward is +x.</summary>
    private static readonly Quaternion QuarterTurn = new(0f, 0.70710677f, 0f, 0.70710677f);

    private Ship MakeShip(string name)
    {
        GameObject go = Make(name);
        go.transform.rotation = QuarterTurn;
        go.AddComponent<Rigidbody>();
        go.AddComponent<ZNetView>();
        return go.AddComponent<Ship>();
    }

    [Theory]
    [InlineData("RowingCanoe(Clone)", Ship.Speed.Full, true, 0.5f)]
    [InlineData("DoubleRowingCanoe(Clone)", Ship.Speed.Half, true, 0.4f)]
    [InlineData("RowingCanoe(Clone)", Ship.Speed.Slow, true, 0f)]
    [InlineData("RowingCanoe(Clone)", Ship.Speed.Stop, true, 0f)]
    [InlineData("RowingCanoe(Clone)", Ship.Speed.Full, false, 0f)]
    [InlineData("Karve(Clone)", Ship.Speed.Full, true, 0f)]
    public void RowingCanoe_GainsThrustAlongItsForward(string name, Ship.Speed speed, bool onboard, float factor)
    {
        Ship ship = MakeShip(name);
        ship.m_speed = speed;
        if (onboard) ship.m_players.Add(Local);

        ship.CustomFixedUpdate(Time.fixedDeltaTime);

        // A new Rigidbody has mass 1 and starts at rest, so one step of force F gives velocity
        // F*dt; with factor 0.5 that is backward force * 0.5 * fixedDeltaTime.
        float expected = ship.m_backwardForce * factor * Time.fixedDeltaTime;
        Assert.Equal(expected, ship.m_body.velocity.x, 4);
        // The thrust must leave y and z at zero, which shows it is applied along the turned
        // forward only.
        Assert.Equal(0f, Math.Abs(ship.m_body.velocity.y) + Math.Abs(ship.m_body.velocity.z), 4);
    }

    [Theory]
    [InlineData(true, 32f)]
    [InlineData(false, 6f)]
    public void Camera_ZoomsOutWhileTheLocalPlayerSteers(bool steering, float expected)
    {
        Ship ship = MakeShip("Karve(Clone)");
        GameCamera.instance.m_maxDistanceBoat = 6f;
        // Steering is shown by the local player's m_shipControl being a ShipControlls on a child
        // of this ship.
        if (steering) Local.m_shipControl = Make("Controls", parent: ship.gameObject).AddComponent<ShipControlls>();

        GameCamera.instance.UpdateCamera(0.02f);

        // While steering, the boat distance is raised to 32; otherwise the 6 set above is left
        // untouched.
        Assert.Equal(expected, GameCamera.instance.m_maxDistanceBoat);
    }

    [Theory]
    [InlineData("inside", 0)]
    [InlineData("outside", 1)]
    [InlineData("other name", 1)]
    [InlineData("no trigger", 1)]
    [InlineData("dry", 1)]
    [InlineData("no parent", 1)]
    public void WaterEffects_AreMutedInsideTheTriggerVolume(string where, int created)
    {
        var position = new Vector3(-500f, 0f, 0f);
        var swimmer = MakeCharacter<Humanoid>("Swimmer", position);
        // A water level of -1 marks the swimmer as dry and 2 as in water, at a height of 0.
        swimmer.m_waterLevel = where == "dry" ? -1f : 2f;
        Transform hand = Make("Hand", position, swimmer.gameObject).transform;
        // The volume sits on the swimmer except for "outside", which puts it 5 higher; "other
        // name" gives it a name the patch does not look for.
        GameObject volume = Make(where == "other name" ? "ShipVolume" : "EffectTriggerOff", position + new Vector3(0f, where == "outside" ? 5f : 0f, 0f));
        // For "no trigger" the collider exists but is not a trigger.
        volume.AddComponent<BoxCollider>().isTrigger = where != "no trigger";
        var effects = new EffectList { m_effectPrefabs = new[] { new EffectList.EffectData { m_prefab = Make("vfx_water_surface") } } };

        // Only "inside" suppresses the effect: a null parent, a dry swimmer, a non-trigger
        // collider, a wrong name or a distant volume each lets the one prefab be created.
        GameObject[] result = effects.Create(position, Quaternion.identity, where == "no parent" ? null : hand, 1f, -1, ZDOID.None);

        Assert.Equal(created, result.Length);
    }

    private static readonly string PluginFolder = Path.GetDirectoryName(typeof(OdinShipPlugin).Assembly.Location);

    private static string Data(string file) => Path.Combine(AppContext.BaseDirectory, "Data", file);

    /// <summary>
    /// Looked up on every access, so it is null while the test has swapped in an empty playlist.
    /// </summary>
    private static MusicMan.NamedMusic Sailing => MusicMan.instance.m_music.Find(m => m.m_name == "sailing");

    /// <summary>
    /// Runs the first MusicMan update with the files in place (a null source writes a file that is not
    /// Vorbis), checks the log and the playlist, then puts everything back.
    /// </summary>
    private static void FirstMusicUpdate(Dictionary<string, string> files, Action<string> check, bool withSailing = true)
    {
        List<MusicMan.NamedMusic> playlist = MusicMan.instance.m_music;
        (AudioClip[] clips, float volume, bool enabled) saved = (Sailing.m_clips, Sailing.m_volume, Sailing.m_enabled);
        // Clearing the patch's flag makes the next MusicMan update load the music again.
        Traverse.Create(typeof(ShipMusicPatch)).Field("musicLoaded").SetValue(false);
        if (!withSailing) MusicMan.instance.m_music = new List<MusicMan.NamedMusic>();
        try
        {
            foreach ((string path, string source) in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // A null source writes plain text with a .ogg name, so that file must fail to
                // load.
                if (source == null) File.WriteAllText(path, "not vorbis");
                else File.Copy(source, path, true);
            }
            check(Capture(() => MusicMan.instance.UpdateMusic(0.02f)));
        }
        finally
        {
            // Only the files are deleted; directories created for them stay, which is why the
            // OSPMusic test removes its Mods folder itself.
            foreach (string path in files.Keys) File.Delete(path);
            MusicMan.instance.m_music = playlist;
            (Sailing.m_clips, Sailing.m_volume, Sailing.m_enabled) = saved;
        }
    }

    [Fact]
    public void Music_ReplacesTheSailingClipsAndSkipsAFileThatIsNotVorbis()
    {
        FirstMusicUpdate(new Dictionary<string, string>
        {
            [Path.Combine(PluginFolder, "osp_music_1.ogg")] = Data("sine_mono.ogg"),
            [Path.Combine(PluginFolder, "osp_music_2.ogg")] = null,
            [Path.Combine(PluginFolder, "osp_music_3.ogg")] = Data("sine_stereo.ogg"),
        }, output =>
        {
            // Duration, channel count and frequency come from the two test clips in the Data
            // folder.
            Assert.Contains("AudioClip 'osp_music_1.ogg' loaded successfully. Duration: 0.5 seconds, Channels: 1, Frequency: 22050 Hz", output);
            Assert.Contains("AudioClip 'osp_music_3.ogg' loaded successfully. Duration: 1 seconds, Channels: 2, Frequency: 44100 Hz", output);
            Assert.Contains("[Error  :OdinShip] [ShipMusicPatch] Error loading AudioClip from " + Path.Combine(PluginFolder, "osp_music_2.ogg"), output);
            // The clips are sorted by channel count because their load order is not asserted; the
            // file that failed to load adds none.
            Assert.Equal(new[] { 1, 2 }, Sailing.m_clips.Select(c => c.channels).OrderBy(c => c));
            // Loading clips also sets the sailing entry to volume 1 and enables it.
            Assert.Equal((1f, true), (Sailing.m_volume, Sailing.m_enabled));
        });
    }

    [Fact]
    public void Music_ComesFromAnOSPMusicFolderWhenNoneIsBesideTheDll()
    {
        // With no osp_music file beside the dll, the patch reads from Mods/OSPMusic under the
        // plugin folder.
        string folder = Path.Combine(PluginFolder, "Mods", "OSPMusic");
        try
        {
            FirstMusicUpdate(new Dictionary<string, string> { [Path.Combine(folder, "osp_music_sea.ogg")] = Data("sine_stereo.ogg") },
                output => Assert.Equal(2, Sailing.m_clips.Single().channels));
        }
        finally
        {
            // Removes the whole Mods tree, since FirstMusicUpdate deletes only the file.
            Directory.Delete(Path.Combine(PluginFolder, "Mods"), true);
        }
    }

    [Fact]
    public void Music_StaysWhenThereAreNoFiles()
    {
        AudioClip[] clips = Sailing.m_clips;

        FirstMusicUpdate(new Dictionary<string, string>(), output =>
        {
            Assert.Contains("[ShipMusicPatch] No 'osp_music*.ogg' file found.", output);
            // Without files, the existing clip array stays the same object and the volume stays at
            // its 0.5.
            Assert.Same(clips, Sailing.m_clips);
            Assert.Equal(0.5f, Sailing.m_volume);
        });
    }

    [Fact]
    public void Music_LogsAPlaylistWithoutSailing()
    {
        // The file loads, but with an empty playlist there is no sailing entry to receive it, so
        // only the log line is expected.
        FirstMusicUpdate(new Dictionary<string, string> { [Path.Combine(PluginFolder, "osp_music_1.ogg")] = Data("sine_mono.ogg") },
            output => Assert.Contains("[ShipMusicPatch] Song 'sailing' not found in MusicMan's playlist.", output), withSailing: false);
    }
}
