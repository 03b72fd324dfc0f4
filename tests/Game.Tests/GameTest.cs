using System;
using System.IO;
using GameDataEditor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine world and a save file of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        PlayerPrefs.UseFile(prefsFile);
        Engine.Reset();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        if (File.Exists(prefsFile))
            File.Delete(prefsFile);
    }

    /// <summary>A new active object with the given components, optionally under a parent.</summary>
    protected static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>A component on a new inactive object, so fields can be wired before Awake; On() activates it.</summary>
    protected static T Off<T>(string name) where T : Component { var g = Make(name); g.SetActive(false); return g.AddComponent<T>(); }

    protected static T On<T>(T c) where T : Component { c.gameObject.SetActive(true); return c; }

    protected static float Sc(Component c) => c.transform.localScale.x;

    /// <summary>A UITween of the group n, optionally starting hidden.</summary>
    protected static UITween Tw(string n, bool hidden = false)
    {
        var t = Off<UITween>(n); t.tweenName = n; t.startHidden = hidden; return On(t);
    }

    /// <summary>The saved player record.</summary>
    protected static GDEUserDataData User => Main.Singleton().GetUserData();

    /// <summary>The game data record of the key.</summary>
    protected static T Rec<T>(string key) where T : IGDEData, new() { T d; Main.Singleton().GetGameDate().TryGetCustom(key, out d); return d; }

    /// <summary>A level scene: the player's car "UserCar" and the level rule.</summary>
    protected static RCCCarControllerV2 Level()
    {
        var car = Add<RCCCarControllerV2>("UserCar");
        car.tag = "Player";
        car.gameObject.AddComponent<Rigidbody>();
        Add<CarParkGameRule>("GameRule");
        return car;
    }
}
