using UnityEngine;

public class MoveX : MonoBehaviour {
    private Rigidbody2D rBody;

    // Use this for initialization
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {

        // Velocity on both axes follows the same sine, so the object moves back and forth along a
        // diagonal line.
        rBody.velocity = new Vector2 (Mathf.Sin(3*Time.time), 0.5f*Mathf.Sin(3*Time.time));

    }
}
