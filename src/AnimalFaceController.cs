/*
 * Runs a creature's blink cycle. Each update ticks one of two cooldown timers, depending on the
 * phase. When that timer expires, the phase flips and AnimalLookController.ResetBlinking swaps in
 * the blink or the normal material and texture held here.
 */
using System;
using UnityEngine;

public class AnimalFaceController
{
	public AnimalFaceController()
	{
	}

	public void UpdateAnimalFaceController(AnimalLookController animalLookController)
	{
		if (!this.IsEnabled)
		{
			return;
		}
		// The closed phase lasts the 0.1 set on the second timer.
		if (this.isToBlinking)
		{
			this.syncTimerCDBlinkTo.Update(false);
			if (this.syncTimerCDBlinkTo.CheckWithReset())
			{
				this.IsBlinking = true;
				this.isToBlinking = false;
				animalLookController.ResetBlinking(this, this.IsBlinking);
				// Re-rolls the wait before the next blink to a value from 4 to 6.5. Only the first
				// wait uses the 6 set on the field.
				this.syncTimerCDBlinkTo.MaxTime = UnityEngine.Random.Range(4f, 6.5f);
			}
		}
		else
		{
			this.syncTimerCDBlinkFrom.UpdateAsync();
			if (this.syncTimerCDBlinkFrom.CheckWithReset())
			{
				this.IsBlinking = false;
				this.isToBlinking = true;
				animalLookController.ResetBlinking(this, this.IsBlinking);
			}
		}
	}

	public void EnableBlinking(AnimalLookController animalLookController, bool isEnabled)
	{
		this.IsEnabled = isEnabled;
	}

	public Material MaterialNormal;

	public Material MaterialBlink;

	public Texture2D TextureNormal;

	public Texture2D TextureBlink;

	public bool IsBlinking;

	public bool IsEnabled = true;

	/// <summary>
	/// Starts true, so the first phase waits on the open-eye timer before any blink.
	/// </summary>
	private bool isToBlinking = true;

	public SyncTimerCoolDown syncTimerCDBlinkTo = new SyncTimerCoolDown(6f);

	public SyncTimerCoolDown syncTimerCDBlinkFrom = new SyncTimerCoolDown(0.1f);
}
