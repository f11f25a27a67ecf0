/*
 * First upgrade state: up to 8 tiny bombs, power 2, cooldown 4, against 5, 1 and 5 in
 * BombaDefault. shoot and dive pass straight to Shoot.shoot and Diving.dive, and the constructor
 * only stores the state machine.
 */
using UnityEngine;

public class BombaUpgrade1 : BombaUpgradesState
{
    private const int _MaxNumberOfTinyBombs = 8;
    private const int _TinyBombPower = 2;
    private const int _CoolDown = 4;
    BombaUpgradesStateMachine BUSM;
    
    public BombaUpgrade1(BombaUpgradesStateMachine _BUSM)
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
