// Stand-in for the Unity engine (UnityEngine): [RequireComponent], makes AddComponent add the
// named component types first when the GameObject lacks them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        /// <summary>The component types a component type requires, from its attributes and its base classes'.</summary>
        internal static IEnumerable<Type> RequiredBy(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 != null) yield return r.m_Type0;
                if (r.m_Type1 != null) yield return r.m_Type1;
                if (r.m_Type2 != null) yield return r.m_Type2;
            }
        }
    }
}
