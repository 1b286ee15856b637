// Stand-in for the Unity engine (UnityEngine): Light. Keeps enabled (from Behaviour); nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
