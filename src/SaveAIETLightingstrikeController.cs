using System;

/// <summary>
/// Saved state of AIETLightingstrikeController.
/// AIETLightingstrikeController.Save fills it and AIETLightingstrikeController.Load reads it back. It is part of SaveAIEventTriggerManager.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveAIETLightingstrikeController
{
}
