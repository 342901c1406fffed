// Stand-in for the game engine (UnityEngine): the host's side. It runs frames, marks a key as
// released, holds the assets that Resources.Load returns, and tells which scene was asked for.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        internal static int frame;
        internal static bool loadPending;
        public static readonly List<string> log = new List<string>();
        public static string scene;

        // Runs one frame of the given length: Start for new behaviours, then Update, then the
        // invokes and coroutines that are due.
        public static void Frame(float seconds)
        {
            if (loadPending)
            {
                loadPending = false;
                foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) go.DestroyTree(true);
            }
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in behaviours.Where(b => !b.started && Live(b)))
            {
                mb.started = true;
                mb.Call("Start");
            }
            foreach (var mb in behaviours.Where(b => b.started && Live(b))) mb.Call("Update");
            foreach (var mb in behaviours.Where(b => !b.destroyed)) mb.Tick();
            released.Clear();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        public static void ReleaseKey(KeyCode key) { released.Add(key); }

        // An asset is not part of the scene until it is instantiated.
        public static void AddAsset(string path, Object asset)
        {
            if (asset is GameObject go) foreach (var g in go.Tree()) objects.Remove(g);
            assets[path] = asset;
        }

        // Empties the scene, the assets, the saved settings and the log, for a new run.
        public static void Reset()
        {
            foreach (var go in objects.ToList()) go.DestroyTree(false);
            assets.Clear();
            PlayerPrefs.DeleteAll();
            log.Clear();
            scene = null;
            loadPending = false;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }
    }
}
