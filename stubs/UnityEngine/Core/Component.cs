// Stand-in for the Unity engine (UnityEngine): Component, the base of everything attached to a
// GameObject. Knows its GameObject and forwards name and the GetComponent family to it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This class declares no GetComponents, GetComponentInChildren&lt;T&gt;, TryGetComponent or
    /// CompareTag, all of which Unity's Component has.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;

        internal override string GetObjectName() => m_GameObject != null ? m_GameObject.name : base.GetObjectName();

        internal override void SetObjectName(string value)
        {
            if (m_GameObject != null) m_GameObject.name = value;
            else base.SetObjectName(value);
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);

        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);

        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
    }
}
