/*
 * Moves a power-up left at a steady pace while bobbing it up and down by amplitude around its
 * starting height.
 */
using UnityEngine;

public class MovePowerUps : MonoBehaviour {
    public float amplitude = 3;
    public float freq = 2;
    private float Zero;
    public float speed = .2f;
    private Transform myTransform;
    private Rigidbody2D rBody;

    // Use this for initialization
    void Start ()
    {
        Zero = transform.position.y;
        myTransform = transform;
        rBody = GetComponent<Rigidbody2D>();

    }
   void FixedUpdate ()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // speed is the distance per physics step: 0.2 with a 0.02 s step gives 10 units per
        // second.
        rBody.velocity = new Vector2(-speed / Time.fixedDeltaTime, rBody.velocity.y);
        myTransform.position = new Vector2(myTransform.position.x, Zero + amplitude * Mathf.Sin(freq * Time.time));
	}
}
