using UnityEngine;

/// <summary>
/// Where and how a creature stays put: sleeping, resting or lying immobilized in a bed, or sitting
/// in a spaceship seat (CreatureJobOffState sets it when the stay starts and clears it when the job
/// ends). While a stay is set, the creature is held at the stay's position and rotation. A bed that
/// is destroyed under the creature leaves the block to fall out to in TerrainBlockAfterBedDestroyed.
/// </summary>
public class StatusStayController
{
	public enum STAY_TYPE
	{
		NULL,
		SLEEP_IN_BED,
		REST_IN_BED,
		IMMOBILIZED_IN_BED,
		SPACESHIP
	}

	public STAY_TYPE Type = STAY_TYPE.NULL;

	public Vector3 Position;

	public Quaternion Rotation = Quaternion.identity;

	/// <summary>
	/// Set by a bed that was destroyed while the creature lay in it; the creature falls out onto
	/// this block.
	/// </summary>
	public TerrainBlock TerrainBlockAfterBedDestroyed;

	public StatusStayController()
	{
	}

	public void ReInit(STAY_TYPE type, Vector3 position, Quaternion rotation)
	{
		this.Type = type;
		this.Position = position;
		this.Rotation = rotation;
	}

	public void ReInitNull()
	{
		this.Type = STAY_TYPE.NULL;
		this.Position = Vector3.zero;
		this.Rotation = Quaternion.identity;
	}

	public bool IsStaying()
	{
		return this.Type != STAY_TYPE.NULL;
	}

	public bool IsInBed()
	{
		return this.Type == STAY_TYPE.SLEEP_IN_BED || this.Type == STAY_TYPE.REST_IN_BED || this.Type == STAY_TYPE.IMMOBILIZED_IN_BED;
	}
}
