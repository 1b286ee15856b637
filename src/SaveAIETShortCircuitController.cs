using System;

/// <summary>
/// Saved state of AIETShortCircuitController.
/// AIETShortCircuitController.Save fills it and AIETShortCircuitController.Load reads it back. It is part of SaveAIETAIPlayerController.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveAIETShortCircuitController
{
}
