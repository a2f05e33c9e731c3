/*
 * Tests the ballista patches on a war ship: a Turret on a child named "warshipturret" under
 * "WarShip(Clone)" uses the ship's ZNetView, shows a mode in its hover text instead of trophy
 * targets, cycles that mode with T, and chooses targets by it. The mode is stored as an int under
 * "odinship_turret_mode" on the ship's ZDO, next to the ammo count. A stand-alone "piece_turret"
 * with its own ZNetView is the control that must keep the game's own behaviour. xUnit builds a new
 * instance for each test, so the constructor lays out fresh objects every time.
 */
using UnityEngine;
using Xunit;

namespace OdinShip.Tests;

/// <summary>
/// A war ship far from the local player, facing +z, with its ballista "warshipturret" on a child; a creature
/// 8 ahead of the ballista and another player 5 ahead.
/// </summary>
public class TurretTests : WorldTest
{
    /// <summary>
    /// Placed far from the local player so that only the objects made here can be targets.
    /// </summary>
    private static readonly Vector3 At = new(1000f, 0f, 0f);
    private readonly ZNetView _shipView;
    private readonly Turret _turret;
    private readonly Character _creature;
    private readonly Player _player;

    public TurretTests()
    {
        GameObject ship = Make("WarShip(Clone)", At);
        _shipView = ship.AddComponent<ZNetView>();
        // Ammo sits on the ship's ZDO, which the turret reads once it has taken the ship's view.
        _shipView.GetZDO().Set("ammo", 10);
        _turret = MakeTurret(Make("warshipturret", At, ship));
        _creature = MakeCharacter<Character>("Boar", At + new Vector3(0f, 0f, 8f));
        _player = MakeCharacter<Player>("Other", At + new Vector3(0f, 0f, 5f));
    }

    private static Turret MakeTurret(GameObject go)
    {
        var turret = go.AddComponent<Turret>();
        // Using the turret's own transform as its eye makes distances count from the ballista's
        // position.
        turret.m_eye = turret.transform;
        return turret;
    }

    private Turret OrdinaryTurret()
    {
        GameObject go = Make("piece_turret", At);
        go.AddComponent<ZNetView>().GetZDO().Set("ammo", 10);
        return MakeTurret(go);
    }

    /// <summary>
    /// Stores the enum's int value; the tests read an unset mode with a default of -1.
    /// </summary>
    private void SetMode(TurretMode mode) => _shipView.GetZDO().Set("odinship_turret_mode", (int)mode);

    [Fact]
    public void Awake_GivesTheListedTurretTheShipsView()
    {
        Turret ordinary = OrdinaryTurret();

        Assert.Same(_shipView, _turret.m_nview);
        Assert.Empty(_turret.m_configTargets);
        // An RPC sent through the ship's view reaches the turret, which shows the turret
        // registered its handlers there.
        _shipView.InvokeRPC(ZNetView.Everybody, "RPC_SetTarget", _creature.GetZDOID());
        Assert.Same(_creature, _turret.m_target);

        Assert.Same(ordinary.GetComponent<ZNetView>(), ordinary.m_nview);
        // The ordinary turret keeps its own view and its single configured target entry.
        Assert.Single(ordinary.m_configTargets);
    }

    [Fact]
    public void HoverText_ShowsTheModeInsteadOfTrophies()
    {
        Localization.instance.AddWord("piece_turret", "Ballista");

        string text = _turret.GetHoverText();

        // The ammo count comes from the ship's ZDO (10), and an unset mode shows as Off.
        Assert.Equal("Ballista (10)\n<b>Mode: <color=yellow>Off</color></b>\n[<color=yellow><b>T</b></color>] Switch mode", text);
        // The ordinary turret keeps the game's trophy line, with its text left as tokens.
        Assert.Equal("$piece_turret (10)\n$piece_turret_target $piece_turret_target_trophy", OrdinaryTurret().GetHoverText());
    }

    [Fact]
    public void T_CyclesTheModes()
    {
        Local.m_hovering = _turret.gameObject;

        // Each press moves Off to CreaturesOnly to CreaturesAndPlayers and back to Off; the
        // message uses the enum name, while the hover text uses a longer label.
        Press(KeyCode.T);
        Assert.Equal("Ballista Mode: CreaturesOnly", MessageHud.instance.m_messageCenterText);
        Assert.Contains("Mode: <color=yellow>Attack Creatures</color>", _turret.GetHoverText());
        Press(KeyCode.T);
        Assert.Equal("Ballista Mode: CreaturesAndPlayers", MessageHud.instance.m_messageCenterText);
        Assert.Contains("Attack Creatures and Players", _turret.GetHoverText());
        Press(KeyCode.T);
        Assert.Equal("Ballista Mode: Off", MessageHud.instance.m_messageCenterText);
        // After wrapping, the mode is written back as 0 rather than removed.
        Assert.Equal(0, _shipView.GetZDO().GetInt("odinship_turret_mode", -1));
    }

    [Theory]
    [MemberData(nameof(Blocks))]
    public void T_ChangesNothingWhenBlocked(string how)
    {
        Local.m_hovering = _turret.gameObject;
        Block(how, _shipView);

        Press(KeyCode.T);

        // Still -1 means the key never wrote a mode.
        Assert.Equal(-1, _shipView.GetZDO().GetInt("odinship_turret_mode", -1));
    }

    [Theory]
    [InlineData(TurretMode.Off, null)]
    [InlineData(TurretMode.CreaturesOnly, "Boar")]
    [InlineData(TurretMode.CreaturesAndPlayers, "Other")]
    public void UpdateTarget_PicksByMode(TurretMode mode, string expected)
    {
        SetMode(mode);
        _turret.m_target = _creature;

        _turret.UpdateTarget(1f);

        // Off clears the target; CreaturesOnly takes the Boar at 8; CreaturesAndPlayers takes
        // Other at 5, the nearer one; each search resets the timer to the near interval.
        Assert.Equal(expected, _turret.m_target?.name);
        Assert.Equal(_turret.m_updateTargetIntervalNear, _turret.m_updateTargetTimer);
    }

    [Fact]
    public void UpdateTarget_WaitsForTheTimerAndUsesTheFarIntervalWhenNobodyIsNear()
    {
        SetMode(TurretMode.CreaturesOnly);
        // A timer of 2 less a step of 1 is still above zero, so no search runs and nothing is
        // picked.
        _turret.m_updateTargetTimer = 2f;
        _turret.UpdateTarget(1f);
        Assert.Null(_turret.m_target);

        // The timer now runs from 1 to 0, so a search runs; with both 50 away it finds nobody near
        // and waits the far interval.
        _creature.transform.position = _player.transform.position = At + new Vector3(0f, 0f, 50f);
        _turret.UpdateTarget(1f);
        Assert.Equal(_turret.m_updateTargetIntervalFar, _turret.m_updateTargetTimer);
    }

    [Fact]
    public void UpdateTarget_ClearsTheTargetWithoutAmmoOrWhenItDied()
    {
        SetMode(TurretMode.CreaturesOnly);
        _turret.m_target = _creature;
        // With no ammo the target is dropped even though it is alive.
        _shipView.GetZDO().Set("ammo", 0);
        _turret.UpdateTarget(1f);
        Assert.Null(_turret.m_target);

        _shipView.GetZDO().Set("ammo", 10);
        _turret.m_target = _creature;
        // A timer of 5 keeps any search from running, so the dead target is cleared by its health
        // alone.
        _turret.m_updateTargetTimer = 5f;
        _creature.SetHealth(0f);
        _turret.UpdateTarget(1f);
        Assert.Null(_turret.m_target);
    }

    [Fact]
    public void UpdateTarget_OfAnotherTurretIsTheGamesOwn()
    {
        Turret ordinary = OrdinaryTurret();

        ordinary.UpdateTarget(1f);

        // The ordinary turret picks the Boar through the game's own targeting, unaffected by the
        // ship's mode.
        Assert.Same(_creature, ordinary.m_target);
    }
}
