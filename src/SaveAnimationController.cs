using System;

/// <summary>
/// Saved state of AnimationController.
/// AnimationController.Save fills it and AnimationController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAnimationController
{
	public SaveLayer[] SaveLayers;
	public SaveParameter[] SaveParameters;
	public SaveState[] SaveStates;

	/// <summary>
	/// Weight of one animator layer.
	/// </summary>
	[Serializable]
	public class SaveLayer
	{
		public int Index;
		public float Weight;
	}

	/// <summary>
	/// Saved form of a LayerWeighter (its speed is not saved).
	/// </summary>
	[Serializable]
	public class SaveLayerWeighter
	{
		public float CurrentTransition;
		public bool IsUp;
		public int Layer;
	}

	/// <summary>
	/// One animator parameter by name. Type is 0 for bool, 1 for float and 2 for int.
	/// </summary>
	[Serializable]
	public class SaveParameter
	{
		public string Name;
		/// <summary>
		/// 0 for bool, 1 for float, 2 for int.
		/// </summary>
		public int Type;
		public bool ValueBool;
		public float ValueFloat;
		public int ValueInt;
	}

	/// <summary>
	/// The current state of one layer, stored under the name of its first clip.
	/// </summary>
	[Serializable]
	public class SaveState
	{
		public int Layer;
		public float NormalizedTime;
		public int Hash;
		public int Hash1;
		public int Hash2;
		public string Name;
	}
}
