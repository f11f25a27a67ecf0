/*
 * While Bomba's magnet is on and the coin is within 5 units, disables MoveBigObs and steers the
 * coin's velocity toward Bomba, capped at Speed. Otherwise MoveBigObs moves it. When Bomba touches
 * it, the coin spawns the optional shiny effect, plays the coin sound, removes itself and adds one
 * to Game.COINS.
 */
using UnityEngine;


// Coin behavior while moving

public class Coin : MonoBehaviour {

    public GameObject shiny;
    private Sounds soundMan;

    public float Speed;
    Transform Target;

    Rigidbody2D rigTarget;
    Bomba b;

    Rigidbody2D rigBody;
    MoveBigObs move;
    
    // Use this for initialization
    void Start () {
        soundMan = GameObject.FindGameObjectWithTag("SoundMan").GetComponent<Sounds>();

        move = GetComponent<MoveBigObs>();
        // Overrides any value set in the Inspector, so coins always seek at 50.
        Speed = 50;

        Target = Game.bomba.transform;
        rigTarget = Game.bomba.GetComponent<Rigidbody2D>();
        b = Game.bom;

        rigBody = GetComponent<Rigidbody2D>();


    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Game.bomba && Game.bom.isMagnet)
        {
            float dist = Vector2.Distance(rigTarget.position, rigBody.position);

            if (dist <= 5)
            {
                move.enabled = false;
                rigBody.velocity = Truncate(Seek(Target) + rigBody.velocity, Speed);
            }
            else
            {
                move.enabled = true;
            }
        }
        else
        {
            move.enabled = true;
        }

        

       
    }

    public Vector2 Seek(Transform target) 
    {
        Vector2 desired = target.position - transform.position;
        desired = desired.normalized * Speed;
        
        // Adding this steer to the current velocity gives exactly the desired velocity; desired
        // (50, 0) and current (10, 5) give a steer of (40, -5), and the sum is (50, 0).
        Vector2 steer = desired - rigBody.velocity;
        return steer; 
    }

    public Vector2 Truncate(Vector2 vector, float speed) 
    {
        // Scales a vector that is too long down to length speed; (60, 80) with speed 50 becomes
        // (30, 40).
        if (vector.magnitude > speed)
            return vector.normalized * speed;
        else
            return vector;


    }




    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bomba")
        {
            if (shiny)
            {
                GameObject g = (GameObject)Instantiate(shiny,transform.position,Quaternion.identity);
                
            }
            soundMan.Coin();

            gameObject.SetActive(false);
            Destroy(gameObject);


            // Still runs because Destroy takes effect only after the current frame.
            Game.COINS++;



        }
    }

}
