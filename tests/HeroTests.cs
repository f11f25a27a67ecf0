/*
 * Each test drives the hero through the scripted scene inputs and the fixed 0.02 s step, then
 * checks the numbers the hero scripts leave behind: vertical speed after a push, heat ratio, hit
 * counter, flags, achievement progress and height. Most tests first call Release to start play and
 * Still to remove gravity, buoyancy and drag, so only the effect under test changes the body.
 * Obstacles and pickups are spawned at x -5 on the hero's own height so they meet it within a
 * frame or two.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1-6: dive, shoot and heat, tiers, obstacle hits, power-ups, floating and depth.</summary>
public class HeroTests : SceneTest
{
    /// <summary>
    /// Clears the speed first so the returned value is the push alone; running 0.1 s past the input
    /// lets it end and settle.
    /// </summary>
    float Push(string what, float seconds = 0)
    {
        body.velocity = Vector2.zero;
        At(what, seconds);
        s.Run(seconds + 0.1f);
        return body.velocity.y;
    }

    [Fact]
    public void TapAndHoldPushDownByTheHeroWeightWeakerAboveElevenAndFlipSwapsHalves()
    {
        Release();
        Still();
        // One frame of gravity, 9.81 * 0.02 = 0.1962, is the unit the expected speeds are measured
        // in; a tap should give -15 * 0.1962 = -2.943.
        float g = 9.81f * Time.fixedDeltaTime;
        Assert.Equal(-15 * g, Push("tap"), 3);
        // A 0.1 s hold is five frames, each adding 6 units: -(15 + 30) * 0.1962 = -8.829.
        Assert.Equal(-(15 + 6 * 5) * g, Push("hold", 0.1f), 3);
        Assert.Equal(-15 * g, Push("touchL"), 3);
        // With flipped controls the left half no longer dives and the right half does.
        s.Bomba.flipControls = true;
        Assert.Equal(0, Push("touchL"), 3);
        Assert.Equal(-15 * g, Push("touchR"), 3);
        // At y 12 the push weakens: tap -6 units, hold -(6 + 3 * 5).
        s.Hero.transform.position = new Vector3(-5, 12);
        Assert.Equal(-6 * g, Push("tap"), 3);
        Assert.Equal(-(6 + 3 * 5) * g, Push("hold", 0.1f), 3);
    }

    [Fact]
    public void ShotFliesRightWithSoundAndAnimationAndHeatCoolsAfterCoolDown()
    {
        Release();
        At("shoot");
        s.Run(0.1f);
        GameObject bomb = GameObject.FindGameObjectWithTag("TinyBomb");
        Assert.Equal("TinyBomb0(Clone)", bomb.name);
        Assert.True(bomb.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Equal("shoot", AudioSource.played.Single().name);
        Assert.Contains("shoot", s.Hero.GetComponent<Animator>().triggers);
        // One shot raises heat by 0.2, and the red overlay's alpha mirrors the heat.
        Assert.Equal(0.2f, Bomba.heatingRatio, 4);
        Assert.Equal(0.2f, s.Bomba.Red.GetComponent<SpriteRenderer>().color.a, 4);
        s.Run(5);
        Assert.Equal(0, Bomba.heatingRatio);
    }

    [Fact]
    public void RightHalfTouchesShootAndHeatOverOneKillsAndCountsHellboy()
    {
        Release();
        // Five right-half touches reach exactly 1.0 heat without dying; the sixth passes 1.0 and
        // should kill.
        for (int i = 0; i < 5; i++)
        {
            At("touchR");
            s.Run(0.1f);
        }
        Assert.False(Game.BombaDied);
        At("touchR");
        s.Run(0.1f);
        Assert.True(Game.BombaDiedFe3lan);
        Assert.Equal(1, Achievement(2).Progress);
        s.Run(5);
        // After 5 s both the hit counter and the heat are back to zero.
        Assert.Equal((0, 0f), (s.Bomba.HitCounter, Bomba.heatingRatio));
    }

    [Fact]
    public void HeroTakesItsTierFromGameAndShootsAndDivesThroughIt()
    {
        Engine.Play();
        // Tier 2 should shoot TinyBomb2 and heat by 1/12 ≈ 0.0833 a shot.
        Game.bombaState = new BombaUpgrade2(null);
        At("swipe");
        s.Run(0.1f);
        At("shoot");
        s.Run(0.1f);
        Assert.Equal("TinyBomb2(Clone)", GameObject.FindGameObjectWithTag("TinyBomb").name);
        Assert.Equal(1f / 12, Bomba.heatingRatio, 4);
        s.Run(2);
        Assert.Equal(0, Bomba.heatingRatio);
        Still();
        // One 0.02 s step of dive(-50) should leave -50 * 0.02 = -1.
        s.Bomba.CurrentUpgradeState.dive(s.Hero, -50);
        s.Run(0.02f);
        Assert.Equal(-50 * Time.fixedDeltaTime, body.velocity.y, 4);
    }

    [Fact]
    public void ObstaclesKillUnlessTempProtectedAndLeavingStarsCounts()
    {
        Release();
        Still();
        s.Bomba.TempProtected = true;
        Spawn(s.Emmiter.GameObjects1[0], -5);
        s.Run(0.1f);
        Assert.False(Game.BombaDied);
        // This one is spawned at x -4 and left to pass the hero, which counts achievement 15.
        Spawn(s.Emmiter.GameObjects1[1], -4);
        s.Run(1);
        Assert.Equal(1, Achievement(15).Progress);
        s.Bomba.TempProtected = false;
        Spawn(s.Emmiter.GameObjects[1], -5);
        s.Run(0.1f);
        Assert.True(Game.BombaDied);
    }

    [Fact]
    public void ShieldAbsorbsAHitAndCreditsTheMetersSinceItWasTaken()
    {
        Release();
        Still();
        // The meter when the shield is taken (10) is subtracted at the hit (30): 20 credited, with
        // one meter of slack.
        Game.METER = 10;
        Spawn(s.Emmiter.powerUps[1], -5);
        s.Run(0.1f);
        Assert.True(s.Bomba.isProtected);
        GameObject shield = s.Hero.transform.GetChild(1).gameObject;
        Assert.Equal(s.Hero.transform.position, shield.transform.position);
        Assert.Equal(10, SheildObject.ShieldMeter);
        Game.METER = 30;
        GameObject wing = Spawn(s.Emmiter.GameObjects1[0], -5);
        s.Run(0.1f);
        Assert.False(Game.BombaDied);
        // Both the shield child and the obstacle should be destroyed by the absorbed hit.
        Assert.False(shield || wing);
        Assert.InRange(Achievement(7).Progress, 20, 21);
        Assert.False(s.Bomba.isProtected || s.Bomba.hasPowerUp);
    }

    [Fact]
    public void LeaveOverheatsByHalfAndTheHitsStandForTheRaisedHeat()
    {
        Release();
        Still();
        At("shoot");
        s.Run(0.1f);
        At("shoot");
        s.Run(0.1f);
        // Two shots give 0.4 heat; this obstacle should add 0.5, making 0.9 and four hits, still
        // short of death on the next shot.
        Spawn(s.Emmiter.GameObjects2[1], -5);
        s.Run(0.1f);
        Assert.Equal(0.9f, Bomba.heatingRatio, 4);
        Assert.Equal(4, s.Bomba.HitCounter);
        At("shoot");
        s.Run(0.1f);
        Assert.False(Game.BombaDied);
    }

    [Fact]
    public void PickupsGiveMagnetAndUnlimitedAndNoPowerUpClearsEveryFlag()
    {
        // Set before play to show that Release clears it while the image shows the magnet sprite.
        s.Bomba.isMagnet = true;
        Release();
        Assert.Equal("magnet", GameObject.Find("PowerUpImage").GetComponent<Image>().sprite.name);
        Assert.False(s.Bomba.isMagnet);
        Still();
        GameObject magnet = Spawn(s.Emmiter.powerUps[0], -5);
        s.Run(0.1f);
        Assert.True(s.Bomba.isMagnet && s.Bomba.hasPowerUp);
        Assert.False(magnet);
        Spawn(s.Emmiter.powerUps[2], -5);
        s.Run(0.1f);
        Assert.True(s.Bomba.IsUnlimeted);
        Assert.Equal(s.Bomba.UnlimitedBombSprite, s.Bomba.BombRend.sprite);
        At("shoot");
        s.Run(0.1f);
        // Unlimited shots leave the heat at zero.
        Assert.Equal(0, Bomba.heatingRatio);
        Assert.Equal(1, Achievement(9).Progress);
        s.Bomba.PowerUpStateMachine.defaultState();
        s.Bomba.CurrentPowerUp.PowerBehavior(s.Bomba);
        Assert.False(s.Bomba.isMagnet || s.Bomba.IsUnlimeted || s.Bomba.isProtected || s.Bomba.hasPowerUp);
    }

    [Fact]
    public void HeroLiesOnTheBottomFloatsUpToTheSurfaceSetFallsAboveItAndReadsItsDepthBand()
    {
        // The hero starts on the bottom and is protected so only floating and depth are checked.
        Release();
        s.Bomba.TempProtected = true;
        float y = body.position.y;
        s.Run(1);
        Assert.True(body.position.y > y && s.Bomba.bubble.activeSelf);
        At("hold", 8);
        s.Run(8);
        // An 8 s hold pins it at -9.5, where dust plays and the bubble hides.
        Assert.Equal(-9.5f, body.position.y, 3);
        Assert.True(s.Bomba.Dust.isPlaying && !s.Bomba.bubble.activeSelf);
        s.Run(15);
        Assert.False(s.Bomba.Dust.isPlaying);
        Assert.True(WaterSurface.ABOVE_WATER);
        At("hold", 0.5f);
        s.Run(0.5f);
        Assert.False(WaterSurface.ABOVE_WATER);
        body.velocity = Vector2.zero;
        // Placed at y 14 above the surface, it should fall with floating and bubble off.
        s.Hero.transform.position = new Vector3(-5, 14);
        s.Run(0.5f);
        Assert.False(s.Hero.GetComponent<Float>().DoFloat || s.Bomba.bubble.activeSelf);
        Assert.True(body.velocity.y < 0);
        State state = s.Hero.GetComponent<State>();
        // Band edges: 4.1 is surface, 4 down to -3.2 is middle, -3.3 is bottom.
        foreach (var (height, band) in new[] { (4.1f, BombaState.OnTheSurface), (4, BombaState.OnTheMiddle), (-3.2f, BombaState.OnTheMiddle), (-3.3f, BombaState.OnTheBottom) })
        {
            s.Hero.transform.position = new Vector3(-5, height);
            Assert.Equal(band, state.bombaState);
        }
        s.Hero.transform.position = new Vector3(-5, 4);
        s.Run(5);
        s.Bomba.TempProtected = false;
        // Dropped from y 8 at x 0, the obstacle should reach the unprotected hero within a second.
        Spawn(s.Emmiter.GameObjects[1], 0, 8);
        s.Run(1);
        Assert.True(Game.BombaDied);
    }
}
