using UnityEngine;

/// <summary>
/// A power-up pickup: when the hero touches it, the hero takes its power-up (the magnet, or
/// unlimited tiny bombs) and the pickup is gone.
/// </summary>
public class PowerUpObject : MonoBehaviour
{
    public bool Unlimited = false;  // false gives the magnet

    protected virtual PowerUpState PowerUp()
    {
        if (Unlimited)
            return new UnlimitedPowerUp();
        return new MagnetPowerUp();
    }

    protected virtual void Taken()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bomba")
        {
            Game.bom.PowerUpStateMachine.setPowerUpState(PowerUp());
            Game.bom.CurrentPowerUp.PowerBehavior(Game.bom);
            Taken();
        }
    }
}
