// Stands in for the Unity engine: the host's side. It registers scene builders, loads scenes and
// runs the frame loop, one call per frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float fixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene = "", pendingScene;
        static float fixedTime;

        // The builder makes the scene's objects when the scene is loaded; an unknown scene loads empty.
        public static void AddScene(string name, Action build) => scenes[name] = build;

        // A prefab is outside the scene: Find and the loop never see it, Instantiate copies it.
        public static void MakePrefab(GameObject go) => go.prefab = true;

        // Ends every object and clears the engine's state, for a fresh start.
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) Kill(o);
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            activeScene = "";
            pendingScene = null;
            fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics2D.Reset();
            GUI.drawn.Clear();
            Cursor.visible = true;
            Application.hasQuit = false;
            EventSystems.EventSystem.current = null;
        }

        // One frame of the given length in seconds.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (GameObject root in InScene().Where(o => o.transform.parent is null).ToList()) Wake(root);
            // An object destroyed in Awake never starts.
            DestroyDue();
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && !b.started) { b.started = true; b.Send("Start"); }
            for (fixedTime += Time.deltaTime; fixedTime >= fixedStep - 1e-5f; fixedTime -= fixedStep)
            {
                Send("FixedUpdate");
                Physics2D.Step(fixedStep);
            }
            Send("Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (i.behaviour) i.behaviour.Send(i.method);
            }
            GUI.drawn.Clear();
            Send("OnGUI");
            DestroyDue();
            Input.EndFrame();
            if (pendingScene != null) Load();
        }

        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled) b.Send(message);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            InScene().ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());

        internal static IEnumerable<GameObject> InScene() => objects.Where(o => !Root(o).prefab);

        static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

        // Awake on the behaviours of an active object and its children that are not yet awake.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                if (!b.awake) { b.awake = true; b.Send("Awake"); }
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject o in objects.ToList())
                if (o.transform.parent is null && !o.prefab && !o.keep) Kill(o);
            activeScene = name;
            if (scenes.TryGetValue(name, out Action build)) build();
        }

        internal static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            foreach (Transform child in go.transform) Kill(child.gameObject);
            foreach (Component component in go.components) component.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
