/*
 * Starting upgrade state: at most 5 tiny bombs, power 1, cooldown 5. Shooting and diving go
 * straight to the static Shoot.shoot and Diving.dive, as in BombaUpgrade1 to 3, so these four
 * states differ only in the three numbers.
 */
using UnityEngine;

public class BombaDefault : BombaUpgradesState
{
    private const int _MaxNumberOfTinyBombs = 5;
    private const int _TinyBombPower = 1;
    private const int _CoolDown = 5;
    BombaUpgradesStateMachine BUSM;

    public BombaDefault(BombaUpgradesStateMachine _BUSM)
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

    public void dive(GameObject gameObject,float force)
    {
        Diving.dive(gameObject, force);
    }
    
}
