// Stand-in of the Unity engine, not Unity: game objects, components and frames as the scripts use them,
// plainly, and Engine, the calls through which the host runs frames and draws the gizmos.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        public static T Instantiate<T>(T original) where T : Object {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Copy(null);
            copy.name += "(Clone)";
            // Clones here are always active; Unity keeps the original's active state, so an
            // inactive prefab gives an inactive clone.
            copy.SetActive(true);
            return (T)(original is GameObject ? copy : (Object)copy.components[source.components.IndexOf(original as Component)]);
        }
    }

    public class GameObject : Object {
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object") {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        // As Unity's serializer does, a public List left null gets an empty one.
        internal Component Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            foreach (FieldInfo field in component.GetType().GetFields())
                if (field.GetValue(component) == null && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            if (activeInHierarchy)
                Engine.Notify(component, true);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                Engine.Notify(this, value);
        }

        // An inactive copy with its components' field values and its children.
        internal GameObject Copy(Transform parent) {
            GameObject copy = new GameObject(name) { active = false };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components.Skip(1)) {
                Component added = copy.Add((Component)Activator.CreateInstance(component.GetType()));
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(added, field.GetValue(component));
            }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Copy(copy.transform).active = transform.GetChild(i).gameObject.active;
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field here: changing it calls no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
        /// <summary>
        /// Routines here keep running after their object is deactivated; Unity stops them.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class Transform : Component {
        /// <summary>
        /// A plain field, not worked out from the parent: moving a parent leaves its children where
        /// they are, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    // The host's calls: every game object made, the log of what the engine did, frames, gizmos, a new scene.
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        internal static readonly List<(MonoBehaviour target, string method, float time, float repeat)> invokes = new();
        static readonly List<(IEnumerator routine, float time)> routines = new();
        static readonly HashSet<MonoBehaviour> awoken = new(), started = new();
        internal static KeyCode keyUp;

        public static void Print(string line) {
            Console.WriteLine(line);
            log.Add(line);
        }

        public static void NewScene() {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
        }

        // One frame of the given length, with the given key released in it.
        public static void Frame(float deltaTime, KeyCode keyReleased = KeyCode.None) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            keyUp = keyReleased;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (started.Add(behaviour))
                    Call(behaviour, "Start");
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList()) {
                invokes.Remove(invoke);
                if (invoke.repeat > 0)
                    invokes.Add((invoke.target, invoke.method, invoke.time + invoke.repeat, invoke.repeat));
                Call(invoke.target, invoke.method);
            }
            foreach (var routine in routines.Where(r => r.time <= Time.time).ToList()) {
                routines.Remove(routine);
                Resume(routine.routine);
            }
            keyUp = KeyCode.None;
        }

        public static void DrawGizmos() {
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "OnDrawGizmos");
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void Resume(IEnumerator routine) {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal static void Notify(GameObject gameObject, bool on) {
            foreach (Component component in gameObject.components.ToList())
                Notify(component, on);
            for (int i = 0; i < gameObject.transform.childCount; i++)
                if (gameObject.transform.GetChild(i).gameObject.activeSelf)
                    Notify(gameObject.transform.GetChild(i).gameObject, on);
        }

        // Awake once, then OnEnable; OnDisable; skipped where an earlier call changed the object's state.
        internal static void Notify(Component component, bool on) {
            if (component is MonoBehaviour behaviour && on == behaviour.gameObject.activeInHierarchy) {
                if (on && awoken.Add(behaviour))
                    Call(behaviour, "Awake");
                if (behaviour.enabled && awoken.Contains(behaviour) && on == behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, on ? "OnEnable" : "OnDisable");
            }
        }
    }
}
