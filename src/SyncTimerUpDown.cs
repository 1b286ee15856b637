using UnityEngine;

/// <summary>
/// A value between 0 and 1 that climbs in TimeUp seconds and sinks in TimeDown seconds on the
/// real clock, e.g. to pulse a UI icon.
/// </summary>
public class SyncTimerUpDown
{
	public enum MODE
	{
		/// <summary>
		/// Climbs to 1 and stays there.
		/// </summary>
		NULL,
		/// <summary>
		/// Turns around at each end, so it goes up and down for ever.
		/// </summary>
		AUTOSWITCH,
	}

	public float TimeUp;

	public float TimeDown;

	public MODE Mode;

	/// <summary>
	/// The value, 0 to 1.
	/// </summary>
	public float CurrentTime;

	private bool isUp = true;

	public SyncTimerUpDown(float timeUp, float timeDown, MODE mode)
	{
		this.TimeUp = timeUp;
		this.TimeDown = timeDown;
		this.Mode = mode;
	}

	/// <summary>
	/// Back to 0, climbing.
	/// </summary>
	public void SetMin()
	{
		this.CurrentTime = 0f;
		this.isUp = true;
	}

	/// <summary>
	/// Moves on by the real time of the frame.
	/// </summary>
	public void UpdateAsync()
	{
		float delta = Time.deltaTime;
		if (this.isUp)
		{
			this.CurrentTime = this.TimeUp > 0f ? Mathf.Min(1f, this.CurrentTime + delta / this.TimeUp) : 1f;
			if (this.CurrentTime >= 1f && this.Mode == MODE.AUTOSWITCH)
			{
				this.isUp = false;
			}
		}
		else
		{
			this.CurrentTime = this.TimeDown > 0f ? Mathf.Max(0f, this.CurrentTime - delta / this.TimeDown) : 0f;
			if (this.CurrentTime <= 0f)
			{
				this.isUp = true;
			}
		}
	}
}
