// Stand-in for the game engine (UnityEngine): time, input, prefs, log, application, audio, sprites and the
// attributes the scripts use. The host sets a frame's touches and keys and the prefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime;
        public static float timeScale = 1f;
        internal const float fixedDeltaTime = 0.02f;
        internal static int frameCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { A, D, Space, Escape }

    public enum Space { World, Self }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Host: touches and keys last for one frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static int touchCount => touches.Length;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    // Ints kept in a file, one "key=value" a line, written on every change.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private static string path;

        internal static void Open(string file)
        {
            path = file;
            ints.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int i = line.LastIndexOf('=');
                    if (i > 0 && int.TryParse(line.Substring(i + 1), out int v)) ints[line.Substring(0, i)] = v;
                }
        }

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            File.WriteAllLines(path, ints.Select(p => p.Key + "=" + p.Value));
        }
    }

    // Logs go to standard error, so the host's own lines stay readable on standard output.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // Host: the name of every clip started, in order, for the host to show.
        public static readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public bool isPlaying;
        private bool paused;

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Played.Add(clip?.name);
        }

        public void PlayOneShot(AudioClip oneShot) => Played.Add(oneShot?.name);

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }

        public void Stop() => isPlaying = paused = false;
    }

    public class Sprite : Object
    {
        public Rect rect;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
