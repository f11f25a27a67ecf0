using UnityEngine;

public class CameraFollowBomba : MonoBehaviour {

    GameObject bomba;
    Transform originalTransform;
    public float smoothRate = 0.5f; // smoothrate is how fast the raise of the camera is

    Vector2 velocity;

	// Use this for initialization
	void Start ()
    {
        bomba = Game.bomba;
        originalTransform = transform;
        // Holds SmoothDamp's running speed; it is updated by reference every frame.
        velocity = new Vector2(.5f, .5f);

    }
	
	// Update is called once per frame
	void Update ()
    {
       
        Vector2 newPosition = Vector2.zero;
        // Only y is smoothed toward the hero. x is left at zero, so the camera moves to x = 0.
        newPosition.y = Mathf.SmoothDamp(originalTransform.position.y, bomba.transform.position.y, ref velocity.y, smoothRate);

        Vector3 newTransform = new Vector3(newPosition.x, newPosition.y, transform.position.z);
        transform.position = Vector3.MoveTowards(transform.position, newTransform, Time.time);

        
    }
}
