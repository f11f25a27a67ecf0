/*
 * Each frame, if a Seeker is attached, sets its target to x 8 at Bomba's current height.
 */
using UnityEngine;

public class DokDok : MonoBehaviour {
    private Seeker seeker;
    public  GameObject Bomba;

    void Start()
    {
        this.seeker = GetComponent<Seeker>();

    }

    void Update()
    {

        if (this.seeker)
        {

            this.seeker.target=new Vector2(8, Bomba.transform.position.y );

        }
    }
}
