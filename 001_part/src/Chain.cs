/*
 * When a chain segment is destroyed, each remaining segment listed in the parent Cage loses its
 * CircleCollider2D and may rotate freely.
 */
using UnityEngine;

public class Chain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        GameObject[] Chain = transform.parent.gameObject.GetComponent<Cage>().ChainSegments;

        for (int i = 0; i < Chain.Length; i++)
        {
            // Skips entries that are already destroyed or were never set.
            if (Chain[i])
            {
                Destroy(Chain[i].GetComponent<CircleCollider2D>());
                Chain[i].gameObject.GetComponent<Rigidbody2D>().fixedAngle = false;
            }
        }
    }
}
