using UnityEngine;

/// <summary>
/// The game's UI state, read by Bomba and Game.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static bool gameR;
    public static bool gameL;
    public static bool TutorialWork;
    public static bool meterCounter;    // Game counts meters while set
    public static bool Show;            // signed in

    public void PlayFromMain()
    {
        meterCounter = true;
    }
}
