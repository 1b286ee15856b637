using System;
using System.Collections.Generic;

/// <summary>
/// Saved build components of a map. BuildReactorManager.LoadReactorComponentAfter links the saved
/// reactor components once all build components exist.
/// </summary>
[Serializable]
public class SaveBuildComponents
{
	public List<SaveBuildComponentReactorComponent> SaveBuildComponentsReactorComponent = new List<SaveBuildComponentReactorComponent>();
}
