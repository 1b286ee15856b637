using UnityEngine;

/// <summary>
/// Base component holding the Animator for creature animation.
/// </summary>
public class AnimationController : MonoBehaviour
{
	public AnimationController()
	{
	}

	[SerializeField]
	public Animator Animator;

	protected class LayerWeighter
	{
		public LayerWeighter()
		{
		}

		public void Update()
		{
			if (this.CurrentTransition == 0f && !this.IsUp)
			{
				return;
			}
			if (this.CurrentTransition == 1f && this.IsUp)
			{
				return;
			}
			// Rising and falling both scale Speed by DELTA, so the two rates match. The result
			// is clamped, so the exact 0 and 1 checks stop it once it reaches either end.
			this.CurrentTransition = Mathf.Clamp01(this.CurrentTransition + ((!this.IsUp) ? (-this.Speed * NTTimeManager.DELTA) : (this.Speed * NTTimeManager.DELTA)));
		}

		public int Layer;

		public float CurrentTransition;

		public bool IsUp;

		public float Speed;
	}
}
