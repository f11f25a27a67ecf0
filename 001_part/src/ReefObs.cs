using UnityEngine;

public class ReefObs : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A TinyBomb hitting the reef destroys both the reef piece and the bomb.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("TinyBomb"))
        {
            Destroy(this.gameObject);
            Destroy(col.gameObject);
            Game.OBSTACLESSHOT++;

        }
    }
}
