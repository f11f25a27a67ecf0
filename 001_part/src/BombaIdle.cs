using UnityEngine;

/// <summary>
/// Idle animation hook. It has no behaviour yet.
/// </summary>
public class BombaIdle : MonoBehaviour, BombaAnimation
{


    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void playAnimation()
    {
    }
}
