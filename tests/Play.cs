using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine and drives the example's scenes with its own input lines,
/// as a player would press them. The trace is kept for the test to read.
/// </summary>
public static class Play
{
    public static StringWriter trace;

    public static void Fresh()
    {
        Engine.Reset();
        trace = new StringWriter();
        Console.SetOut(trace);
        Scenes.Register();
    }

    public static void Menu()
    {
        Fresh();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// The level, past the tutorial screen.
    /// </summary>
    public static void Level()
    {
        Fresh();
        SceneManager.LoadScene(1);
        Lines("*101", "Harvest1", "");
    }

    public static void Lines(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Play(line);
        }
    }

    /// <summary>
    /// Plays the line a frame at a time until the condition holds.
    /// </summary>
    public static void Until(string line, Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 1000, "never reached: " + line);
            Program.Play(line);
        }
    }

    /// <summary>
    /// A live object by name, or null.
    /// </summary>
    public static GameObject Find(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// A copy of the prefab at the object's place, as a station or builder would make it.
    /// </summary>
    public static GameObject Give(GameObject prefab, string at)
    {
        return UnityEngine.Object.Instantiate(prefab, Find(at).transform.position, Quaternion.identity);
    }
}
