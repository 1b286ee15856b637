using System;
using UnityEngine;

/// <summary>
/// Drives a colonist's animator: idle and walk speed, the weapon stance (armed, aiming, which
/// weapon), the work tool poses on their own layers (idle pose and action trigger, chosen by
/// PSIToolEffectInfo), the whole-body poses (dead, wounded, sleeping), and the head and tool pitch
/// that jobs set each frame to look or work at a target.
/// </summary>
public class NpcAnimationController : CreatureAnimationController
{
	/// <summary>
	/// Layer a tool idle pose plays on: the upper body only, or the whole body. Parsed from the
	/// item data by GeAnimaTypeToolIdleByKey.
	/// </summary>
	public enum ANIM_TYPE_TOOL_IDLE
	{
		NULL,
		UPPER,
		FULL
	}

	/// <summary>
	/// Layer a tool action plays on, as for ANIM_TYPE_TOOL_IDLE.
	/// </summary>
	public enum ANIM_TYPE_TOOL_ACTION
	{
		NULL,
		UPPER,
		FULL
	}

	/// <summary>
	/// Animator layers: 0 is the base (idle, walk), the weapon stance and the tool poses have their
	/// own, and the whole-body poses (dead, wounded, sleep) sit on the last.
	/// </summary>
	private const int LAYER_WEAPON = 1;

	private const int LAYER_TOOL_UPPER = 2;

	private const int LAYER_TOOL_FULL = 3;

	private const int LAYER_AS_ITEM = 4;

	private const string STATE_IDLE_ = "state_m_idle_";

	private const string STATE_DEAD = "state_i_die";

	private const string STATE_SLEEP = "state_i_sleep";

	private const string STATE_IMMOBILIZED = "state_i_wounded";

	private const string STATE_DEAD_ = "state_i_die_";

	private const string STATE_SLEEP_ = "state_i_sleep_";

	private const string STATE_IMMOBILIZED_ = "state_i_wounded_";

	private const string FLOAT_SPEED = "FloatSpeed";

	private const string FLOAT_SPEED_TOOL = "FloatSpeedTool";

	private const string FLOAT_VELOCITY = "FloatVelocity";

	private const string BOOL_IDLE_ = "BoolIdle";

	private const string BOOL_MODE_WEAPON_ARMED00 = "BoolModeWeaponArmed00";

	private const string BOOL_MODE_WEAPON_AIM00 = "BoolModeWeaponAim00";

	private const string INT_WEAPON_TYPE = "IntWeaponType";

	/// <summary>
	/// Values of INT_WEAPON_TYPE, one a weapon stance.
	/// </summary>
	public enum WEAPON_STATE
	{
		NULL,
		MELEE00,
		BOW00,
		CROSSBOW00,
		PISTOL00,
		MP5,
		ROCKETLAUNCHER00,
		FLAMETHROWER00
	}

	/// <summary>
	/// The head pitch is limited to -30..30 degrees; the tool pitch to -45..45.
	/// </summary>
	private static readonly Vector2 MAX_HEAD_X_ROTATION_NPC = new Vector2(-30f, 30f);

	private static readonly Vector2 MAX_TOOL_X_ROTATION = new Vector2(-45f, 45f);

	/// <summary>
	/// Part of the way to the wanted pitch the head and tool move each frame.
	/// </summary>
	private const float ROTATION_STEP = 1f;

	public Npc Npc { get; private set; }

	[SerializeField]
	private Transform transformHead;

	[SerializeField]
	private Transform transformTool;

	[SerializeField]
	private float AddAngleX = 5f;

	public WEAPON_STATE WeaponState { get; private set; }

	public ANIM_TYPE_TOOL_IDLE CurrentToolIdle { get; private set; }

	private float headRotationXWant;

	private float headRotationXCurrent;

	private bool headXsetThisFrame;

	private float toolRotationXWant;

	private float toolRotationXCurrent;

	private bool toolXsetThisFrame;

	public NpcAnimationController()
	{
	}

	public void Init(Npc npc)
	{
		this.Npc = npc;
	}

	#region Keys

	public static ANIM_TYPE_TOOL_IDLE GeAnimaTypeToolIdleByKey(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return ANIM_TYPE_TOOL_IDLE.NULL;
		}
		ANIM_TYPE_TOOL_IDLE result;
		return Enum.TryParse<ANIM_TYPE_TOOL_IDLE>(key.ToUpper(), out result) ? result : ANIM_TYPE_TOOL_IDLE.NULL;
	}

	public static ANIM_TYPE_TOOL_ACTION GetAnimTypeToolActionByKey(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return ANIM_TYPE_TOOL_ACTION.NULL;
		}
		ANIM_TYPE_TOOL_ACTION result;
		return Enum.TryParse<ANIM_TYPE_TOOL_ACTION>(key.ToUpper(), out result) ? result : ANIM_TYPE_TOOL_ACTION.NULL;
	}

	private static int GetLayerOfToolIdle(ANIM_TYPE_TOOL_IDLE type)
	{
		return (type == ANIM_TYPE_TOOL_IDLE.FULL) ? NpcAnimationController.LAYER_TOOL_FULL : NpcAnimationController.LAYER_TOOL_UPPER;
	}

	private static int GetLayerOfToolAction(ANIM_TYPE_TOOL_ACTION type)
	{
		return (type == ANIM_TYPE_TOOL_ACTION.FULL) ? NpcAnimationController.LAYER_TOOL_FULL : NpcAnimationController.LAYER_TOOL_UPPER;
	}

	#endregion Keys

	#region Speeds

	public override void SetFloatSpeed(float speed)
	{
		this.Animator.SetFloat(NpcAnimationController.FLOAT_SPEED, speed);
		this.SetFloatSpeedTool(speed);
	}

	public override void SetFloatSpeedTool(float speed)
	{
		this.Animator.SetFloat(NpcAnimationController.FLOAT_SPEED_TOOL, speed);
	}

	public override void SetFloatVelocity(float velocity)
	{
		this.Animator.SetFloat(NpcAnimationController.FLOAT_VELOCITY, velocity);
	}

	#endregion Speeds

	#region Idle

	/// <summary>
	/// Sets the idle bool and jumps straight into the idle state at the given normalized time, so
	/// colonists created together do not idle in step.
	/// </summary>
	public void SetIdleAnimInstant(int index, bool value, float time)
	{
		this.Animator.SetBool(NpcAnimationController.BOOL_IDLE_ + index, value);
		this.Animator.Play(NpcAnimationController.STATE_IDLE_ + index, 0, time);
	}

	#endregion Idle

	#region Weapons

	public void SetModeWeaponArmed00(bool isArmed)
	{
		this.Animator.SetBool(NpcAnimationController.BOOL_MODE_WEAPON_ARMED00, isArmed);
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_WEAPON, isArmed ? 1f : 0f);
	}

	public void SetModeWeaponAim00(bool isAiming)
	{
		this.Animator.SetBool(NpcAnimationController.BOOL_MODE_WEAPON_AIM00, isAiming);
	}

	public void SetStateWeaponMelee00()
	{
		this.SetWeaponState(WEAPON_STATE.MELEE00);
	}

	public void SetStateWeaponBow00()
	{
		this.SetWeaponState(WEAPON_STATE.BOW00);
	}

	public void SetStateWeaponCrossBow00()
	{
		this.SetWeaponState(WEAPON_STATE.CROSSBOW00);
	}

	public void SetStateWeaponPistol00()
	{
		this.SetWeaponState(WEAPON_STATE.PISTOL00);
	}

	public void SetStateWeaponMP5()
	{
		this.SetWeaponState(WEAPON_STATE.MP5);
	}

	public void SetStateWeaponRocketLauncher00()
	{
		this.SetWeaponState(WEAPON_STATE.ROCKETLAUNCHER00);
	}

	public void SetStateWeaponFlameThrower00()
	{
		this.SetWeaponState(WEAPON_STATE.FLAMETHROWER00);
	}

	private void SetWeaponState(WEAPON_STATE weaponState)
	{
		this.WeaponState = weaponState;
		this.Animator.SetInteger(NpcAnimationController.INT_WEAPON_TYPE, (int)weaponState);
	}

	#endregion Weapons

	#region Tools

	/// <summary>
	/// Shows the tool idle pose on the layer of its type; the other tool layer is turned off.
	/// </summary>
	public void SetStateToolIdle(ANIM_TYPE_TOOL_IDLE type, string state)
	{
		this.CurrentToolIdle = type;
		if (type == ANIM_TYPE_TOOL_IDLE.NULL || string.IsNullOrEmpty(state))
		{
			this.SetStateToolDefault();
			return;
		}
		int layer = NpcAnimationController.GetLayerOfToolIdle(type);
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_TOOL_UPPER, (layer == NpcAnimationController.LAYER_TOOL_UPPER) ? 1f : 0f);
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_TOOL_FULL, (layer == NpcAnimationController.LAYER_TOOL_FULL) ? 1f : 0f);
		this.Animator.CrossFade(state, 0.1f, layer);
	}

	/// <summary>
	/// Back to no tool: both tool layers off, so the base and weapon layers show.
	/// </summary>
	public void SetStateToolDefault()
	{
		this.CurrentToolIdle = ANIM_TYPE_TOOL_IDLE.NULL;
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_TOOL_UPPER, 0f);
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_TOOL_FULL, 0f);
	}

	/// <summary>
	/// Plays the tool action from its start on the layer of its type (a swing, a cut, a drink).
	/// </summary>
	public void TriggerTool(ANIM_TYPE_TOOL_ACTION type, string state)
	{
		if (type == ANIM_TYPE_TOOL_ACTION.NULL || string.IsNullOrEmpty(state))
		{
			return;
		}
		int layer = NpcAnimationController.GetLayerOfToolAction(type);
		this.Animator.SetLayerWeight(layer, 1f);
		this.Animator.CrossFade(state, 0.05f, layer, 0f);
	}

	#endregion Tools

	#region Poses

	/// <summary>
	/// Index -1 is the generic pose; other indices pick a numbered variant of it.
	/// </summary>
	public override void SetAlive(int index)
	{
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_AS_ITEM, 0f);
	}

	public override void SetImmobilized(int index)
	{
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_AS_ITEM, 1f);
		this.Animator.CrossFade((index == -1) ? NpcAnimationController.STATE_IMMOBILIZED : (NpcAnimationController.STATE_IMMOBILIZED_ + index), 0f, NpcAnimationController.LAYER_AS_ITEM);
	}

	public override void SetDead(int index)
	{
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_AS_ITEM, 1f);
		this.Animator.CrossFade((index == -1) ? NpcAnimationController.STATE_DEAD : (NpcAnimationController.STATE_DEAD_ + index), 0f, NpcAnimationController.LAYER_AS_ITEM, 0f, 0f);
	}

	public override void SetSleeping(int index, bool value, CreatureAnimationController.SLEEP_STATE sleepState = CreatureAnimationController.SLEEP_STATE.NULL)
	{
		if (!value)
		{
			this.Animator.SetLayerWeight(NpcAnimationController.LAYER_AS_ITEM, 0f);
			return;
		}
		string state = (index == -1) ? NpcAnimationController.STATE_SLEEP : (NpcAnimationController.STATE_SLEEP_ + index);
		// A named sleep pose (left or right side of a double bed, spaceship seat) has its own
		// state.
		if (sleepState != CreatureAnimationController.SLEEP_STATE.NULL)
		{
			state = NpcAnimationController.STATE_SLEEP_ + sleepState.ToString().ToLower();
		}
		this.Animator.SetLayerWeight(NpcAnimationController.LAYER_AS_ITEM, 1f);
		this.Animator.CrossFade(state, 0f, NpcAnimationController.LAYER_AS_ITEM);
	}

	#endregion Poses

	#region Head and tool

	/// <summary>
	/// Must be called every frame to hold the head; without a call the head goes back to its
	/// default pitch.
	/// </summary>
	public void RotateHeadXTo(float value)
	{
		this.headRotationXWant = Mathf.Clamp(value, NpcAnimationController.MAX_HEAD_X_ROTATION_NPC.x, NpcAnimationController.MAX_HEAD_X_ROTATION_NPC.y);
		this.headXsetThisFrame = true;
	}

	/// <summary>
	/// Same as RotateHeadXTo for the tool in the hand.
	/// </summary>
	public void RotateToolTo(float value)
	{
		this.toolRotationXWant = Mathf.Clamp(value, NpcAnimationController.MAX_TOOL_X_ROTATION.x, NpcAnimationController.MAX_TOOL_X_ROTATION.y);
		this.toolXsetThisFrame = true;
	}

	/// <summary>
	/// Pitches the head toward a target: a target below gives a downward look, clamped to 50
	/// degrees and offset by AddAngleX.
	/// </summary>
	public void CalculateHeadAngleXToTarget(Vector3 myPosition, Vector3 targetPosition)
	{
		Vector3 heading = myPosition - targetPosition;
		Vector3 projected = new Vector3(heading.x, 0f, heading.z);
		float angle = Vector3.Angle(heading, projected) * ((heading.y > 0f) ? -1f : 1f);
		angle = Mathf.Clamp(angle, -50f, 50f);
		angle += this.AddAngleX;
		this.RotateHeadXTo(-angle);
	}

	public override void LateUpdateAnimationController()
	{
		this.UpdateHeadTransform();
		this.UpdateToolTransform();
	}

	/// <summary>
	/// Runs after the animator wrote the pose; a dead, wounded or sleeping colonist's head is left
	/// to the animation.
	/// </summary>
	private void UpdateHeadTransform()
	{
		bool isSet = this.headXsetThisFrame;
		this.headXsetThisFrame = false;
		if (this.transformHead == null || this.Npc == null)
		{
			return;
		}
		NpcStatusController statusController = this.Npc.NpcStatusController;
		if (statusController.IsDead() || statusController.IsImmobilized() || statusController.IsSleeping())
		{
			return;
		}
		if (!isSet)
		{
			this.headRotationXWant = 0f;
		}
		this.headRotationXCurrent = Tools.NearToValue(this.headRotationXCurrent, this.headRotationXWant, NpcAnimationController.ROTATION_STEP);
		Vector3 angles = this.transformHead.localRotation.eulerAngles;
		angles.x += this.headRotationXCurrent;
		this.transformHead.localRotation = Quaternion.Euler(angles);
	}

	private void UpdateToolTransform()
	{
		bool isSet = this.toolXsetThisFrame;
		this.toolXsetThisFrame = false;
		if (this.transformTool == null)
		{
			return;
		}
		if (!isSet)
		{
			this.toolRotationXWant = 0f;
		}
		this.toolRotationXCurrent = Tools.NearToValue(this.toolRotationXCurrent, this.toolRotationXWant, NpcAnimationController.ROTATION_STEP);
		Vector3 angles = this.transformTool.localRotation.eulerAngles;
		angles.x += this.toolRotationXCurrent;
		this.transformTool.localRotation = Quaternion.Euler(angles);
	}

	#endregion Head and tool
}
