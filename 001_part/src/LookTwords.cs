/*
 * Swings its object around z by 20 sin(Freq × time) degrees and fires the parent Geno when its
 * trigger meets Bomba, unless the parent's Submarine has finishedAmmo or this component is
 * disabled.
 */
using UnityEngine;

public class LookTwords : MonoBehaviour {

    // Use this for initialization
    Geno geno;
    Submarine SUB ;
    float startMeter;
    float toughMeter;
    Transform myTransform;
    int Amp = 20;
    float Freq = 2;
    void Start () {
        geno = transform.parent.GetComponent<Geno>();
        SUB = transform.parent.GetComponent<Submarine>();
        myTransform = transform;
        startMeter = Game.METER;
        // Freq starts at 2 and adds the level only if the sum stays under 5: level 2 gives 4,
        // while level 3 leaves it at 2.
        if (Freq + Geno.SubmarineLevel<5)
        {
            Freq += Geno.SubmarineLevel;
        }
    }
	
    void GetTough()
    {
        // After 200 meters the swing speeds by 0.1 once on each exact multiple of 10 meters, up to
        // about 5.
        if (Game.METER - startMeter >= 200 && (Game.METER - startMeter) % 10 == 0 && Freq<5 && Game.METER != toughMeter)
        {
                    toughMeter = Game.METER;
                    Freq += .1f;
        }
    }
    void Update()
    {
        GetTough();
        // At Freq 2, one full swing takes about 3.1 seconds.
        myTransform.rotation= Quaternion.Euler(new Vector3(0, 0, Amp * Mathf.Sin(Freq * Time.time))); 
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Bomba" && !SUB.finishedAmmo && enabled)
        {
            geno.InstatiateBullet();
        }
    }
}
