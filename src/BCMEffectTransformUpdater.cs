/*
 * Animates a list of transforms each frame: it either spins them, sets them to an angle between
 * two limits, or moves them between a start and end position. The `ntTimer` value drives every
 * mode. It scales the step in the `ROTATOR_FULL`, `SHIFT_FULL` and `SHIFT_BY_CURVE` modes, and it
 * is the interpolation factor in `ROTATOR_PART`. `SetInUse` switches that timer on or off.
 * `Update` advances the timer and skips all work while its value is zero. `Save` and `Load` carry
 * the running angle, the shift progress and the shift direction, so a loaded object resumes where
 * it stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BCMEffectTransformUpdater : BCMEffectBase
{
	[SerializeField]
	private TYPE Type = default(TYPE);
	[SerializeField]
	private List<Transform> transforms = default(List<Transform>);
	[SerializeField]
	private float speed = 0f;
	[SerializeField]
	private float valueMin = 0f;
	[SerializeField]
	private float valueMax = 0f;
	[SerializeField]
	private NTTimerUpDown ntTimer = new NTTimerUpDown(1f, 1f, NTTimerUpDown.MODE.NULL);
	[SerializeField]
	private AnimationCurve animCurveTransform = default(AnimationCurve);
	[SerializeField]
	private float shiftValue = 0f;
	[SerializeField]
	private float speedWhenFF = 1f;
	/// <summary>
	/// Running angle in degrees for `ROTATOR_FULL`, or the last computed angle for `ROTATOR_PART`;
	/// it is saved and restored by `Save`/`Load`.
	/// </summary>
	private float rot = 0;
	[SerializeField]
	private bool isShiftUp = true;

	public enum TYPE
	{
		ROTATOR_FULL,
		ROTATOR_PART,
		SHIFT_FULL,
		SHIFT_BY_CURVE,
	}

	public override void Init(BCM bcm)
	{
		base.Init(bcm);
	}

	public void Load(SaveBCMEffectTransformUpdater save)
	{
		base.Load(save);

		ntTimer.Load(save.SaveNTTimerUpDown);

		rot = save.CurrentRot;
		shiftValue = save.shiftValue;
		isShiftUp = save.isShiftUp;
		// Applies the restored state at once, so the transforms take their saved pose without
		// waiting for the next non-zero timer frame.
		UpdateAction(ntTimer.GetCurrentValue());
	}

	public SaveBCMEffectTransformUpdater Save()
	{
		SaveBCMEffectTransformUpdater save = new SaveBCMEffectTransformUpdater()
		{
			SaveNTTimerUpDown = ntTimer.Save(),
			CurrentRot = rot,
			shiftValue = shiftValue,
			isShiftUp = isShiftUp,
		};
		base.Save(save);
		return save;
	}

	public override void SetInUse(bool isInUse)
	{
		base.SetInUse(isInUse);

		// The timer's current value is what `Update` reads, so switching it here is what starts or
		// halts the motion.
		ntTimer.SetOnOff(isInUse);
	}

    public override void SetSpeed(float speed)
    {
        base.SetSpeed(speed);

    }

    private void Update()
    {
		ntTimer.Update(false);

		float speedFactor = ntTimer.GetCurrentValue();

		if(speedFactor == 0)
		{
			return;
		}

		UpdateAction(speedFactor);
    }

	private void UpdateAction(float speedFactor)
	{
		if(Type == TYPE.ROTATOR_FULL)
		{
			// Step is delta time × speed × timer value, multiplied by `speedWhenFF` only in
			// fast-forward. One 360 subtraction wraps the angle: 365 becomes 5.
			rot += NTTimeManager.DELTA * speed * speedFactor * (NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.FAST ? speedWhenFF : 1);
			if(rot > 360)
			{
				rot -= 360;
			}
			foreach(Transform trans in transforms)
			{
				trans.localRotation = Quaternion.Euler(axies * rot);
			}
		}
		else if(Type == TYPE.ROTATOR_PART)
		{
			// Linear mapping of the timer value into [valueMin, valueMax]: with min 0, max 90 and
			// factor 0.5 the angle is 45.
			rot = valueMin + speedFactor * (valueMax - valueMin);
			foreach(Transform trans in transforms)
			{
				trans.localRotation = Quaternion.Euler(axies * rot);
			}
		}
		else if(Type == TYPE.SHIFT_FULL)
		{
			shiftValue += NTTimeManager.DELTA * speed * speedFactor * (NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.FAST ? speedWhenFF : 1) * (isShiftUp ? 1 : -1);
			// Bounces at the ends: 1.2 becomes 1.2 − 0.2 = 1 and the direction flips to down; −0.1
			// becomes 0 and flips back up.
			if(shiftValue >= 1)
			{
				isShiftUp = false;
				shiftValue -= shiftValue - 1;
			}
			else if(shiftValue <= 0)
			{
				isShiftUp = true;
				shiftValue += -shiftValue;
			}
			Vector3 pos = Vector3.Lerp(positionStart, positionEnd, shiftValue);
			foreach(Transform trans in transforms)
			{
				trans.localPosition = pos;
			}
		}
		else if(Type == TYPE.SHIFT_BY_CURVE)
		{
			shiftValue += NTTimeManager.DELTA * speed * speedFactor * (NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.FAST ? speedWhenFF : 1) * (isShiftUp ? 1 : -1);
			// Wraps progress instead of bouncing, so 1.3 becomes 0.3 and the curve is evaluated in
			// a repeating cycle.
			shiftValue = shiftValue % 1;
			Vector3 pos = Vector3.Lerp(positionStart, positionEnd, animCurveTransform.Evaluate(shiftValue));
			foreach(Transform trans in transforms)
			{
				trans.localPosition = pos;
			}
		}
	}
}
