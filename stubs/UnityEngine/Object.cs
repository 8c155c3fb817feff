// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Transform, Behaviour and MonoBehaviour, as far as the scripts and the example use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects can be copied here; Unity also accepts a component and returns the
            // copy's matching component.
            GameObject copy = Engine.Clone(original as GameObject);
            Engine.Enable(copy);
            return copy as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone(original as GameObject);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Enable(copy);
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed; a component passed here stays, unlike Unity, which
            // removes it.
            Engine.toDestroy.Add(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.roots.Add(transform);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Engine.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T));
        }

        internal Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Enable(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<GameObject> found = new List<GameObject>();
            Engine.Collect(transform, found);
            return found.SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName, new object[0], true);
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name, so a path such as Canvas/Panel is not followed as Unity's
            // Find does.
            return Engine.Objects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The local position and rotation are kept, so the world place changes, unlike
                // Unity, where setting parent keeps the world position and rotation.
                Siblings().Remove(this);
                parentTransform = value;
                Siblings().Add(this);
            }
        }

        internal List<Transform> Siblings()
        {
            return parentTransform == null ? Engine.roots : parentTransform.children;
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found == null ? null : found.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { behaviour = this, methodName = methodName, due = Engine.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.behaviour == this && i.methodName == methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            coroutines.Add(routine);
            Engine.Step(this, routine);
        }
    }
}
