/*
 * Second upgrade state: up to 12 tiny bombs, power 3, cooldown 2, up from 8, 2 and 4 in
 * BombaUpgrade1. Like the other states, it forwards shoot and dive unchanged to Shoot.shoot and
 * Diving.dive.
 */
using UnityEngine;

public class BombaUpgrade2 : BombaUpgradesState
{
    private const int _MaxNumberOfTinyBombs = 12;
    private const int _TinyBombPower = 3;
    private const int _CoolDown = 2;
    BombaUpgradesStateMachine BUSM;

    public BombaUpgrade2(BombaUpgradesStateMachine _BUSM)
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
