using UnityEngine;

public enum BombaState
{
    OnTheSurface,
    OnTheMiddle,
    OnTheBottom
}

/// <summary>
/// The hero's depth band. NEmmiter puts the sets at 8, 0 and -6.5; the bands split halfway between.
/// </summary>
public class State : MonoBehaviour
{
    public BombaState bombaState
    {
        get
        {
            if (transform.position.y > 4)
                return BombaState.OnTheSurface;
            if (transform.position.y > -3.25f)
                return BombaState.OnTheMiddle;
            return BombaState.OnTheBottom;
        }
    }
}
