// Stand-in for the Unity engine: only the members that src/, the example and the tests call.
// Engine runs the frames, coroutines and scene loads that Unity would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject o in Engine.objects)
            {
                if (o.activeInHierarchy)
                {
                    Component c = o.components.Find(type.IsInstanceOfType);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The argument is cast to GameObject, so passing a Component throws here, unlike Unity,
        /// which then removes just that component.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            GameObject target = (GameObject)obj;
            foreach (GameObject o in Engine.objects.ToArray())
            {
                for (Transform t = o.transform; t != null; t = t.parent)
                {
                    if (t.gameObject == target)
                    {
                        o.destroyed = true;
                        o.components.ForEach(c => c.destroyed = true);
                        Engine.objects.Remove(o);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// In this stub only a GameObject is accepted. A non-root object marked here is still
        /// destroyed on load, because Load checks only the root's flag. Unity also accepts a
        /// component, and it likewise keeps only root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The tag is a plain field, so any string can be set here, unlike Unity, which throws for
        /// a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool persistent;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// In this stub, activation wakes every unwoken active behaviour, and deactivation leaves
        /// the object's coroutines running. Unity stops the coroutines of a deactivated object and
        /// calls OnEnable and OnDisable, which this stub never calls.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.WakeUp();
        }

        public T GetComponent<T>()
        {
            return (T)(object)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.WakeUp();
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation;

        /// <summary>
        /// Only direct children are matched by plain name, unlike Unity, which also accepts a path
        /// such as "a/b".
        /// </summary>
        public Transform Find(string name)
        {
            GameObject child = Engine.objects.Find(o => o.transform.parent == this && o.name == name);
            return child == null ? null : child.transform;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = Engine.Method(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: " + GetType().Name + " has no such method");
                return;
            }
            Engine.Step(new Engine.Routine { owner = this, name = methodName, body = (IEnumerator)method.Invoke(this, null) });
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class Sprite : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public static class PlayerPrefs
    {
        public static SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return saved.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static bool HasKey(string key) { return saved.ContainsKey(key); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetInt(string key, int value) { saved[key] = value; }
        public static void SetFloat(string key, float value) { saved[key] = value; }
        public static void SetString(string key, string value) { saved[key] = value; }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// What Unity's player loop does for the scripts. For the example and the tests: scenes are
    /// registered in build order with the code that makes their objects; Run lets time pass in
    /// frames of 1/64 s; Trigger and Collide deliver physics events; Reset starts afresh.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        const float FrameTime = 1f / 64;
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int activeScene = -1;
        internal static int pendingScene = -1;
        static bool loading;
        public static bool quit;
        static int frame;
        static double scaledTime;

        internal static MethodInfo Method(Type type, string name)
        {
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            MethodInfo method = Method(behaviour.GetType(), name);
            if (method != null && !behaviour.destroyed)
            {
                method.Invoke(behaviour, args);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
            {
                if (o.activeInHierarchy)
                {
                    o.components.ForEach(c => { if (c is MonoBehaviour) list.Add((MonoBehaviour)c); });
                }
            }
            return list;
        }

        /// <summary>Awake for every behaviour that is active and has not woken, unless a scene is being made.</summary>
        internal static void WakeUp()
        {
            if (loading)
            {
                return;
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frame + 1;
            routine.until = wait == null ? 0 : scaledTime + wait.seconds;
            if (!routines.Contains(routine))
            {
                routines.Add(routine);
            }
        }

        public static void Frame()
        {
            frame++;
            scaledTime += FrameTime * (double)Time.timeScale;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            behaviours.ForEach(b => Call(b, "Update"));
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame <= frame && r.until <= scaledTime && !r.owner.destroyed)
                {
                    Step(r);
                }
            }
            routines.RemoveAll(r => r.owner.destroyed);
            if (pendingScene >= 0)
            {
                Load(pendingScene);
            }
        }

        public static void Run(double seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Frame();
            }
        }

        static void Load(int index)
        {
            pendingScene = -1;
            foreach (GameObject o in objects.ToArray())
            {
                Transform root = o.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.persistent)
                {
                    Object.DestroyImmediate(o);
                }
            }
            activeScene = index;
            loading = true;
            scenes[index].Value();
            loading = false;
            WakeUp();
        }

        public static void AddScene(string name, Action make)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, make));
        }

        static void Send(GameObject target, string message, object argument)
        {
            target.components.ForEach(c => { if (c is MonoBehaviour) Call((MonoBehaviour)c, message, argument); });
        }

        /// <summary>
        /// Events are sent whenever both colliders are enabled, and the targets need not be active.
        /// Unity needs a Rigidbody, and for triggers at least one trigger collider.
        /// </summary>
        public static void Trigger(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>();
            Collider cb = b.GetComponent<Collider>();
            if (ca.enabled && cb.enabled)
            {
                Send(a, "OnTriggerEnter", cb);
                Send(b, "OnTriggerEnter", ca);
            }
        }

        public static void Collide(GameObject a, GameObject b)
        {
            if (a.GetComponent<Collider>().enabled && b.GetComponent<Collider>().enabled)
            {
                Send(a, "OnCollisionEnter", new Collision { gameObject = b });
                Send(b, "OnCollisionEnter", new Collision { gameObject = a });
            }
        }

        public static void Reset()
        {
            objects.ForEach(o => { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); });
            objects.Clear();
            routines.Clear();
            scenes.Clear();
            PlayerPrefs.saved.Clear();
            activeScene = pendingScene = -1;
            quit = false;
            frame = 0;
            scaledTime = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            Advertisements.Advertisement.outcome = Advertisements.ShowResult.Finished;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;

        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name gives index -1, which silently clears any pending load, unlike
            // Unity, which logs an error.
            LoadScene(Engine.scenes.FindIndex(s => s.Key == sceneName));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scenes[Engine.activeScene].Key, buildIndex = Engine.activeScene };
        }
    }
}
