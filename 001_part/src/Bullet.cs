using UnityEngine;

public class Bullet : MonoBehaviour {
    // Speed of the bullet
    public float speed;
    private Rigidbody2D rBody;
    /// <summary>
    /// Shared by all bullets. When set, new bullets aim at the hero; otherwise they fly left.
    /// </summary>
    public static bool Geno;
    public Vector2 Direction;

	// Use this for initialization
	void Start () {

        // Direction is fixed once here, so aimed bullets do not track later movement.
        if (Geno)
        {
            Direction = ((Vector2)Game.bombaTransform.position - (Vector2)transform.position).normalized;    // direction of object to Bomba's position
        }
        else
            Direction = -Vector2.right;

        rBody = GetComponent<Rigidbody2D>();    // Grab the rigidbody

    }
	
	// Update is called once per frame
	void Update () {

        // Apply velocity to the rigidbody
        rBody.velocity = speed * Direction;

    }
}
