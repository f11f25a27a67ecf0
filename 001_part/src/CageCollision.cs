using UnityEngine;

public class CageCollision : MonoBehaviour {

    public Rigidbody2D buoy;
    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    /// <summary>
    /// Movement starts once the cage rests on the Ocean. Nothing here turns it off again.
    /// </summary>
    void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ocean")
        {
            gameObject.GetComponent<MoveBigObs>().enabled = true;
            
        }
    }
}
