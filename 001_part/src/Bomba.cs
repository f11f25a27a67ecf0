/*
 * Reads keyboard and touch input each frame into shoot, tap and hold flags, fires a tiny bomb when
 * shoot is set and pushes the body downward in FixedUpdate while tap or hold is set. Each normal
 * shot adds heat: hitCounter rises, heatingRatio becomes hitCounter over the bomb maximum, and a
 * ratio above 1 sets Game.BombaDied, while coroutines remove one hit per CoolDown seconds. Start
 * reads Game.bombaState, so Game.Awake must already have run. The static heatingRatio also sets
 * the alpha of the red overlay sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


// Main character of the game, needs a camera following it

public class Bomba : MonoBehaviour {
    
    /// <summary>
    /// When false, touches on the right half of the screen shoot and touches on the left half tap
    /// or hold; when true the halves swap.
    /// </summary>
    public bool flipControls = false;
    Sounds soundman;
    SpriteRenderer red;
    Rigidbody2D rigidBody;

    public GameObject Red;
    public GameObject bubble;

    // particle system used for splashing in the beginning
    public ParticleSystem Dust;     // appears after touching the bottom, helps to balance rotation

    bool sh;    // Shoot  key
    bool tap;   // Up     key
    bool hold;  // Hold   key

    public float DownVel = 7;     // velocity when hitting Tap key
    public float DownVelDec = 0.2f;     // velocity decrement when hitting Hold Key
    public float DownMass = 100;   // mass when hitting the down key 
    /// <summary>
    /// Used as the rigidbody drag only while the Float component's DoFloat is true.
    /// </summary>
    public float Drag = 1;
    public float Mass = 0.5f;

    Float f;
    /// <summary>
    /// Read by DestroyBomba: while true, obstacles neither kill Bomba nor overheat it.
    /// </summary>
    public bool TempProtected = false;  // Protected for 5 sec
    /// <summary>
    /// While true, shots add no heat, and each shot adds one to the progress of achievement 9.
    /// </summary>
    public bool IsUnlimeted=false;


    // states
    BombaUpgradesStateMachine bombaUpgradeMachine;
    PowerUpsStateMachine powerUpStateMachine;
    // used for modifying behaviour according to states

    public static bool canShoot;
    public bool hasPowerUp;
    /// <summary>
    /// Read by DestroyBomba; while true, a hazard is absorbed instead of killing or overheating.
    /// </summary>
    public bool isProtected;
    /// <summary>
    /// Read by Coin; while true, coins within 5 units steer toward Bomba.
    /// </summary>
    public bool isMagnet;
    public bool backPressed;

    /// <summary>
    /// Number of shots still counted as heat; each shot adds one and each cooldown coroutine
    /// removes one.
    /// </summary>
    int hitCounter;
    public int HitCounter {
        get {
            return hitCounter;
        }
        set {
            hitCounter = value;
        }
    }
    /// <summary>
    /// Static and shared with Game, which resets it on death; it runs from 0 up to just above 1.
    /// </summary>
    public static float heatingRatio;
    Animator animator;
    /// <summary>
    /// Heat added by one shot; for example, a maximum of 4 tiny bombs gives 0.25.
    /// </summary>
    public static float standardHeatingRatio;



    // not very nice solution but:
    // prefab of sprites only works with other prefabs used by animator
    // does not have such option
    // animations replaced with sprite renderings
    public Sprite BombSprite;
    public Sprite BombSprite1;
    public Sprite BombSprite2;
    public Sprite BombSprite3;

    public Sprite UnlimitedBombSprite;

    public SpriteRenderer BombRend;
    public SpriteRenderer Bomb1Rend;
    public SpriteRenderer Bomb2Rend;
    public SpriteRenderer Bomb3Rend;

    BombaUpgradesState currentUpgradeState;
    BombaAnimation currentBombaAnimation;
    PowerUpState currentPowerUp;

    /// <summary>
    /// Copies of the upgrade state's values taken in Start; TinyBombPower picks the bomb prefab and
    /// sprite renderer.
    /// </summary>
    int MaxNumberOfTinyBombs;
    int TinyBombPower;
    int CoolDown;

    public GameObject tinyBombObject;
    public GameObject tinyBombObject1;
    public GameObject tinyBombObject2;
    public GameObject tinyBombObject3;

    void Start ()
    {

        bubble.SetActive(true);

        f = GetComponent<Float>();
        soundman = GameObject.Find("SoundMan").GetComponent<Sounds>();
        animator = GetComponent<Animator>();

        // canShoot is static, so it is set back to true for each new Bomba.
        canShoot = true;
        isMagnet = false;
        isProtected = false;
        hasPowerUp = false;
        backPressed = false;

        hitCounter = 0;
        heatingRatio = 0;

        bombaUpgradeMachine = new BombaUpgradesStateMachine();
        powerUpStateMachine = new PowerUpsStateMachine();

        currentUpgradeState = Game.bombaState;   // Game does this in awake
        bombaUpgradeMachine.setBombaUpgradeState(currentUpgradeState);


        // Applies the no-power-up behaviour to this Bomba so every run starts without a power-up.
        currentPowerUp = powerUpStateMachine.NoPowerUP;
        currentPowerUp.PowerBehavior(this);

        MaxNumberOfTinyBombs = currentUpgradeState.MaxNumberOfTinyBombs;
        TinyBombPower = currentUpgradeState.TinyBombPower;
        CoolDown = currentUpgradeState.CoolDown;

        standardHeatingRatio = 1f / currentUpgradeState.MaxNumberOfTinyBombs;

        red = Red.GetComponent<SpriteRenderer>();

        rigidBody = GetComponent<Rigidbody2D>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Control or Input.CrossPlatformInputManager would take the place here. Unity only gives Horizantal and Vertical Axis

        sh = Input.GetKeyUp(KeyCode.RightControl);
        // tap is true only on the frame Space goes down, hold on every frame it stays down; sh is
        // true on the frame RightControl is released.
        tap = Input.GetKeyDown(KeyCode.Space);
        hold = Input.GetKey(KeyCode.Space);

        // heatingRatio is used as alpha, so the red overlay is invisible at 0 and fully opaque at
        // 1.
        red.color = new Color(1f, 1f, 1f, heatingRatio);

        // Touches count only while Bomba is alive; the keyboard flags above are read even after
        // death.
        if (!Game.BombaDied)
        {
            // A touch in its first frame (Began) counts as shoot or tap; later frames (Stationary
            // or Moved) count as hold on the tap side. A touch at exactly half the screen width
            // matches neither side.
            foreach (Touch touch in Input.touches)
            {
                /******* Shoot Tiny Bomb *********/

                sh = sh || (flipControls && touch.phase == TouchPhase.Began && touch.position.x < Screen.width/2) || (!flipControls && touch.phase == TouchPhase.Began && touch.position.x > Screen.width/2);



                /******* Tap *********/

                tap = tap || (flipControls && touch.phase == TouchPhase.Began && touch.position.x > Screen.width / 2)   || (!flipControls && touch.phase == TouchPhase.Began && touch.position.x < Screen.width / 2)  ;


                /******* Hold ********/

                hold = hold || (flipControls && (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) && touch.position.x > Screen.width / 2) || (!flipControls && (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) && touch.position.x < Screen.width / 2);
            }



        }
        if (sh)
        {
            shoot();
        }
       

    }

    void FixedUpdate()
    {
        // While not floating, drag is 2.5 when rising and 0 when falling.
        if (!f.DoFloat)
        {
            if (rigidBody.velocity.y > 0)
            {
                rigidBody.drag = 2.5f;
            } else
            {
                rigidBody.drag = 0;
            }
        } else {
            rigidBody.drag = Drag;
        }
        
        // At or below height 11, a tap pushes down with 15 times mass times gravity and a hold
        // with 6 times; for a mass of 0.5, a tap gives 0.5 × 15 × -9.81 = -73.575 on y.
        if (tap && transform.position.y <= 11)
        {
            rigidBody.AddForce(rigidBody.mass * 15 * new Vector2(0, -9.81f));

        }
        else if (hold && transform.position.y <= 11)
        {
            rigidBody.AddForce(rigidBody.mass * 6 * new Vector2(0, -9.81f ));
            
        }



        // Above height 11, the push is weaker: 6 times for a tap and 3 times for a hold.
        if (tap && transform.position.y > 11)
        {
            rigidBody.AddForce(rigidBody.mass * 6 * new Vector2(0, -9.81f));

        }
        else if (hold && transform.position.y > 11)
        {
            rigidBody.AddForce(rigidBody.mass * 3 * new Vector2(0, -9.81f));

        }


    }

    void move()
    {
        
    }

    /// <summary>
    /// Power 2, 3 and 4 map to Bomb1Rend, Bomb2Rend and Bomb3Rend; any other value uses BombRend.
    /// Only that one renderer gets the unlimited sprite.
    /// </summary>
    public void Unlimited()
    {
        switch (TinyBombPower)
        {
            case 2:
                Bomb1Rend.sprite = UnlimitedBombSprite;
                break;
            case 3:
                Bomb2Rend.sprite = UnlimitedBombSprite;
                break;
            case 4:
                Bomb3Rend.sprite = UnlimitedBombSprite;
                break;
            default:
                BombRend.sprite = UnlimitedBombSprite;
                break;
        }
    }

    /// <summary>
    /// Puts back the normal sprite on the renderer chosen by the same mapping as Unlimited; Game
    /// calls this on death.
    /// </summary>
    public void NotUnlimited()
    {
        switch (TinyBombPower)
        {
            case 2:
                Bomb1Rend.sprite = BombSprite1;
                break;
            case 3:
                Bomb2Rend.sprite = BombSprite2;
                break;
            case 4:
                Bomb3Rend.sprite = BombSprite3;
                break;
            default:
                BombRend.sprite = BombSprite;
                break;
        }
    }

    /// <summary>
    /// Shoots only while the static canShoot is true. The current upgrade state spawns the prefab
    /// chosen by TinyBombPower, then the sound and the animator "shoot" trigger follow. Heat is
    /// added only when none of UIManager's gameR, gameL or TutorialWork flags is set and unlimited
    /// mode is off.
    /// </summary>
    void shoot()
    {
        if (canShoot)
        {
            if (IsUnlimeted)
            {
                AchivementsManager.instance.IncrementProgress(1, 9);
            }

            switch (TinyBombPower)
            {
                case 2:
                    currentUpgradeState.shoot(gameObject, tinyBombObject1);
                    break;
                case 3:
                    currentUpgradeState.shoot(gameObject, tinyBombObject2);
                    break;
                case 4:
                    currentUpgradeState.shoot(gameObject, tinyBombObject3);
                    break;
                default:
                    currentUpgradeState.shoot(gameObject, tinyBombObject);
                    break;
            }

            soundman.Shooting(transform);


            animator.SetTrigger("shoot");

            // Heating when was not in Power Ups
            if (!UIManager.gameR && !UIManager.gameL && !UIManager.TutorialWork && !IsUnlimeted)
            {
                
                increaseHeat();
            }
        }

     

    }

    /// <summary>
    /// With a maximum of 4, a fifth pending shot gives 5 / 4 = 1.25, which is above 1 and kills
    /// Bomba. Exactly 4 gives 1.0 and survives. Each shot then schedules its own single cooldown.
    /// </summary>
    void increaseHeat()
    {
        
        hitCounter++;
        
        heatingRatio = (float)hitCounter / (float)MaxNumberOfTinyBombs;
        if (heatingRatio > 1.0f)
        {
            Game.BombaDied = true;
            AchivementsManager.instance.IncrementProgress(1, 2);
        }
        decreeasHeating();

    }


    
    /// <summary>
    /// Each call starts one coroutine that removes one hit later, so several can be waiting at
    /// once.
    /// </summary>
    public void decreeasHeating()
    {
        StartCoroutine(decreaseHeat());


    }


    /// <summary>
    /// Removes a single hit after CoolDown seconds, if one is still there after the wait.
    /// </summary>
    IEnumerator decreaseHeat()
    {
       
        // Reads CoolDown from the current upgrade state, not from the local copy.
        yield return new WaitForSeconds(currentUpgradeState.CoolDown);
        if (hitCounter > 0)
        {
            hitCounter--;
            heatingRatio = (float)hitCounter / (float)currentUpgradeState.MaxNumberOfTinyBombs;
        }
        else {
            hitCounter = 0;
            heatingRatio = 0;
        }
    }


    // What happens when touching Ocean
    public void OverHeat ()
    {
        Debug.Log("OverHeat");

        //heating ratio
        
        heatingRatio += 0.5f;

        // Turns the ratio back into whole hits, truncated; for a maximum of 4, going from 0.25 to
        // 0.75 gives 3 hits.
        hitCounter = (int)(heatingRatio * currentUpgradeState.MaxNumberOfTinyBombs);

        if (heatingRatio > 1.0f)
        {
            Game.BombaDied = true;
            AchivementsManager.instance.IncrementProgress(1, 2);
        }
        

        // Starts a drain that removes one hit per cooldown until none remain; it can run alongside
        // other heat coroutines.
        StartCoroutine(decreaseHeatLeave());

    }







    IEnumerator decreaseHeatLeave()
    {
        while (hitCounter > 0)
        {

            yield return new WaitForSeconds(currentUpgradeState.CoolDown);    // in Upgrades there is a Cooldown field (for each upgrade)
            // Checked again after the wait because other coroutines may have lowered the counter
            // in the meantime.
            if (hitCounter > 0) hitCounter--;
            heatingRatio = (float)hitCounter / (float)currentUpgradeState.MaxNumberOfTinyBombs;

        }

    }




        public void BombaDying()
    {
        
      
    }

    /// <summary>
    /// Entering the Ocean trigger shows the bubbles only while this component is enabled; leaving
    /// hides them in any case.
    /// </summary>
    void OnTriggerEnter2D(Collider2D Other)
    {

        if (Other.tag == "Ocean" && this.enabled)
        {
            bubble.SetActive(true);
        }

    }

    void OnTriggerExit2D(Collider2D Other)
    {
        if (Other.tag == "Ocean")
        {
            bubble.SetActive(false);
        }
    }


    /// <summary>
    /// Touching the bottom limit plays the dust and hides the bubbles; leaving it stops the dust
    /// and shows the bubbles again.
    /// </summary>
    void OnCollisionEnter2D(Collision2D Other)
    {
        if (Other.gameObject.tag == "BombaLimit" && this.enabled)
        {
            // Used instead of animation
            Dust.Play();
        
            // Bubbles
            bubble.SetActive(false);
        }


    }

    // Used instead of animation
    void OnCollisionExit2D(Collision2D Other)
    {
        if (Other.gameObject.tag == "BombaLimit")
        {
            // Bubbles
            bubble.SetActive(true);

            Dust.Stop();    // Dust  halts
        }
    }



    public BombaUpgradesStateMachine BombaUpgradeMachine1
    {
        get
        {
            return bombaUpgradeMachine;
        }
    }

    /// <summary>
    /// Reads the state machine's current state, not the currentPowerUp field set in Start.
    /// </summary>
    public PowerUpState CurrentPowerUp
    {
        get
        {
            return powerUpStateMachine.getCurrentPowerUpState();
        }

    }

    public PowerUpsStateMachine PowerUpStateMachine1
    {
        get
        {
            return powerUpStateMachine;
        }
    }

    public BombaUpgradesState CurrentUpgradeState
    {
        get
        {
            return bombaUpgradeMachine.getCurrentUpgradeState();
        }
    }

    public PowerUpsStateMachine PowerUpStateMachine
    {
        get
        {
            return powerUpStateMachine;
        }
    }

    public BombaAnimation CurrentBombaAnimation
    {
        get
        {
            return currentBombaAnimation;
        }
    }

    /// <summary>
    /// Changes only the local copy; increaseHeat divides by it, but the cooldown coroutines divide
    /// by the upgrade state's own maximum.
    /// </summary>
    public int MaxNumberOfTinyBombs1
    {
        get
        {
            return MaxNumberOfTinyBombs;
        }

        set
        {
            MaxNumberOfTinyBombs = value;
        }
    }

    /// <summary>
    /// Setting this changes which bomb prefab shoot uses and which renderer Unlimited and
    /// NotUnlimited change.
    /// </summary>
    public int TinyBombPower1
    {
        get
        {
            return TinyBombPower;
        }

        set
        {
            TinyBombPower = value;
        }
    }

    public int CoolDown1
    {
        get
        {
            return CoolDown;
        }

        set
        {
            CoolDown = value;
        }
    }
}
