// Stand-in for the Unity engine, written from the calls in src/: objects, components and the
// transform tree. It renders nothing; Engine runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps. It has a name and finds and makes objects.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the object with copies of its components, at the given place, into the scene.
        /// The copy wakes at once, as in the engine.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.name = copy.name;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            Engine.Trace("new " + copy.name + " at " + position);
            Engine.Wake();
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene at the end of the frame; outside a
        /// frame, at once.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (Engine.stepping)
            {
                Engine.destroyed.Add(obj);
                return;
            }
            Engine.Trace("destroy " + obj.name);
            foreach (GameObject gone in Engine.objects.Where(o => o.transform.IsUnder(obj.transform)).ToList())
            {
                Engine.TakeOut(gone);
            }
        }

        /// <summary>
        /// Keeps the object and its children when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Live objects only: prefabs, hidden and destroyed objects are not found.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.live).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Looks at this object first, then up through its parents.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform at = transform; at != null; at = at.parent)
            {
                T found = at.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    /// <summary>
    /// A script. The engine calls its messages by name, public or not.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; Engine resumes it when its wait is over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.Run(this, (IEnumerator)method.Invoke(this, null));
        }
    }

    /// <summary>
    /// An object of the scene, or a prefab that the host keeps out of it. It is live while it and its
    /// parents are active and it is in the scene.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool inScene = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool live
        {
            get { return inScene && activeInHierarchy; }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Engine.Trace(name + (value ? " shown" : " hidden"));
            }
        }

        /// <summary>
        /// Calls the method of that name on each script of the object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            Message(methodName, null);
        }

        internal void Message(string methodName, object argument)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, methodName, argument);
            }
        }

        /// <summary>
        /// The first live object with the tag, or null.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.live && o.tag == tag);
        }
    }

    /// <summary>
    /// Place and facing. A child keeps its offset from its parent's position; rotations are not
    /// passed down.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the world position, as in the engine.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 forward
        {
            get { return rotation.facing; }
        }

        /// <summary>
        /// Faces the point. Looking at its own position leaves the facing as it is.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 0)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        internal bool IsUnder(Transform other)
        {
            for (Transform at = this; at != null; at = at.parent)
            {
                if (at == other)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
