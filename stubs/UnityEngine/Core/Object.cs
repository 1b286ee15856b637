// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object.
// Keeps a name and an instance id, and gives Unity's "fake null": once an object is destroyed,
// == null, != null and the implicit bool treat it as null. Instantiate makes real deep copies
// (see ObjectCloner), Destroy is deferred to the end of the frame, DestroyImmediate acts at once.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceId;

        internal readonly int m_InstanceId;
        string m_Name = "";
        internal bool m_Destroyed;

        public Object()
        {
            m_InstanceId = Interlocked.Increment(ref s_NextInstanceId);
        }

        /// <summary>Components read and write the name of their GameObject, as in Unity.</summary>
        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() => m_Name;
        internal virtual void SetObjectName(string value) => m_Name = value ?? "";

        public int GetInstanceID() => m_InstanceId;

        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        // ---- fake null ----

        internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;

        static bool SameObject(Object x, Object y)
        {
            bool xNull = !IsAlive(x), yNull = !IsAlive(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y) => SameObject(x, y);
        public static bool operator !=(Object x, Object y) => !SameObject(x, y);
        public static implicit operator bool(Object exists) => IsAlive(exists);

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return SameObject(this, (Object)other);
        }

        public override int GetHashCode() => m_InstanceId;

        // ---- Instantiate ----

        public static Object Instantiate(Object original) => ObjectCloner.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => ObjectCloner.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
            => ObjectCloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
            => ObjectCloner.Clone(original, null, false, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
            => ObjectCloner.Clone(original, parent, false, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Instantiate((Object)original, position, rotation, parent);

        // ---- Destroy ----

        /// <summary>Destroys the object at the end of the current frame (or t seconds later).</summary>
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            LiveObjects.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => LiveObjects.DestroyNow(obj);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => LiveObjects.DestroyNow(obj);

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in LiveObjects.FindLive(type)) return o;
            return null;
        }

        /// <summary>Every live object of the type on an active GameObject, in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type) => new List<Object>(LiveObjects.FindLive(type)).ToArray();
    }
}
