using System;

/// <summary>
/// Saved reactor component. BuildReactorManager.LoadReactorComponentAfter finds the component by
/// its identity and links it to its neighbours again.
/// </summary>
[Serializable]
public class SaveBuildComponentReactorComponent
{
	public SaveNTIdentity SaveNTIdentity;
}
