// A stand-in for the Unity engine: logging, saved values, the application, art, animation and sound.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // There is no renderer: nothing is drawn.
        public static void DrawRay(Vector3 start, Vector3 direction)
        {
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // The stand-in's own: true once quitting was asked.
        public static bool quitRequested { get; private set; }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void LoadLevelAsync(string name)
        {
            // Loads at once and returns nothing, unlike Unity, whose LoadLevelAsync loads in the
            // background and returns an AsyncOperation.
            SceneManager.LoadScene(name);
        }

        public static void Quit()
        {
            // Only records the request, and the program keeps running, unlike a Unity player,
            // which closes.
            quitRequested = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class GUITexture : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    public class AudioClip : Object
    {
        // Seconds.
        public float length;
    }

    // Plays for the clip's length of scaled time; nothing is heard.
    public class AudioSource : Behaviour
    {
        private double endsAt = double.MinValue;

        public AudioClip clip;

        public bool isPlaying => SceneManager.time < endsAt;

        public void Play()
        {
            endsAt = SceneManager.time + clip.length;
        }
    }
}
