/*
 * Spawns everything the player meets, at this object's x. FixedUpdate lays out obstacle slices
 * chosen from the set matching Bomba's State, sometimes adding a coin, and groups the slices into
 * patterns. After the first pattern of each pair it pauses for timeMax seconds and drops one coin
 * halfway through. After the second it stops obstacles, spawns the next submarine from Submarines
 * and raises that type's level, then resumes obstacles timeMax seconds after the submarine reports
 * finishedAmmo. Power-ups arrive every 30 to 49 seconds unless Bomba already holds one. A timer
 * set to Int32.MaxValue means never, and everything spawned goes into Game.Obstacles so Reset can
 * destroy it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NEmmiter : MonoBehaviour
{
    /// <summary>
    /// Counts finished patterns; every second one leads to a submarine.
    /// </summary>
    int PatternsCount;
    public GameObject[] GameObjects;
    public GameObject[] GameObjects1;
    public GameObject[] GameObjects2;
    public GameObject[] Coins;
    public GameObject[]powerUps;
    public GameObject[] Submarines;
    public GameObject submarine;
    private int SubmarineType;
    public GameObject Bomba;
    public float timeMax = 10;
    public float timeMin = .2f;
    int slicesCounter = 1;
    /// <summary>
    /// A pattern ends after slicesCount + 1 slices, so the first one, counting from 0, has 8.
    /// </summary>
    private int slicesCount = 7; // the count of slices that will be each upcoming cycle  
    public float time;
    public float CoinsTime;
    public float SubmarinesTime;
    public float PowerUpTime;
    bool sub = false;
    private Bomba bombaClass;
    /// <summary>
    /// Index of the next submarine type in Submarines; it wraps to 0 after the last one.
    /// </summary>
    public int i =0;
    public List<GameObject>Obs;
    State bombaState;
    Submarine subsub;
    // Use this for initialization
    void Start()
    {
        bombaState = Bomba.GetComponent<State>();
        Reset();
    }
    public void Reset()
    {
        // A new run starts every submarine type back at level 0.
        Ewais.SubmarineLevel = 0;
        Babaya.SubmarineLevel = 0;
        Geno.SubmarineLevel = 0;
        for (int i = 0; i < Game.Obstacles.Count; ++i)
        {


            Destroy(Game.Obstacles[i]);
        }
        Game.Obstacles.Clear();
        // The first slice comes 2 seconds after the reset; coins and submarines wait until a
        // pattern ends.
        time = Time.time + 2;
        CoinsTime = Int32.MaxValue;
        SubmarinesTime = Int32.MaxValue;
        // Integer Range excludes its upper bound, so the delay is 30 to 49 whole seconds.
        PowerUpTime = Time.time + UnityEngine.Random.Range(30, 50);
        bombaClass = Game.bom;
        slicesCounter = 0;
        if(submarine)
            subsub.finishedAmmo = true;
        i = 0;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // No slices spawn once Bomba is gone.
        if (Time.time >= time && Bomba)
        {

            GameObject obs;
            switch (bombaState.bombaState)
            {
                case BombaState.OnTheSurface:
                
                    obs = GameObjects[UnityEngine.Random.Range(0, GameObjects.Length)];
                    obs = Instantiate(obs, new Vector2(this.gameObject.transform.position.x, 8), Quaternion.identity);
                    while (!obs)
                    {
                        obs = GameObjects[UnityEngine.Random.Range(0, GameObjects.Length)];
                        obs = Instantiate(obs, new Vector2(this.gameObject.transform.position.x, 8), Quaternion.identity);

                    }
                    Game.Obstacles.Add(obs);
                    // Range(0, 10) gives 0 to 9, so 4 in 10 slices carry a coin.
                    if (UnityEngine.Random.Range(0, 10) <= 3)
                    {

                        // Slice coins come from the last three Coins entries: with 8 entries,
                        // these are indices 5 to 7.
                        var coin = Instantiate(Coins[UnityEngine.Random.Range(Coins.Length - 3, Coins.Length)]);
                        coin.transform.position = new Vector2(this.gameObject.transform.position.x, -5);

                        Game.Obstacles.Add(coin);
                    }
                    break;
                case BombaState.OnTheMiddle:

                    obs = GameObjects1[UnityEngine.Random.Range(0, GameObjects1.Length)];
                    obs = Instantiate(obs, new Vector2(this.gameObject.transform.position.x, 0), Quaternion.identity);
                    while (!obs)
                    {
                        obs = GameObjects1[UnityEngine.Random.Range(0, GameObjects1.Length)];
                        obs = Instantiate(obs, new Vector2(this.gameObject.transform.position.x, 0), Quaternion.identity);

                    }
                    Game.Obstacles.Add(obs);
                    if (UnityEngine.Random.Range(0, 10) <= 3)
                    {

                        var coin = Instantiate(Coins[UnityEngine.Random.Range(Coins.Length - 3, Coins.Length)]);
                        coin.transform.position = new Vector2(this.gameObject.transform.position.x, -9);

                        Game.Obstacles.Add(coin);
                    }
                    break;
                case BombaState.OnTheBottom:
                    obs = GameObjects2[UnityEngine.Random.Range(0, GameObjects2.Length)];
                    obs = Instantiate(obs, new Vector2(this.gameObject.transform.position.x, -6.5f), Quaternion.identity);
                    while (!obs)
                    {
                        obs = GameObjects2[UnityEngine.Random.Range(0, GameObjects2.Length)];
                        obs = Instantiate(obs, new Vector2(this.gameObject.transform.position.x, -5), Quaternion.identity);

                    }
                    Game.Obstacles.Add(obs);
                    if (UnityEngine.Random.Range(0, 10) <= 3)
                    {

                        var coin = Instantiate(Coins[UnityEngine.Random.Range(Coins.Length - 3, Coins.Length)]);
                        Game.Obstacles.Add(coin);

                        coin.transform.position = new Vector2(this.gameObject.transform.position.x, 2);
                    }
                    break;
                default:
                    break;
            }
            slicesCounter++;
            if (slicesCounter == slicesCount + 1)
            {

                slicesCounter = 0;

                PatternsCount++;
                // The second pattern in a row hands over to a submarine: obstacles stop, and the
                // submarine spawns timeMax / 2 seconds later.
                if (PatternsCount == 2)
                {
                    PatternsCount = 0;
                    CoinsTime = Int32.MaxValue;
                    SubmarinesTime = Time.time + (timeMax / 2);
                    time = Int32.MaxValue;
                }
                else
                {
                    time = Time.time + timeMax;
                    CoinsTime = Time.time + (timeMax / 2);
                    // The meter decides the odds for the next pattern: under 2000 uses Easy, under
                    // 4000 uses Medium, and anything else uses Hard.
                    if (Game.METER < 2000)
                        slicesCount = Easy();
                    else if (Game.METER < 4000)
                        slicesCount = Medium();
                    else
                        slicesCount = Hard();
                }
            }
            else
            {
                // The gap to the next slice is drawn from timeMin - 0.5 to timeMin + 3; with
                // timeMin 0.2 that is -0.3 to 3.2 seconds, and a negative gap means the next
                // FixedUpdate.
                time = Time.time + UnityEngine.Random.Range(timeMin - .5f, timeMin + 3f);
            }
        }


        if (Time.time >= SubmarinesTime && Time.time < time)
        {
            sub = true;
            SubmarinesTime = Int32.MaxValue;
            // Power-ups are held off while a submarine is out and are rescheduled once it
            // finishes.
            PowerUpTime = Int32.MaxValue;

            submarine = Instantiate(Submarines[i++], new Vector2(this.gameObject.transform.position.x, 0), Quaternion.identity);
            // The Submarine component sits on the first child; its finishedAmmo flag ends the
            // submarine phase below.
            subsub = submarine.transform.GetChild(0).gameObject.GetComponent<Submarine>();
            Game.Obstacles.Add(submarine);
            // i is already incremented, so the type just spawned is i - 1.
            switch (i - 1)
            {
                case 0:
                    Ewais.SubmarineLevel++;
                    break;
                case 1:
                    Babaya.SubmarineLevel++;

                    break;
                case 2:
                    Geno.SubmarineLevel++;

                    break;
                default:
                    break;
            }
            if (i == Submarines.Length)
                i = 0;

        }
        if (Time.time >= CoinsTime && Time.time < time)
        {
            // The pause coin comes from every entry except the last three.
            var coin = Instantiate(Coins[UnityEngine.Random.Range(0, Coins.Length - 3)]);
            // Integer Range: y is a whole number from -5 to 2.
            coin.transform.position = new Vector2(this.gameObject.transform.position.x, UnityEngine.Random.Range(-5, 3));
            Game.Obstacles.Add(coin);
            CoinsTime = Int32.MaxValue;

        }
        if (Time.time >= PowerUpTime && Time.time < time)
        {
            // The next power-up is scheduled even when this one is skipped.
            if (!bombaClass.hasPowerUp)
                Game.Obstacles.Add(Instantiate(powerUps[UnityEngine.Random.Range(0, powerUps.Length)], new Vector2(this.gameObject.transform.position.x, UnityEngine.Random.Range(-5, 3)), Quaternion.identity));
            PowerUpTime = Time.time + UnityEngine.Random.Range(30, 50);

        }
        // sub makes this block run once per submarine.
        if (submarine && subsub.finishedAmmo && sub)
        {
            // Obstacles resume timeMax seconds after the submarine is done.
            time = Time.time + timeMax;

            PowerUpTime = Time.time + UnityEngine.Random.Range(30, 50);
            sub = false;
        }
    }

    /// <summary>
    /// Range(1, 11) gives 1 to 10, so 7 in 10 give 10 slices, 2 in 10 give 20 and 1 in 10 gives
    /// 30.
    /// </summary>
    private int Easy()
    {
        int value = UnityEngine.Random.Range(1, 11);
        slicesCounter = 0;
        if (value <= 7) return 10;
        else if (value <= 9) return 20;
        return 30;

    }
    /// <summary>
    /// Most patterns are 20 slices, fewer 10 and the fewest 30.
    /// </summary>
    private int Medium()
    {
        int value = UnityEngine.Random.Range(1, 11);
        slicesCounter = 0;
        if (value <= 7) return 20;
        else if (value <= 9) return 10;
        return 30;

    }
    /// <summary>
    /// Most patterns are 30 slices, fewer 20 and the fewest 10.
    /// </summary>
    private int Hard()
    {
        int value = UnityEngine.Random.Range(1, 11);
        slicesCounter = 0;
        if (value <= 7) return 30;
        else if (value <= 9) return 20;
        return 10;

    }
}
