namespace OdinShip;

/// <summary>
/// What a ship's ballista attacks. The value is stored as an int in the ship's ZDO
/// (odinship_turret_mode), and T cycles it in this order.
/// </summary>
public enum TurretMode
{
    Off,
    CreaturesOnly,
    CreaturesAndPlayers
}
