// Stand-in for the Unity engine (UnityEngine): Transform, position, rotation and scale of a
// GameObject in a parent-child hierarchy. Keeps local values and composes world values through
// the parents for real (position, rotation, lossyScale, TransformPoint and friends), keeps the
// child order, and sends OnTransformChildrenChanged/OnTransformParentChanged.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Enumerating the children walks a copy of the child list taken when the loop starts, unlike
    /// Unity, whose enumerator reads the live children by index; so in Unity, children moved to
    /// another parent inside a foreach can be skipped, but here none are.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        protected internal Transform() { }

        // ---- local values ----

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => m_LocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = Normalized(value);
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        // ---- world values ----

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : Normalized(m_Parent.rotation * m_LocalRotation);
            set => m_LocalRotation = Normalized(m_Parent == null ? value : Conjugate(m_Parent.rotation) * value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        /// <summary>World scale as the product of the scales up the chain (rotation skew ignored, as Unity's lossy value does).</summary>
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 forward
        {
            get => rotation * new Vector3(0f, 0f, 1f);
            set => rotation = Quaternion.LookRotation(value, new Vector3(0f, 1f, 0f));
        }

        public Vector3 up => rotation * new Vector3(0f, 1f, 0f);

        public Vector3 TransformPoint(Vector3 position)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
                position = t.m_LocalPosition + t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, position);
            return position;
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            if (m_Parent != null) position = m_Parent.InverseTransformPoint(position);
            return DivideSafe(Conjugate(m_LocalRotation) * (position - m_LocalPosition), m_LocalScale);
        }

        // ---- moving ----

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);

        public void Rotate(Vector3 eulers, Space relativeTo) => ApplyRotation(Quaternion.Euler(eulers), relativeTo);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);

        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);

        public void Rotate(Vector3 axis, float angle, Space relativeTo) => ApplyRotation(AxisAngle(axis, angle), relativeTo);

        void ApplyRotation(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent) return;
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: '" + name + "' cannot become a child of itself or of its own child.");
                    return;
                }
            }
            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;
            Transform oldParent = m_Parent;
            oldParent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                m_LocalScale = parent == null ? worldScale : DivideSafe(worldScale, parent.lossyScale);
            }
            AfterParentChanged(oldParent);
        }

        /// <summary>Messages and asset/active bookkeeping after the parent changed.</summary>
        internal void AfterParentChanged(Transform oldParent)
        {
            GameObject go = m_GameObject;
            bool asset = m_Parent != null && m_Parent.m_GameObject.m_IsAsset;
            if (go.m_IsAsset != asset && (asset || oldParent != null)) LiveObjects.SetAsset(go, asset);
            else LiveObjects.Refresh(go);
            if (oldParent != null) LiveObjects.SendChildrenChanged(oldParent);
            if (m_Parent != null) LiveObjects.SendChildrenChanged(m_Parent);
            LiveObjects.SendParentChanged(this);
        }

        /// <summary>Enumerates the children (a snapshot, so reparenting inside the loop is safe).</summary>
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        // ---- math helpers ----

        static Quaternion Conjugate(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        static Quaternion Normalized(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-12f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        static Quaternion AxisAngle(Vector3 axis, float degrees)
        {
            float len = axis.magnitude;
            if (len < 1e-12f) return new Quaternion(0f, 0f, 0f, 1f);
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half) / len;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        static Vector3 DivideSafe(Vector3 v, Vector3 by)
        {
            return new Vector3(by.x == 0f ? 0f : v.x / by.x, by.y == 0f ? 0f : v.y / by.y, by.z == 0f ? 0f : v.z / by.z);
        }
    }
}
