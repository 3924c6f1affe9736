using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene built in code and presses keys, as the engine's player would.</summary>
static class World
{
    static int count;

    public static void Load(Action build, string name = null)
    {
        name ??= "Test" + ++count;
        Host.AddScene(name, build);
        SceneManager.LoadScene(name);
    }

    /// <summary>The scenes' shared part with the player at (0,0), plus what build adds; returns the player.</summary>
    public static GameObject Scene(Action build = null, string name = null, bool custom = false)
    {
        GameObject player = null;
        Load(() => { player = Scenes.Common(custom); build?.Invoke(); }, name);
        return player;
    }

    public static GameObject Spawn(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>A Stalfos prefab that stands still.</summary>
    public static GameObject StillStalfos(float health)
    {
        var stalfos = Scenes.Stalfos();
        stalfos.GetComponent<HasHealth>().maxHealth = health;
        Host.Set(stalfos.GetComponent<moveIntent>(), "canMove", false);
        return stalfos;
    }

    public static GameObject Foe(float x, float y, float health = 6) => Spawn(StillStalfos(health), x, y);

    public static int Count(string name) =>
        GameObject.FindGameObjectsWithTag("Untagged").Concat(GameObject.FindGameObjectsWithTag("Sword")).Count(g => g.name == name);

    public static void Press(KeyCode key, int frames = 1)
    {
        Host.Hold(key);
        Host.Step(frames);
        Host.Release(key);
    }
}
