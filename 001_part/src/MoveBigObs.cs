using UnityEngine;

/// <summary>
/// Scrolls an obstacle left at a random constant speed picked at start.
/// </summary>
public class MoveBigObs : MonoBehaviour
{

    // Use this for initialization
    public float Speed=6;
    public float MinSpeed = 6;
    public float MaxSpeed = 6;
    void Start()
    {

        Speed = Random.Range(MinSpeed, MaxSpeed);
    
    }

    // Update is called once per frame
    void Update()
    {
        // Movement stops at any time scale other than exactly 1, including a slowed game.
        if(Time.timeScale==1)
        {
            float distance = Speed * Time.deltaTime;

            transform.Translate(Vector3.left * distance);

        }
    }
}
