/*
 * Drives an enemy submarine that glides left to x = num, waits 2 seconds, then fires copies of
 * bullit from its left edge in bursts of BulletsCount shots, RateOfFire seconds apart, with
 * ReloadTime between bursts. From 200 meters past its spawn meter, GetTough shortens both gaps.
 * TinyBomb hits lower h and the health bar. At zero or below, Confused plays the ex effect, flips
 * and pushes the hull, and destroys it 2 seconds later. Touching Bomba sets Game.BombaDied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ewais : MonoBehaviour
{
    public GameObject HealthBar;
    /// <summary>
    /// Shared by every Ewais. NEmmiter sets it to 0 on Reset and adds 1 each time it spawns
    /// Submarines[0], and SetAmmo adds it to the starting health.
    /// </summary>
    static public int SubmarineLevel = 0;
    private Bullet bulletComponent;
    private Seeker seek;
    public bool Arshd = false;

    private void GetTough()
    {
        if (Game.METER - startMeter >= 200)
        {
            print("st");
            // The modulo is exact, so a frame where the meter skips past a multiple of 10 skips
            // that step; the frames that follow on the same meter do not apply it again.
            if ((Game.METER - startMeter) % 10 == 0 && Game.METER != toughMeter)
            {
                toughMeter = Game.METER;
                // Each step applies only while the value is above 0.7, so the last step may leave
                // it slightly below.
                if (ReloadTime > .7)
                {
                    ReloadTime -= .01f;
                }
                if (RateOfFire > .7)
                {
                    RateOfFire -= .05f;
                }
            }
        }
    }

    // Use this for initialization
    float startMeter;
    float toughMeter;
    bool wrecked;
    void Start()
    {
        Bullet.Geno = false;
        bulletComponent = bullit.GetComponent<Bullet>();
        hb = HealthBar.GetComponent<Image>();
        hb.fillAmount = 1;
        startMeter = Game.METER;
        SetAmmo();
        r = GetComponent<Renderer>();
        // Holds fire until Update sees the submarine arrive and sets the first shot 2 seconds
        // later.
        NextBulletTime = Int32.MaxValue;
        seek = gameObject.GetComponent<Seeker>();
        if (seek)
            seek.target = new Vector2(5, Bomba.transform.position.y);

    }

    // Update is called once per frame
    void Update()
    {
       
        GetTough();
        if (transform.position.x <= num && start)
        {
            NextBulletTime = Time.time + 2;
            start = false;

        }
        else if (start)
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(num, 0), .3f);

        // The next time is advanced from the old one, not from now: with BulletsCount 3,
        // RateOfFire 1 and ReloadTime 20, shots come at t, t+1 and t+2, then at t+22.
        if (Time.time >= NextBulletTime)
        {
            Game.Obstacles.Add(Instantiate(bullit, new Vector2(transform.position.x - r.bounds.size.x / 2, transform.position.y), Quaternion.identity));
            ++NoOfBullits;
            if (NoOfBullits == BulletsCount)
            {
                NoOfBullits = 0;
                --Ammo;
                NextBulletTime += ReloadTime;
            }
            else
            {
                NextBulletTime += RateOfFire;
            }
        }
        if (h <= 0)
        {
           

            // Health stays zero or below, so the wreck starts only on the first such frame.
            if (!wrecked)
                StartCoroutine("Confused");
            wrecked = true;


        }
        else if(Bomba)
        seek.target = new Vector2(num, Bomba.transform.position.y);


           


    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bomba")
        {
            Game.BombaDied = true;
        }
        else if (other.tag == "TinyBomb")
        {
            --h;
            // Health is a float, so this is a fraction: with Health 7, two hits leave 5/7, about
            // 0.71.
            hb.fillAmount = h / Health;


        }
    }
    IEnumerator Confused()
    {
        AchivementsManager.instance.IncrementProgress(1, 5);
        NextBulletTime = Int32.MaxValue;
        ex.SetActive(true);
        yield return new WaitForSeconds(5);
        ex.SetActive(false);
        transform.rotation = Quaternion.Euler(0, 180, 0);
        Destroy(gameObject.GetComponent<Seeker>());
        // NEmmiter waits for finishedAmmo before it resumes spawning obstacles.
        GetComponent<Submarine>().finishedAmmo = true;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(.2f, 0), ForceMode2D.Impulse);
        Destroy(gameObject, 2);

    }

    private float h;
    public float subLvlUp = 500;
    public int MAX_AMMO = 14;
    int target = 1;
    private void SetAmmo()
    {
        // Starting health is Health plus the level, capped at MAX_AMMO: 7 at level 3 gives 10, and
        // 7 at level 9 gives 14.
        Health = Health + SubmarineLevel > MAX_AMMO ? MAX_AMMO : Health + SubmarineLevel;
        h = Health;
    }

    private void SetBulletSpeed()
    {
        if (ReloadTime > .7)
            ReloadTime -= .1f * SubmarineLevel;
        if (RateOfFire > .7)
            RateOfFire -= .5f * SubmarineLevel;

    }

    public GameObject bullit; // Expose to Unity Inspector
    public GameObject Bomba;
    public float ReloadTime = 20; // Expose to Unity Inspector
    public float RateOfFire = 1;   // Expose to Unity Inspector
    public int BulletsCount = 1;    // Expose to Unity Inspector
    public int Ammo = 3;
    private int NoOfBullits = 0;
    public float NextBulletTime = 0;
    public float Health = 7;
    public bool start;
    public int num = 4;
    private Image hb; // Used to reduce and avoid multiple calls to GetComponent()
    public GameObject ex;


    private Renderer r;
}
