using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Round-wide static state. Other scripts reach the hero through bomba, bombaTransform and bom once
/// Awake has run.
/// </summary>
public class Game : MonoBehaviour
{
    // Coins are plus all power ups (Touched entire round)
    // Gems only for Resurrection

    // Now added High Score and Coins to Game, but might be not the best idea
    public static int COINS;
    public static int GEMS;
    public static int AlCns;
    public static int bst;
    public static int METER;
    public static int OBSTACLESSHOT;    // obstacles the tiny bombs destroyed this run
    int allCoins;

    public static GameObject bomba;
    public static Transform bombaTransform;
    public static Vector2 bombaStartPosition;

    public static BombaUpgradesState bombaState;
    public static Bomba bom;

    // This block of code to avoid multiple actions in Update

    private static bool bombaDiedFe3lan = false;
    public static bool BombaDied = false;

    public static List<GameObject> Obstacles = new List<GameObject>(); // Not used, will be used if I decide to destroy bunches of obstacles all together

    /// <summary>
    /// Setting this also re-arms bombaDiedAction, so each true assignment triggers the death
    /// handling once.
    /// </summary>
    public static bool BombaDiedFe3lan
    {
        get { return bombaDiedFe3lan; }
        set
        {
            bombaDiedFe3lan = value;
            bombaDiedAction = value;
        }
    }

    static bool bombaDiedAction = false;

    static bool getCoins = false;
    static bool getScore = false;


    void Awake()
    {

        BombaDied = false;      // 3ashan the game starts
        BombaDiedFe3lan = false;


        getScore = false;
        getCoins = false;



     
        
        // Missing keys read as 0.
        bst = PlayerPrefs.GetInt("HighScore");

        Social.ReportScore(bst, "YOUR_LEADERBOARD_ID", delegate (bool success) { });

        AlCns = PlayerPrefs.GetInt("allCoins");
        GEMS = PlayerPrefs.GetInt("Gems"); // Gems only for resurrection

        COINS = 0;
        METER = 0;
        OBSTACLESSHOT = 0;


        

        // An object tagged Bomba must exist in the scene. Bomba.Start depends on bombaState, which
        // is set below.
        bomba = GameObject.FindGameObjectWithTag("Bomba");
        bombaTransform = bomba.transform;

        bom = bomba.GetComponent<Bomba>();

        bombaStartPosition = new Vector2(bomba.transform.position.x, 0);


        bombaState = new BombaDefault(bom.BombaUpgradeMachine1);




    }

    void Start()
    {
        StartCoroutine("IncreaseMeter");

    }

    void Update()
    {
        // Any death sets BombaDied; the first frame that sees it arms the handling below.
        if (BombaDied && !BombaDiedFe3lan)
        {
            BombaDiedFe3lan = true;
            SaveHighScore();
        }

        // bombaDiedAction is cleared below, so this block runs once per death.
        if (BombaDiedFe3lan && bombaDiedAction)  // Check once; to avoid multiple activations of the action method
        {

            bom.NotUnlimited();

            AchivementsManager.instance.SaveProgress();



            bom.PowerUpStateMachine.defaultState();
            bom.PowerUpStateMachine.getCurrentPowerUpState().PowerBehavior(bom);



            bomba.GetComponent<Bomba>().HitCounter = 0;
            Bomba.heatingRatio = 0;
            

            // Adds this round's COINS to the saved total. Every call adds them again, because
            // COINS is not reset here.
            SaveCoins();


            bombaDiedAction = false;


            bom.BombaUpgradeMachine1.setBombaUpgradeState(bom.BombaUpgradeMachine1.BombaDefault); 
        }
  
    }

    IEnumerator IncreaseMeter()
    {
        while (true)
        {
            

            // Counts five meters per second while counting is allowed.
            yield return new WaitForSeconds(0.2f);
            print(BombaDiedFe3lan);
            if (!UIManager.TutorialWork && UIManager.meterCounter && !BombaDiedFe3lan)
            {
                METER++;
            }
        }
    }

    public static void SaveHighScore()
    {
        print("SaveMe");
        int savedHighScore = PlayerPrefs.GetInt("HighScore");

        // Only a higher METER is stored and reported.
        if (savedHighScore < METER)
        {

            Social.ReportScore(METER, "YOUR_LEADERBOARD_ID", delegate (bool success) { });

            bst = METER;
            PlayerPrefs.SetInt("HighScore", METER);


        }

    }

    public static void SaveCoins()
    {
        int savedCoins = PlayerPrefs.GetInt("allCoins");

        AlCns = savedCoins + COINS;

        PlayerPrefs.SetInt("allCoins", AlCns);
    }



    public static void SaveGems()
    {

        PlayerPrefs.SetInt("Gems", GEMS);
    }



    public static int LoadHighScore()
    {
        return bst;
    }

    public static int LoadCoins()
    {
        return AlCns;
    }

    public static int LoadGems()
    {
        return GEMS;
    }


    
}
