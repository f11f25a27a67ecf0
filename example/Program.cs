// The start: does the engine's part. It builds the main scene, runs it frame by frame with the
// scripted input given on the command line, and prints what the game does on standard output.
// Usage: dotnet run --project example -- [--seconds N] [--seed N] [--prefs FILE] what@seconds ...
using System;
using System.IO;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Parses the arguments and builds the scene, then plays for the given seconds (60 by default),
    /// prints the report and saves the prefs. A FormatException during setup prints its message
    /// with the usage line and returns 2.
    /// </summary>
    static int Main(string[] args)
    {
        float seconds = 60;
        MainScene scene;
        try
        {
            scene = Start(args, ref seconds);
        }
        catch (FormatException e)
        {
            Console.Error.WriteLine(e.Message);
            Console.Error.WriteLine("usage: [--seconds N] [--seed N] [--prefs FILE] tap@S hold@S-S shoot@S touchL@S touchR@S-S swipe@S");
            return 2;
        }
        // Play sends Awake only after every input is scheduled; Report then drives the frames
        // itself.
        Engine.Play();
        Report(scene, seconds);
        PlayerPrefs.Save();
        return 0;
    }

    static MainScene Start(string[] args, ref float seconds)
    {
        string prefs = null;
        int? seed = null;
        var inputs = new System.Collections.Generic.List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            // An option is checked for a value before its name is matched, so any "--x" in last
            // place fails with "no value". Each known option then takes the next argument.
            bool option = args[i].StartsWith("--");
            if (option && i + 1 == args.Length) throw new FormatException("no value for " + args[i]);
            if (args[i] == "--seconds") seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else if (args[i] == "--prefs") prefs = Path.GetFullPath(args[++i]);
            else if (option) throw new FormatException("unknown option: " + args[i]);
            else inputs.Add(args[i]);
        }
        // The missions file ships beside the program.
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        // The seed is set before Build, so all later Random draws repeat from run to run.
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        // The prefs path was made absolute while parsing, before the working folder changed, so a
        // relative --prefs still names a file relative to the caller. The path must not be a
        // folder, and the folder holding it must exist.
        if (prefs != null && (Directory.Exists(prefs) || !Directory.Exists(Path.GetDirectoryName(prefs))))
            throw new FormatException("--prefs must name a file in a folder that exists: " + prefs);
        try
        {
            // Any exception from setting the file is turned into a FormatException, so a bad prefs
            // file ends with the usage line and exit code 2.
            PlayerPrefs.FilePath = prefs;
        }
        catch (Exception e)
        {
            throw new FormatException("not a PlayerPrefs file: " + prefs + " (" + e.Message + ")");
        }
        MainScene scene = MainScene.Build();
        foreach (string input in inputs) scene.Schedule(input);
        return scene;
    }

    /// <summary>
    /// Prefixes each line with the game time, right-aligned to six places, as in "  2.50s  coin
    /// (3)".
    /// </summary>
    static void Say(string line) => Console.WriteLine($"{Time.time,6:0.00}s  {line}");

    static void Report(MainScene s, float seconds)
    {
        // Each flag holds the last frame's value, so an event is announced once, on the frame it
        // becomes true.
        bool released = false, dead = false, powered = false, wrecked = false, left = false;
        int coins = 0, second = 0;
        GameObject submarine = null;
        // Achievements already done before the run are marked here and never announced.
        bool[] done = Array.ConvertAll(AchivementsManager.achievements, a => a.Done);
        while (Time.time < seconds - 0.001f)
        {
            s.Step();
            if (!released && s.Bomba.enabled) Say("released from the chain: the run starts");
            released = s.Bomba.enabled;
            // Only a rise is announced; two coins taken in one frame give a single line with the
            // new total.
            if (Game.COINS > coins) Say("coin (" + Game.COINS + ")");
            coins = Game.COINS;
            if (s.Bomba.hasPowerUp && !powered) Say("power-up taken: " + s.Bomba.CurrentPowerUp.GetType().Name);
            powered = s.Bomba.hasPowerUp;
            // A different submarine object from the emitter starts a new watch, clearing wrecked
            // and left.
            if (s.Emmiter.submarine && s.Emmiter.submarine != submarine)
            {
                submarine = s.Emmiter.submarine;
                wrecked = left = false;
                Say("submarine in: " + submarine.transform.GetChild(0).gameObject.name);
            }
            // The submarine's last child is its explosion, shown from the wreck until it leaves.
            Transform sub = submarine && !left ? submarine.transform.GetChild(0) : null;
            // The explosion is the hull's last child, as MainScene.Submarine builds it; once it
            // shows, the wreck is announced once.
            if (sub && !wrecked && sub.GetChild(sub.childCount - 1).gameObject.activeSelf)
            {
                wrecked = true;
                Say("submarine wrecked");
            }
            // Setting left stops further checks, because sub is null from the next frame on.
            if (sub && sub.GetComponent<Submarine>().finishedAmmo)
            {
                left = true;
                Say("submarine leaves");
            }
            for (int i = 0; i < done.Length; i++)
                if (AchivementsManager.achievements[i].Done && !done[i])
                {
                    done[i] = true;
                    Say("achievement unlocked: " + AchivementsManager.achievements[i].Name + " (prize " + AchivementsManager.achievements[i].Prize + " gems)");
                }
            if (Game.BombaDiedFe3lan && !dead) Say("the hero died at " + Game.METER + " m");
            dead = Game.BombaDiedFe3lan;
            // The status line comes once per whole second: with second at 0, it prints when
            // Time.time first reaches 0.999, and then second counts up.
            if (Time.time >= second + 1 - 0.001f)
            {
                second++;
                // CurrentPowerUp is read only when the machine exists; otherwise the line says
                // none.
                string power = s.Bomba.PowerUpStateMachine == null ? "none" : s.Bomba.CurrentPowerUp.GetType().Name;
                Vector3 p = s.Hero.transform.position;
                Say($"meter {Game.METER}  coins {Game.COINS}  gems {Game.GEMS}  heat {s.Heat.text}  y {p.y:0.00}  {s.Hero.GetComponent<State>().bombaState}  {power}");
            }
        }
        // After the loop, prints the values stored under these PlayerPrefs keys, then every
        // achievement's progress and each active mission's count against Goal times Order.
        Console.WriteLine($"saved best {PlayerPrefs.GetInt("HighScore")}, coins {PlayerPrefs.GetInt("allCoins")}, gems {PlayerPrefs.GetInt("Gems")}");
        foreach (BombaAchievemnet a in AchivementsManager.achievements)
            Console.WriteLine($"achievement {a.Name}: {a.Progress}/{a.Goal}{(a.Done ? " done" : "")}");
        foreach (Mission m in s.Missions.ActiveMissions)
            Console.WriteLine($"mission {m.Discription}: {m.Current}/{m.Goal * m.Order}{(m.Done ? " done" : "")}");
    }
}
