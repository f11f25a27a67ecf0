using UnityEngine;

/// <summary>
/// The hero's buoyancy: inside the Ocean it is pushed up with Strength per unit of its mass, against
/// gravity; out of the water gravity brings it back.
/// </summary>
public class Float : MonoBehaviour
{
    public bool DoFloat = false;
    public float Strength = 20;
    Rigidbody2D rigidBody;

    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (DoFloat)
        {
            rigidBody.AddForce(new Vector2(0, rigidBody.mass * Strength));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ocean")
        {
            DoFloat = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Ocean")
        {
            DoFloat = false;
        }
    }
}
