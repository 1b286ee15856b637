using UnityEngine;

/// <summary>
/// One value of a log message together with the colour it is shown in (see
/// LanguageManager.CreateMsg).
/// </summary>
public class LMColorMsg
{
    public string Msg;
    public Color Color = Color.white;

    public LMColorMsg()
    {
    }

    public LMColorMsg(string msg, Color color)
    {
        Msg = msg;
        Color = color;
    }
}
