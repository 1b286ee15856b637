// Stand-in for the Unity engine (UnityEngine): WaitForSeconds, suspends a coroutine for the given
// time in scaled game time (Time.time).
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
    }
}
