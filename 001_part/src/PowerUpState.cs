
/// <summary>
/// A power-up; PowerBehavior applies its effect to the hero.
/// </summary>
public interface PowerUpState
{
    void PowerBehavior(Bomba bomba);
}

/// <summary>
/// No power-up: clears every power-up flag.
/// </summary>
public class NoPowerUp : PowerUpState
{
    public void PowerBehavior(Bomba bomba)
    {
        bomba.isMagnet = false;
        bomba.isProtected = false;
        bomba.IsUnlimeted = false;
        bomba.hasPowerUp = false;
    }
}

/// <summary>
/// Coins within reach fly to the hero.
/// </summary>
public class MagnetPowerUp : PowerUpState
{
    public void PowerBehavior(Bomba bomba)
    {
        bomba.isMagnet = true;
        bomba.hasPowerUp = true;
    }
}

/// <summary>
/// The next hit is absorbed.
/// </summary>
public class ShieldPowerUp : PowerUpState
{
    public void PowerBehavior(Bomba bomba)
    {
        bomba.isProtected = true;
        bomba.hasPowerUp = true;
    }
}

/// <summary>
/// Shots add no heat; the bomb shows its unlimited sprite.
/// </summary>
public class UnlimitedPowerUp : PowerUpState
{
    public void PowerBehavior(Bomba bomba)
    {
        bomba.IsUnlimeted = true;
        bomba.hasPowerUp = true;
        bomba.Unlimited();
    }
}
