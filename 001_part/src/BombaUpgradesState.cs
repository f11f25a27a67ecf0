using UnityEngine;

/// <summary>
/// An upgrade tier of the hero: its ammo, tiny bomb power and cooldown, and how it shoots and dives.
/// </summary>
public interface BombaUpgradesState
{
    int MaxNumberOfTinyBombs { get; }
    int TinyBombPower { get; }
    int CoolDown { get; }

    void shoot(GameObject bomba, GameObject tinyBomb);
    void dive(GameObject gameObject, float force);
}
