/*
 * Base for creatures, holding the item data, network identity, control info and links to the
 * per-kind controllers. Many of its virtual methods are empty hooks or return fixed defaults. The
 * static TryGet helpers map an object to the matching Npc or Animal controller by type test and
 * return null for anything else. A server-side counter tracks how many clients have initialized
 * the creature. ResetTranparency records whether its block-driven visibility changed, for
 * subclasses to act on.
 */
using UnityEngine;

public class Creature : MonoBehaviour, NetworkIdentityObject
{
	public Creature()
	{
	}

	public virtual void Init(long timeStamp)
	{
	}

	public virtual void DestroyCreature()
	{
		// The base behavior only notifies the main player's PlayerNpcController, so an override
		// that skips base also skips that notification.
		MainManager.MainPlayer.PlayerNpcController.TryReInitDestroyedCreature(this);
	}

	public virtual void SetCreatureMainStatusUpdate(NTS_CreatureStatusState nts)
	{
	}

	public virtual void UpdateUI()
	{
	}

	public virtual void UpdateCreatureServer()
	{
	}

	public virtual void LateUpdateCreatureServer()
	{
	}

	public virtual void UpdateCreatureClient()
	{
	}

	public virtual void LateUpdateCreatureClient()
	{
	}

	public virtual bool IsInteractionBlocked()
	{
		return AIF.IsCreatureInteractionBlocked(this);
	}

	public virtual void OnLinkAction(object linkedObject)
	{
	}

	public virtual void SetAllSpeeds(float speed)
	{
	}

	public virtual bool IsStatic()
	{
		return false;
	}

	public virtual bool IsStaticSpawnDespawn()
	{
		return false;
	}

	public virtual bool IsMeleeCombatStatic()
	{
		return this.ItemCreature.PSICreatureCombatInfo.IsMeleeCombatStatic;
	}

	public virtual bool IsNotTransportableWeight()
	{
		return this.ItemCreature.PSICreatureAsItemInfo.IsNotTransportableWeight;
	}

	public virtual bool IsButcherStatic()
	{
		return this.ItemCreature.PSICreatureAsItemInfo.IsButcherStatic;
	}

	public virtual bool IsCanBreakThroughConstructions()
	{
		return false;
	}

	public virtual int GetJumpRangeNavSearch()
	{
		return 1;
	}

	public virtual int GetJumpRangeDefaultSearch()
	{
		return 1;
	}

	/// <summary>
	/// Visible when the block's transparent mode shows roofs, or when the block is active and the
	/// cave transparent layer is at or above the block's chunk y index. For example, with layer 3
	/// and roofs hidden, chunk y 2 is visible and y 4 is not. The change flag is cleared on every
	/// call and set only when the result differs from currentVisibility. With no block, the flag
	/// stays false and visibility keeps its old value.
	/// </summary>
	public virtual void ResetTranparency()
	{
		TerrainBlock currentTerrainBlock = Creature.TryGetMoveControllerOfCreature(this).GetCurrentTerrainBlock();
		this.isVisibilityChanged = false;
		if (currentTerrainBlock == null)
		{
			return;
		}
		BUILD_TRANSPARENT_MODE buildTransparentMode = TransparentLayerManager.GetBuildTransparentMode(currentTerrainBlock);
		int cave_TRANSPARENT_LAYER = TransparentLayerManager.CAVE_TRANSPARENT_LAYER;
		bool flag = TransparentLayerManager.IsRoofVisible(buildTransparentMode) || (currentTerrainBlock.IsActive && cave_TRANSPARENT_LAYER >= currentTerrainBlock.TerrainChunk3Y.TerrainChunkIndex.y);
		if (flag == this.currentVisibility)
		{
			return;
		}
		this.currentVisibility = flag;
		this.isVisibilityChanged = true;
	}

	public virtual void SetVisible(bool isVisible)
	{
	}

	public bool IsNTInitServer()
	{
		// Uses exact equality, so a count above CURRENT_CLIENTS() also reads false.
		return this.ntInitCountServer == NTSettings.CURRENT_CLIENTS();
	}

	/// <summary>
	/// With the scene loaded, one more client counts as initialized. Before that, the creature
	/// counts as initialized for every current client at once.
	/// </summary>
	public void SetNTInitCountOnCreate()
	{
		if (NTSettings.IS_SCENE_LOADED)
		{
			this.IncreaseNTCountServer();
		}
		else
		{
			this.SetNTServerCountInstant();
		}
	}

	private void SetNTServerCountInstant()
	{
		this.ntInitCountServer = NTSettings.CURRENT_CLIENTS();
	}

	public void IncreaseNTCountServer()
	{
		this.ntInitCountServer++;
		// Logs when the count reaches the client count. Further increments do not log.
		if (this.IsNTInitServer())
		{
			Log.Writeln(Log.INFO, "Creature " + base.gameObject.name + " IsNTInitServer");
		}
	}

	/// <summary>
	/// Fills the generic Linked fields from the NPC's concrete controllers, so callers can reach
	/// them without knowing the creature kind.
	/// </summary>
	public void LinkBaseControllers(Npc npc)
	{
		this.LinkedCreatureAnimationController = npc.NpcAnimationController;
		this.LinkedCreatureAttributeController = npc.NpcAttributeController;
		this.LinkedCreatureJobController = npc.NpcJobController;
		this.LinkedCreatureStatusController = npc.NpcStatusController;
		this.LinkedMoveController = npc.NpcMoveController;
		this.LinkedCreatureCombatController = npc.CreatureCombatController;
	}

	/// <summary>
	/// Animal counterpart, filling the same six fields.
	/// </summary>
	public void LinkBaseControllers(Animal animal)
	{
		this.LinkedCreatureAnimationController = animal.AnimalAnimationContoller;
		this.LinkedCreatureAttributeController = animal.AnimalAttributeController;
		this.LinkedCreatureJobController = animal.AnimalJobController;
		this.LinkedCreatureStatusController = animal.AnimalStatusController;
		this.LinkedMoveController = animal.AnimalMoveController;
		this.LinkedCreatureCombatController = animal.CreatureCombatController;
	}

	public static NpcRelationShipController TryGetNpcRelationShipController(object creature)
	{
		if (creature is Npc)
		{
			return ((Npc)creature).NpcRelationShipController;
		}
		return null;
	}

	public static CreatureAnimationController TryGetCreatureAnimationController(object creature)
	{
		if (creature is Npc)
		{
			return ((Npc)creature).NpcAnimationController;
		}
		if (creature is Animal)
		{
			return ((Animal)creature).AnimalAnimationContoller;
		}
		return null;
	}

	public static CreatureAttributeController TryGetCreatureAttributeController(object creature)
	{
		if (creature is Npc)
		{
			return ((Npc)creature).NpcAttributeController;
		}
		if (creature is Animal)
		{
			return ((Animal)creature).AnimalAttributeController;
		}
		return null;
	}

	public static NpcExpectationController TryGetNpcExpectationController(object creature)
	{
		if (creature is Npc)
		{
			return ((Npc)creature).NpcAttributeController.NpcExpectationController;
		}
		return null;
	}

	public static NpcTraitController TryGetNpcTraitController(object creature)
	{
		if (creature is Npc)
		{
			return ((Npc)creature).NpcAttributeController.NpcTraitController;
		}
		return null;
	}

	public static CreatureJobController TryGetCreatureJobController(object creature)
	{
		if (creature is Npc)
		{
			return ((Npc)creature).NpcJobController;
		}
		if (creature is Animal)
		{
			return ((Animal)creature).AnimalJobController;
		}
		return null;
	}

	/// <summary>
	/// Multi-lock containers get a fixed label, and anything else that is not a creature gets
	/// "Unknown".
	/// </summary>
	public static string TryGetNemeOfCreature(object creature)
	{
		if (creature is Creature)
		{
			return ((Creature)creature).CreatureControlInfo.FirstName;
		}
		if (creature is ItemContainerMultiLock)
		{
			return "MultiLock";
		}
		return "Unknown";
	}

	public static string TryGetFullNemeOfCreature(object creature)
	{
		if (creature is Creature)
		{
			return ((Creature)creature).CreatureControlInfo.GetFullName();
		}
		if (creature is ItemContainerMultiLock)
		{
			return "MultiLock";
		}
		return "Unknown";
	}

	/// <summary>
	/// These helpers test the as-cast result through Unity's object-to-bool conversion, which is
	/// false both for null and for destroyed objects. The is-tests above do not check for
	/// destruction.
	/// </summary>
	public static CreatureStatusController TryGetStatusControllerOfCreature(object creature)
	{
		if (creature as Npc)
		{
			return ((Npc)creature).NpcStatusController;
		}
		if (creature as Animal)
		{
			return ((Animal)creature).AnimalStatusController;
		}
		return null;
	}

	/// <summary>
	/// NPCs always yield null here, and only animals return a static position controller.
	/// </summary>
	public static CreatureStaticPositionController TryGetStaticPositionControllerOfCreature(object creature)
	{
		if (creature as Npc)
		{
			return null;
		}
		if (creature as Animal)
		{
			return ((Animal)creature).CreatureStaticPositionController;
		}
		return null;
	}

	public static MoveController TryGetMoveControllerOfCreature(object creature)
	{
		if (creature as Npc)
		{
			return ((Npc)creature).NpcMoveController;
		}
		if (creature as Animal)
		{
			return ((Animal)creature).AnimalMoveController;
		}
		return null;
	}

	public static CreatureLookController TryGetLookControllerOfCreature(object creature)
	{
		if (creature as Npc)
		{
			return ((Npc)creature).NpcLookController;
		}
		if (creature as Animal)
		{
			return ((Animal)creature).AnimalLookController;
		}
		return null;
	}

	public static CreatureCombatController TryGetCombatControllerOfCreature(object creature)
	{
		if (creature as Npc)
		{
			return ((Npc)creature).CreatureCombatController;
		}
		if (creature as Animal)
		{
			return ((Animal)creature).CreatureCombatController;
		}
		return null;
	}

	/// <summary>
	/// Without a combat controller, that is for anything other than an Npc or Animal, the command
	/// is normal. Otherwise the combat state picks COMBAT.
	/// </summary>
	public static CreatureJobGoToTerrainBlock.COMMAND_TYPE GetCommandType(Creature creature)
	{
		CreatureCombatController creatureCombatController = Creature.TryGetCombatControllerOfCreature(creature);
		if (creatureCombatController == null)
		{
			return CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL;
		}
		return (!creatureCombatController.IsInCombatState) ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL : CreatureJobGoToTerrainBlock.COMMAND_TYPE.COMBAT;
	}

	public AIControllerNpcBreakDown AIControllerMentalBreakDown;

	public AIControllerBase AIController;

	public ItemCreature ItemCreature;

	/// <summary>
	/// Number of clients counted as having initialized this creature, compared against
	/// CURRENT_CLIENTS().
	/// </summary>
	private int ntInitCountServer;

	public NTIdentity NTIdentity = new NTIdentity();

	public int AIControllerIDAfterDied = -1;

	public CreatureControlInfo CreatureControlInfo = new CreatureControlInfo();

	public Creature.AICVARS AICVars = new Creature.AICVARS();

	/// <summary>
	/// Set by ResetTranparency only on the call where visibility flips.
	/// </summary>
	protected bool isVisibilityChanged;

	/// <summary>
	/// Starts true, so the first computed false counts as a change.
	/// </summary>
	public bool currentVisibility = true;

	public CreatureAnimationController LinkedCreatureAnimationController;

	public CreatureAttributeController LinkedCreatureAttributeController;

	public CreatureJobController LinkedCreatureJobController;

	public CreatureStatusController LinkedCreatureStatusController;

	public MoveController LinkedMoveController;

	public CreatureCombatController LinkedCreatureCombatController;

	public enum GENDER
	{
		MALE,
		FEMALE
	}

	public class AICVARS
	{
		public AICVARS()
		{
		}

		public bool IsAfterEventOver;

		public bool IsJumpedChecked;
	}
}
