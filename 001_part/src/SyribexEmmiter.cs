/*
 * Spawns random obstacle slices at the emitter's x and y = 0, in groups, with a submarine after
 * every third group. Slices within a group come timeMin seconds apart and groups timeMax apart;
 * group size, 3 to 5, is drawn by Easy, Medium or Hard from Game.METER. After the third group the
 * obstacle timer is parked at int.MaxValue until the submarine reports finishedAmmo.
 */
using UnityEngine;

public class SyribexEmmiter : MonoBehaviour {
    private int PatternsCount = 0;
    private int SubmarineType = 0;
    public GameObject[] GameObjects;
    public GameObject[] Coins;
    public GameObject[] Submarines;
    public GameObject submarine;
    private float time;
    private float CoinsTime;
    private float SubmarinesTime;
    private int i = 0;
    public int timeMax = 10;
    public int timeMin = 3;
    /// <summary>
    /// Starting at 1 against 3 makes the first group only two slices; later groups restart from 0.
    /// </summary>
    private int slicesCounter = 1;
    private int slicesCount = 3;

    void Start() {
        time = Time.time;
        CoinsTime = int.MaxValue;
        SubmarinesTime = int.MaxValue;
    }




    void FixedUpdate() {
        if (Time.time >= time) {
            GameObject tmp = GameObjects[Random.Range(0, GameObjects.Length)];
            Vector3 bomPos = gameObject.transform.position;
            Instantiate(tmp, new Vector2(bomPos.x, 0), Quaternion.identity);

            slicesCounter += 1;
            if (slicesCounter == slicesCount) {
                slicesCounter = 0;
                PatternsCount += 1;
                if (PatternsCount == 3) {
                    PatternsCount = 0;
                    CoinsTime = int.MaxValue;
                    // Integer division: with timeMax 10 the submarine comes 3 seconds later, not
                    // 3.33.
                    SubmarinesTime = Time.time + timeMax / 3;
                    time = int.MaxValue;

                } else {
                    time = Time.time + timeMax;
                    CoinsTime = Time.time + timeMax / 2;
                }
                

                if (Game.METER < 2000)
                    slicesCount = Easy();
                else if (Game.METER < 4000)
                    slicesCount = Medium();
                else
                    slicesCount = Hard();

                // After the third group obstacles stay parked until the submarine is done.
                if (PatternsCount != 0)
                    time = Time.time + timeMax;
            } else {
                time = Time.time + timeMin;
            }

        }
        // time is parked here, so the check holds; submarines are taken from the array in turn and
        // wrap to index 0.
        if (Time.time >= SubmarinesTime && Time.time < time) {
            SubmarinesTime = int.MaxValue;
            submarine = (GameObject)Instantiate(Submarines[i++], new Vector2(gameObject.transform.position.x, 0), Quaternion.identity);
            if (i == Submarines.Length) {
                i = 0;
            }
        }
        if (Time.time >= CoinsTime && Time.time < time) {
            CoinsTime = int.MaxValue;
        }

        // This runs every step while the submarine object still exists, pushing time forward each
        // time, so slices resume timeMax after the submarine is destroyed.
        if (submarine && submarine.GetComponent<Submarine>().finishedAmmo) {
            time = Time.time + timeMax;
        }
    }

    int Easy()
    {
        // Random.Range with ints excludes the max, so rand is 1..10. Values 1..7 give 3 slices,
        // 8..9 give 4 and 10 gives 5.
        int rand = Random.Range(1, 11);
        // Resetting the counter here starts the next group from 0.
        slicesCounter = 0;
        if (rand <= 7)
            return 3;
        if (rand <= 9)
            return 4;
        else
            return 5;
    }
    int Medium()
    {
        int rand = Random.Range(1, 11);
        slicesCounter = 0;
        if (rand <= 7)
            return 4;
        if (rand <= 9)
            return 3;
        else
            return 5;
    }
    int Hard()
    {
        int rand = Random.Range(1, 11);
        slicesCounter = 0;
        if (rand <= 7)
            return 5;
        if (rand <= 9)
            return 4;
        else
            return 3;
    }
}
