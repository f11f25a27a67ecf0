using System;
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch: an empty engine, cleared PlayerPrefs and the static flags
/// no script resets; then the main scene as the start builds it. No script may throw.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected MainScene s;
    protected Rigidbody2D body;

    protected SceneTest(bool main = true)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        UIManager.meterCounter = UIManager.TutorialWork = UIManager.Show = false;
        WaterSurface.ABOVE_WATER = false;
        AspectUtility.DefaultSize = 4;
        AudioSource.played.Clear();
        Social.reports.Clear();
        if (!main) return;
        s = MainScene.Build();
        body = s.Hero.GetComponent<Rigidbody2D>();
    }

    public void Dispose() => Assert.Empty(Engine.Errors.ConvertAll(e => e.ToString()));

    /// <summary>Schedules an input of the start's script at this frame.</summary>
    protected void At(string what, float seconds = 0) =>
        s.Schedule(what + "@" + Time.time.ToString(CultureInfo.InvariantCulture) + (seconds > 0 ? "-" + (Time.time + seconds).ToString(CultureInfo.InvariantCulture) : ""));

    /// <summary>Starts the scene and swipes across the chain.</summary>
    protected void Release()
    {
        Engine.Play();
        At("swipe");
        s.Run(0.1f);
    }

    /// <summary>Holds the hero still: no gravity, buoyancy, drag or speed.</summary>
    protected void Still()
    {
        body.gravityScale = 0;
        s.Hero.GetComponent<Float>().Strength = 0;
        s.Bomba.Drag = 0;
        body.velocity = Vector2.zero;
    }

    protected GameObject Spawn(GameObject prefab, float x) => Spawn(prefab, x, body.position.y);
    protected static GameObject Spawn(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector2(x, y), Quaternion.identity);
    protected static BombaAchievemnet Achievement(int i) => AchivementsManager.achievements[i];
}
