// Stand-in for the game's ships, ship controls and turrets.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Ship keeps its own list of players on board and its speed setting, and CustomFixedUpdate applies
/// no force. Turret reads its ammo from its ZDO's "ammo" int and needs a ZNetView on the same
/// object at Awake. It retargets only as owner once its timer runs out, waiting 1 second when a
/// character is within 40 units and 10 otherwise. RPC_SetTarget looks the target up in ZNetScene.
/// </summary>
public class Ship : MonoBehaviour
{
    public enum Speed
    {
        Stop,
        Back,
        Slow,
        Half,
        Full
    }

    public Rigidbody m_body;
    public float m_backwardForce = 50f;
    public float m_stearForceOffset = -10f;
    public Speed m_speed;

    /// <summary>The players standing on board.</summary>
    public List<Player> m_players = new List<Player>();

    private void Awake() => m_body = GetComponent<Rigidbody>();

    /// <summary>The game's own forces (sail, rudder, water) are not rebuilt.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CustomFixedUpdate(float fixedDeltaTime)
    {
    }

    public bool HasPlayerOnboard() => m_players.Count > 0;

    public Speed GetSpeedSetting() => m_speed;
}

public class ShipControlls : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText() => Localization.instance.Localize("[<color=yellow><b>$KEY_Use</b></color>] $piece_use");
}

public class Turret : MonoBehaviour
{
    public class TrophyTarget
    {
    }

    public string m_name = "$piece_turret";
    public Transform m_eye;
    public float m_viewDistance = 10f;
    public float m_horizontalAngle = 25f;
    public float m_updateTargetIntervalNear = 1f;
    public float m_updateTargetIntervalFar = 10f;
    public List<TrophyTarget> m_configTargets = new List<TrophyTarget> { new TrophyTarget() };
    public ZNetView m_nview;
    public Character m_target;
    public float m_updateTargetTimer;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_nview.Register<ZDOID>("RPC_SetTarget", RPC_SetTarget);
    }

    public int GetAmmo() => m_nview.GetZDO().GetInt("ammo");

    public bool HasAmmo() => GetAmmo() > 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText() => $"{m_name} ({GetAmmo()})\n$piece_turret_target $piece_turret_target_trophy";

    /// <summary>The game's turret aims at the closest creature, players left out.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTarget(float dt)
    {
        m_updateTargetTimer -= dt;
        if (!m_nview.IsOwner() || m_updateTargetTimer > 0f)
            return;
        m_updateTargetTimer = Character.IsCharacterInRange(transform.position, 40f) ? m_updateTargetIntervalNear : m_updateTargetIntervalFar;
        m_target = BaseAI.FindClosestCreature(transform, m_eye.position, 0f, m_viewDistance, m_horizontalAngle, false, false, true, false);
    }

    public void RPC_SetTarget(long sender, ZDOID character)
    {
        GameObject instance = ZNetScene.instance.FindInstance(character);
        m_target = instance != null ? instance.GetComponent<Character>() : null;
    }
}
