/*
 * Drives a submarine that glides to x = num and fires only through InstatiateBullet, when its
 * child's LookTwords sweep touches Bomba. It steers toward Bomba's height through its Seeker and
 * handles hits, the health bar and wrecking the same way as Ewais. On wreck it also stops the
 * sweep and hides LightCone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Geno : MonoBehaviour
{

    private float h;
    bool wrecked;
    private Seeker seeker;
    public GameObject bullit; // Expose to Unity Inspector
    public GameObject Bomba;
    public float ReloadTime = 1; // Expose to Unity Inspector
    public float RateOfFire = 1;   // Expose to Unity Inspector
    public int BulletsCount = 1;    // Expose to Unity Inspector
    /// <summary>
    /// Shared by every Geno. NEmmiter raises it when it spawns Submarines[2], and LookTwords reads
    /// it to speed up the sweep.
    /// </summary>
    static public int SubmarineLevel = 0;
    public int Ammo = 3;
    private int NoOfBullits = 0;
    public float NextBulletTime = 0;
    public float Health = 7;
    public bool start;
    public int num = 8;
    public float subLvlUp = 500;

    public int MAX_AMMO = 14;

    int target = 1;
    private Image hb; // Used to reduce and avoid multiple calls to GetComponent()
    public GameObject ex;
    public GameObject HealthBar;
    public GameObject LightCone;
    private void SetAmmo()
    {
        // Same cap as Ewais: Health 7 plus level 8 would be 15, so it becomes 14.
        Health = Health + SubmarineLevel > MAX_AMMO?MAX_AMMO:Health+SubmarineLevel;
        h = Health;
    }

    private void SetBulletSpeed()
    {
        bullit.GetComponent<Bullet>().speed = (SubmarineLevel+8);

    }
    // Use this for initialization
    void Start()
    {
        // Static flag shared with Ewais, which sets it to false, so whichever submarine started
        // last decides its value.
        Bullet.Geno = true;
        hb = HealthBar.GetComponent<Image>();
        hb.fillAmount = 1;
        SetAmmo();
        r = GetComponent<Renderer>();
        NextBulletTime = Int32.MaxValue;
        seeker = GetComponent<Seeker>();

    }
    private Renderer r;
    // Update is called once per frame
    void Update()
    {
        if(seeker)
        seeker.target = new Vector2(num, Bomba.transform.position.y); 
        if (transform.position.x <= num && start)
        {
            start = false;

        }
        else if (start)
        {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(num, 0), .3f);
            // Child 0 carries LookTwords, so the sweep is switched on while the submarine
            // approaches.
            transform.GetChild(0).gameObject.SetActive(true);
        }
        if (h <= 0 )
        {
            // Health stays zero or below, so the wreck starts only on the first such frame.
            if (!wrecked)
                StartCoroutine("Confused");
            wrecked = true;


        }
        else if (Bomba)
            seeker.target = new Vector2(num, Bomba.transform.position.y);
    }

    /// <summary>
    /// Spawns one bullet at the left edge of the renderer and adds it to Game.Obstacles so
    /// NEmmiter.Reset can destroy it; every BulletsCount shots cost one Ammo.
    /// </summary>
    public void InstatiateBullet()
    {
        Vector2 value = new Vector2(transform.position.x - r.bounds.size.x / 2, transform.position.y);
        Game.Obstacles.Add(Instantiate(bullit, value, Quaternion.identity));
        ++NoOfBullits;
        if (NoOfBullits == BulletsCount)
        {
            NoOfBullits = 0;
            --Ammo;
        }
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
            hb.fillAmount = h / Health;


        }
    }
    IEnumerator Confused()
    {
        // LookTwords only fires while enabled, so disabling it here ends shooting and stops the
        // sweep.
        transform.GetChild(0).gameObject.GetComponent<LookTwords>().enabled = false;
        NextBulletTime = Int32.MaxValue;
        LightCone.gameObject.SetActive(false);
        ex.SetActive(true);
        yield return new WaitForSeconds(5);
        ex.SetActive(false);
        transform.rotation = Quaternion.Euler(0, 180, 0);
        Destroy(gameObject.GetComponent<Seeker>());
        // NEmmiter resumes obstacles once this is set.
        GetComponent<Submarine>().finishedAmmo = true;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(.2f, 0), ForceMode2D.Impulse);
        Destroy(gameObject, 2);

    }

}
