// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems and
// UnityEngine.SceneManagement): only the members that the game's scripts call and the few that a
// host needs to set a scene up. It runs the scripts' messages, frames and coroutines as Unity does,
// through Engine.RunFrame; it has no rendering, physics, input, assets, hierarchy or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene; a destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null)
            {
                return (a is null || a.destroyed) && (b is null || b.destroyed);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its components; the copy comes out active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.activeSelf = false;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Clone());
            }
            copy.SetActive(true);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.Remove();
            }
            else if (obj is Component component)
            {
                component.Remove();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    /// <summary>
    /// An object in the scene: a name, a tag, an active flag and its components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = Attach(new Transform());
            all.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Turning an object on wakes its scripts (Awake once, then OnEnable); turning it off
        /// disables them and stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf || destroyed)
            {
                return;
            }
            activeSelf = value;
            foreach (MonoBehaviour script in Scripts())
            {
                if (activeSelf != value)
                {
                    break;
                }
                if (value)
                {
                    script.Wake();
                }
                else
                {
                    script.Sleep();
                }
            }
        }

        /// <summary>
        /// Calls the named method on every script of an active object, as trigger contacts and
        /// animation events do.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => activeSelf && !s.destroyed))
            {
                script.Send(methodName, value);
            }
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.activeSelf && g.tag == tag).ToArray();
        }

        internal MonoBehaviour[] Scripts() => components.OfType<MonoBehaviour>().ToArray();

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour script)
            {
                script.Wake();
            }
            return component;
        }

        internal void Remove()
        {
            SetActive(false);
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            all.Remove(this);
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal virtual Component Clone() => (Component)MemberwiseClone();

        internal virtual void Remove()
        {
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    /// <summary>
    /// A component that can be turned on and off.
    /// </summary>
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Toggled();
                }
            }
        }

        internal virtual void Toggled()
        {
        }
    }

    /// <summary>
    /// A script: its messages are found by name on its class and base classes, private ones
    /// included, as Unity finds them.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private bool awoken;
        private bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        internal bool Running => enabled && awoken && !destroyed && gameObject.activeSelf;

        internal override void Toggled()
        {
            if (awoken && gameObject.activeSelf)
            {
                Send(enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (Running)
            {
                Send("OnEnable");
            }
        }

        internal void Sleep()
        {
            if (awoken && enabled)
            {
                Send("OnDisable");
            }
            Engine.StopCoroutines(this);
        }

        /// <summary>
        /// Runs one frame message, after Start the first time the script runs.
        /// </summary>
        internal void Frame(string message)
        {
            if (Running && !started)
            {
                started = true;
                Send("Start");
            }
            if (Running)
            {
                Send(message);
            }
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal override void Remove()
        {
            if (gameObject.activeSelf)
            {
                Sleep();
            }
            base.Remove();
        }

        internal void Send(string message, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, flags);
                if (method != null && method.GetParameters().Length == args.Length)
                {
                    try
                    {
                        method.Invoke(this, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Engine.Report(e.InnerException);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The host's side of the stand-in: runs frames as Unity's player loop does.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static int frameCount;

        /// <summary>
        /// One frame of the given length: Time advances, FixedUpdate then Update run on each
        /// running script (Start first, once), then the coroutines that are due go on.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour script in GameObject.all.ToArray().SelectMany(g => g.Scripts()))
                {
                    script.Frame(message);
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && frameCount > routine.frame && Time.time >= routine.wakeAt - 0.0001f)
                {
                    Step(routine);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        internal static void Report(Exception e) => Console.Error.WriteLine(e);

        private static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            routine.wakeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>
    /// Where an object stands.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    /// <summary>
    /// A collider; contacts come from the host, through SendMessage.
    /// </summary>
    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A body with no physics: velocity is kept, not integrated.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    /// <summary>
    /// Holds the animation parameters that scripts set; it plays nothing.
    /// </summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        internal override Component Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    /// <summary>
    /// A 2D vector.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
    }

    /// <summary>
    /// A 3D vector.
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        /// <summary>
        /// Steps toward the target by at most maxDistanceDelta; a negative step moves away from it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance == 0 || distance <= maxDistanceDelta)
            {
                return target;
            }
            return current + toTarget / distance * maxDistanceDelta;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    /// <summary>
    /// Game time, set by Engine.RunFrame.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Yielded by a coroutine to wait that many seconds of game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Writes to standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// An inspector heading; it does nothing here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI text; it only holds its string.
    /// </summary>
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Keeps the UI's selected object; the last one enabled is the current one.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public GameObject firstSelectedGameObject;

        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        private void OnEnable() => current = this;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene; only its name is kept.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Loads scenes by name: the host builds each scene's objects after loading it.
    /// </summary>
    public static class SceneManager
    {
        private static Scene active = new Scene { name = "" };

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Removes every object that DontDestroyOnLoad does not keep; the active scene then has
        /// that name.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in GameObject.all.Where(g => !g.kept).ToArray())
            {
                Object.Destroy(gameObject);
            }
            active = new Scene { name = sceneName };
        }
    }
}
