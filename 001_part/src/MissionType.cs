
/// <summary>
/// Four mission kinds, valued 0 to 3 in the order declared.
/// </summary>
public enum MissionType
{
    CollectCoins,
    Distance,
    ShootObstacles,
    CollectGems
}
