using UnityEngine;

// Goes up or down with Bomba

public class FollowY : MonoBehaviour {

    GameObject bomba;
    Transform originalTransform;
    Rigidbody2D velocity;
    public float smoothRate = 0.5f; // smoothrate is how fast the raise of the camera is

	// Use this for initialization
	void Start ()
    {
        bomba = Game.bomba;
        velocity = bomba.GetComponent<Rigidbody2D>();
        originalTransform = transform;


    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if (bomba)
        {
            // Outside y between -8 and 12 the view stops following and holds its last height.
            if (bomba.transform.position.y > -8 && bomba.transform.position.y < 12) {
                // Step size scales with hero speed. For example, speed 3 with a 0.02 s fixed step
                // allows 300 units per frame. A zero fixed step falls back to 0.1 s.
                originalTransform.position= Vector3.MoveTowards (originalTransform.position,
                    new Vector3 (0, Game.bombaTransform.position.y, -10),
                    Time.fixedDeltaTime != 0 ? velocity.velocity.magnitude * 2 / Time.fixedDeltaTime : velocity.velocity.magnitude * 2 / 0.1f);
            }

        }

    }
}
