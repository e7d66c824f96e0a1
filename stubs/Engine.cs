// Stand-in for the engine's player loop: the part of Unity that the host (example/ and the tests)
// drives. It holds the scene list, loads scenes, takes each frame's input, calls Start and Update,
// delivers clicks and touches between objects, and does the end-of-frame work of ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scenes in build order: each name with the code that builds its objects.</summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static bool quit;
        internal static bool constructing;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static int? pendingLevel;
        internal static Action endOfFrame;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        static Vector2[] heldTouches = new Vector2[0];
        static bool touchesBegin;
        static readonly List<Button> clicks = new List<Button>();
        static readonly List<(GameObject target, GameObject other)> hits = new List<(GameObject, GameObject)>();

        /// <summary>Forgets the run: scene, input, prefs and services. Random is seeded for a repeatable run.</summary>
        public static void Reset(int seed)
        {
            DropScene();
            endOfFrame = null; quit = false;
            keys.Clear(); lastKeys.Clear(); heldKeys.Clear(); touches = new Touch[0]; heldTouches = new Vector2[0];
            PlayerPrefs.values.Clear();
            Social.Reset();
            Advertisements.Advertisement.nextResult = Advertisements.ShowResult.Finished;
            Random.rng = new System.Random(seed);
        }

        /// <summary>Makes an object outside the scene, to be instantiated: it neither updates nor shows.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            objects.Remove(go);
            return go;
        }

        /// <summary>The active objects of the loaded scene, oldest first.</summary>
        public static IEnumerable<GameObject> Active => objects.Where(o => o.active);

        public static GameObject Find(string name) => Active.FirstOrDefault(o => o.name == name);

        /// <summary>Drops the loaded scene's objects and builds the scene at that index.</summary>
        public static void Load(int index)
        {
            DropScene();
            Application.loadedLevel = index;
            scenes[index].build();
        }

        /// <summary>Destroys the scene's objects and forgets what was pending for them.</summary>
        static void DropScene()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); toDestroy.Clear(); coroutines.Clear(); clicks.Clear(); hits.Clear();
            pendingLevel = null;
        }

        /// <summary>These keys are held from the next frame on.</summary>
        public static void Hold(IEnumerable<KeyCode> held) => heldKeys = new HashSet<KeyCode>(held);

        /// <summary>These touches begin on the next frame and stay until the next call.</summary>
        public static void SetTouches(IEnumerable<Vector2> points)
        {
            heldTouches = points.ToArray();
            touchesBegin = true;
        }

        /// <summary>Clicks the active button of that name in the next frame; false when there is none.</summary>
        public static bool Click(string name)
        {
            var button = Find(name)?.GetComponent<Button>();
            if (button) clicks.Add(button);
            return button;
        }

        /// <summary>In the next frame the oldest object tagged so touches the named one; false when either is missing.</summary>
        public static bool Hit(string name, string tag)
        {
            var target = Find(name);
            var other = objects.FirstOrDefault(o => o.tag == tag);
            if (!target || !other) return false;
            hits.Add((target, other));
            return true;
        }

        public static void Frame()
        {
            lastKeys = keys;
            keys = new HashSet<KeyCode>(heldKeys);
            touches = heldTouches.Select(p => new Touch { position = p, phase = touchesBegin ? TouchPhase.Began : TouchPhase.Stationary }).ToArray();
            touchesBegin = false;

            var behaviours = Active.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in behaviours)
                if (!mb.started && mb.gameObject.active && mb.gameObject)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            foreach (var (target, other) in hits)
                if (target && other)
                    foreach (var mb in target.components.OfType<MonoBehaviour>().ToList())
                        mb.Send("OnTriggerEnter2D", other.GetComponent<Collider2D>());
            hits.Clear();
            foreach (var button in clicks)
                if (button && button.gameObject.active) button.onClick.Invoke();
            clicks.Clear();
            foreach (var mb in behaviours)
                if (mb.started && mb.gameObject.active && mb.gameObject) mb.Send("Update");

            foreach (var c in coroutines.ToList())
                if (c.owner.gameObject && !c.routine.MoveNext()) coroutines.Remove(c);
            var ending = endOfFrame;
            endOfFrame = null;
            ending?.Invoke();
            foreach (var go in toDestroy)
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            toDestroy.Clear();
            coroutines.RemoveAll(c => !c.owner.gameObject);
            if (pendingLevel is int level) Load(level);
        }
    }
}
