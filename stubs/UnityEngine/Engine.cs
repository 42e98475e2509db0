// A stand-in for the Unity engine: the frame loop, scene loads, time, input, saved settings and
// the application. Engine itself is not the engine's API: the example and the tests use it to play
// the engine's part.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        internal static bool building;
        internal static int pendingScene = -1;

        /// <summary>The scene builders by build index, as the project's build settings list the scenes.</summary>
        public static readonly List<System.Action> BuildList = new List<System.Action>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool Quitting { get; internal set; }

        /// <summary>Names a user layer, as the project's settings would.</summary>
        public static void NameLayer(int layer, string name) => LayerMask.names[layer] = name;

        /// <summary>Keeps the object and its children out of the play until Instantiate clones it.</summary>
        public static void Prefab(GameObject prefab)
        {
            foreach (GameObject g in prefab.Tree())
            {
                g.prefab = true;
                objects.Remove(g);
            }
        }

        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>The components of that type on active objects.</summary>
        public static List<T> All<T>() => Live().SelectMany(g => g.components.OfType<T>()).ToList();

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

        internal static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        /// <summary>Runs that many seconds of frames, 60 a second.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)System.Math.Round(seconds * 60); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.now += Time.deltaTime;
            GameObject[] frame = objects.ToArray();
            foreach (MonoBehaviour mb in Running(frame).Where(mb => mb.awoken && !mb.started))
            {
                mb.started = true;
                mb.Call("Start");
            }
            Contacts();
            foreach (MonoBehaviour mb in Running(frame).Where(mb => mb.started))
            {
                mb.Call("Update");
            }
            foreach (MonoBehaviour mb in Running(frame))
            {
                foreach (Routine r in mb.routines.ToArray().Where(r => r.Ready))
                {
                    r.Step();
                }
                mb.routines.RemoveAll(r => r.done);
            }
            foreach (Invocation call in invokes.Where(i => i.due <= Time.now).OrderBy(i => i.due).ToArray())
            {
                if (call.target.destroyed || call.target.gameObject.activeInHierarchy)
                {
                    invokes.Remove(call);
                    if (!call.target.destroyed)
                    {
                        call.target.Call(call.method);
                    }
                }
            }
            foreach (MonoBehaviour mb in Running(frame).Where(mb => mb.started))
            {
                mb.Call("LateUpdate");
            }
            Destroys();
            if (pendingScene >= 0)
            {
                Load(pendingScene);
                Destroys();
            }
        }

        static IEnumerable<MonoBehaviour> Running(GameObject[] frame)
        {
            foreach (GameObject g in frame)
            {
                for (int i = 0; i < g.components.Count; i++)
                {
                    if (g.components[i] is MonoBehaviour mb && mb.enabled && !g.destroyed && g.activeInHierarchy)
                    {
                        yield return mb;
                    }
                }
            }
        }

        /// <summary>OnTriggerEnter on both objects, once, when two colliders start to overlap and one is a trigger.</summary>
        static void Contacts()
        {
            List<SphereCollider> colliders = All<SphereCollider>();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius
                        && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Touch(a, b);
                        Touch(b, a);
                    }
                }
            }
            touching = now;
        }

        static void Touch(Collider self, Collider other)
        {
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                mb.Call("OnTriggerEnter", other);
            }
        }

        static void Destroys()
        {
            Object[] queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                if (o is GameObject g)
                {
                    Kill(g);
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void Kill(GameObject root)
        {
            foreach (GameObject g in root.Tree().ToArray())
            {
                g.StopRoutines();
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            root.transform.parent = null;
        }

        static void Load(int index)
        {
            pendingScene = -1;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray())
            {
                Kill(g);
            }
            invokes.RemoveAll(i => i.target.destroyed);
            building = true;
            try
            {
                BuildList[index]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
            {
                g.Awaken();
            }
        }

        /// <summary>Calls the public method of that name on every active script that has it, as a UI button does.</summary>
        public static int Click(string method)
        {
            MonoBehaviour[] targets = All<MonoBehaviour>().Where(mb => mb.enabled && mb.GetType().GetMethod(method, System.Type.EmptyTypes) != null).ToArray();
            foreach (MonoBehaviour mb in targets)
            {
                mb.Call(method);
            }
            return targets.Length;
        }

        /// <summary>A new app start: every object gone, the engine's state as at start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                Kill(g);
            }
            destroyQueue.Clear();
            invokes.Clear();
            touching.Clear();
            pendingScene = -1;
            Quitting = false;
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            AudioListener.pause = false;
            Random.InitState(System.Environment.TickCount);
        }
    }

    public static class Time
    {
        internal static double now;
        internal static int frameCount;

        public static float timeScale = 1;

        public static float deltaTime => 1 / 60f * timeScale;

        public static float time => (float)now;
    }

    public static class Input
    {
        static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The phone's acceleration, set by the example and the tests.</summary>
        public static Vector3 acceleration;

        /// <summary>Presses or releases a button from the next frame on.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (!down)
            {
                pressed.Remove(buttonName);
            }
            else if (!pressed.ContainsKey(buttonName))
            {
                pressed[buttonName] = Time.frameCount + 1;
            }
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetButton(string buttonName) => pressed.ContainsKey(buttonName);

        /// <summary>Only in the first frame of a press.</summary>
        public static bool GetButtonDown(string buttonName) => pressed.TryGetValue(buttonName, out int frame) && frame == Time.frameCount;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        internal static void Clear()
        {
            pressed.Clear();
            axes.Clear();
            acceleration = Vector3.zero;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetFloat(string key) => values.TryGetValue(key, out float value) ? value : 0;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        static string dataPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Program");

        /// <summary>A per-user folder; tests point it at their own.</summary>
        public static string persistentDataPath
        {
            get => System.IO.Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        /// <summary>The store app is not here, so the address is printed.</summary>
        public static void OpenURL(string url) => System.Console.WriteLine("open " + url);

        public static void Quit() => Engine.Quitting = true;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        /// <summary>Bad text throws ArgumentException, as the engine's does.</summary>
        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new System.ArgumentException(e.Message, e);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
