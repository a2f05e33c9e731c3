using BepInEx;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace OdinShip.Tests;

[CollectionDefinition("World")]
public class WorldCollection : ICollectionFixture<World>
{
}

/// <summary>
/// Does the host's part once, as the example does: the plugin starts in an empty config folder, then the
/// world starts. Patches and the plugin's statics are process-wide, so every test shares this.
/// </summary>
public class World
{
    public World()
    {
        Paths.ConfigPath = Directory.CreateTempSubdirectory("odinship").FullName;
        Plugin = new GameObject("BepInEx_Manager").AddComponent<OdinShipPlugin>();
        ZNetScene.StartWorld();
    }

    public OdinShipPlugin Plugin { get; }

    public static string ConfigFile => Path.Combine(Paths.ConfigPath, "quaririx.OdinShip.cfg");
}

/// <summary>
/// Objects made in a test are destroyed after it, and whatever the host opened or pressed is undone.
/// </summary>
[Collection("World")]
public abstract class WorldTest : IDisposable
{
    private readonly List<GameObject> _made = new();

    protected static Player Local => Player.m_localPlayer;

    protected GameObject Make(string name, Vector3 position = default, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.SetParent(parent?.transform);
        if (parent == null) _made.Add(go);
        return go;
    }

    protected T MakeCharacter<T>(string name, Vector3 position) where T : Character, new()
    {
        GameObject go = Make(name, position);
        go.AddComponent<ZNetView>();
        return go.AddComponent<T>();
    }

    /// <summary>One frame in which the local player presses the key.</summary>
    protected static void Press(KeyCode key)
    {
        Input.SetKeysDown(key);
        Local.Update();
        Input.SetKeysDown();
    }

    public static TheoryData<string> Blocks => new() { "chat", "menu", "console", "inventory", "other peer" };

    /// <summary>Opens the window, focuses chat, or hands the ship to another peer.</summary>
    protected static void Block(string how, ZNetView view)
    {
        switch (how)
        {
            case "chat": Chat.instance.m_focused = true; break;
            case "menu": Menu.m_visible = true; break;
            case "console": global::Console.m_visible = true; break;
            case "inventory": InventoryGui.m_visible = true; break;
            case "other peer": view.GetZDO().SetOwner(2L); break;
        }
    }

    protected static string Capture(Action action, Func<string, bool> until = null)
    {
        TextWriter original = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(TextWriter.Synchronized(output));
        try
        {
            action();
            WaitFor(() => until == null || until(output.ToString()));
        }
        finally
        {
            System.Console.SetOut(original);
        }
        return output.ToString();
    }

    protected static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(50);
    }

    public void Dispose()
    {
        _made.ForEach(Object.Destroy);
        Local.m_hovering = null;
        Local.m_shipControl = null;
        Chat.instance.m_focused = false;
        Menu.m_visible = global::Console.m_visible = InventoryGui.m_visible = false;
    }
}
