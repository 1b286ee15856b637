using System;

/// <summary>
/// Saved state of a BuildComponentCooling. The component keeps no state of its own
/// beyond the build component, so the save has no fields.
/// </summary>
[Serializable]
public class SaveBuildComponentCooling
{
}
