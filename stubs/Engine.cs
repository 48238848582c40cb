// Stand-in for the Unity engine, not the engine itself: the host's frame loop, assets, scenes,
// time, screen, mouse and camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The host's side: what Unity's player loop, asset database and build settings do.</summary>
    public static class Engine
    {
        public static float frameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Scene builders by name, for SceneManager.LoadScene.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static List<GameObject> Active => objects.Where(o => o.activeInHierarchy).ToList();

        public static string PathOf(GameObject o) =>
            o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;

        /// <summary>Makes an asset for Resources.Load; a GameObject becomes a prefab, out of the scene.</summary>
        public static void AddAsset(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject prefab) Remove(prefab);
        }

        /// <summary>One frame: Start for scripts new to it, then Update, then physics and due removals.</summary>
        public static void Step()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.startCalled && script.gameObject.activeInHierarchy)
                {
                    script.startCalled = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.startCalled && script.gameObject.activeInHierarchy) script.Call("Update");
            }
            if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);
            foreach (GameObject o in objects.ToList())
            {
                o.destroyIn -= Time.deltaTime;
                if (o.destroyIn > 0) continue;
                o.transform.parent?.children.Remove(o.transform);
                Remove(o);
            }
            Input.wasHeld = Input.mouseHeld;
        }

        internal static void Remove(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children) Remove(child.gameObject);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int width = 1451;
        public static int height = 1000;
    }

    /// <summary>The mouse as the host sets it before each frame; the button number is not looked at.</summary>
    public static class Input
    {
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        internal static bool wasHeld;

        public static bool GetMouseButtonDown(int button) => mouseHeld && !wasHeld;
        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonUp(int button) => !mouseHeld && wasHeld;
    }

    /// <summary>An orthographic camera of size 5: the screen's height spans ten units.</summary>
    public class Camera : Component
    {
        public static Camera main => Engine.Active.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 10f / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            Engine.assets.TryGetValue(path, out Object asset) ? asset as T : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Clears the scene and builds the named one; Time.timeScale is left as it is.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.objects.Clear();
            Physics.Clear();
            Engine.scenes[sceneName]();
        }
    }
}
