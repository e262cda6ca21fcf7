// Stand-in for the Unity engine (UnityEngine): objects in a hierarchy, components, MonoBehaviours
// run from a frame loop, and coroutines. Only what the game's scripts call; Unity can't run here.
// PlayerLoop is what the Unity player does: the start calls Frame with a simulated time step.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity objects, components and coroutines that the game calls. PlayerLoop.Frame
    /// plays the part of the Unity player's frame: objects become roots through Transform.parent,
    /// and Frame awakens, starts and updates the active behaviours, then steps the coroutines.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject is destroyed here, and at once. Unity also destroys a component passed
        /// on its own, and it delays destruction until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) gameObject.Destroy();
        }

        /// <summary>
        /// Only a GameObject can be cloned here; anything else fails the cast. Unity also clones a
        /// component's object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Copy(parent);
        }
    }

    public class SerializeFieldAttribute : Attribute { }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to an
            // object made with this constructor.
            AddComponent<RectTransform>().parent = null;
        }

        private GameObject() { }

        public Transform transform => (Transform)_components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here. Unity also sends OnEnable or OnDisable, and it stops the
        /// object's coroutines when the object is deactivated.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        /// <summary>The object's own components of that type, then those of every object below it.</summary>
        public T[] GetComponentsInChildren<T>() => Subtree().SelectMany(o => o._components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var gameObject in child.gameObject.Subtree()) yield return gameObject;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject { name = name + "(Clone)", activeSelf = activeSelf };
            foreach (var component in _components) copy._components.Add(component.CopyTo(copy));
            copy.transform.parent = parent;
            foreach (var child in transform.children.ToArray()) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void Destroy()
        {
            if (destroyed) return;
            foreach (var gameObject in Subtree().ToList())
            {
                gameObject.destroyed = true;
                foreach (var behaviour in gameObject._components.OfType<MonoBehaviour>()) behaviour.Destroyed();
            }
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component CopyTo(GameObject copy)
        {
            var component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => _parent;
            set
            {
                (_parent?.children ?? PlayerLoop.roots).Remove(this);
                _parent = value;
                if (!gameObject.destroyed) (value?.children ?? PlayerLoop.roots).Add(this);
            }
        }

        internal override Component CopyTo(GameObject copy)
        {
            var transform = (Transform)base.CopyTo(copy);
            transform._parent = null;
            transform.children = new List<Transform>();
            return transform;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, anchoredPosition;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 localScale = new Vector2(1, 1);
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awake && gameObject.activeInHierarchy)
                    behaviour.Call(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started, destroyed;

        internal void Call(string method)
        {
            var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (found != null) ((Action)Delegate.CreateDelegate(typeof(Action), this, found))();
        }

        internal void Destroyed()
        {
            if (destroyed) return;
            destroyed = true;
            if (awake) Call("OnDestroy");
            StopAllCoroutines();
        }

        internal override Component CopyTo(GameObject copy)
        {
            var behaviour = (MonoBehaviour)base.CopyTo(copy);
            behaviour.awake = behaviour.started = behaviour.destroyed = false;
            return behaviour;
        }

        /// <summary>Runs the routine at once up to its first yield, then from the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in PlayerLoop.coroutines.Where(c => c.owner == this)) coroutine.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator _routine;
        private int _frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; _routine = routine; }

        internal void Advance()
        {
            _frame = PlayerLoop.frameCount;
            if (!_routine.MoveNext()) done = true;
        }

        /// <summary>Resumes the routine once, in a later frame than its last yield, when what it waits for is over.</summary>
        internal void Step()
        {
            if (done || _frame == PlayerLoop.frameCount) return;
            bool ready = _routine.Current switch
            {
                WaitForSeconds wait => Time.time >= wait.until,
                WaitUntil wait => wait.predicate(),
                Coroutine nested => nested.done,
                _ => true
            };
            if (ready) Advance();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly double until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>What the Unity player does each frame. Not part of Unity's own API.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;

        public static IEnumerable<GameObject> Roots => roots.Select(t => t.gameObject).ToArray();

        /// <summary>Awake and OnEnable of new behaviours on active objects, then Start, Update and the coroutines.</summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            // Awake waits for the next Frame here, while Unity calls it as soon as an active
            // object is created or instantiated.
            foreach (var behaviour in Behaviours().Where(b => !b.awake))
            {
                behaviour.awake = true;
                behaviour.Call("Awake");
                if (behaviour.enabled) behaviour.Call("OnEnable");
            }
            foreach (var behaviour in Behaviours().Where(b => b.awake && !b.started && b.enabled))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b.started && b.enabled)) behaviour.Call("Update");
            foreach (var coroutine in coroutines.ToArray()) coroutine.Step();
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Unloads the scene: every object is destroyed and time starts again.</summary>
        public static void Clear()
        {
            foreach (var root in Roots) root.Destroy();
            coroutines.Clear();
            // Unity never turns Time.time back during a run, even when a scene is unloaded.
            Time.time = 0;
        }

        private static List<MonoBehaviour> Behaviours() => Roots.SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>())
            .Where(b => !b.destroyed && b.gameObject.activeInHierarchy).ToList();

        internal static void Print(string line) => Console.WriteLine($"{Time.time,7:0.00}s  {line}");
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
