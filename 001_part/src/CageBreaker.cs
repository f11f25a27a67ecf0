/*
 * Adds one to the progress of achievement 1 whenever an object tagged Bomba enters this trigger.
 */
using UnityEngine;

public class CageBreaker : MonoBehaviour {

	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bomba")
        {
            AchivementsManager.instance.IncrementProgress(1, 1);
        }
    }

}
