// Stand-in for the game's network objects. One process is one peer: an RPC sent to everybody calls the
// handlers registered on that view, and a ZDO is the local peer's unless the host hands it to another.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Keeps network objects inside one process. On Awake, each ZNetView takes the pending m_initZDO or
/// a new ZDO, then adds itself under that ZDO's id to ZNetScene.instance. FindInstance therefore
/// finds only views that woke after the scene. InvokeRPC ignores the target and calls the local
/// handler with sender 1. Ownership is a comparison against peer 1. StartWorld builds the prefabs,
/// then the scene with ObjectDB, then the managers, then the player.
/// </summary>
public struct ZDOID
{
    public static readonly ZDOID None = default;

    public ZDOID(long userID, uint id)
    {
        UserID = userID;
        ID = id;
    }

    public long UserID { get; }

    public uint ID { get; }
}

public class ZDO
{
    internal const long LocalPeer = 1L;
    private static uint s_lastId;
    private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
    private long m_owner = LocalPeer;

    public ZDOID m_uid = new ZDOID(LocalPeer, ++s_lastId);

    public int GetInt(string name, int defaultValue = 0) => m_values.TryGetValue(name, out object value) ? (int)value : defaultValue;

    public string GetString(string name, string defaultValue = "") => m_values.TryGetValue(name, out object value) ? (string)value : defaultValue;

    public void Set(string name, int value) => m_values[name] = value;

    public void Set(string name, string value) => m_values[name] = value;

    public bool IsOwner() => m_owner == LocalPeer;

    public void SetOwner(long uid) => m_owner = uid;
}

public class ZNetView : MonoBehaviour
{
    public static long Everybody = 0L;

    /// <summary>The ZDO the next view wakes with, as for an object loaded from the world.</summary>
    public static ZDO m_initZDO;

    private readonly Dictionary<string, Delegate> m_functions = new Dictionary<string, Delegate>();
    private ZDO m_zdo;

    private void Awake()
    {
        m_zdo = m_initZDO ?? new ZDO();
        m_initZDO = null;
        ZNetScene.instance?.m_instances.Add(m_zdo.m_uid, this);
    }

    private void OnDestroy() => ZNetScene.instance?.m_instances.Remove(m_zdo.m_uid);

    public bool IsValid() => m_zdo != null;

    public ZDO GetZDO() => m_zdo;

    public bool IsOwner() => m_zdo.IsOwner();

    public void Register(string name, Action<long> f) => m_functions[name] = f;

    public void Register<T>(string name, Action<long, T> f) => m_functions[name] = f;

    public void InvokeRPC(long targetPeerID, string method, params object[] parameters)
    {
        if (m_functions.TryGetValue(method, out Delegate f))
            f.DynamicInvoke(new object[] { ZDO.LocalPeer }.Concat(parameters).ToArray());
    }
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    internal readonly Dictionary<ZDOID, ZNetView> m_instances = new Dictionary<ZDOID, ZNetView>();
    private readonly Dictionary<string, GameObject> m_namedPrefabs = new Dictionary<string, GameObject>();

    public List<GameObject> m_prefabs = new List<GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        instance = this;
        foreach (GameObject prefab in m_prefabs)
            m_namedPrefabs[prefab.name] = prefab;
    }

    public GameObject GetPrefab(string name) => m_namedPrefabs.TryGetValue(name, out GameObject prefab) ? prefab : null;

    public GameObject FindInstance(ZDOID id) => m_instances.TryGetValue(id, out ZNetView view) ? view.gameObject : null;

    /// <summary>
    /// Host: enters a world. The game's prefabs (the items the plugin names, the Hammer with its piece
    /// table, piece_workbench) are in place before ZNetScene and then ObjectDB wake; then come the objects
    /// the game has in a world, and the local player.
    /// </summary>
    public static void StartWorld()
    {
        var prefabs = "Wood RoundLog FineWood ElderBark Resin Coal LeatherScraps DeerHide BoneFragments FishRaw Bronze BronzeNails Iron IronNails Silver Hammer"
            .Split(' ').Select(name => Prefab(name, typeof(ItemDrop))).ToList();
        prefabs.Last().GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces = new GameObject("_HammerPieceTable").AddComponent<PieceTable>();
        prefabs.Add(Prefab("piece_workbench", typeof(Piece), typeof(CraftingStation)));

        var scene = new GameObject("_NetScene");
        scene.SetActive(false);
        scene.AddComponent<ZNetScene>().m_prefabs.AddRange(prefabs);
        scene.AddComponent<ObjectDB>().m_items.AddRange(prefabs.Where(p => p.GetComponent<ItemDrop>() != null));
        scene.SetActive(true);

        var main = new GameObject("_GameMain");
        main.AddComponent<Chat>();
        main.AddComponent<MessageHud>();
        main.AddComponent<TextInput>();
        main.AddComponent<AudioMan>();
        main.AddComponent<GameCamera>();
        main.AddComponent<MusicMan>().m_music.Add(new MusicMan.NamedMusic
            { m_name = "sailing", m_clips = new[] { AudioClip.Create("sailing", 44100, 2, 44100, false) }, m_volume = 0.5f });

        var player = new GameObject("Player");
        player.AddComponent<ZNetView>();
        Player.m_localPlayer = player.AddComponent<Player>();
    }

    private static GameObject Prefab(string name, params Type[] components)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        foreach (Type component in components)
            prefab.AddComponent(component);
        return prefab;
    }
}
