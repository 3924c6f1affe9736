using System;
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

    public static void Press(KeyCode key, int frames = 1)
    {
        Host.Hold(key);
        Host.Step(frames);
        Host.Release(key);
    }
}
