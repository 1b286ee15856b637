// Stand-in for the Unity engine (UnityEngine): YieldInstruction, the base of the instructions a
// coroutine can yield (WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, Coroutine, AsyncOperation).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
