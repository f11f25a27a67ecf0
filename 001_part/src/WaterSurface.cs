/*
 * Flips a static above-water flag whenever a Bomba-tagged collider enters this trigger.
 */
using UnityEngine;

public class WaterSurface : MonoBehaviour 
{
    public static bool ABOVE_WATER = false;
    public bool abovewater;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bomba")
        {
            ABOVE_WATER = !ABOVE_WATER;

            abovewater = ABOVE_WATER;

        }
    }
}
