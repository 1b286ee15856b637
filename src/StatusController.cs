using UnityEngine;

/// <summary>
/// Health and state of anything that can be targeted and damaged: creatures, build components,
/// item containers, trees, rocks and plants. It sits as a component on the object (or on a parent
/// of the object's colliders) and points back to the object it belongs to (ReferencedObject).
/// Combat finds targets through it: by collider (IsHitStatusController), by network id
/// (GetStatusControllerOfNTIdentityID), and asks it where to aim and whether the target can
/// still be attacked.
/// </summary>
public class StatusController : MonoBehaviour
{
	/// <summary>
	/// Main state of a creature; sent as a byte in NTS_CreatureStatusState, so the order is part of
	/// the network format.
	/// </summary>
	public enum STATE
	{
		NORMAL,
		IMMOBILIZED,
		DEAD
	}

	public object ReferencedObject;

	public STATE State = STATE.NORMAL;

	public float MaxHealth = 100f;

	public float CurrentHealth = 100f;

	/// <summary>
	/// Set when the object is removed from the world; a destroyed controller is no valid target.
	/// </summary>
	public bool IsDestroyed;

	/// <summary>
	/// Height of the aim point above the object's position, for objects that do not say otherwise.
	/// </summary>
	[SerializeField]
	public float AimMiddleHeight = 0.5f;

	protected long timeStamp;

	#region Init

	public virtual void Init(object referencedObject, long timeStamp)
	{
		this.ReferencedObject = referencedObject;
		this.timeStamp = timeStamp;
		this.IsDestroyed = false;
		this.State = STATE.NORMAL;
	}

	/// <summary>
	/// Network time the controller was started at.
	/// </summary>
	public long GetTimeStamp()
	{
		return this.timeStamp;
	}

	#endregion Init

	#region State

	public virtual bool IsDead()
	{
		return this.State == STATE.DEAD;
	}

	public virtual bool IsImmobilized()
	{
		return this.State == STATE.IMMOBILIZED;
	}

	/// <summary>
	/// True when nothing may act on the object any more. The base counts only a destroyed object;
	/// creatures add their own blocks.
	/// </summary>
	public virtual bool IsBlockedAll()
	{
		return this.IsDestroyed;
	}

	/// <summary>
	/// A creature jumping (only static-position creatures jump) cannot be hit or walked to.
	/// </summary>
	public virtual bool IsInJump()
	{
		CreatureStaticPositionController staticPositionController = Creature.TryGetStaticPositionControllerOfCreature(this.ReferencedObject);
		return staticPositionController != null && staticPositionController.IsInJump();
	}

	public virtual bool IsInActiveJump()
	{
		CreatureStaticPositionController staticPositionController = Creature.TryGetStaticPositionControllerOfCreature(this.ReferencedObject);
		return staticPositionController != null && staticPositionController.IsInActiveJump();
	}

	/// <summary>
	/// True while the creature has a mental breakdown (its breakdown AI is running).
	/// </summary>
	public bool IsInBreakDown()
	{
		Creature creature = this.ReferencedObject as Creature;
		return creature != null && creature.AIControllerMentalBreakDown != null;
	}

	/// <summary>
	/// Health as 0..1 of the maximum.
	/// </summary>
	public float GetHealthValue01()
	{
		if (this.MaxHealth <= 0f)
		{
			return 0f;
		}
		return Mathf.Clamp01(this.CurrentHealth / this.MaxHealth);
	}

	#endregion State

	#region Object info

	/// <summary>
	/// The network identity of the object this controller belongs to; null for objects without one.
	/// </summary>
	public virtual NTIdentity GetNTIdentity()
	{
		object obj = this.ReferencedObject;
		if (obj is Creature)
		{
			return ((Creature)obj).NTIdentity;
		}
		if (obj is BuildComponentBase)
		{
			return ((BuildComponentBase)obj).NTIdentity;
		}
		if (obj is ItemContainer)
		{
			return ((ItemContainer)obj).NTIdentity;
		}
		if (obj is TerrainTree)
		{
			return ((TerrainTree)obj).NTIdentity;
		}
		if (obj is TerrainPlant)
		{
			return ((TerrainPlant)obj).NTIdentity;
		}
		if (obj is TerrainRock)
		{
			return ((TerrainRock)obj).NTIdentity;
		}
		return null;
	}

	/// <summary>
	/// Owner of the object; -1 (nobody) when it has no identity.
	/// </summary>
	public int GetOwnerID()
	{
		NTIdentity ntIdentity = this.GetNTIdentity();
		return (ntIdentity == null) ? -1 : ntIdentity.OwnerID;
	}

	/// <summary>
	/// Display name of the object: a creature's name, otherwise the object's own name.
	/// </summary>
	public virtual string GetName()
	{
		if (this.ReferencedObject is Creature)
		{
			return Creature.TryGetFullNemeOfCreature(this.ReferencedObject);
		}
		Object unityObject = this.ReferencedObject as Object;
		if (unityObject != null)
		{
			return unityObject.name;
		}
		return (this.ReferencedObject == null) ? base.name : this.ReferencedObject.ToString();
	}

	/// <summary>
	/// The block the object stands on. Objects that know their block override this; the base finds
	/// it from the position.
	/// </summary>
	public virtual TerrainBlock GetTerrainBlockOfStatusController()
	{
		return TF.GetTerrainBlockByGlobalPosition(base.transform.position);
	}

	/// <summary>
	/// The point shots and swings aim at.
	/// </summary>
	public virtual Vector3 GetAimMiddlePosition()
	{
		return base.transform.position + new Vector3(0f, this.AimMiddleHeight, 0f);
	}

	/// <summary>
	/// Height of the aim point above the top of the object's block; used to aim at the object from
	/// a block it is not on yet.
	/// </summary>
	public float GetLocalYOffset()
	{
		TerrainBlock terrainBlock = this.GetTerrainBlockOfStatusController();
		if (terrainBlock == null)
		{
			return this.AimMiddleHeight;
		}
		return this.GetAimMiddlePosition().y - TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock).y;
	}

	#endregion Object info

	#region Static

	/// <summary>
	/// True when the controller is gone (destroyed component or null) or its object was removed.
	/// </summary>
	public static bool IsSCDestroyed(StatusController statusController)
	{
		return statusController == null || statusController.IsDestroyed;
	}

	/// <summary>
	/// The status controller of the object with this network id; null for -1 or an object without
	/// one.
	/// </summary>
	public static StatusController GetStatusControllerOfNTIdentityID(int ntIdentityID)
	{
		if (ntIdentityID == -1)
		{
			return null;
		}
		return StatusController.GetStatusControllerOfObject(NTIdentityManager.GetObjectAs<object>(ntIdentityID));
	}

	private static StatusController GetStatusControllerOfObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is StatusController)
		{
			return (StatusController)obj;
		}
		if (obj is Creature)
		{
			return Creature.TryGetStatusControllerOfCreature(obj);
		}
		if (obj is BuildComponent)
		{
			return ((BuildComponent)obj).BuildComponentStatusController;
		}
		if (obj is ItemContainer)
		{
			return ((ItemContainer)obj).ItemContainerStatusController;
		}
		if (obj is TerrainTree)
		{
			return ((TerrainTree)obj).TerrainTreeStatusController;
		}
		if (obj is TerrainPlant)
		{
			return ((TerrainPlant)obj).TerrainPlantStatusController;
		}
		Component component = obj as Component;
		if (component != null)
		{
			return component.GetComponent<StatusController>();
		}
		return null;
	}

	/// <summary>
	/// The status controller a collider belongs to: on the collider's object or one of its parents
	/// (a tree's colliders sit below its controller).
	/// </summary>
	public static StatusController IsHitStatusController(Collider collider)
	{
		if (collider == null)
		{
			return null;
		}
		return collider.GetComponentInParent<StatusController>();
	}

	public static StatusController IsHitStatusController(RaycastHit hit)
	{
		return StatusController.IsHitStatusController(hit.collider);
	}

	/// <summary>
	/// Same as IsHitStatusController for a component reported by a particle collision.
	/// </summary>
	public static StatusController IsHitStatusControllerComponent(Component colliderComponent)
	{
		if (colliderComponent == null)
		{
			return null;
		}
		return colliderComponent.GetComponentInParent<StatusController>();
	}

	/// <summary>
	/// The build component hit by the ray: through its status controller, or the build component
	/// the collider belongs to.
	/// </summary>
	public static BuildComponentBase IsHitBuildComponentBase(RaycastHit hit)
	{
		if (hit.collider == null)
		{
			return null;
		}
		StatusController statusController = StatusController.IsHitStatusController(hit);
		if (statusController != null && statusController.ReferencedObject is BuildComponentBase)
		{
			return (BuildComponentBase)statusController.ReferencedObject;
		}
		return hit.collider.GetComponentInParent<BuildComponentBase>();
	}

	#endregion Static
}
