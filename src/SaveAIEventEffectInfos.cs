using System;

/// <summary>
/// Saved state of AIEventEffectInfos.
/// AIEventEffectInfos.Save fills it and AIEventEffectInfos.Load reads it back. AIEventLightingStrike keeps it as SaveAIEventBCEffectInfos.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveAIEventEffectInfos
{
}
