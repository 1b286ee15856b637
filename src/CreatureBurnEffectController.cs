/*
 * Keeps a burn overlay alpha together with the value it had one Update earlier, and saves and
 * loads both values.
 */
using UnityEngine;
public class CreatureBurnEffectController
{
	public float LastAlphaValue;

	public float CurrentAlphaValue;

	public void Load(SaveCreatureBurnEffectController save)
	{
		this.LastAlphaValue = save.LastAlphaValue;
		this.CurrentAlphaValue = save.CurrentAlphaValue;
	}

	public SaveCreatureBurnEffectController Save()
	{
		return new SaveCreatureBurnEffectController
		{
			LastAlphaValue = this.LastAlphaValue,
			CurrentAlphaValue = this.CurrentAlphaValue
		};
	}

	public void Update(float alphaValue)
	{
		// An input of 1.4 is stored as 1, and -0.2 is stored as 0.
		alphaValue = Mathf.Clamp01(alphaValue);
		this.LastAlphaValue = this.CurrentAlphaValue;
		this.CurrentAlphaValue = alphaValue;
	}
}
