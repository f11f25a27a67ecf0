
/// <summary>
/// Holds the hero's current power-up; it starts, and goes back, on NoPowerUP.
/// </summary>
public class PowerUpsStateMachine
{
    public PowerUpState NoPowerUP = new NoPowerUp();
    PowerUpState currentPowerUpState;

    public PowerUpsStateMachine()
    {
        currentPowerUpState = NoPowerUP;
    }

    public PowerUpState getCurrentPowerUpState()
    {
        return currentPowerUpState;
    }

    public void setPowerUpState(PowerUpState state)
    {
        currentPowerUpState = state;
    }

    public void defaultState()
    {
        currentPowerUpState = NoPowerUP;
    }
}
