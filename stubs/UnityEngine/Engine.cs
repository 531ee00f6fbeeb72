// Stand-in for the Unity engine (not the engine itself): the scene, the frame loop with its
// coroutines, time, input and levels. Engine is what the host calls where the engine would act.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static double time;
        static int frame;
        static bool inFrame;
        static int? levelToLoad;

        internal static void Enter(GameObject gameObject)
        {
            gameObject.inScene = true;
            scene.Add(gameObject);
        }

        /// <summary>Makes a prefab: the object and its children leave the scene, so they are not ticked or found.</summary>
        public static void KeepOutOfScene(GameObject prefab)
        {
            prefab.inScene = false;
            scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
                KeepOutOfScene(child.gameObject);
        }

        /// <summary>The builder that Application.LoadLevel(index) runs.</summary>
        public static void RegisterLevel(int index, Action build) => levels[index] = build;

        /// <summary>Every object leaves the scene, its coroutines end and the input is released.</summary>
        public static void Clear()
        {
            Unload();
            Input.Release();
        }

        static void Unload()
        {
            foreach (GameObject g in scene)
                g.inScene = false;
            scene.Clear();
            routines.Clear();
            levelToLoad = null;
        }

        internal static void LoadLevel(int index)
        {
            levelToLoad = index;
            if (!inFrame)
                LoadPendingLevel();
        }

        static void LoadPendingLevel()
        {
            if (levelToLoad is not int index)
                return;
            Unload();
            Application.loadedLevel = index;
            if (levels.TryGetValue(index, out Action build))
                build();
        }

        /// <summary>The scene's active objects that carry the tag, in the order they were made.</summary>
        internal static IEnumerable<GameObject> Tagged(string tag) =>
            scene.Where(g => g.tag == tag && g.activeInHierarchy);

        static List<MonoBehaviour> Live() =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>
        /// One frame of deltaTime seconds: Start where owed, FixedUpdate, the Rigidbodies' integration,
        /// Update, then the coroutines that are due.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            inFrame = true;
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Call("Start");
                }
            Tick("FixedUpdate");
            foreach (Rigidbody body in scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()))
                body.Integrate(deltaTime);
            Tick("Update");
            foreach (Routine r in routines.ToList())
                if (r.frame < frame && r.due <= time + 1e-4 && routines.Remove(r))
                    Step(r);
            Input.EndFrame();
            inFrame = false;
            LoadPendingLevel();
        }

        static void Tick(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && b.gameObject.activeInHierarchy)
                    b.Call(message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Step(new Routine { owner = owner, body = body });

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            r.due = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            r.frame = frame;
            routines.Add(r);
        }

        internal static void StopInactiveCoroutines() =>
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        R
    }

    /// <summary>Reads what the host sets: axes and held buttons stay, a pressed key or mouse button lasts one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseButtons = new HashSet<int>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseButtons.Contains(button);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetButton(string buttonName, bool held)
        {
            if (held)
                buttons.Add(buttonName);
            else
                buttons.Remove(buttonName);
        }

        public static void PressKey(KeyCode key) => keys.Add(key);
        public static void PressMouseButton(int button) => mouseButtons.Add(button);

        internal static void EndFrame()
        {
            keys.Clear();
            mouseButtons.Clear();
        }

        internal static void Release()
        {
            axes.Clear();
            buttons.Clear();
            EndFrame();
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>At the end of the frame every object leaves the scene and the level's builder runs again.</summary>
        public static void LoadLevel(int index) => Engine.LoadLevel(index);
    }
}
