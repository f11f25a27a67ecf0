using UnityEngine;

/// <summary>
/// Set when the submarine beside it is done (wrecked), so the emitters go on.
/// </summary>
public class Submarine : MonoBehaviour
{
    public bool finishedAmmo = false;
}
