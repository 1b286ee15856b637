// Stand-in for the Unity engine (UnityEngine): LogType, the level of a log message (passed to
// Application.logMessageReceived).
namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }
}
