using System;

/// <summary>
/// Saved state of NTProgressFailController.
/// NTProgressFailController.Save fills it and NTProgressFailController.Load reads it back. It is part of SaveBuildComponentPre.
/// </summary>
[Serializable]
public class SaveNTProgressFailController
{
    public float CurrentFailChance;
}
