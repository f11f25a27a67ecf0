/*
 * Drives an enemy submarine that slides in to x = 8, then fires rows of bullets while its Seeker
 * tracks the Bomba's height. Firing is timed by NextBulletTime: a volley every RateOfFire seconds,
 * and after BulletsCount volleys a pause of ReloadTime with one less Ammo. Tiny bomb hits lower h
 * and the health bar; at zero the Confused coroutine stops firing, turns the submarine away, sets
 * Submarine.finishedAmmo and destroys it two seconds later. Starting health grows with the static
 * SubmarineLevel, capped at MAX_AMMO.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Babaya : MonoBehaviour
{

    public bool start;

    public float ReloadTime;
    public float RateOfFire;
    public float NextBulletTime;
    public int BulletsCount;
    public GameObject bullit;
    public GameObject Bomba;
    public GameObject ex;
    public GameObject HealthBar;
    private Image hb;
    Seeker seeker;
    Renderer r;
    private float h;
    public float subLvlUp = 500;
    public float Health = 7;
    private int NoOfBullits = 0;
    public int num = 4;
    public int Ammo = 3;
    public int MAX_AMMO = 14;
    int target = 1;
    public static int SubmarineLevel = 0;
    private float startMeter;
    private float toughMeter;
    bool wrecked;

    /// <summary>
    /// Once 200 meters have passed since spawn, fire timings shrink slowly but stay near the 0.7
    /// floor, once on each multiple of 10 meters.
    /// </summary>
    private void GetTough()
    {
        if (Game.METER - startMeter >= 200)
        {
            print("st");
            // The toughMeter check keeps this to one decrease per matching METER value, even
            // across several frames at the same meter.
            if ((Game.METER - startMeter) % 10 == 0 && Game.METER != toughMeter)
            {
                toughMeter = Game.METER;
                if (ReloadTime > 0.7)
                    ReloadTime -= 0.01f;
                if (RateOfFire > 0.7)
                    RateOfFire -= 0.05f;

            }
        }
    }
    void Start()
    {
        Bullet.Geno = false;
        startMeter = Game.METER;
        hb = HealthBar.GetComponent<Image>();
        hb.fillAmount = 1;
        r = GetComponent<Renderer>();
        SetAmmo();
        // No shots until the entry move in Update schedules the first one.
        NextBulletTime = int.MaxValue;
        seeker = GetComponent<Seeker>();
        if (seeker)
        {
            seeker.target = new Vector2(8, Bomba.transform.position.y);
        }
    }
    IEnumerator Confused()
    {
        NextBulletTime = int.MaxValue;
        ex.SetActive(true);
        yield return new WaitForSeconds(5f);
        ex.SetActive(false);
        transform.rotation = Quaternion.Euler(0, 180, 0);
        Destroy(gameObject.GetComponent<Seeker>());
        GetComponent<Submarine>().finishedAmmo = true;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0.2f, 0), ForceMode2D.Impulse);
        Destroy(gameObject, 2f);
    }


    void Update()
    {
        GetTough();
        ///for first time only

        if (transform.position.x <= 8f && start)
        {
            // On the first frame at or past x = 8 the first volley is set two seconds out and the
            // entry move stops.
            NextBulletTime = Time.time + 2;
            start = false;
        }
        else if (start)
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(7, 0), 0.3f);
        if (Time.time >= NextBulletTime)
        {
            // Rows at y + 2.5, y and y − 2.5 each fire with a 40% chance (Random.Range(0, 10)
            // below 4), skipping rows below −14.
            for (int i = -1; i < 2; i++)
            {
                bool wanna = (Random.Range(0, 10) < 4);
                if (transform.position.y - i * 2.5f >= -14f && wanna)
                    Game.Obstacles.Add((GameObject)Instantiate(bullit, new Vector2(transform.position.x - r.bounds.size.x / 2, transform.position.y - i * 2.5f), Quaternion.identity));
            }
            NoOfBullits++;
            if (NoOfBullits == BulletsCount)
            {
                NoOfBullits = 0;
                Ammo--;
                NextBulletTime += ReloadTime;
            }
            else
            {
                NextBulletTime += RateOfFire;
            }
        }
        if (h <= 0 && Bomba)
        {
            // wrecked keeps the coroutine from starting again on later frames while h stays at or
            // below 0.
            if (!wrecked)
                StartCoroutine("Confused");
            wrecked = true;
        }
        else if (Bomba)
            seeker.target = new Vector2(8, Bomba.transform.position.y);

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bomba")
        {
            Game.BombaDied = true;
        }
        else if (other.tag == "TinyBomb")
        {
            h--;
            // For example, Health 10 after one hit gives 9 / 10 = 0.9.
            hb.fillAmount = h / Health;
        }
    }
    void SetAmmo()
    {
        // For example, Health 7 at SubmarineLevel 3 gives 10; at level 9 the 16 is capped to
        // MAX_AMMO 14.
        Health = Health + SubmarineLevel <= MAX_AMMO ? (Health + SubmarineLevel) : MAX_AMMO;
        h = Health;
    }
    void SetBulletSpeed()
    {
        if (ReloadTime > 0.7)
            ReloadTime -= 0.1f * SubmarineLevel;
        if (RateOfFire > 0.7)
            RateOfFire -= 0.5f * SubmarineLevel;
    }
}
