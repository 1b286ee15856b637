using System;

/// <summary>
/// Saved state of NpcAttributeSpeedModule.
/// NpcAttributeSpeedModule.Save fills it and NpcAttributeSpeedModule.Load reads it back. SaveAnimalAttributeController holds one per speed module.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveNpcAttributeSpeedModule
{
}
