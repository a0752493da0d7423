// Base of the tests: each test gets a fresh engine stand-in, its own save folder and the printed
// lines; the game is started through its real start.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string PrefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", PrefsDir);
        Engine.Reset();
        Engine.ThrowErrors = true;
        Engine.Out = Output;
        UnityEngine.Random.InitState(7);
        Singleton<AppLogger>.Destroy();
        Singleton<ReplayService>.Destroy();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(PrefsDir)) Directory.Delete(PrefsDir, true);
    }

    protected void StartGame()
    {
        GameMain.Start();
        Engine.Frames(5);
    }

    /// <summary>A second start of the program with the same save folder.</summary>
    protected void Restart()
    {
        Engine.Reset();
        Output.GetStringBuilder().Clear();
        StartGame();
    }

    protected static string Screen => Engine.Screen();
    protected string[] Printed => Output.ToString().Split('\n').Select(l => l.Trim()).ToArray();
    protected static GameData Account => GameApplication.Instance.CurrentAccount;
    protected static HeroActor Hero => HeroActor.ActiveHero;
    protected static GameCounter Game => GameCounter.CurrentGame;

    protected static void Click(string name) => Assert.True(Engine.Click(name), "no button " + name);
    protected static T Find<T>(string name) where T : Component => Engine.FindAll<T>().First(c => c.name == name);
}
