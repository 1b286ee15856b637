// Stand-in for the Unity engine (UnityEngine): [SerializeField], makes a private field part of
// what Unity serializes (JsonUtility, Instantiate copies).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
