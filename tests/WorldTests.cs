/*
 * Checks the world scripts of the main scene one at a time, then, in SmallSceneTests, scripts that
 * scene does not hold, each on a few objects made by hand. A WorldTests fact usually releases the
 * hero, calls Still, places a prefab with Spawn and advances time with s.Run, reading results from
 * Game.Obstacles, the static Game counters, achievement progress and component fields.
 * SmallSceneTests drives Engine directly with Play, Run and Frame and makes its templates with
 * Engine.Prefab.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 12-27: cameras, emitters, coins, cage, reef, submarines, seekers, movers, sign-in, HUD.</summary>
public class WorldTests : SceneTest
{
    [Fact]
    public void FollowYFollowsTheHeroHeightOnlyBetweenMinusEightAndTwelve()
    {
        Release();
        Still();
        s.Hero.transform.position = new Vector3(-5, 3);
        body.velocity = new Vector2(0, 0.01f);
        s.Run(0.1f);
        // With the hero at y 3 the camera matches its height to three decimals.
        Assert.Equal(body.position.y, s.Camera.transform.position.y, 3);
        // At 13, above the top of the range, the camera stops following and stays below 4.
        s.Hero.transform.position = new Vector3(-5, 13);
        s.Run(0.1f);
        Assert.True(s.Camera.transform.position.y < 4);
    }

    [Fact]
    public void EmitterStartsWithTheRunSlicesByBandAndSendsASubmarineEverySecondPattern()
    {
        Release();
        Still();
        // TempProtected keeps obstacles from ending the run while the emitter is watched for many
        // seconds.
        s.Bomba.TempProtected = true;
        // Nothing is emitted in the first 1.8 s; by 2.2 s the first obstacle is one of the three
        // upper-band kinds.
        s.Run(1.8f);
        Assert.Empty(Game.Obstacles);
        s.Run(0.4f);
        Assert.Contains(Game.Obstacles[0].name, new[] { "Wing(Clone)", "Stars(Clone)", "Fishes(Clone)" });
        // Moving the hero down to y -6.5 makes every later non-coin obstacle a Reef or a Leave.
        s.Hero.transform.position = new Vector3(-5, -6.5f);
        int seen = Game.Obstacles.Count;
        s.Run(8);
        Assert.All(Game.Obstacles.Skip(seen).Where(o => !o.name.StartsWith("Coin")), o => Assert.Contains(o.name, new[] { "Reef(Clone)", "Leave(Clone)" }));
        Assert.Contains(Game.Obstacles, o => o.name == "Coin(Clone)");
        // With PowerUpTime set to now, no power-up appears while the hero already has one, and one
        // appears once it does not.
        s.Emmiter.PowerUpTime = Time.time;
        s.Bomba.hasPowerUp = true;
        s.Run(0.04f);
        Assert.DoesNotContain(Game.Obstacles, o => o.CompareTag("PowerUp"));
        s.Emmiter.PowerUpTime = Time.time;
        s.Bomba.hasPowerUp = false;
        s.Run(0.04f);
        Assert.Contains(Game.Obstacles, o => o.CompareTag("PowerUp"));
        // Waits up to 120 s for the first submarine, which must be Ewais's and must raise only
        // Ewais's level to 1.
        for (int k = 0; k < 120 && !s.Emmiter.submarine; k++) s.Run(1);
        Assert.Equal("EwaisSub(Clone)", s.Emmiter.submarine.name);
        Assert.Equal((1, 0, 0), (Ewais.SubmarineLevel, Babaya.SubmarineLevel, Geno.SubmarineLevel));
        // While that submarine lives, no slice is added in 12 s; once its ammo is marked finished,
        // slices come again.
        int slices = Game.Obstacles.Count(o => o.GetComponent<MoveBigObs>());
        s.Run(12);
        Assert.Equal(slices, Game.Obstacles.Count(o => o.GetComponent<MoveBigObs>()));
        s.Emmiter.submarine.transform.GetChild(0).GetComponent<Submarine>().finishedAmmo = true;
        s.Run(12);
        Assert.True(Game.Obstacles.Count(o => o.GetComponent<MoveBigObs>()) > slices);
        List<GameObject> spawned = Game.Obstacles.ToList();
        // Reset empties Game.Obstacles and destroys every object emitted so far.
        s.Emmiter.Reset();
        s.Run(0.02f);
        Assert.Empty(Game.Obstacles);
        Assert.All(spawned, o => Assert.False(o));
    }

    [Fact]
    public void CoinCountsWithSoundAndShineAndTheMagnetPullsCoinsWithinFive()
    {
        Release();
        Still();
        // The coin is taken within 0.04 s: counted, destroyed, its coin sound played and a Shine
        // made.
        GameObject coin = Spawn(s.Emmiter.Coins[0], -5);
        s.Run(0.04f);
        Assert.Equal(1, Game.COINS);
        Assert.False(coin);
        Assert.Contains(AudioSource.played, c => c.name == "coin");
        Assert.True(GameObject.Find("Shine(Clone)"));
        s.Bomba.isMagnet = true;
        // With the magnet on, the coin at -1 is taken off its scroller to be pulled in while the
        // one at 5 keeps scrolling; 0.3 s later the pulled coin has been collected for 2.
        GameObject near = Spawn(s.Emmiter.Coins[1], -1), far = Spawn(s.Emmiter.Coins[1], 5);
        s.Run(0.04f);
        Assert.False(near.GetComponent<MoveBigObs>().enabled);
        Assert.True(far.GetComponent<MoveBigObs>().enabled);
        s.Run(0.3f);
        Assert.Equal(2, Game.COINS);
    }

    [Fact]
    public void CagePassCountsItsBrokenSegmentLoosensTheRestAndItMovesOnTheOcean()
    {
        Release();
        Still();
        GameObject cage = Spawn(s.Emmiter.GameObjects[0], -5);
        s.Run(0.04f);
        // Passing the cage adds one to achievement 1 and starts the cage moving.
        Assert.Equal(1, Achievement(1).Progress);
        Assert.True(cage.GetComponent<MoveBigObs>().enabled);
        GameObject[] segments = cage.GetComponent<Cage>().ChainSegments;
        // Segments are children of the cage, so they move with it.
        Assert.Equal(cage.transform, segments[1].transform.parent);
        // Breaking segment 0 strips the collider from segment 1 and frees segment 2's rotation.
        Object.Destroy(segments[0]);
        s.Run(0.04f);
        Assert.Null(segments[1].GetComponent<CircleCollider2D>());
        Assert.False(segments[2].GetComponent<Rigidbody2D>().fixedAngle);
    }

    [Fact]
    public void TinyBombDestroysTheReefAndItselfAndCountsAShotObstacle()
    {
        Release();
        Still();
        // One shot at a reef at 0: after 0.4 s the reef and the tiny bomb are both gone and one
        // shot obstacle is counted.
        GameObject reef = Spawn(s.Emmiter.GameObjects2[0], 0);
        At("shoot");
        s.Run(0.4f);
        Assert.False(reef);
        Assert.Null(GameObject.FindGameObjectWithTag("TinyBomb"));
        Assert.Equal(1, Game.OBSTACLESSHOT);
    }

    /// <summary>
    /// Sets up a submarine fight: the hero is protected, the meter is stopped at 0 so the submarine
    /// keeps the tuning it has below METER 210, and the prefab is spawned at 15. The returned child
    /// 0 carries Submarine, Seeker and the type's own script.
    /// </summary>
    GameObject Submarine(int type)
    {
        Release();
        Still();
        s.Bomba.TempProtected = true;
        s.Bomba.IsUnlimeted = true;
        UIManager.meterCounter = false;
        Game.METER = 0;
        return Spawn(s.Emmiter.Submarines[type], 15).transform.GetChild(0).gameObject;
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void SubmarineLosesHealthPerTinyBombWrecksAtZeroThenLeaves(int type)
    {
        GameObject sub = Submarine(type);
        s.Run(1.5f);
        At("shoot");
        s.Run(1.5f);
        // One tiny bomb takes the health bar to 6/7, so seven hits wreck it; Geno's bar is child 1
        // because its child 0 is the cone.
        Assert.Equal(6f / 7, sub.transform.GetChild(type == 2 ? 1 : 0).GetComponent<Image>().fillAmount, 4);
        // Six more hits bring health to zero.
        for (int i = 0; i < 6; i++)
        {
            At("shoot");
            s.Run(0.1f);
        }
        s.Run(1.5f);
        // 1.5 s after the wreck the submarine is still there with ammo and its last child active,
        // and only Ewais counts toward achievement 5.
        Assert.True(sub.GetComponent<Submarine>() && !sub.GetComponent<Submarine>().finishedAmmo);
        Assert.True(sub.transform.GetChild(sub.transform.childCount - 1).gameObject.activeSelf);
        Assert.Equal(type == 0 ? 1 : 0, Achievement(5).Progress);
        // Five seconds later finishedAmmo is set, it drifts right at 0.2 and its Seeker is
        // removed; two seconds after that it is destroyed.
        s.Run(5);
        Assert.True(sub.GetComponent<Submarine>().finishedAmmo);
        Assert.Equal(0.2f, sub.GetComponent<Rigidbody2D>().velocity.x, 4);
        Assert.Null(sub.GetComponent<Seeker>());
        s.Run(2);
        Assert.False(sub);
    }

    [Fact]
    public void EwaisMovesInFollowsTheHeroHeightAndFiresOnItsTimer()
    {
        GameObject sub = Submarine(0);
        s.Hero.transform.position = new Vector3(-5, 2);
        // After 2.5 s it has moved in from 15 to about x 4 without firing; by 4 s it has matched
        // the hero's y of 2 and fired one bullet leftwards.
        s.Run(2.5f);
        Assert.Equal(4, sub.transform.position.x, 1);
        Assert.DoesNotContain(Game.Obstacles, o => o.name == "Bullet(Clone)");
        s.Run(1.5f);
        Assert.Equal(2, sub.transform.position.y, 2);
        GameObject bullet = Game.Obstacles.Single(o => o.name == "Bullet(Clone)");
        Assert.True(bullet.GetComponent<Rigidbody2D>().velocity.x < 0);
        // At METER 210 its reload time and rate of fire become 2.99 and 0.95.
        Game.METER = 210;
        s.Run(0.2f);
        Assert.Equal((2.99f, 0.95f), (sub.GetComponent<Ewais>().ReloadTime, sub.GetComponent<Ewais>().RateOfFire));
        // With protection off, a submarine spawned at -5 kills the hero within 0.1 s.
        s.Bomba.TempProtected = false;
        Spawn(s.Emmiter.Submarines[0], -5);
        s.Run(0.1f);
        Assert.True(Game.BombaDied);
    }

    [Fact]
    public void BabayaFiresVolleysOnThreeLanes()
    {
        GameObject sub = Submarine(1);
        s.Run(8);
        // Over 8 s every bullet leaves at -2.5, 0 or 2.5 from the submarine's height, to one
        // decimal.
        float[] lanes = Game.Obstacles.Where(o => o.name == "Bullet(Clone)").Select(o => o.transform.position.y - sub.transform.position.y).ToArray();
        Assert.NotEmpty(lanes);
        Assert.All(lanes, y => Assert.Contains(System.Math.Round(y, 1), new[] { -2.5, 0, 2.5 }));
    }

    [Fact]
    public void GenoConeSweepsAndFiresAimedBulletsOnlyWhileItPointsAtTheHero()
    {
        GameObject sub = Submarine(2), cone = sub.transform.GetChild(0).gameObject;
        // With speed 0 the Seeker holds the submarine in place, so only the cone moves.
        sub.GetComponent<Seeker>().speed = 0;
        s.Hero.transform.position = new Vector3(-5, 1.5f);
        int fired = 0;
        // 600 steps of 0.02 s cover 12 s; every step that adds a bullet must find the cone's raw z
        // angle between -12 and -1, which relies on the stub keeping negative Euler angles.
        for (int frame = 0; frame < 600; frame++)
        {
            s.Run(0.02f);
            int bullets = Game.Obstacles.Count(o => o.name == "Bullet(Clone)");
            if (bullets > fired) Assert.InRange(cone.transform.rotation.eulerAngles.z, -12, -1);
            fired = bullets;
        }
        // Five to nine shots in 12 s, the last aimed left and up.
        Assert.InRange(fired, 5, 9);
        Vector2 aim = Game.Obstacles.Last(o => o.name == "Bullet(Clone)").GetComponent<Rigidbody2D>().velocity;
        Assert.True(aim.x < 0 && aim.y > 0);
        // From METER 200 the cone's z follows 20 sin(2.1 t), with t being Time.time less one
        // deltaTime.
        Game.METER = 200;
        s.Run(0.2f);
        Assert.Equal(20 * System.Math.Sin(2.1f * (Time.time - Time.deltaTime)), cone.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void MoversScrollLeftNotWhileTimeIsScaledAndPowerUpsBob()
    {
        Release();
        GameObject barrel = Spawn(s.Emmiter.GameObjects[1], 10, 5), magnet = Spawn(s.Emmiter.powerUps[0], 10, -20);
        s.Run(1);
        // In one second the barrel goes from 10 to about 4 and the magnet to about 0, while the
        // magnet's y bobs within 3 of -20.
        Assert.Equal(4, barrel.transform.position.x, 1);
        Assert.InRange(magnet.transform.position.x, -0.5f, 0.5f);
        Assert.NotEqual(-20, magnet.transform.position.y);
        Assert.InRange(magnet.transform.position.y, -23, -17);
        // At half time scale the barrel stays at 4 over the next half second.
        Time.timeScale = 0.5f;
        s.Run(0.5f);
        Assert.Equal(4, barrel.transform.position.x, 1);
    }

    [Fact]
    public void SignInLandsItsAnswerInShowAndHudShowsHeatAndFrameRate()
    {
        // Show is set before the release so the check can see the sign-in answer write false into
        // it; after a shot and 1.1 s the HUD reads heat 0.2 and a frame rate of 50 or 51.
        UIManager.Show = true;
        Release();
        Assert.False(UIManager.Show);
        At("shoot");
        s.Run(1.1f);
        Assert.Equal("0.2", s.Heat.text);
        Assert.Matches("fbs = 5[01]", GameObject.Find("FrameRate").GetComponent<Text>().text);
    }
}

/// <summary>Jobs 12, 14, 21 and 25-27: scripts the main scene does not hold, each in a small scene.</summary>
public class SmallSceneTests : SceneTest
{
    /// <summary>
    /// With false, these facts do not use s; each makes its own objects.
    /// </summary>
    public SmallSceneTests() : base(false) { }

    [Fact]
    public void CameraFollowAndTweenFollowTheHeroHeightInTheirRange()
    {
        new GameObject("Game").AddComponent<Game>();
        var hero = new GameObject("Bomba") { tag = "Bomba" };
        // Bomba is disabled so nothing but the test moves the hero.
        hero.AddComponent<Bomba>().enabled = false;
        hero.transform.position = new Vector3(-5, 6);
        var follow = new GameObject("Follow").AddComponent<CameraFollowBomba>();
        var tween = new GameObject("Tween").AddComponent<TweenMshSh8aaaaaaaaal>();
        Engine.Play();
        // After 3 s both followers sit at the hero's y of 6; with the hero at 20 the tween stays
        // at 6, out of its range, while the follower is not checked there.
        Engine.Run(3);
        Assert.Equal(6, follow.transform.position.y, 2);
        Assert.Equal(6, tween.transform.position.y, 2);
        hero.transform.position = new Vector3(-5, 20);
        Engine.Run(1);
        Assert.Equal(6, tween.transform.position.y, 2);
    }

    [Fact]
    public void SecondEmitterSendsASubmarineThreeSecondsAfterItsThirdGroup()
    {
        var slice = Engine.Prefab(new GameObject("Slice"));
        var sub = Engine.Prefab(new GameObject("Sub"));
        sub.AddComponent<Submarine>();
        var emitter = new GameObject("Emitter").AddComponent<SyribexEmmiter>();
        emitter.GameObjects = new[] { slice };
        emitter.Submarines = new[] { sub };
        Engine.Play();
        var times = new List<float>();
        // Steps one frame at a time, up to 200 s, logging the time each new Slice clone appears.
        while (!emitter.submarine && Time.time < 200)
        {
            Engine.Frame();
            if (Engine.LiveObjects().Count(g => g.name == "Slice(Clone)") > times.Count) times.Add(Time.time);
        }
        // Exactly two gaps over 5 s split the slices into three groups, and the submarine comes 3
        // s after the last slice.
        Assert.Equal(2, times.Zip(times.Skip(1), (a, b) => b - a).Count(gap => gap > 5));
        Assert.Equal(3, Time.time - times.Last(), 1);
        Engine.Run(20);
        // For 20 s after that no slice is added and none is removed.
        Assert.Equal(times.Count, Engine.LiveObjects().Count(g => g.name == "Slice(Clone)"));
    }

    [Fact]
    public void DokDokSteersItsSeekerToTheHeroHeightAtEight()
    {
        var hero = new GameObject("Hero");
        hero.transform.position = new Vector3(0, 2);
        var dok = new GameObject("DokDok");
        dok.AddComponent<Seeker>();
        dok.AddComponent<DokDok>().Bomba = hero;
        Engine.Play();
        // Four seconds bring the seeker to x 8 at the hero's y of 2.
        Engine.Run(4);
        Assert.Equal((8f, 2f), (dok.transform.position.x, dok.transform.position.y));
    }

    [Fact]
    public void FloatingObjectBobsOnASineAndRenewsItsTorqueEveryTenSeconds()
    {
        var body = new GameObject("Float").AddComponent<Rigidbody>();
        body.gameObject.AddComponent<floating_object_js>();
        Engine.Play();
        Engine.Run(1);
        // After 1 s the vertical velocity is sin(2) to one decimal, and a torque has turned the
        // body.
        Assert.Equal(System.Math.Sin(2), body.velocity.y, 1);
        Vector3 spin = body.spin;
        Assert.NotEqual(Quaternion.identity.eulerAngles, body.transform.rotation.eulerAngles);
        Engine.Run(10);
        // Ten seconds later the spin has doubled in size.
        Assert.Equal(2 * spin.magnitude, body.spin.magnitude, 3);
    }

    [Fact]
    public void ClickDropsABrickOfRandomWidthWithMassByAreaGoneAfterAMoment()
    {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var brick = Engine.Prefab(new GameObject("Brick"));
        brick.AddComponent<Rigidbody2D>();
        new GameObject("Spawner").AddComponent<Clickspawn>().Brick = brick;
        Engine.Play();
        Input.SetKey(KeyCode.Mouse0, true);
        // One frame with Mouse0 held drops one Brick clone 0.4 to 0.8 wide whose mass is 5 times
        // width times height; it is destroyed within 1.5 s.
        Engine.Frame();
        GameObject dropped = GameObject.Find("Brick(Clone)");
        Vector3 size = dropped.transform.localScale;
        Assert.InRange(size.x, 0.4f, 0.8f);
        Assert.Equal(size.x * size.y * 5, dropped.GetComponent<Rigidbody2D>().mass, 4);
        Engine.Run(1.5f);
        Assert.False(dropped);
    }

    [Fact]
    public void SpaceSpawnsATinyBombUnderTheObjectMovingRight()
    {
        var tiny = Engine.Prefab(new GameObject("Tiny"));
        tiny.AddComponent<Rigidbody2D>().gravityScale = 0;
        var spawner = new GameObject("Spawner");
        spawner.AddComponent<BomboScript>().tinyBomb = tiny;
        Engine.Play();
        Input.SetKey(KeyCode.Space, true);
        Engine.Frame();
        // The tiny bomb becomes the spawner's first child and moves right at 1.
        Assert.Equal(1, spawner.transform.GetChild(0).GetComponent<Rigidbody2D>().velocity.x);
    }
}
