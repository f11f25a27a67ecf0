/*
 * Keeps the player's missions in PlayerPrefs, seeded from Asset/missions.json, and picks
 * ActiveMissionsCount of them to run. Awake loads every mission into a Mission component on this
 * object, keeps the active ones, draws new ones at random to fill free slots, and writes each
 * description. Each frame, Update adds this run's Game counters to the saved progress, saves it
 * and marks a mission done at its target. Order is a round number: targets are Goal × Order, a
 * mission can be drawn only if its Order is below the round, and the round rises once every
 * mission is active or done.
 */
using UnityEngine;
using System.IO;

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Needs at least MissionsCount slots; LoadMissions replaces each entry.
    /// </summary>
    public Mission[] Missions; // loaded from memory when the game starts
    public int MissionsCount; // Count of Missions
    public Mission[] ActiveMissions;
    public int ActiveMissionsCount; // Count of Missions to be assigned
    public int Order; //  the order of right now
    public static MissionManager instance;
    int[] loadedProgress; // each active mission's progress before this run
    /// <summary>
    /// Game.GEMS is a running total, so gem missions count only the gems gained since Start.
    /// </summary>
    int startGems;
    void Awake()
    {
        instance = this;
        // First run sets the mission round to 1, so the missions of round 0 can be picked.
        if (!PlayerPrefs.HasKey("isFirstTime") || PlayerPrefs.GetInt("isFirstTime") == 0)
        {
            PlayerPrefs.SetInt("Order", 1);
            PlayerPrefs.SetInt("isFirstTime", 1);
            PlayerPrefs.Save();
        }
        // Running this in Awake fills ActiveMissions before any Start method in the scene reads
        // it.
        LoadMissions();
        for (int i = 0; i < ActiveMissionsCount; ++i)
        {
            Debug.Log(ActiveMissions[i].Discription);
        }
    }
    // Use this for initialization
    void Start()
    {
        startGems = Game.GEMS;
    }
    private void LoadMissions()
    {
        using (StreamReader r = new StreamReader(Path.Combine("Asset", "missions.json")))
        {
            string json = r.ReadToEnd();
            // The file must hold at least nine non-empty lines; any extra lines are ignored.
            JsonMission[] items = new JsonMission[9];
            string[] lines = json.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            // One mission a line. The file seeds each mission PlayerPrefs holds no record of yet.
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = JsonUtility.FromJson<JsonMission>(lines[i]);
                // Keys are prefixed with the mission's number counted from 1, so the first mission
                // uses 1Order, 1Type, 1Goal and so on.
                if (!PlayerPrefs.HasKey((i + 1) + "Order"))
                {
                    PlayerPrefs.SetInt((i + 1) + "Order", items[i].Order);
                    PlayerPrefs.SetInt((i + 1) + "Type", items[i].Type);
                    PlayerPrefs.SetInt((i + 1) + "Goal", items[i].Goal);
                    PlayerPrefs.SetInt((i + 1) + "Current", items[i].Current);
                    // Flags are stored as the strings "true" and "false"; LoadMission treats
                    // anything else as false.
                    PlayerPrefs.SetString((i + 1) + "InOneRun", items[i].InOneRun != 0 ? "true" : "false");
                    PlayerPrefs.SetString((i + 1) + "Done", items[i].Done != 0 ? "true" : "false");
                    PlayerPrefs.SetString((i + 1) + "Active", items[i].Active != 0 ? "true" : "false");
                }
            }
        }
        Order = PlayerPrefs.GetInt("Order");
        ActiveMissions = new Mission[ActiveMissionsCount];
        loadedProgress = new int[ActiveMissionsCount];
        int cnt = 0;
        // A mission with no saved keys reads Order, Type and Goal as 0 and its flags as false, so
        // it loads as inactive.
        for (int i = 0; i < MissionsCount; ++i)
        {

            Missions[i] = LoadMission(i);
            if (Missions[i].Active)
            {
                ActiveMissions[cnt++] = Missions[i];
            }
        }
        // Slots not taken by saved active missions get fresh draws from GetMission.
        while (cnt < ActiveMissionsCount)
        {
            ActiveMissions[cnt++] = GetMission();
        }
        for (int i = 0; i < ActiveMissionsCount; ++i)
        {
            // Progress at load time is kept so Update can add this run's counts to it.
            loadedProgress[i] = ActiveMissions[i].Current;
            switch ((ActiveMissions[i].Type))
            {
                case MissionType.CollectCoins:
                    // The target shown is Goal × Order: a mission with Goal 50 in round 3 and
                    // InOneRun set reads "Collect 150 coins In One Run".
                    ActiveMissions[i].Discription = "Collect " + (ActiveMissions[i].Goal * (ActiveMissions[i].Order)) + " coins" + (ActiveMissions[i].InOneRun ? " In One Run" : string.Empty);
                    break;
                case MissionType.Distance:
                    ActiveMissions[i].Discription = "Travel " + (ActiveMissions[i].Goal * (ActiveMissions[i].Order)) + " meters" + (ActiveMissions[i].InOneRun ? " In One Run" : string.Empty);

                    break;
                case MissionType.ShootObstacles:
                    ActiveMissions[i].Discription = "Shoot " + (ActiveMissions[i].Goal * (ActiveMissions[i].Order)) + " obstacles" + (ActiveMissions[i].InOneRun ? " In One Run" : string.Empty);

                    break;
                case MissionType.CollectGems:
                    ActiveMissions[i].Discription = "Collect " + (ActiveMissions[i].Goal * (ActiveMissions[i].Order)) + " gems"+ (ActiveMissions[i].InOneRun? " In One Run":string.Empty);

                    break;
                default:
                    break;
            }
        }
    }
    private Mission LoadMission(int i)
    {
        // Each call adds a new Mission component to this game object.
        Mission result = gameObject.AddComponent<Mission>();
        result.Order = PlayerPrefs.GetInt((i + 1) + "Order");
        string s = PlayerPrefs.GetString((i + 1) + "InOneRun");
        if (s == "true")
        {
            result.InOneRun = true;
        }
        else
        {
            result.InOneRun = false;
        }
        string s1 = PlayerPrefs.GetString((i + 1) + "Done");
        if (s1 == "true")
        {
            result.Done = true;
        }
        else
        {
            result.Done= false;
        }
        string s2 = PlayerPrefs.GetString((i + 1) + "Active");
        if (s2 == "true")
        {
            result.Active = true;
        }
        else
        {
            result.Active = false;
        }
        result.Type = (MissionType)PlayerPrefs.GetInt((i + 1) + "Type");
        // One-run missions and inactive ones start at 0; the others resume their saved progress.
        if (result.InOneRun || !result.Active)
        {
            result.Current = 0;
        }
        else
        {
            result.Current = PlayerPrefs.GetInt((i + 1) + "Current");
        }
        result.Goal = PlayerPrefs.GetInt((i + 1) + "Goal");
        return result;
    }
    private Mission GetMission()
    {
        Mission m = null;
        // When no mission is left that is both inactive and undone, the round advances so missions
        // of the last round can be drawn again.
        if (FinishedMissions())
        {
            Order++;
            PlayerPrefs.SetInt("Order", Order);
        }
        while (m == null)
        {
            int r = Random.Range(0, MissionsCount);
            // Missions that are already active, or already stamped with the current round, are
            // passed over; the draw repeats until one qualifies.
            if (!Missions[r].Active && Missions[r].Order < Order)
            {
                // Stamping the current round stops this mission from being drawn again until the
                // round rises.
                PlayerPrefs.SetInt((r+1) + "Order", Order);
                Missions[r].Order = Order;
                PlayerPrefs.SetString((r + 1) + "Done", "false");
                Missions[r].Done = false;
                PlayerPrefs.SetString((r + 1) + "Active", "true");
                Missions[r].Active = true;
                m = Missions[r];
            }
        }

        return m;
    }
    private bool FinishedMissions()
    {
        bool f = true;
        for (int i = 0; i < MissionsCount; ++i)
        {
            // Stays true only if each mission is active or done; a single idle, unfinished mission
            // makes it false.
            f &= Missions[i].Active | Missions[i].Done;
        }
        return f;
    }
    void Update()
    {
        for (int i = 0; i < ActiveMissionsCount; ++i)
        {
            // The mission's own number, under which PlayerPrefs keeps it.
            int n = System.Array.IndexOf(Missions, ActiveMissions[i]) + 1;
            switch ((ActiveMissions[i].Type))
            {
                case MissionType.CollectCoins:
                    // Saved progress plus this run's count: 120 saved coins and 30 collected now
                    // give 150.
                    ActiveMissions[i].Current = loadedProgress[i] + Game.COINS;
                    break;
                case MissionType.Distance:
                    ActiveMissions[i].Current = loadedProgress[i] + Game.METER;
                    break;
                case MissionType.ShootObstacles:
                    ActiveMissions[i].Current = loadedProgress[i] + Game.OBSTACLESSHOT;
                    break;
                case MissionType.CollectGems:
                    ActiveMissions[i].Current = loadedProgress[i] + Game.GEMS - startGems;
                    break;
                default:
                    break;
            }
            PlayerPrefs.SetInt(n + "Current", ActiveMissions[i].Current);
            // Done is set when progress equals Goal × Order, the same target the description
            // shows; it is not cleared here.
            if (ActiveMissions[i].Current == ActiveMissions[i].Goal * (ActiveMissions[i].Order))
            {
                ActiveMissions[i].Done = true;
                // Key uses the mission's own number, not the active slot's.
                PlayerPrefs.SetString(n + "Done", "true");
            }
        }
    }
}
