// Stand-in for Unity's player loop and scene manager (UnityEngine.SceneManagement.SceneManager):
// the host registers scenes and prefabs, then steps frames and feeds clicks, taps and drags.
// Unity is not on these machines. Each frame every MonoBehaviour on an active object gets Start
// once before its first update (in creation order), then Update, FixedUpdate, the tweens, the
// coroutines and OnGUI (found by name, private ones too, as Unity does). An error in one call is
// logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float waitUntil;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Not a Unity class: what the host example and the tests use to run the game.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;

        /// <summary>Length of one frame in seconds; FixedUpdate runs once a frame.</summary>
        public const float FrameTime = 0.02f;
        public static string CurrentScene { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>Errors thrown by the game's callbacks, as Unity would log them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Takes a GameObject out of the scene and serves it from Resources.Load(path).</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Resources.prefabs[path] = prefab;
            RemoveFromScene(prefab);
        }

        static void RemoveFromScene(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children) RemoveFromScene(child.gameObject);
        }

        public static IEnumerable<GameObject> SceneObjects { get { return objects.ToArray(); } }

        /// <summary>Destroys the current scene's objects and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (var go in objects.ToArray()) go.DestroyNow();
            coroutines.Clear();
            CurrentScene = name;
            scenes[name]();
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Clears every object, tween and error, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.DestroyNow();
            coroutines.Clear();
            destroyQueue.Clear();
            Errors.Clear();
            DG.Tweening.DOTween.KillAll(false);
            pendingScene = null;
            QuitRequested = false;
            Time.time = 0;
            Input.Clear();
        }

        internal static void Awake(MonoBehaviour mb)
        {
            Call(mb, "Awake");
        }

        /// <summary>Runs one frame. A MouseDown reaches OnGUI when clicked is true.</summary>
        public static void Frame(bool clicked = false)
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            foreach (var mb in Behaviours())
            {
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (var name in new[] { "Update", "FixedUpdate" })
                foreach (var mb in Behaviours())
                    if (mb.started && Live(mb)) Call(mb, name);
            DG.Tweening.DOTween.Update();
            RunCoroutines();
            Event.current.type = clicked ? EventType.MouseDown : EventType.Repaint;
            foreach (var mb in Behaviours())
                if (mb.started && Live(mb)) Call(mb, "OnGUI");
            Event.current.type = EventType.Repaint;
            Input.EndFrame();
            foreach (var o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for the given time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += FrameTime) Frame();
        }

        static bool Live(MonoBehaviour mb)
        {
            return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (Time.time < co.waitUntil) continue;
                bool more = false;
                Guard(() => more = co.routine.MoveNext());
                if (!more) { coroutines.Remove(co); continue; }
                var wait = co.routine.Current as WaitForSeconds;
                co.waitUntil = wait != null ? Time.time + wait.seconds : 0;
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m != null && !mb.destroyed) Guard(() => m.Invoke(mb, null));
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
                Errors.Add(e);
                Debug.LogException(e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in Unity, the new scene replaces the old one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
