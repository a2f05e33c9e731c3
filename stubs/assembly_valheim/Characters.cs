// Stand-in for the game's characters: the living characters, the player's hover object, controlled ship
// and messages, water state, and BaseAI's search for the closest creature.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Character : MonoBehaviour
{
    private static readonly List<Character> s_characters = new List<Character>();
    private float m_health = 100f;

    public ZNetView m_nview;
    public float m_waterLevel = -10000f;
    public float m_swimDepth = 1.4f;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        s_characters.Add(this);
    }

    private void OnDestroy() => s_characters.Remove(this);

    public static List<Character> GetAllCharacters() => s_characters;

    public static bool IsCharacterInRange(Vector3 point, float range) =>
        s_characters.Any(c => Vector3.Distance(c.transform.position, point) < range);

    public virtual bool IsPlayer() => false;

    public bool IsDead() => m_health <= 0f;

    public void SetHealth(float health) => m_health = health;

    public ZDOID GetZDOID() => m_nview.GetZDO().m_uid;

    public bool InWater() => m_waterLevel > transform.position.y;

    public bool IsSwimming() => m_waterLevel - transform.position.y > m_swimDepth;
}

public class Humanoid : Character
{
}

public class Player : Humanoid
{
    public static Player m_localPlayer;

    /// <summary>What the player looks at, and the ship controls the player holds.</summary>
    public GameObject m_hovering;
    public ShipControlls m_shipControl;

    public override bool IsPlayer() => true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
    }

    public GameObject GetHoverObject() => m_hovering;

    public Ship GetControlledShip() => m_shipControl != null ? m_shipControl.GetComponentInParent<Ship>() : null;

    public void Message(MessageHud.MessageType type, string msg) => MessageHud.instance.ShowMessage(type, msg);
}

public class BaseAI : MonoBehaviour
{
    /// <summary>The nearest living character within viewRange of the eye and viewAngle of me's forward.</summary>
    public static Character FindClosestCreature(Transform me, Vector3 eyePoint, float hearRange, float viewRange,
        float viewAngle, bool alerted, bool mistVision, bool passiveAggresive, bool includePlayers = true,
        bool includeTamed = true, bool includeEnemies = true, List<Character> onlyTargets = null) =>
        Character.GetAllCharacters()
            .Where(c => !c.IsDead() && (includePlayers || !c.IsPlayer()))
            .Where(c => Vector3.Distance(eyePoint, c.transform.position) <= viewRange &&
                        Vector3.Angle(me.forward, c.transform.position - eyePoint) <= viewAngle)
            .OrderBy(c => Vector3.Distance(eyePoint, c.transform.position))
            .FirstOrDefault();
}
