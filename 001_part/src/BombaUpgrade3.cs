/*
 * Third upgrade state: the tiny bomb cap stays at 12 as in BombaUpgrade2, while power rises to 4
 * and cooldown drops to 1. shoot and dive forward unchanged to Shoot.shoot and Diving.dive.
 */
using UnityEngine;

public class BombaUpgrade3 : BombaUpgradesState
{
    private const int _MaxNumberOfTinyBombs = 12;
    private const int _TinyBombPower = 4;
    private const int _CoolDown = 1;
    BombaUpgradesStateMachine BUSM;

    public BombaUpgrade3(BombaUpgradesStateMachine _BUSM)
    {
        BUSM = _BUSM;
    }

    public int MaxNumberOfTinyBombs
    {
        get
        {
            return _MaxNumberOfTinyBombs;
        }
    }

    public int TinyBombPower
    {
        get
        {
            return _TinyBombPower;
        }
    }

    public int CoolDown
    {
        get
        {
            return _CoolDown;
        }
    }

    public void shoot(GameObject bomba, GameObject tinyBomb)
    {
        
        Shoot.shoot(bomba, tinyBomb);
    }

    public void dive(GameObject gameObject, float force)
    {
        Diving.dive(gameObject, force);
    }
}
