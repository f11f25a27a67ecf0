using UnityEngine;

public class BomboScript : MonoBehaviour {
    public GameObject tinyBomb;
    GameObject onlyBomb;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Space spawns a tiny bomb parented to this object, moving right at one unit per second.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            onlyBomb = Instantiate(tinyBomb, transform.position, Quaternion.identity) as GameObject;
            onlyBomb.transform.parent = transform;
            onlyBomb.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        }
	}
}
