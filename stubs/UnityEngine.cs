// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): a plain replacement written from
// what the scripts, the example and the tests call, under Unity's names. It keeps the scene, runs
// the life cycle, messages, Invoke and Destroy, and does the vector maths. Physics is not
// simulated and nothing is drawn; the host runs frames with Engine.Frame and sets Input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine.Networking { }
namespace UnityEngine.Networking.Match { }
namespace UnityEngine.Events { }

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        // Copies a GameObject with its children and components; the copy is a root.
        public static T Instantiate<T>(T original) where T : Object => (original as GameObject).Copy() as T;

        /// <summary>
        /// The copy keeps the original's name, where Unity adds "(Clone)". Both overloads cast to
        /// GameObject, so passing a component throws NullReferenceException, where Unity copies
        /// that component's whole GameObject.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        // Removes a GameObject with its children, or one component, at the frame's end or after t seconds.
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null)
                Engine.destroys.Add((obj, Time.now + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag nobody uses gives an empty array in this stub, where Unity throws for a tag not
        /// defined in its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Receive(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            if (!Broadcast(methodName) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Receive(string methodName, object value)
        {
            bool found = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                found |= behaviour.Call(methodName, value);
            return found;
        }

        bool Broadcast(string methodName)
        {
            bool found = Receive(methodName, null);
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf)
                    found |= child.gameObject.Broadcast(methodName);
            return found;
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => c != transform))
                copy.components.Add(component.Clone(copy));
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Copy().transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);

        internal Component Clone(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            if (clone is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.now + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.behaviour, this) && i.method == methodName);

        // Calls the method of that name, private ones too, as the engine does.
        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (destroyed || method == null)
                return false;
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            return true;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is stored as a world value on its own, so moving a parent leaves its children
        /// where they are, unlike Unity, where children move with the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// Any name counts as playing, clip or not, until the next Play; Unity plays only clips the
        /// component holds and stops a clip that does not loop when it ends.
        /// </summary>
        public void Play(string animation) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
                return target;
            return current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    // Degrees; Euler turns z, then x, then y; forward is +z and up +y.
    public struct Quaternion
    {
        N.Quaternion value;
        Quaternion(N.Quaternion value) { this.value = value; }
        const float Degree = MathF.PI / 180;

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree));
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.value, b.value, Mathf.Clamp(t, 0, 1)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.value);

        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 f = forward;
            if (f == N.Vector3.Zero)
                return identity;
            f = N.Vector3.Normalize(f);
            N.Vector3 right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f)), up = N.Vector3.Cross(f, right);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
                right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static float now;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    // Device state that the host sets, as the device would.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// An axis the host has not set reads 0, where Unity throws for an axis that is not set up
        /// in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }

        // Ends the scene: every object is destroyed and every pending Invoke dropped.
        public static void LoadLevel(int index)
        {
            foreach (GameObject gameObject in Engine.objects.ToList())
                Engine.Remove(gameObject);
            Engine.invokes.Clear();
            Engine.destroys.Clear();
            loadedLevel = index;
            Debug.Log("LoadLevel " + index);
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    // The stand-in's own clock: the host (example or test) runs the scene one frame at a time.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();

        // Awake, then Start where not yet called, Update, then the due Invokes and Destroys.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            List<MonoBehaviour> waking;
            do
            {
                // Awake runs only at the next Frame, not during AddComponent or Instantiate as in
                // Unity, so anything Awake sets is missing until a frame runs.
                waking = Running().Where(b => !b.awoken).ToList();
                foreach (MonoBehaviour behaviour in waking)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            } while (waking.Count > 0);
            // Start here also reaches disabled behaviours, where Unity waits until the script is
            // enabled.
            foreach (MonoBehaviour behaviour in Running().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Running().Where(b => b.enabled).ToList())
                behaviour.Call("Update");
            foreach (var invoke in invokes.Where(i => i.due <= Time.now).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invoke);
                invoke.behaviour.Call(invoke.method);
            }
            foreach (var destroy in destroys.Where(d => d.due <= Time.now).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.target);
            }
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Remove(Object target)
        {
            if (target.destroyed)
                return;
            target.destroyed = true;
            if (target is Component component)
                component.gameObject.components.Remove(component);
            if (target is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.transform.parent = null;
                gameObject.components.ForEach(c => c.destroyed = true);
                foreach (Transform child in gameObject.transform.children.ToList())
                    Remove(child.gameObject);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    // The value is kept between minValue and maxValue.
    public class Slider : Component
    {
        /// <summary>
        /// Changing minValue or maxValue does not re-clamp the stored value, unlike Unity's Slider.
        /// </summary>
        public float minValue = 0, maxValue = 1;
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}
