// Shared by the tests: each starts from an empty world with its own prefs file, and loads scenes built in code
// (Level1 in example/ builds Level 1 and offers Make/Add/Set for the other scenes).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Dictionary<string, Action> builders = new Dictionary<string, Action>();

    // An empty world with a new prefs file; a second call with the same file is a second run of the game.
    public static string Fresh(string prefsFile = null)
    {
        // A new GUID file per call keeps each test's prefs apart.
        prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "kom-" + Guid.NewGuid().ToString("N") + ".prefs.json");
        Runner.Reset(prefsFile);
        PlayerHealth.SetMaxHealth(); // a new run starts unhurt, whatever an earlier test did to the static health
        builders.Clear();
        // Builders run from sceneLoaded, so a scene's objects exist before any of its scripts'
        // Start runs on the next step.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Action build;
            if (builders.TryGetValue(scene.name, out build))
            {
                build();
            }
        };
        return prefsFile;
    }

    // What a scene holds when it loads, by name.
    public static void Scene(string name, Action build)
    {
        builders[name] = build;
    }

    // Loads Level 1 as the game holds it and lets its Start run.
    public static void Level1Run()
    {
        Fresh();
        Scene("Level 1", Level1.Build);
        Runner.Load("Level 1");
        Runner.Step();
    }

    // Steps the game, sleeping between frames for replies from other threads, until done or 1000 frames.
    public static void Until(Func<bool> done, int sleep = 0)
    {
        // Returns quietly after 1000 frames even if done never held; the caller's asserts catch
        // that.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Runner.Step();
            System.Threading.Thread.Sleep(sleep);
        }
    }

    // No script threw or logged an error.
    public static void NoErrors()
    {
        // The message lists every error so a failure shows them all.
        Assert.True(Runner.Errors.Count == 0, string.Join("\n", Runner.Errors));
    }

    // Field values no accessor shows.
    public static T Get<T>(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            // DeclaredOnly plus the walk up BaseType is needed because GetField on a derived type
            // never returns a private field declared on a base class.
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null)
            {
                // Static fields are found too; for those the target is ignored, so any instance of
                // the type reads the shared value.
                return (T)f.GetValue(target);
            }
        }
        // An unknown field name throws with that name.
        throw new ArgumentException(field);
    }
}
