using System;

/// <summary>
/// Saved state of NTProgressFailController.
/// NTProgressFailController.Save fills it and NTProgressFailController.Load reads it back. It is part of SaveBuildComponentPre.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveNTProgressFailController
{
}
