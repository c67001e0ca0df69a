// Stand-in for the Unity engine's player loop. Not a Unity API: this is the host's side, where a
// start builds scenes by name (BuildScene) and runs frames (Frame, Run).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> BuildScene;
        public static string sceneName { get; private set; }
        public static bool quitting { get; internal set; }
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> invokes = new List<Timer>(), coroutines = new List<Timer>();
        internal static string pendingScene;
        static int frameCount;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double at;
            public float repeat;
            public int frame;
        }

        /// <summary>Destroys every object that is kept, then builds the named scene.</summary>
        public static void Load(string name)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) Object.Destroy(go);
            sceneName = name;
            BuildScene(name);
        }

        /// <summary>Forgets every object, timer and key held, as a new start of the program.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear();
            pendingScene = null; quitting = false;
            Time.timeScale = 1; Time.time = 0;
            Input.heldKeys.Clear();
        }

        /// <summary>Lets the given seconds pass in frames of 1/60 s.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !quitting; i--) Frame(1 / 60f);
        }

        /// <summary>One frame: Starts, then the input (a tap, as the event system passes it on in the
        /// Update phase), Updates, due Invokes and coroutines, and last a scene load asked for.</summary>
        public static void Frame(float seconds, Action input = null)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Func<MonoBehaviour, bool> live = b => b && b.enabled && b.gameObject.activeInHierarchy;
            foreach (var b in behaviours.ToArray())
                if (live(b) && !b.started) { b.started = true; Call(b, "Start"); }
            input?.Invoke();
            foreach (var b in behaviours.ToArray())
                if (live(b) && b.started) Call(b, "Update");
            foreach (var t in invokes.ToArray())
            {
                if (!t.owner) invokes.Remove(t);
                else if (t.at <= Time.time)
                {
                    if (t.repeat < 0) invokes.Remove(t); else t.at += t.repeat;
                    Call(t.owner, t.method);
                }
            }
            foreach (var t in coroutines.ToArray())
            {
                if (!t.owner) coroutines.Remove(t);
                else if (t.frame < frameCount && t.at <= Time.time) { coroutines.Remove(t); Step(t); }
            }
            if (pendingScene != null) { var name = pendingScene; pendingScene = null; Load(name); }
        }

        /// <summary>Runs a routine up to its next yield and schedules the rest.</summary>
        internal static void Step(Timer t)
        {
            try { if (!t.routine.MoveNext()) return; }
            catch (Exception e) { Console.WriteLine(e); return; }
            var wait = t.routine.Current as WaitForSeconds;
            t.at = Time.time + (wait == null ? 0 : wait.seconds);
            t.frame = frameCount;
            coroutines.Add(t);
        }

        /// <summary>Calls a parameterless method by name, private ones too; a script's exception is
        /// printed, as the engine logs it, and play goes on.</summary>
        public static void Call(object target, string method, params object[] args)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                try { m.Invoke(target, args); }
                catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
                return;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect when the current frame ends.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
