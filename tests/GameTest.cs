using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in engine is global: each test launches the game from the host's scenes, one at a time,
// with its own PlayerPrefs folder, and acts through the host's commands.
public abstract class GameTest : IDisposable {

    readonly string data = Path.Combine(Path.GetTempPath(), "carsnake-" + Guid.NewGuid());

    protected GameTest() => Application.systemLanguage = SystemLanguage.English;

    public void Dispose() {
        if (Directory.Exists(data)) Directory.Delete(data, true);
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("error"));
    }

    protected void Launch() => Host.Start(data, 1);

    protected static void Save(string key, int value) {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    protected static string Look => Host.Look();

    protected static void Run(params string[] commands) {
        foreach (string c in commands) Assert.Equal("", Host.Run(c));
    }

    protected static void Drive() => Run("tap btn_play", "wait 50", "tap btn_tap_to_start", "wait 20");

    protected static Transform Player => GameObject.Find("Player").transform;

    protected static bool Logged(string line) => Engine.Log.Contains(line);

    // Puts a car, banknote, scissors or hex just ahead of the car.
    protected static GameObject Ahead(GameObject thing) {
        thing.transform.position = Player.position + Player.forward * 0.8f;
        return thing;
    }

    protected static GameObject Spawn(GameObject prefab) => (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));

    protected static FollowerController[] Cars => UnityEngine.Object.FindObjectsOfType<FollowerController>();

    protected static void Collect(int cars) {
        for (int i = 0; i < cars; i++) {
            Ahead(Cars.First(c => !c.follow).gameObject);
            Run("wait 3");
        }
    }

    protected static void CrashOffTheGrid() => Run("wait 300");
}
