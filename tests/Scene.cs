using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's scene is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the example's scene and plays it with the example's commands.
public abstract class Scene
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this rebuild gives every test a fresh scene 1.
    /// </summary>
    protected Scene()
    {
        Program.Build(1);
    }

    /// <summary>
    /// Found on each use, so it still reaches the player after a test calls Program.Build again.
    /// </summary>
    protected static Player P
    {
        get { return GameObject.Find("Player").GetComponent<Player>(); }
    }

    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
        }
    }

    protected static T Of<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Anim(string name, string parameter)
    {
        return Of<Animator>(name).GetBool(parameter);
    }

    /// <summary>
    /// Reads only non-public instance fields. With a wrong name GetField returns null and GetValue
    /// throws.
    /// </summary>
    protected static object Field(Component c, string name)
    {
        return c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);
    }

    // Runs frames until done() holds, for at most that many seconds.
    protected static bool Until(Func<bool> done, float seconds)
    {
        // Steps are 0.02 s, so 5 seconds is at most 250 frames. done() is checked once more after
        // the last one.
        for (float t = 0; t < seconds && !done(); t += 0.02f)
        {
            Play("run 0.02");
        }
        return done();
    }

    protected static GameObject Spawn(string name)
    {
        // The test fails if nothing of that name turns up within 30 s of frames.
        Assert.True(Until(() => GameObject.Find(name) != null, 30));
        return GameObject.Find(name);
    }

    // Puts the player beside an object, d units to its right, and lets a frame measure the distance.
    protected static void Beside(string name, float d)
    {
        Vector3 at = GameObject.Find(name).transform.position;
        P.transform.position = new Vector3(at.x + d, at.y, at.z);
        Play("run 0.02");
    }
}
