/*
 * Each left click spawns a Brick at the cursor, 10 units in front of the main camera, with a
 * random width, and destroys it after 1.4 seconds.
 */
using UnityEngine;

public class Clickspawn : MonoBehaviour {
    public GameObject Brick;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject temporary = Instantiate(Brick, Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 10)), Brick.transform.rotation) as GameObject;
            temporary.transform.Rotate(0f, 0f, Random.Range(0, 0));
            temporary.transform.localScale = new Vector3(Random.Range(1f, 2f), 0.6f, 1f) * 0.4f;
            // Mass follows area; scale x 1.5 × 0.4 = 0.6 and y 0.6 × 0.4 = 0.24 give a mass of 0.6
            // × 0.24 × 5 = 0.72.
            temporary.GetComponent<Rigidbody2D>().mass = temporary.transform.localScale.x * temporary.transform.localScale.y * 5;
            Destroy(temporary, 1.4f);
        }
    }
}
