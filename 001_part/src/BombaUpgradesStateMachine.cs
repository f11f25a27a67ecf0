
/// <summary>
/// Holds the hero's current upgrade tier; a new machine starts on the default tier.
/// </summary>
public class BombaUpgradesStateMachine
{
    BombaUpgradesState currentUpgradeState;
    public BombaUpgradesState BombaDefault;

    public BombaUpgradesStateMachine()
    {
        BombaDefault = new BombaDefault(this);
        currentUpgradeState = BombaDefault;
    }

    public void setBombaUpgradeState(BombaUpgradesState state)
    {
        currentUpgradeState = state;
    }

    public BombaUpgradesState getCurrentUpgradeState()
    {
        return currentUpgradeState;
    }
}
