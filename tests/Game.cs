using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as Program does (PlayerPrefs in memory) and drives it with the
/// player's commands; scripts must throw nothing on the way.
/// </summary>
public abstract class Game : IDisposable
{
    protected readonly StringWriter printed = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected Game()
    {
        Console.SetOut(printed);
        Host.Start(null);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        GSSInAppPurchases.answerPaid = false;
        ConsoliAds.closedEarly = false;
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>Runs the commands; every name must be found.</summary>
    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Equal("", Host.Run(command));
    }

    protected static GameObject Find(string name)
    {
        return Engine.Find(name);
    }

    protected static T Find<T>(string name)
    {
        GameObject go = Engine.Find(name);
        Assert.True(go != null, name + " is not active");
        return go.GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }

    protected static int Coins { get { return PlayerPrefs.GetInt(GameConstants.totalCoins); } }

    /// <summary>Saved progress of a returning player: levels 1 to n unlocked, and the coins.</summary>
    protected static void Returning(int levels, int coins = 200)
    {
        PlayerPrefs.SetInt("isThisFirstTimePlay", 1);
        PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
        for (int i = 1; i <= levels; i++) PlayerPrefs.SetInt(GameConstants.levelNumber + i, 1);
    }

    /// <summary>From the menu: Play, the level, the loading screen.</summary>
    protected void ChooseLevel(int n)
    {
        Do("wait 0.1", "tap PlayButton", "wait 0.5", "tap Level" + n, "wait 11");
        Assert.NotNull(Find("GameManager"));
    }

    /// <summary>Choose the level and tap Play on its target screen; customers, when given, replaces the level's count.</summary>
    protected void PlayLevel(int n, int customers = 0)
    {
        ChooseLevel(n);
        if (customers > 0) Level.totalCustomers = customers;
        Do("wait 1", "tap PlayButton", "wait 1");
    }

    protected static GameManager Level { get { return Find<GameManager>("GameManager"); } }

    /// <summary>Waits up to the limit, one second at a time, for the condition.</summary>
    protected void WaitFor(Func<bool> condition, float limit)
    {
        for (float t = 0; t < limit && !condition(); t++) Do("wait 1");
        Assert.True(condition(), "not reached in " + limit + " s");
    }
}
