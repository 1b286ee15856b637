using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a creature over the terrain: it walks along the path of the creature's current job
/// (the job's TerrainPathNavigator, node by node at the creature's move speed in game time, so
/// server and clients move alike), keeps the block the creature stands on and its Y rotation, and
/// turns to the path's end rotation on arrival. While the creature is carried as an item (a
/// corpse in a container, a creature on a build component) it only follows its parent.
/// Base of NpcMoveController and AnimalMoveController.
/// </summary>
public class MoveController : MonoBehaviour
{
	/// <summary>
	/// What a creature carried as an item is attached to.
	/// </summary>
	public class MoveControllerAsItem
	{
		public Transform Parent;

		public ItemContainer LinkedItemContainer;

		public BuildComponent LinkedBuildComponent;

		public bool IsAsItem
		{
			get
			{
				return this.Parent != null;
			}
		}
	}

	/// <summary>
	/// Speed used when the creature's item data gives none, in blocks per game second.
	/// </summary>
	public const float DEFAULT_MOVE_SPEED = 2f;

	/// <summary>
	/// How fast a creature turns, in degrees per game second.
	/// </summary>
	public const float ROTATION_SPEED = 540f;

	public Creature Creature;

	/// <summary>
	/// Path layers the creature may enter (its owner's), see TerrainNavLevel.TPNL.
	/// </summary>
	public uint TPNL = Settings.TPNL_ALL;

	public MoveControllerAsItem MoveControllerAsItemInfo = new MoveControllerAsItem();

	private TerrainBlock terrainBlockCurrent;
	private Vector3 currentPosition;
	private float currentRotationY;

	#region Init

	public void Init(Creature creature)
	{
		this.Creature = creature;
		this.currentPosition = creature.transform.position;
		this.currentRotationY = creature.transform.rotation.eulerAngles.y;
		if (this.terrainBlockCurrent == null)
		{
			// The creature stands on the top of its block (the position SetTerrainBlockCurrent gives).
			this.terrainBlockCurrent = TF.GetTerrainBlockByGlobalPosition(this.currentPosition - Vector3.up * (TerrainManager.BLOCK_SIZE * 0.5f));
		}
	}

	public void ResetTPNL(uint tpnl)
	{
		this.TPNL = tpnl;
	}

	public SaveNpcMoveController Save()
	{
		return new SaveNpcMoveController
		{
			TerrainBlockCurrent = NTIdentityManager.GetTerrainBlockNTID(this.terrainBlockCurrent),
			RotationY = this.currentRotationY
		};
	}

	/// <summary>
	/// The creature stands on its saved block again; its job sends the path anew.
	/// </summary>
	public void Load(SaveNpcMoveController save)
	{
		this.currentRotationY = save.RotationY;
		this.SetInstantForcedAt((save.TerrainBlockCurrent == -1) ? null : NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockCurrent));
	}

	#endregion Init

	#region Get

	public TerrainBlock GetCurrentTerrainBlock()
	{
		return this.terrainBlockCurrent;
	}

	public Vector3 GetCurrentPosition()
	{
		return this.currentPosition;
	}

	public float GetCurrentRoatationY()
	{
		return this.currentRotationY;
	}

	#endregion Get

	#region Set

	/// <summary>
	/// Puts the creature on this block (its top middle); SetInstant shows it there at once.
	/// </summary>
	public void SetTerrainBlockCurrent(TerrainBlock terrainBlock)
	{
		if (terrainBlock == null)
		{
			return;
		}
		this.terrainBlockCurrent = terrainBlock;
		this.currentPosition = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
	}

	/// <summary>
	/// Shows the creature where the controller has it now, without any lerp.
	/// </summary>
	public void SetInstant()
	{
		if (this.MoveControllerAsItemInfo.IsAsItem)
		{
			return;
		}
		this.ApplyTransform();
	}

	/// <summary>
	/// Puts the creature on this block at once (a jump, a fall, a position fix).
	/// </summary>
	public void SetInstantForcedAt(TerrainBlock terrainBlock)
	{
		this.SetTerrainBlockCurrent(terrainBlock);
		this.SetInstant();
	}

	/// <summary>
	/// Turns the creature to look along this direction at once.
	/// </summary>
	public void SetRotationInstant(Vector3 lookDirection)
	{
		lookDirection.y = 0f;
		if (lookDirection.sqrMagnitude == 0f)
		{
			return;
		}
		this.currentRotationY = Quaternion.LookRotation(lookDirection.normalized, Vector3.up).eulerAngles.y;
		this.SetInstant();
	}

	/// <summary>
	/// Carries the creature as an item under parent, linked to the container or build component
	/// holding it; (null, null) puts it back on its own feet at its current block.
	/// </summary>
	public void SetMoveControllerAsItem(Transform parent, object linkedObject)
	{
		this.MoveControllerAsItemInfo.Parent = parent;
		this.MoveControllerAsItemInfo.LinkedItemContainer = linkedObject as ItemContainer;
		this.MoveControllerAsItemInfo.LinkedBuildComponent = linkedObject as BuildComponent;
		if (parent != null)
		{
			this.FollowParent();
			return;
		}
		this.SetTerrainBlockCurrent(this.terrainBlockCurrent);
		this.SetInstant();
	}

	#endregion Set

	#region Update

	/// <summary>
	/// Per-frame move: follow the parent while carried, otherwise walk the current job's path.
	/// </summary>
	public void UpdateNpcMoveController()
	{
		if (this.Creature == null)
		{
			return;
		}
		if (this.MoveControllerAsItemInfo.IsAsItem)
		{
			this.FollowParent();
			return;
		}
		TerrainPathNavigator terrainPathNavigator = this.GetTerrainPathNavigator();
		if (terrainPathNavigator == null)
		{
			return;
		}
		Vector3 positionBefore = this.currentPosition;
		float rotationBefore = this.currentRotationY;
		this.Walk(terrainPathNavigator, NTTimeManager.DELTA);
		// The transform is set only when the creature moved or turned, so a creature held in
		// place by something else (a bed, a jump) is not pulled back to its block.
		if (positionBefore != this.currentPosition || rotationBefore != this.currentRotationY)
		{
			this.ApplyTransform();
		}
	}

	/// <summary>
	/// Moves up to speed * deltaTime along the nodes still ahead; each node passed becomes the
	/// current block. At the end of the path the creature turns to the end rotation, if any.
	/// </summary>
	private void Walk(TerrainPathNavigator terrainPathNavigator, float deltaTime)
	{
		float step = this.GetMoveSpeed() * deltaTime;
		List<TerrainNavLevel> nodes = terrainPathNavigator.TerrainNavLevelsPath;
		while (step > 0f && terrainPathNavigator.CurrentPathIndex < nodes.Count)
		{
			TerrainBlock terrainBlockNode = nodes[terrainPathNavigator.CurrentPathIndex].TerrainBlock;
			Vector3 toNode = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlockNode) - this.currentPosition;
			float distance = toNode.magnitude;
			if (distance <= step)
			{
				this.currentPosition += toNode;
				this.terrainBlockCurrent = terrainBlockNode;
				terrainPathNavigator.CurrentPathIndex++;
				step -= distance;
				continue;
			}
			this.currentPosition += toNode * (step / distance);
			this.TurnTowards(toNode, deltaTime);
			return;
		}
		if (terrainPathNavigator.CurrentPathIndex >= nodes.Count && terrainPathNavigator.EndRotationY >= 0f)
		{
			this.currentRotationY = MoveController.MoveTowardsAngle(this.currentRotationY, terrainPathNavigator.EndRotationY, MoveController.ROTATION_SPEED * deltaTime);
		}
	}

	private void TurnTowards(Vector3 direction, float deltaTime)
	{
		direction.y = 0f;
		if (direction.sqrMagnitude < 0.0001f)
		{
			return;
		}
		float targetY = Quaternion.LookRotation(direction.normalized, Vector3.up).eulerAngles.y;
		this.currentRotationY = MoveController.MoveTowardsAngle(this.currentRotationY, targetY, MoveController.ROTATION_SPEED * deltaTime);
	}

	private void FollowParent()
	{
		Transform parent = this.MoveControllerAsItemInfo.Parent;
		this.Creature.transform.position = parent.position;
		this.Creature.transform.rotation = parent.rotation;
		this.currentPosition = parent.position;
		this.currentRotationY = parent.rotation.eulerAngles.y;
	}

	private void ApplyTransform()
	{
		if (this.Creature == null)
		{
			return;
		}
		this.Creature.transform.position = this.currentPosition;
		this.Creature.transform.rotation = Quaternion.Euler(0f, this.currentRotationY, 0f);
	}

	private TerrainPathNavigator GetTerrainPathNavigator()
	{
		CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(this.Creature);
		if (creatureJobController == null || creatureJobController.CurrentJob == null)
		{
			return null;
		}
		return creatureJobController.CurrentJob.TerrainPathNavigator;
	}

	/// <summary>
	/// The creature's walking speed from its item data, in blocks per game second.
	/// </summary>
	private float GetMoveSpeed()
	{
		float moveSpeed = (this.Creature.ItemCreature == null) ? 0f : this.Creature.ItemCreature.PSICreatureMoveInfo.MoveSpeed;
		return (moveSpeed > 0f) ? moveSpeed : MoveController.DEFAULT_MOVE_SPEED;
	}

	/// <summary>
	/// current turned towards target by at most maxDelta degrees, the short way round.
	/// </summary>
	private static float MoveTowardsAngle(float current, float target, float maxDelta)
	{
		float delta = ((target - current) % 360f + 540f) % 360f - 180f;
		if (Mathf.Abs(delta) <= maxDelta)
		{
			return target;
		}
		return current + ((delta > 0f) ? maxDelta : -maxDelta);
	}

	#endregion Update

	#region Path

	/// <summary>
	/// True when the creature may still walk every node left on the path (its layers after a
	/// change of who may go where).
	/// </summary>
	public bool CheckIfPathTPNLIsAlreadyValid(TerrainPathNavigator terrainPathNavigator)
	{
		if (terrainPathNavigator == null)
		{
			return true;
		}
		List<TerrainNavLevel> nodes = terrainPathNavigator.TerrainNavLevelsPath;
		for (int i = terrainPathNavigator.CurrentPathIndex; i < nodes.Count; i++)
		{
			if ((nodes[i].TPNL & this.TPNL) == 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True when every node left on the path is still part of the navigation grid and may be
	/// walked (after building changed the terrain).
	/// </summary>
	public bool CheckIfPathIsAlreadyValid(TerrainPathNavigator terrainPathNavigator)
	{
		if (terrainPathNavigator == null)
		{
			return true;
		}
		List<TerrainNavLevel> nodes = terrainPathNavigator.TerrainNavLevelsPath;
		for (int i = terrainPathNavigator.CurrentPathIndex; i < nodes.Count; i++)
		{
			TerrainNavLevel node = nodes[i];
			if (node.TerrainBlock == null || node.TerrainBlock.TerrainNavLevel != node)
			{
				return false;
			}
		}
		return this.CheckIfPathTPNLIsAlreadyValid(terrainPathNavigator);
	}

	/// <summary>
	/// A new path for the job from where the creature stands, over the same targets; the targets
	/// already reached stay counted as reached.
	/// </summary>
	public NTS_PathNavigatorInit CreatePathNTS(TerrainPathNavigator terrainPathNavigator, int reachedTargets, JobBase job)
	{
		List<TerrainBlock> terrainBlocksTarget = job.GetTerrainPathTargets();
		if (terrainBlocksTarget.Count == 0 && terrainPathNavigator != null && terrainPathNavigator.LastTerrainBlockTargetAIPath != null)
		{
			terrainBlocksTarget = new List<TerrainBlock> { terrainPathNavigator.LastTerrainBlockTargetAIPath };
		}
		NTS_PathNavigatorInit nts = NTS_PathNavigatorInit.ConvertFrom(this.terrainBlockCurrent, terrainBlocksTarget, job.GetTerrainPathEndRotation());
		nts.TargetsReached = (byte)Mathf.Clamp(reachedTargets, 0, 255);
		return nts;
	}

	#endregion Path
}
