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
			// Rising adds Speed each call while falling scales it by DELTA, so the two rates
			// differ. Neither direction clamps: the exact 0 and 1 checks stop it only if steps
			// land on them.
			this.CurrentTransition += ((!this.IsUp) ? (-this.Speed * NTTimeManager.DELTA) : this.Speed);
		}

		public int Layer;

		public float CurrentTransition;

		public bool IsUp;

		public float Speed;
	}
}
