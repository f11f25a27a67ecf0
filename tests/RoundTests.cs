/*
 * Drives the main scene through whole rounds: each fact seeds PlayerPrefs, starts the engine,
 * advances simulated time with s.Run or single Engine.Frame calls, and asserts on the static Game
 * fields, PlayerPrefs and the Social.reports log. That static state outlives a scene, so
 * Engine.Reset followed by MainScene.Build acts as a fresh launch that still reads what the
 * earlier run saved. Touches are fed by assigning Input.touches before each frame, so a swipe is a
 * Began frame followed by a Moved frame.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 7-11: round and meter, death and saving, achievements, missions, the release.</summary>
public class RoundTests : SceneTest
{
    [Fact]
    public void RoundLoadsTheSavesAndCountsFiveMetersASecondOnlyWhilePlaying()
    {
        PlayerPrefs.SetInt("HighScore", 50);
        PlayerPrefs.SetInt("allCoins", 7);
        Engine.Play();
        s.Run(1);
        // bst and AlCns come straight from the HighScore and allCoins keys, GEMS is 0 because no
        // Gems key was set, and the loaded best is reported to the leaderboard.
        Assert.Equal((50, 7, 0), (Game.bst, Game.AlCns, Game.GEMS));
        Assert.Contains("score 50 on YOUR_LEADERBOARD_ID", Social.reports);
        // Nothing is counted before the swipe, even after a second of play.
        Assert.Equal(0, Game.METER);
        At("swipe");
        s.Run(2);
        // Two seconds at five meters a second gives 10; the range also admits 9 so the fact does
        // not depend on where the count's ticks fall.
        Assert.InRange(Game.METER, 9, 10);
        // The meter read here must hold through two seconds paused in two ways: first the tutorial
        // flag, then a death.
        UIManager.TutorialWork = true;
        int meter = Game.METER;
        s.Run(1);
        UIManager.TutorialWork = false;
        Game.BombaDied = true;
        s.Run(1);
        Assert.Equal(meter, Game.METER);
    }

    [Fact]
    public void DeathRunsItsHandlingOnceAndSavesAHigherDistanceAsTheBest()
    {
        PlayerPrefs.SetInt("HighScore", 50);
        PlayerPrefs.SetInt("allCoins", 10);
        Release();
        At("shoot");
        s.Run(0.1f);
        // Upgrade state, unlimited mode and coins are set just before the death so the checks
        // below can show the death puts them back to their defaults.
        s.Bomba.BombaUpgradeMachine1.setBombaUpgradeState(new BombaUpgrade3(null));
        s.Bomba.Unlimited();
        Game.COINS = 3;
        Game.METER = 100;
        Game.BombaDied = true;
        s.Run(1);
        // 100 beats the stored 50, so it becomes both bst and the saved HighScore and is reported.
        Assert.Equal((100, 100), (Game.bst, PlayerPrefs.GetInt("HighScore")));
        Assert.Contains("score 100 on YOUR_LEADERBOARD_ID", Social.reports);
        // The run's 3 coins are added to the 10 stored: 13.
        Assert.Equal(13, PlayerPrefs.GetInt("allCoins"));
        // The break achievement counts this death once.
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_BREAK"));
        Assert.Equal((0, 0f), (s.Bomba.HitCounter, Bomba.heatingRatio));
        Assert.Equal(s.Bomba.BombSprite, s.Bomba.BombRend.sprite);
        Assert.IsType<BombaDefault>(s.Bomba.CurrentUpgradeState);
        Assert.IsType<NoPowerUp>(s.Bomba.CurrentPowerUp);
        // The run's distance stays in METER after the death.
        Assert.Equal(100, Game.METER);
        // A stored best of 500 must survive SaveHighScore while bst is only 100.
        PlayerPrefs.SetInt("HighScore", 500);
        Game.SaveHighScore();
        Assert.Equal(500, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void AchievementLoadsItsProgressAndPaysOnceWhenItCrossesItsGoal()
    {
        PlayerPrefs.SetInt("ACHIEVEMENT_ID_BRAVE_HEART", 19);
        PlayerPrefs.SetInt("Gems", 5);
        Engine.Play();
        // After one step the ProgressText label reads 0/1.
        s.Run(0.02f);
        Assert.Equal("0/1", GameObject.Find("ProgressText").GetComponent<Text>().text);
        At("swipe");
        s.Run(0.1f);
        // Stored progress 19 plus the swipe crosses the goal, so the popup names Brave Heart with
        // its prize, Gems rise from 5 to 35 and 100 % is reported.
        Assert.Equal(("Brave Heart", "20"), (s.AchievementUI.Name.text, s.AchievementUI.Prize.text));
        Assert.Equal(35, PlayerPrefs.GetInt("Gems"));
        Assert.Contains("ACHIEVEMENT_ID_BRAVE_HEART at 100 %", Social.reports);
        // A fresh launch reloads the progress; Gems stay at 35 through it and through the further
        // increments below, so the achievement does not pay a second time.
        Engine.Reset();
        s = MainScene.Build();
        Release();
        Assert.Equal(35, PlayerPrefs.GetInt("Gems"));
        AchivementsManager.instance.IncrementProgress(1, 14);
        Assert.Equal(35, Game.GEMS);
        AchivementsManager.instance.IncrementProgress(3, 2);
        // SaveProgress writes each achievement's progress under its own key, which is read back
        // here.
        AchivementsManager.instance.SaveProgress();
        Assert.Equal((1, 20, 3), (PlayerPrefs.GetInt("ACHIEVEMENT_ID_BREAK"), PlayerPrefs.GetInt("ACHIEVEMENT_ID_BRAVE_HEART"), PlayerPrefs.GetInt("ACHIEVEMENT_ID_HELLBOY")));
    }

    [Fact]
    public async Task FirstRunDoesNotHangAndEachActiveMissionHasAGoal()
    {
        // Play runs on a worker task and races a five-second delay, so a hang fails the fact
        // instead of blocking the test run.
        Task play = Task.Run(Engine.Play);
        Assert.Same(play, await Task.WhenAny(play, Task.Delay(5000)));
        // The product is positive only when both factors are non-zero with the same sign.
        Assert.All(s.Missions.ActiveMissions, m => Assert.True(m.Goal * m.Order > 0));
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // All nine missions are stored with Order 0, which would make every product 0; the second
        // play must still finish and give each active mission a non-zero goal and order.
        for (int i = 1; i <= 9; i++)
        {
            PlayerPrefs.SetInt(i + "Order", 0);
            PlayerPrefs.SetInt(i + "Goal", 10);
        }
        s = MainScene.Build();
        play = Task.Run(Engine.Play);
        Assert.Same(play, await Task.WhenAny(play, Task.Delay(5000)));
        Assert.All(s.Missions.ActiveMissions, m => Assert.True(m.Active && m.Goal * m.Order > 0));
    }

    [Fact]
    public void MissionsSeedFromTheFileTakeTheRunsProgressAndSaveDoneUnderTheirOwnNumber()
    {
        Engine.Play();
        s.Run(0.02f);
        // With nothing saved, the first three missions come in this order.
        Assert.Equal(new[] { "Collect 10 coins", "Travel 300 meters In One Run", "Shoot 3 obstacles" }, s.Missions.ActiveMissions.Select(m => m.Discription));
        Game.COINS = 10;
        Game.METER = 7;
        Game.OBSTACLESSHOT = 2;
        s.Run(0.02f);
        // Each mission's Current follows its own counter: coins, meters, shots.
        Assert.Equal(new[] { 10, 7, 2 }, s.Missions.ActiveMissions.Select(m => m.Current));
        Assert.True(s.Missions.ActiveMissions[0].Done);
        // The coin mission is saved as done under 2Done while 1Done stays false, so the key
        // follows the mission's number, not its slot.
        Assert.Equal(("true", "false"), (PlayerPrefs.GetString("2Done"), PlayerPrefs.GetString("1Done")));
        // On the next launch the done coin mission keeps 10, the distance mission starts again at
        // 0 because it counts one run, and the shot mission adds this run's 1 to the 2 carried
        // over for 3.
        Engine.Reset();
        s = MainScene.Build();
        Engine.Play();
        Game.OBSTACLESSHOT = 1;
        s.Run(0.02f);
        Assert.True(s.Missions.ActiveMissions[0].Done);
        Assert.Equal(new[] { 10, 0, 3 }, s.Missions.ActiveMissions.Select(m => m.Current));
    }

    [Fact]
    public void SwayingHeroIsFlungBySwipesAndFreedWhenOneCrossesTheChain()
    {
        Engine.Play();
        Vector2 start = body.position;
        // The hero sways on its own before any input.
        s.Run(0.46f);
        Assert.NotEqual(start, body.position);
        // This swipe goes down from y 1000 to 50 and sets the vertical velocity to exactly -5.
        Input.touches = new[] { new Touch { position = new Vector2(1000, 1000), phase = TouchPhase.Began } };
        Engine.Frame();
        Input.touches = new[] { new Touch { position = new Vector2(1000, 50), phase = TouchPhase.Moved } };
        Engine.Frame();
        Assert.Equal(-5, body.velocity.y);
        // A sideways swipe at y 810 flings the hero right faster than 5 while Bomba stays
        // disabled.
        Input.touches = new[] { new Touch { position = new Vector2(1000, 810), phase = TouchPhase.Began } };
        Engine.Frame();
        Input.touches = new[] { new Touch { position = new Vector2(1300, 810), phase = TouchPhase.Moved } };
        Engine.Frame();
        Assert.True(body.velocity.x > 5);
        Assert.False(s.Bomba.enabled);
        Object.Instantiate(s.Link, s.Link.transform.position + new Vector3(0.5f, 0), Quaternion.identity).transform.GetChild(0).GetComponent<HingeJoint2D>().connectedBody = null;
        // METER is set to 7 so the check below shows the release resets it to 0.
        Game.METER = 7;
        At("swipe");
        s.Run(0.04f);
        Assert.True(s.Bomba.enabled && UIManager.meterCounter && s.Camera.GetComponent<FollowY>().enabled);
        // Achievements 0 and 14 each gain one, the hero loses MoveX and the link's first hinge is
        // switched off.
        Assert.Equal((1, 1, 0), (Achievement(0).Progress, Achievement(14).Progress, Game.METER));
        Assert.Null(s.Hero.GetComponent<MoveX>());
        Assert.False(s.Link.transform.GetChild(0).GetComponent<HingeJoint2D>().enabled);
        // The scenery swap lands one step after the release.
        s.Run(0.02f);
        Assert.True(s.Emitter.activeSelf && s.Parallax.activeSelf && !s.Background.activeSelf);
        s.Run(1);
        // A second later the camera's orthographic size is above 6.
        Assert.True(Camera.main.orthographicSize > 6);
    }
}
