// Stand-in for UnityEngine's GameObject (the Unity engine can't be had here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;
        Transform trans;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.Attach(this);
            components.Add(trans);
            Engine.Register(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                Transform p = trans.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            List<GameObject> tree = new List<GameObject>();
            Engine.CollectTree(this, tree);
            List<bool> before = new List<bool>();
            foreach (GameObject g in tree) before.Add(g.activeInHierarchy);
            active = value;
            Engine.ApplyActivation(tree, before);
        }

        internal void SetActiveRaw(bool value) { active = value; }

        /// <summary>
        /// Any string is compared by plain equality here, unlike Unity, which reports an error when
        /// the tag is not defined in the project.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            Serialization.ApplyDefaults(c);
            c.Attach(this);
            components.Add(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            GetComponentsInChildren<T>(includeInactive, found);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            GetComponentsInChildren<T>(includeInactive, found);
            return found.ToArray();
        }

        // Self first (always searched, active or not), then children depth first; inactive
        // children only when asked.
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            Collect(this, true, result, includeInactive);
        }

        static void Collect<T>(GameObject go, bool self, List<T> result, bool includeInactive)
        {
            if (go.destroyed || (!self && !includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.components)
                if (c is T) result.Add((T)(object)c);
            foreach (Transform child in go.trans.children.ToArray())
                Collect(child.gameObject, false, result, includeInactive);
        }

        // Active objects only. "a/b/c": "a" is a root (or any object of that name), then children by name.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            List<GameObject> candidates = new List<GameObject>();
            foreach (GameObject go in Engine.AllObjects())
                if (go.trans.parent == null && go.name == parts[0] && go.activeInHierarchy) candidates.Add(go);
            if (!name.StartsWith("/"))
                foreach (GameObject go in Engine.AllObjects())
                    if (go.trans.parent != null && go.name == parts[0] && go.activeInHierarchy) candidates.Add(go);
            foreach (GameObject start in candidates)
            {
                Transform t = start.trans;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    Transform next = null;
                    foreach (Transform child in t.children)
                        if (child.gameObject.name == parts[i] && child.gameObject.activeInHierarchy) { next = child; break; }
                    t = next;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }
}
