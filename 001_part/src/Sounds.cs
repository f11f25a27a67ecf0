using UnityEngine;

/// <summary>
/// The SoundMan's script: plays the game's clips.
/// </summary>
public class Sounds : MonoBehaviour
{
    public AudioClip ShootingClip;
    public AudioClip CoinClip;

    public void Shooting(Transform bomba)
    {
        AudioSource.PlayClipAtPoint(ShootingClip, bomba.position);
    }

    public void Coin()
    {
        AudioSource.PlayClipAtPoint(CoinClip, transform.position);
    }
}
