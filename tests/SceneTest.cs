using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, cleared PlayerPrefs and a time scale of 1, and reads the
/// game's log lines from log.
/// </summary>
public abstract class SceneTest
{
    protected const float Frame = 1f / 30f;
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        SceneManager.LoadScene("");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(log);
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
        {
            SceneManager.RunFrame(Frame);
        }
    }

    // Map_1 at the given level, after its first frame.
    protected static Scenes.Map Map(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Scenes.Map map = Scenes.BuildMap();
        Run(Frame);
        return map;
    }

    // The enemies of the wave of that level die.
    protected static void KillAll(WaveManager waves, int level)
    {
        foreach (Transform enemy in waves.Waves[level - 1].transform)
        {
            UnityEngine.Object.Destroy(enemy.gameObject);
        }
    }

    protected static Animator Animator(string name)
    {
        return GameObject.Find(name).GetComponent<Animator>();
    }
}
