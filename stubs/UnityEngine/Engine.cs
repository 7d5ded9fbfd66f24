// Stand-in for Unity's scene objects (Object, GameObject, Component, MonoBehaviour, Transform, RectTransform)
// and for the engine's frame: only what the game's scripts call, plus the host's frame call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every new GameObject in one scene list. When the host calls runFrame, each behaviour
    /// of a shown object gets Start once and then Update.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity also clones child objects and puts the clone at the root. This stub copies only
        /// the object's own components, shallowly, so the copied Transform keeps the original's
        /// parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Clone the object with its components, each bound to the clone
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.components.Clear();
            foreach (Component component in original.components)
            {
                Component copy = component.copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.SetActive(original.activeSelf);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string pName)
        {
            name = pName;
            // Unity starts a GameObject with a plain Transform, but this stub always adds a
            // RectTransform.
            AddComponent<RectTransform>();    // every object of the game is a UI object
            Engine.addToScene(this);
        }

        public bool activeSelf { get; private set; } = true;

        // Shown only when it and all its parents are shown
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                { return found; }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Quaternion rotation = Quaternion.identity;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void SetParent(Transform pParent)
        {
            parent = pParent;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    // The engine's frame, called by the host
    public static class Engine
    {
        static List<GameObject> sceneObjectList = new List<GameObject>();
        static HashSet<MonoBehaviour> startedSet = new HashSet<MonoBehaviour>();

        public static IReadOnlyList<GameObject> sceneObjects
        {
            get { return sceneObjectList; }
        }

        public static void newScene()
        {
            sceneObjectList = new List<GameObject>();
            startedSet = new HashSet<MonoBehaviour>();
        }

        internal static void addToScene(GameObject gameObject)
        {
            sceneObjectList.Add(gameObject);
        }

        // For every shown object: Start once before its first Update, then Update
        public static void runFrame(float deltaTime)
        {
            // Unity also calls Awake and OnEnable, but this stub calls only Start and Update.
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviourList = new List<MonoBehaviour>();
            foreach (GameObject gameObject in new List<GameObject>(sceneObjectList))
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is MonoBehaviour behaviour)
                        { behaviourList.Add(behaviour); }
                    }
                }
            }

            foreach (MonoBehaviour behaviour in behaviourList)
            {
                if (startedSet.Add(behaviour))
                { call(behaviour, "Start"); }
            }
            foreach (MonoBehaviour behaviour in behaviourList)
            {
                if (behaviour.gameObject.activeInHierarchy)
                { call(behaviour, "Update"); }
            }
        }

        static void call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
