using UnityEngine;

public class Cage : MonoBehaviour {
    /// <summary>
    /// Chain.OnDestroy releases all of these pieces when any one of them is destroyed.
    /// </summary>
    public GameObject[] ChainSegments;

	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        
	}


}
