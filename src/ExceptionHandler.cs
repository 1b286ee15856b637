using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Catches the exceptions and errors the engine reports while the game runs. Init (called by
/// MainManager before Steam and the load coroutine start) subscribes to Application.logMessageReceived;
/// from then on every exception or error is counted and written to the log with its stack trace,
/// and the latest ones are kept so they can be read after a failure.
/// </summary>
public class ExceptionHandler : MonoBehaviour
{
    public class ExceptionInfo
    {
        public LogType LogType;
        public string Condition;
        public string StackTrace;
        public float Time;
    }

    [SerializeField]
    private int maxExceptionInfos = 32;

    public int CountExceptions { get; private set; }
    public int CountErrors { get; private set; }

    private readonly List<ExceptionInfo> exceptionInfos = new List<ExceptionInfo>();
    private bool isInit;

    public IReadOnlyList<ExceptionInfo> ExceptionInfos { get { return exceptionInfos; } }

    /// <summary>
    /// Subscribes once; a second call does not subscribe twice.
    /// </summary>
    public void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        Application.logMessageReceived += HandleLog;
    }

    private void OnDestroy()
    {
        if (isInit)
        {
            Application.logMessageReceived -= HandleLog;
            isInit = false;
        }
    }

    /// <summary>
    /// Only exceptions, errors and failed asserts are handled; the game's own error lines (which
    /// Log writes through Debug.LogError) are counted but not written again, so they do not loop.
    /// </summary>
    private void HandleLog(string condition, string stackTrace, LogType type)
    {
        if (type != LogType.Exception && type != LogType.Error && type != LogType.Assert)
        {
            return;
        }

        if (type == LogType.Exception)
        {
            CountExceptions++;
        }
        else
        {
            CountErrors++;
        }

        exceptionInfos.Add(new ExceptionInfo() { LogType = type, Condition = condition, StackTrace = stackTrace, Time = UnityEngine.Time.unscaledTime });
        if (exceptionInfos.Count > maxExceptionInfos)
        {
            exceptionInfos.RemoveAt(0);
        }

        if (type == LogType.Exception)
        {
            Log.Writeln(Log.WARN, "EXCEPTION #" + CountExceptions + ": " + condition + "\n" + stackTrace);
        }
    }
}
