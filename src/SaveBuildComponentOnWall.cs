using System;

/// <summary>
/// Saved state of BuildComponentOnWall.
/// BuildComponentOnWall.Save fills it and BuildComponentOnWall.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentOnWall
{
	public string KeyPicture;
}
