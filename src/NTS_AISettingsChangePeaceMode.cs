/// <summary>
/// Holds one flag telling whether peace mode is on.
/// </summary>
public struct NTS_AISettingsChangePeaceMode
{
	public bool IsInPeaceMode;
}
