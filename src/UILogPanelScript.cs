using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// On-screen log: keeps the latest lines the game logs (Log writes them to the engine's log) and
/// shows them in a text. Set up by MainManager early in the main load, so that the lines of the
/// rest of the load are caught.
/// </summary>
public class UILogPanelScript : MonoBehaviour
{
    public const int MAX_LINES = 50;

    [SerializeField] private TextMeshProUGUI textLog = null;

    public readonly List<string> Lines = new List<string>();
    public bool IsInit;

    private bool isDirty;

    public void Init()
    {
        if (IsInit)
        {
            return;
        }
        IsInit = true;
        Lines.Clear();
        isDirty = true;
        Application.logMessageReceived += OnLogMessageReceived;
    }

    private void OnDestroy()
    {
        if (IsInit)
        {
            Application.logMessageReceived -= OnLogMessageReceived;
            IsInit = false;
        }
    }

    private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        Lines.Add(condition);
        if (Lines.Count > MAX_LINES)
        {
            Lines.RemoveRange(0, Lines.Count - MAX_LINES);
        }
        isDirty = true;
    }

    /// <summary>
    /// The text is rebuilt at most once a frame, however many lines came in.
    /// </summary>
    private void Update()
    {
        if (!isDirty || textLog == null)
        {
            return;
        }
        isDirty = false;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < Lines.Count; i++)
        {
            sb.AppendLine(Lines[i]);
        }
        textLog.text = sb.ToString();
    }
}
