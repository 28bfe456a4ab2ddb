// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which cannot be had here. It is not
// Unity: it holds only what src/ calls, plus StubHost, the calls a host program uses to play
// Unity's part (lay out objects, run frames, start a new run).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool mDestroyed;

        internal virtual bool IsDestroyed
        {
            get { return mDestroyed; }
        }

        // As in Unity, a destroyed object equals null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.IsDestroyed;
            bool bGone = ReferenceEquals(b, null) || b.IsDestroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object o)
        {
            return o is Object other && this == other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Clones a GameObject with its components and children; references inside the clone to
        // the original's parts point at the clone's own parts. The clone is awakened.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject or a Component can be cloned here; any other Object fails the
            // cast, whereas Unity's Instantiate also clones other objects such as
            // ScriptableObjects.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object part in map.Values)
            {
                if (part is Component component)
                {
                    Remap(component, map);
                }
            }
            copy.Wake();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.mActive = source.mActive;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.mParent = parent;
            parent?.mChildren.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform)
                    continue;
                // MemberwiseClone copies every field, private ones included, and shares arrays and
                // lists with the original; Unity copies only serialized fields and gives the clone
                // its own serialized arrays and lists.
                var cc = (Component)c.MemberwiseClone();
                if (cc is MonoBehaviour mb)
                {
                    mb.mAwoken = mb.mStarted = false;
                }
                copy.mComponents.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.mChildren)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                }
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.sAll)
            {
                if (!go.InScene || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.mComponents)
                {
                    if (type.IsInstanceOfType(c))
                        return c;
                }
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // On a child this marks its root; Unity acts only on root objects and warns for any
            // other.
            go.transform.root.gameObject.mKept = true;
        }

        // Destroys the object at once (Unity waits for the end of the frame), children first.
        public static void Destroy(GameObject go)
        {
            // Only whole GameObjects can be destroyed here; Unity's Destroy takes any Object, a
            // single component included, and an optional delay.
            if (go == null)
                return;
            foreach (Transform child in go.transform.mChildren.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component c in go.mComponents)
            {
                if (c is MonoBehaviour mb && mb.mAwoken)
                    mb.Send("OnDestroy");
            }
            go.mDestroyed = true;
            go.transform.mParent?.mChildren.Remove(go.transform);
            GameObject.sAll.Remove(go);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> sAll = new List<GameObject>();
        internal List<Component> mComponents = new List<Component>();
        internal bool mActive = true;
        internal bool mKept;
        internal bool mPrefab;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            sAll.Add(this);
            transform = new Transform();
            transform.mGameObject = this;
            mComponents.Add(transform);
        }

        public bool activeSelf
        {
            get { return mActive; }
        }

        public bool activeInHierarchy
        {
            get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { return !transform.root.gameObject.mPrefab; }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            mActive = value;
            Wake();
        }

        // Awake for every behaviour not yet awakened, once the object is active in the scene.
        internal void Wake()
        {
            if (!activeInHierarchy || !InScene)
                return;
            foreach (Component c in mComponents.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.mAwoken)
                {
                    mb.mAwoken = true;
                    mb.Send("Awake");
                }
            }
            foreach (Transform child in transform.mChildren.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T));
            c.mGameObject = this;
            mComponents.Add(c);
            Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T found)
                    return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        internal override bool IsDestroyed
        {
            get { return mDestroyed || mGameObject.IsDestroyed; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here enabled is a plain field, so changing it sends no OnEnable or OnDisable, unlike
        /// Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;

        // Calls a Unity message (Awake, Start, Update, OnDestroy) if the script declares it.
        internal void Send(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal bool IsLive
        {
            get { return this && enabled && mAwoken && gameObject.activeInHierarchy; }
        }
    }

    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return mParent; }
        }

        internal Transform root
        {
            get { return mParent == null ? this : mParent.root; }
        }

        // World position is the parent's plus the local one; rotation and scale are not applied.
        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public Quaternion localRotation
        {
            get { return new Quaternion { mEuler = localEulerAngles }; }
            set { localEulerAngles = value.mEuler; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            mParent?.mChildren.Remove(this);
            mParent = newParent;
            newParent?.mChildren.Add(this);
            position = world;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// This struct defines no == operator, unlike Unity's Vector3, whose == treats nearly equal
    /// vectors as equal.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Holds Euler angles only; no quaternion maths is needed here.
    public struct Quaternion
    {
        internal Vector3 mEuler;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static System.Random sRandom = new System.Random();

        public static float Range(float min, float max)
        {
            // The float form never returns max here, whereas Unity's float Range can return max.
            return min + (float)sRandom.NextDouble() * (max - min);
        }

        // The int form excludes max, as in Unity.
        public static int Range(int min, int max)
        {
            return sRandom.Next(min, max);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>
        /// The sizes change at once and fullscreen is ignored; Unity applies a resolution change
        /// only when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Setting this changes nothing here; each frame lasts as long as the value passed to
        /// RunFrame.
        /// </summary>
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; }

        // Destroys every scene object not kept by DontDestroyOnLoad; the level's own objects are
        // laid out by the host.
        public static void LoadLevel(string levelName)
        {
            // Any name is accepted here, whereas Unity reports an error for a level that is not in
            // the build.
            loadedLevelName = levelName;
            foreach (GameObject go in GameObject.sAll.ToArray())
            {
                if (go.transform.parent == null && go.InScene && !go.mKept)
                    Object.Destroy(go);
            }
        }
    }

    // Kept in memory; Save writes it to a file in the user's application-data folder, which the
    // next run reads back.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> sValues;

        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UnityStub", "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return sValues;
            }
        }

        internal static void Forget()
        {
            sValues = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return int.TryParse(GetString(key, null), out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Channels and stream are ignored and no sample data is kept; Unity's clip holds a
            // sample buffer.
            return new AudioClip { name = name, length = lengthSamples * 1f / frequency };
        }
    }

    // Plays nothing; it is busy from Play until the clip's length has passed on the frame clock.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float mPlayUntil = -1;

        public bool isPlaying
        {
            get { return Time.time < mPlayUntil; }
        }

        public void Play()
        {
            mPlayUntil = Time.time + clip.length;
        }

        public void Stop()
        {
            mPlayUntil = -1;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    // The host's side of the stand-in, outside Unity's names.
    public static class StubHost
    {
        // A prefab stands outside the scene: no messages, not found by FindObjectOfType.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.mPrefab = true;
            return go;
        }

        // Adds a component as a scene holds it: its fields are set before the object wakes.
        public static T AddComponent<T>(GameObject go, Action<T> setup) where T : Component
        {
            go.SetActive(false);
            T component = go.AddComponent<T>();
            setup?.Invoke(component);
            go.SetActive(true);
            return component;
        }

        // One frame: Start where due, Update on each live behaviour, tweens, then the clock moves.
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            // No FixedUpdate, LateUpdate or OnEnable is ever sent, unlike Unity's frame.
            Time.deltaTime = deltaTime;
            var live = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.sAll)
            {
                foreach (Component c in go.mComponents)
                {
                    if (c is MonoBehaviour mb && mb.IsLive)
                        live.Add(mb);
                }
            }
            foreach (MonoBehaviour mb in live)
            {
                if (mb.IsLive && !mb.mStarted)
                {
                    mb.mStarted = true;
                    mb.Send("Start");
                }
            }
            foreach (MonoBehaviour mb in live)
            {
                if (mb.IsLive)
                    mb.Send("Update");
            }
            DG.Tweening.DOTween.Update(deltaTime);
            Time.time += deltaTime;
        }

        // Ends this run as quitting would: every object is destroyed, tweens dropped, the clock
        // reset, and PlayerPrefs is read from disk again on its next use.
        public static void NewRun()
        {
            foreach (GameObject go in GameObject.sAll.ToArray())
            {
                if (go.transform.parent == null)
                    Object.Destroy(go);
            }
            DG.Tweening.DOTween.KillAll();
            Time.time = 0;
            Application.loadedLevelName = null;
            // Values changed without Save are lost, whereas Unity also writes PlayerPrefs to disk
            // when the application quits.
            PlayerPrefs.Forget();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
