// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and ScriptableObject (the Unity engine can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public override string name { get { return owner == null ? base.name : owner.name; } }
        /// <summary>
        /// Read-only in this stub, whereas Unity's Component.tag can also be set, which changes the
        /// GameObject's tag.
        /// </summary>
        public string tag { get { return owner.tag; } }
        public bool CompareTag(string t) { return owner.CompareTag(t); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { owner.GetComponentsInChildren<T>(includeInactive, result); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;      // Awake has run
        internal bool enableCalled; // OnEnable ran and OnDisable has not since
        internal bool started;     // Start has run

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.OnEnabledChanged(this);
            }
        }

        internal void SetEnabledRaw(bool value) { isEnabled = value; }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine, null); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, null, routine); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T so = Activator.CreateInstance<T>();
            Serialization.ApplyDefaults(so);
            so.name = "";
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
            return so;
        }
    }
}
