using System;
using System.Collections.Generic;

/// <summary>
/// Saved build components of a map: every finished component, every blueprint, and the reactor
/// components, which BuildReactorManager.LoadReactorComponentAfter links once all build components exist.
/// </summary>
[Serializable]
public class SaveBuildComponents
{
	public List<SaveBuildComponent> SaveBuildComponentsAll = new List<SaveBuildComponent>();
	public List<SaveBuildComponentPre> SaveBuildComponentsPre = new List<SaveBuildComponentPre>();
	public List<SaveBuildComponentReactorComponent> SaveBuildComponentsReactorComponent = new List<SaveBuildComponentReactorComponent>();
}
