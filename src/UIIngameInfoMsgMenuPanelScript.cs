using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Short messages shown over the game for a few seconds. A stacked message
/// belongs to a LogInfo: adding the same LogInfo again refreshes its line instead of adding one.
/// </summary>
public class UIIngameInfoMsgMenuPanelScript : MonoBehaviour
{
    private class InfoMsg
    {
        public TextMeshProUGUI Text;
        public LogInfo LogInfo;
        public float TimeLeft;
    }

    [SerializeField] private GameObject prefabTextMsg = null;
    [SerializeField] private Transform parentTextMsgs = null;
    /// <summary>
    /// Seconds a message stays.
    /// </summary>
    [SerializeField] private float showTime = 5.0f;
    /// <summary>
    /// More messages than this push the oldest out.
    /// </summary>
    [SerializeField] private int maxMsgs = 6;

    private readonly List<InfoMsg> msgs = new List<InfoMsg>();
    private readonly List<TextMeshProUGUI> pool = new List<TextMeshProUGUI>();

    public void AddTextMsg(string msg)
    {
        AddMsg(msg, null);
    }

    public void AddTextMsgStacked(LogInfo logInfo)
    {
        foreach (InfoMsg m in msgs)
        {
            if (m.LogInfo == logInfo)
            {
                m.Text.text = logInfo.Msg;
                m.TimeLeft = showTime;
                return;
            }
        }
        AddMsg(logInfo.Msg, logInfo);
    }

    private void AddMsg(string msg, LogInfo logInfo)
    {
        if (msgs.Count >= maxMsgs && msgs.Count > 0)
        {
            RemoveAt(0);
        }

        TextMeshProUGUI text = GetText();
        text.text = msg;
        msgs.Add(new InfoMsg() { Text = text, LogInfo = logInfo, TimeLeft = showTime });
    }

    private TextMeshProUGUI GetText()
    {
        foreach (TextMeshProUGUI t in pool)
        {
            if (!t.gameObject.activeSelf)
            {
                t.gameObject.SetActive(true);
                return t;
            }
        }
        return UITools.CreateAndLinkPanelPrefab(prefabTextMsg, parentTextMsgs, pool);
    }

    private void RemoveAt(int index)
    {
        msgs[index].Text.gameObject.SetActive(false);
        msgs.RemoveAt(index);
    }

    private void Update()
    {
        for (int i = msgs.Count - 1; i >= 0; i--)
        {
            msgs[i].TimeLeft -= Time.deltaTime;
            if (msgs[i].TimeLeft <= 0f)
            {
                RemoveAt(i);
            }
        }
    }
}
