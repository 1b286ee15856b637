using System;

/// <summary>
/// Saved state of an AIEventGameOver. All of it is the event base.
/// </summary>
[Serializable]
public class SaveAIEventGameOver : SaveAIEvent
{
}
