using UnityEngine;

/// <summary>
/// Shoot animation hook. It has no behaviour yet.
/// </summary>
public class BombaShoot : MonoBehaviour, BombaAnimation
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void playAnimation()
    {
    }
}
