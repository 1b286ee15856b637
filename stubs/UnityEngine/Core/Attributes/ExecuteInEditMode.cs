// Stand-in for the Unity engine (UnityEngine): [ExecuteInEditMode], lets a script run in the
// editor too. There is no editor here, so it has no effect.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
