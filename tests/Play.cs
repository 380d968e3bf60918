using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from no saved data, plays through the host's real scenes and leaves no scene
// and no saved data behind.
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    protected static T Get<T>(string name) => Host.Named(name).GetComponent<T>();
    protected static GameObject Find(string name) => Host.Named(name);
    protected static void Destroy(UnityEngine.Object o) => UnityEngine.Object.Destroy(o);
    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
    protected static PlayerController Pc => PlayerController.Instance;
    protected static Player Me => PlayerController.Instance.player;
    protected static WeaponController Wc => PlayerController.Instance.wc;

    // The game scene with the shop open, and the given money.
    protected static void Game(int money = 0)
    {
        Host.Start(1);
        Pc.money = money;
    }

    // Closes the shop as its button does, then starts play past the tutor.
    protected static void CloseShop()
    {
        Do("click Shop CloseShop", "click GameController CloseShop", "click GameController SetPause true");
    }

    // What the weapons do to each alligator that comes, for the given seconds.
    protected static void KillAlligators(int seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            foreach (AlligatorBot a in All<AlligatorBot>()) a.GetHit(1000);
            Do("wait 1");
        }
    }

    protected static int Ads(string text) => text.Split('\n').Count(l => l.StartsWith("Ad shown"));
}
