using UnityEngine;

/// <summary>
/// The shield pickup. Once taken it stays on the hero as its child until DestroyBomba spends it.
/// </summary>
public class SheildObject : PowerUpObject
{
    public static int ShieldMeter;  // Game.METER when the shield was taken

    protected override PowerUpState PowerUp()
    {
        return new ShieldPowerUp();
    }

    protected override void Taken()
    {
        ShieldMeter = Game.METER;
        GetComponent<MovePowerUps>().enabled = false;  // Destroy goes only at the frame's end
        Destroy(GetComponent<MovePowerUps>());
        Destroy(GetComponent<Rigidbody2D>());
        transform.parent = Game.bombaTransform;
        transform.position = Game.bombaTransform.position;
    }
}
