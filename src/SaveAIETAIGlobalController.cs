using System;

/// <summary>
/// Saved state of AIETAIGlobalController.
/// AIETAIGlobalController.Save fills it and AIETAIGlobalController.Load reads it back. It is part of SaveAIEventTriggerManager.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveAIETAIGlobalController
{
}
