/*
 * Applies a vertical force of the given size to the object's Rigidbody2D; a negative value pushes
 * it down.
 */
using UnityEngine;

public class Diving {

    public static void dive(GameObject gameObject, float force)
    {
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,force));
    }
}
