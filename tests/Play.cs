using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh device for each test: an empty save folder, the screen captured, the game launched.</summary>
public abstract class Play
{
    readonly StringWriter screen = new StringWriter();
    readonly string folder = Directory.CreateTempSubdirectory("tanks").FullName;

    protected Play()
    {
        Application.persistentDataPath = folder;
        Host.Out = screen;
        UnityEngine.Random.seed = 7;
    }

    protected void Launch() => Player.Start();

    /// <summary>A save written by the game's own code before launching, as an earlier session would leave it.</summary>
    protected void LaunchWith(Action<dataForSave> setup)
    {
        dataForSave data = new dataForSave { lives = new[] { 0, -1, 0, 0 }, currentLevel = 1, soundOn = true, musicOn = true, notFirstRun = true, tutorialCompleted = true };
        setup(data);
        saveLoad.Save(data);
        Launch();
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) Player.Command(line);
    }

    protected string Screen => screen.ToString();

    protected void Shows(string line) => Assert.Contains(line, Screen.Split(Environment.NewLine));

    protected static T One<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    protected static T[] All<T>() where T : Component => (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));

    protected static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>From the main menu into a round with the chosen vehicle (1 jeep, 2 Bradley, 3 Pyro).</summary>
    protected void StartRound(int vehicle = 1)
    {
        Do("tap tch_startgame", "wait 1");
        for (int i = 1; i < vehicle; i++) Do("tap sv_arrow_right", "wait 0.5");
        Do("tap sv_play_button", "wait 3");
    }

    /// <summary>Runs the game until the condition holds, at most the given seconds of game time.</summary>
    protected static void RunUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Host.FrameTime && !condition(); i++) Host.Frame();
        Assert.True(condition(), "not reached in " + seconds + " s");
    }

    /// <summary>Touches the screen point of an object, as the player's tap does, and lets go a frame later.</summary>
    protected static void Tap(GameObject target)
    {
        Host.Press(Camera.main.WorldToScreenPoint(target.transform.position));
        Host.Frame();
        Host.Release();
        Host.Frame();
    }

    /// <summary>Keeps firing at the object, following it, until the condition holds.</summary>
    protected static void FireAt(GameObject target, Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Host.FrameTime && !condition(); i++)
        {
            if (target != null) Host.Press(Camera.main.WorldToScreenPoint(target.transform.position));
            Host.Frame();
        }
        Host.Release();
        Host.Frame();
        Assert.True(condition(), "not reached in " + seconds + " s");
    }

    protected static GameObject Spawn(GameObject prefab, float x, float y) =>
        (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, -0.11f), Quaternion.Euler(0, 0, 0));

    protected static GameObject EnemyBullet => PrefabManager.Instance.soldier.GetComponent<soldier_behavior>().weapon;

    protected static void NoErrors() => Assert.Empty(Host.Errors.Select(e => e.ToString()));
}
