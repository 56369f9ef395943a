// Stand-in for the game engine's animation (UnityEngine): an Animator records the state that is played, and
// the host gives it the few clips that switch objects on and off at set times. As the engine writes defaults,
// what a clip switched goes back to how it was when another state plays. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public class Clip
        {
            public readonly List<(float time, GameObject target, bool active)> events = new List<(float, GameObject, bool)>();
        }

        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        private readonly Dictionary<GameObject, bool> defaults = new Dictionary<GameObject, bool>();
        // Host: the clips by state name, and the state played whenever the object is switched on.
        public Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        public string defaultState;
        public string state;
        private float time;
        private int nextEvent;

        // A stable hash (FNV-1a), the same in every run.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            names[(int)h] = name;
            return (int)h;
        }

        public void Play(string stateName) => Play(StringToHash(stateName));

        // Playing the state that already plays does not restart it.
        public void Play(int stateNameHash)
        {
            string s = names.TryGetValue(stateNameHash, out string n) ? n : stateNameHash.ToString();
            if (s != state) Enter(s);
        }

        internal void Restart()
        {
            if (defaultState != null) Enter(defaultState);
        }

        private void Enter(string s)
        {
            if (state != null && clips.TryGetValue(state, out Clip left))
                foreach ((float _, GameObject target, bool _) in left.events)
                    if (defaults.TryGetValue(target, out bool was)) target.SetActive(was);
            state = s;
            time = 0f;
            nextEvent = 0;
            Advance(0f);
        }

        internal void Advance(float deltaTime)
        {
            if (state == null || !clips.TryGetValue(state, out Clip clip)) return;
            time += deltaTime;
            while (nextEvent < clip.events.Count && clip.events[nextEvent].time <= time)
            {
                (float _, GameObject target, bool active) = clip.events[nextEvent++];
                if (!defaults.ContainsKey(target)) defaults[target] = target.activeSelf;
                target.SetActive(active);
            }
        }
    }

    // The legacy Animation: Play starts its one clip, which plays for its length in game time.
    public class Animation : Behaviour
    {
        public float length;
        private double end = double.MinValue;

        public bool isPlaying => Engine.now < end;
        public void Play() => end = Engine.now + length;
    }
}
