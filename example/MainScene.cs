// The main scene, built in code as the engine would load it: the game's own scripts with
// inspector-style values, the prefabs the emitter spawns, and the scripted input of a run.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build returns the scene with its handles filled in. Schedule is called for each input before the
/// run, and Step or Run then advances the engine one frame at a time with the scripted keys and
/// touches applied.
/// </summary>
public class MainScene
{
    /// <summary>
    /// Handles kept after Build: Report reads Hero, Bomba, Emmiter, Missions and Heat on every
    /// frame, and the rest stay reachable from outside.
    /// </summary>
    public GameObject Hero, Link, Emitter, Parallax, Background, Camera;
    public Bomba Bomba;
    public NEmmiter Emmiter;
    public AchievementsUI AchievementUI;
    public MissionManager Missions;
    public Text Heat;
    /// <summary>
    /// Screen points of a swipe. Step sends SwipeFrom as a Began touch on the swipe's first frame
    /// and SwipeTo as a Moved touch on the next, a 300-point stroke along y 810.
    /// </summary>
    public static readonly Vector2 SwipeFrom = new Vector2(150, 810), SwipeTo = new Vector2(450, 810);
    /// <summary>
    /// Each entry is an input name with its first and last frame, counted in fixed steps. Schedule
    /// keeps the last frame no earlier than the first, so every entry covers at least one frame.
    /// </summary>
    readonly List<(string what, int from, int to)> script = new List<(string, int, int)>();

    /// <summary>
    /// Creates an object at world (x, y) with z 0, tagged as given, and hangs it under parent when
    /// one is passed. The position is set before the parent is.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        if (parent) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Adds T and runs set on it at once, so the inspector-style values are in place before
    /// Engine.Play sends Awake, which Program calls only after Build.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Makes a box of width by height, either a trigger or solid. A gravity of 0 or more also adds
    /// a Rigidbody2D with that scale, while a negative one (the -1 used throughout) leaves the
    /// object without a body. For example, Solid(go, 400, 1, false, -1) makes a static face that
    /// bodies stop against.
    /// </summary>
    static GameObject Solid(GameObject go, float width, float height, bool trigger, float gravity = 0)
    {
        Add<BoxCollider2D>(go, c => { c.size = new Vector2(width, height); c.isTrigger = trigger; });
        if (gravity >= 0) Add<Rigidbody2D>(go, b => b.gravityScale = gravity);
        return go;
    }

    /// <summary>
    /// Makes a body-less template that carries MoveBigObs and is a trigger unless trigger is false.
    /// It sits at the origin, since Instantiate gives each copy its own position.
    /// </summary>
    static GameObject Obstacle(string name, string tag, float width, float height, bool trigger = true)
    {
        GameObject go = Engine.Prefab(Solid(Make(name, 0, 0, tag), width, height, trigger, -1));
        Add<MoveBigObs>(go);
        return go;
    }

    /// <summary>
    /// Builds a submarine template. The root "{name}Sub" holds one child, the tagged trigger hull,
    /// which Report reads as the root's first child. The hull's children come in the order cone
    /// (Geno only), HealthBar, Explosion, so the explosion is always the hull's last child; Report
    /// checks it to see the wreck. The script T is added last, so set can hand it the bar,
    /// explosion and cone that are already built.
    /// </summary>
    static GameObject Submarine<T>(string name, Action<T, GameObject, GameObject, GameObject> set) where T : MonoBehaviour, new()
    {
        GameObject root = Engine.Prefab(Make(name + "Sub", 0, 0));
        GameObject sub = Solid(Make(name, 0, 0, "Submarine", root), 3, 1.5f, true);
        // Only a Geno gets the 30 by 1 body-less trigger cone, added inactive with LookTwords. For
        // the others cone is null, and their set callbacks ignore it.
        GameObject cone = typeof(T) == typeof(Geno) ? Solid(Make("Cone", 0, 0, "Untagged", sub), 30, 1, true, -1) : null;
        if (cone) { Add<LookTwords>(cone); cone.SetActive(false); }
        Add<SpriteRenderer>(sub, r => r.bounds.size = new Vector3(3, 1.5f));
        Add<Seeker>(sub);
        Add<Submarine>(sub);
        GameObject bar = Make("HealthBar", 0, 1, "Untagged", sub), ex = Make("Explosion", 0, 0, "Untagged", sub);
        Add<Image>(bar);
        ex.SetActive(false);
        Add<T>(sub, s => set(s, bar, ex, cone));
        return root;
    }

    /// <summary>
    /// Builds in a fixed order: the game-wide managers and UI, the camera, the hero, the chain
    /// holding it, the water, and then the templates the emitter spawns, which are handed to
    /// NEmmiter last.
    /// </summary>
    public static MainScene Build()
    {
        var s = new MainScene();
        Add<Game>(Make("Game", 0, 0));
        Add<UIManager>(Make("UIManager", 0, 0));
        Add<Sounds>(Make("SoundMan", 0, 0, "SoundMan"), m => { m.ShootingClip = new AudioClip { name = "shoot" }; m.CoinClip = new AudioClip { name = "coin" }; });
        GameObject ui = Make("AchievementUI", 0, 0);
        s.AchievementUI = Add<AchievementsUI>(ui, a => { a.Name = Add<Text>(Make("Name", 0, 0, "Untagged", ui)); a.Prize = Add<Text>(Make("Prize", 0, 0, "Untagged", ui)); });
        Add<AchivementsManager>(Make("Achievements", 0, 0), a => { a.AchievementsCount = 16; a.UI = s.AchievementUI; });
        // Nine empty mission slots, three of them active; the array length matches MissionsCount.
        s.Missions = Add<MissionManager>(Make("Missions", 0, 0), m => { m.Missions = new Mission[9]; m.MissionsCount = 9; m.ActiveMissionsCount = 3; });
        Add<GooglePlaySignIn>(Make("SignIn", 0, 0));

        GameObject heat = Make("Heat", 0, 0);
        s.Heat = Add<Text>(heat);
        Add<TestOverHeat>(heat);
        Add<WrieFrameRate>(Add<Text>(Make("FrameRate", 0, 0)).gameObject);
        Add<AchivementProgressText>(Add<Text>(Make("ProgressText", 0, 0)).gameObject, p => p.ID = 0);
        Add<PowerUpImage>(Add<Image>(Make("PowerUpImage", 0, 0)).gameObject, p => p.MagnetImage = new Sprite { name = "magnet" });

        s.Camera = Make("Main Camera", 0, 0, "MainCamera");
        s.Camera.transform.position = new Vector3(0, 0, -10);
        Add<UnityEngine.Camera>(s.Camera);
        Add<AspectUtility>(s.Camera);
        // FollowY starts disabled, so the camera stays at (0, 0, -10) until something enables it.
        Add<FollowY>(s.Camera, f => f.enabled = false);

        // The hero: its first child is the Red overlay; a shield, once taken, is the second.
        s.Hero = Solid(Make("Bomba", -5, 0, "Bomba"), 1, 1, false, 1);
        // Red is the first object put under the hero, so it is child 0. Bubble is a separate,
        // inactive object at the hero's start and is not parented to it.
        GameObject red = Make("Red", -5, 0, "Untagged", s.Hero), bubble = Make("Bubble", -5, 0);
        Add<SpriteRenderer>(red);
        bubble.SetActive(false);
        // The dust particles sit one unit below the hero's start and are not parented to it.
        ParticleSystem dust = Add<ParticleSystem>(Make("Dust", -5, -1));
        Add<Animator>(s.Hero);
        s.Bomba = Add<Bomba>(s.Hero, b =>
        {
            // Bomba starts disabled; Report takes the first frame on which it reads enabled as the
            // release from the chain.
            b.enabled = false;
            b.Drag = 5;
            b.Red = red; b.bubble = bubble; b.Dust = dust;
            b.BombSprite = new Sprite { name = "bomb" }; b.BombSprite1 = new Sprite { name = "bomb1" };
            b.BombSprite2 = new Sprite { name = "bomb2" }; b.BombSprite3 = new Sprite { name = "bomb3" };
            b.UnlimitedBombSprite = new Sprite { name = "unlimited" };
            b.BombRend = Add<SpriteRenderer>(Make("Bomb", -5, 0)); b.Bomb1Rend = Add<SpriteRenderer>(Make("Bomb1", -5, 0));
            b.Bomb2Rend = Add<SpriteRenderer>(Make("Bomb2", -5, 0)); b.Bomb3Rend = Add<SpriteRenderer>(Make("Bomb3", -5, 0));
            // Four tiny-bomb templates. Each needs its gravity-free Rigidbody2D, because
            // Shoot.shoot sets that body's velocity and the bomb must fly level.
            GameObject[] tiny = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                tiny[i] = Engine.Prefab(Make("TinyBomb" + i, 0, 0, "TinyBomb"));
                Add<CircleCollider2D>(tiny[i], c => c.radius = 0.2f);
                Add<Rigidbody2D>(tiny[i], r => r.gravityScale = 0);
            }
            b.tinyBombObject = tiny[0]; b.tinyBombObject1 = tiny[1]; b.tinyBombObject2 = tiny[2]; b.tinyBombObject3 = tiny[3];
        });
        Add<Float>(s.Hero);
        Add<State>(s.Hero);
        Add<DestroyBomba>(s.Hero);
        Add<MoveX>(s.Hero);

        // The chain: the anchor holds the link, whose first child's hinge holds the hero.
        GameObject anchor = Make("ChainAnchor", -5, 12);
        // The link is a 0.4 by 10 body-less trigger tagged Chain, spanning y 1 to 11 under the
        // anchor at y 12.
        s.Link = Solid(Make("Link", -5, 6, "Chain", anchor), 0.4f, 10, true, -1);
        // The hinge sits at the link's lower end, y 1, and is bound to the hero's body. The engine
        // gives a body held by a live hinge neither gravity nor forces, so the hero stays at y 0
        // while the hinge is live.
        Add<HingeJoint2D>(Make("Hinge", -5, 1, "Untagged", s.Link), h => h.connectedBody = s.Hero.GetComponent<Rigidbody2D>());
        s.Parallax = Make("Parallax", 0, 0);
        // Parallax and the emitter start inactive; BombaChain is handed both, together with the
        // background.
        s.Parallax.SetActive(false);
        s.Background = Make("Background", 0, 0);
        s.Emitter = Make("Emitter", 15, 0);
        s.Emitter.SetActive(false);
        Add<BombaChain>(Make("Swipe", -5, 12, "Untagged", anchor), c => { c.obsEmitter = s.Emitter; c.Background = s.Background; c.parallax = s.Parallax; });

        // The water: a trigger up to the top at 8.5, where the floating hero meets the surface set
        // at 8 (and a solid face the cage rests on, kept apart from the hero as layers would), the
        // surface line below the floating hero, and the bottom.
        GameObject ocean = Solid(Make("Ocean", 0, -16.5f, "Ocean"), 400, 50, true, -1);
        // The ocean's second box is solid and spans y -41.5 to 8.5. It is ignored against the
        // hero, so the hero meets only the trigger, while other solid bodies such as the cage stop
        // at its top face.
        Physics2D.IgnoreCollision(s.Hero.GetComponent<Collider2D>(), Add<BoxCollider2D>(ocean, c => c.size = new Vector2(400, 50)));
        // A 0.2-high trigger spanning y 7.4 to 7.6 that carries WaterSurface.
        Add<WaterSurface>(Solid(Make("Surface", 0, 7.5f), 400, 0.2f, true, -1));
        // A solid floor whose top face is at y -10; the hero, being a body, stops there.
        Solid(Make("Bottom", 0, -10.5f, "BombaLimit"), 400, 1, false, -1);

        // The emitter's prefabs.
        GameObject cage = Obstacle("Cage", "Untagged", 3, 3, false);
        // The cage's MoveBigObs is switched off. The cage is solid, with a gravity-free body of
        // its own that CageCollision receives as buoy.
        cage.GetComponent<MoveBigObs>().enabled = false;
        Add<Rigidbody2D>(cage, r => r.gravityScale = 0);
        Add<CageCollision>(cage, c => c.buoy = cage.GetComponent<Rigidbody2D>());
        // The breaker is a 1 by 3 body-less trigger child of the cage that carries CageBreaker.
        Add<CageBreaker>(Solid(Make("Breaker", 0, 0, "Untagged", cage), 1, 3, true, -1));
        GameObject[] segments = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three segments at x -1, 0 and 1 and y 1.5. Each is a gravity-free, non-rotating
            // circle body with Chain, handed to Cage in that order.
            segments[i] = Make("Segment" + i, -1 + i, 1.5f, "Untagged", cage);
            Add<CircleCollider2D>(segments[i], c => c.radius = 0.3f);
            Add<Rigidbody2D>(segments[i], r => { r.gravityScale = 0; r.fixedAngle = true; });
            Add<Chain>(segments[i]);
        }
        Add<Cage>(cage, c => c.ChainSegments = segments);
        // The reef is a solid, body-less obstacle, so bodies stop at its faces rather than pass
        // through.
        GameObject reef = Obstacle("Reef", "Obstacle", 2, 2, false);
        Add<ReefObs>(reef);

        // One empty Shine template is shared by all four coins.
        GameObject shine = Engine.Prefab(Make("Shine", 0, 0));
        GameObject[] coins = new GameObject[4];
        // Four identical coin templates: trigger boxes with a gravity-free body, so their contacts
        // are reported even against body-less colliders.
        for (int i = 0; i < 4; i++)
        {
            coins[i] = Obstacle("Coin", "Coin", 0.8f, 0.8f);
            Add<Rigidbody2D>(coins[i], r => r.gravityScale = 0);
            Add<Coin>(coins[i], c => c.shiny = shine);
        }
        // Three templates, in the order magnet, shield, unlimited. Each is a 1 by 1 trigger with a
        // gravity-free body and MovePowerUps, and SheildObject.Taken removes both of these from
        // the shield.
        GameObject[] powerUps = { Engine.Prefab(Make("Magnet", 0, 0, "PowerUp")), Engine.Prefab(Make("Shield", 0, 0, "PowerUp")), Engine.Prefab(Make("Unlimited", 0, 0, "PowerUp")) };
        foreach (GameObject p in powerUps)
        {
            Solid(p, 1, 1, true);
            Add<MovePowerUps>(p);
        }
        // A PowerUpObject with Unlimited left false gives the magnet; the third template sets it
        // to true for unlimited tiny bombs.
        Add<PowerUpObject>(powerUps[0]);
        Add<SheildObject>(powerUps[1]);
        Add<PowerUpObject>(powerUps[2], p => p.Unlimited = true);

        // The enemy shot is a gravity-free 0.5 trigger body tagged Obstacle, shared as bullit by
        // the Ewais and Babaya templates.
        GameObject bullet = Engine.Prefab(Solid(Make("Bullet", 0, 0, "Obstacle"), 0.5f, 0.5f, true));
        Add<Bullet>(bullet, b => b.speed = 8);
        GameObject hero = s.Hero;
        s.Emmiter = Add<NEmmiter>(s.Emitter, e =>
        {
            e.Bomba = hero;
            e.GameObjects = new[] { cage, Obstacle("Barrel", "Obstacle", 1, 2) };
            e.GameObjects1 = new[] { Obstacle("Wing", "Wing", 3, 1), Obstacle("Stars", "StarHero", 1, 3), Obstacle("Fishes", "Obstacle", 2, 1) };
            e.GameObjects2 = new[] { reef, Obstacle("Leave", "Leave", 1, 3) };
            e.Coins = coins;
            e.powerUps = powerUps;
            e.Submarines = new[]
            {
                Submarine<Ewais>("Ewais", (w, bar, ex, cone) => { w.HealthBar = bar; w.ex = ex; w.bullit = bullet; w.Bomba = hero; w.start = true; w.ReloadTime = 3; }),
                Submarine<Babaya>("Babaya", (w, bar, ex, cone) => { w.HealthBar = bar; w.ex = ex; w.bullit = bullet; w.Bomba = hero; w.start = true; w.ReloadTime = 3; w.RateOfFire = 1; w.BulletsCount = 1; }),
                Submarine<Geno>("Geno", (w, bar, ex, cone) => { w.HealthBar = bar; w.ex = ex; w.bullit = bullet; w.Bomba = hero; w.start = true; w.LightCone = cone; }),
            };
            // Obs starts as an empty list.
            e.Obs = new List<GameObject>();
        });
        return s;
    }

    /// <summary>
    /// Takes one input of the run, what@seconds or what@from-to: tap and hold (Space), shoot
    /// (Right Ctrl), touchL and touchR (a touch on the left or right half), swipe (across the chain).
    /// </summary>
    public void Schedule(string input)
    {
        string[] parts = input.Split('@');
        string[] times = parts.Length == 2 ? parts[1].Split('-') : new string[0];
        if (Array.IndexOf(new[] { "tap", "hold", "shoot", "touchL", "touchR", "swipe" }, parts[0]) < 0 || times.Length < 1 || times.Length > 2)
            throw new FormatException("not an input: " + input);
        // Times are read in the invariant culture, so 1.5 reads the same in every locale. An empty
        // time, as in "tap@", fails in float.Parse with a FormatException, which Program reports
        // like the other bad inputs.
        int from = Frame(float.Parse(times[0], CultureInfo.InvariantCulture)), to = times.Length == 2 ? Frame(float.Parse(times[1], CultureInfo.InvariantCulture)) : from;
        // A reversed range such as "hold@3-1" collapses to the single frame at 3 s.
        script.Add((parts[0], from, Math.Max(from, to)));
    }

    /// <summary>
    /// Rounds to the nearest step, with an exact half going to the even one, so a time between
    /// steps lands on the closer frame.
    /// </summary>
    static int Frame(float seconds) => (int)Math.Round(seconds / Time.fixedDeltaTime);

    /// <summary>Sets this frame's input from the script, then runs the frame.</summary>
    public void Step()
    {
        // Gives the current frame number, worked out from the clock the same way Schedule
        // converted times.
        int frame = Frame(Time.time);
        bool space = false, control = false;
        var touches = new List<Touch>();
        foreach (var (what, from, to) in script)
        {
            // An entry is looked at from its first frame through one frame past its last. On that
            // extra frame on is false, which releases keys and ends touches.
            if (frame < from || frame > to + 1) continue;
            bool on = frame <= to;
            // Tap and hold both press Space for their range. Overlapping entries are ORed, so one
            // entry's release does not cancel another that is still on.
            if (what == "tap" || what == "hold") space |= on;
            else if (what == "shoot") control |= on;
            else if (what == "swipe" && frame <= from + 1)
                touches.Add(new Touch { position = frame == from ? SwipeFrom : SwipeTo, phase = frame == from ? TouchPhase.Began : TouchPhase.Moved });
            else if (what.StartsWith("touch"))
                touches.Add(new Touch { position = new Vector2(what == "touchL" ? 480 : 1440, 540), phase = frame == from ? TouchPhase.Began : on ? TouchPhase.Stationary : TouchPhase.Ended });
        }
        // Both keys are set and the touches replaced on every frame, so anything not in the script
        // reads as released. A touchL or touchR sits at x 480 or 1440 and y 540, a quarter in from
        // either edge of a 1920 by 1080 screen, and goes Began, Stationary, then Ended. A swipe
        // lasts exactly two frames, whatever its range.
        Input.SetKey(KeyCode.Space, space);
        Input.SetKey(KeyCode.RightControl, control);
        Input.touches = touches.ToArray();
        Engine.Frame();
    }

    public void Run(float seconds)
    {
        // The 0.001 s margin keeps float drift in Time.time from running one extra frame; Run(1)
        // with a 0.02 s step runs 50 frames.
        float end = Time.time + seconds - 0.001f;
        while (Time.time < end) Step();
    }
}
