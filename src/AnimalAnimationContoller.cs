/*
 * Drives an animal's Unity Animator by state names built from fixed prefixes plus optional
 * per-item indices, and adjusts the head bone by hand on each late update. The dead, sleep and
 * immobilized setters put a full-weight override on layer 1 and cross-fade into it at once; index
 * -1 picks the state name with no suffix. The Get*Index methods return the indices set on the item
 * only when its animation info sets IsUseItemLayerIndices, and -1 otherwise. Head pitch, aim
 * offset, head overtake weight and recoil each keep a want/current pair. These pairs ease on every
 * late update and are saved and loaded together.
 */
using UnityEngine;

public class AnimalAnimationContoller : CreatureAnimationController
{
    /// <summary>
    /// When false, SetFloatVelocity ignores its argument and the FloatVelocity parameter is never
    /// written.
    /// </summary>
    [SerializeField] private bool IsUseVelocity = false;

    /// <summary>
    /// While its weight is 1 this layer overrides the base pose; SetAlive and the sleep-off branch
    /// set it back to 0.
    /// </summary>
    private const int LAYER_AS_ITEM = 1;

    private const string STATE_DEAD = "state_i_die";
    private const string STATE_SLEEP = "state_i_sleep";
    private const string STATE_IMMOBILIZED = "state_i_wounded";

    /// <summary>
    /// These prefixes get the index appended, so for example index 2 gives "state_i_die_2".
    /// </summary>
    private const string STATE_DEAD_ = "state_i_die_";
    private const string STATE_SLEEP_ = "state_i_sleep_";
    private const string STATE_IMMOBILIZED_ = "state_i_wounded_";

    private const string STATE_GOING_START = "state_m_going_";
    private const string STATE_ATTACK_LOW_START = "state_m_attack_low_0";

    private const string STATE_HATCH = "state_m_hatch_";
    private const string STATE_TO_UNDERGROUND = "state_m_to_underground_";
    private const string STATE_FROM_UNDERGROUND = "state_m_from_underground_";

    private const string FLOAT_SPEED = "FloatSpeed";

    private const string BOOL_MODEEAT00 = "BoolModeEat00";
    private const string TRIGGER_ACTION00 = "TriggerAction00";

    private const string FLOAT_VELOCITY = "FloatVelocity";

    public Animal Animal { get; private set; }

    [SerializeField] private Transform transformHead;
    [SerializeField] private float AddAngleX = 5f;

    /// <summary>
    /// MAX_HEAD_X_SHIFT and MAX_RECOIL_Y_HEAD are both 0, so the z shift and the recoil yaw added
    /// in UpdateHeadTRansform add nothing to the transform.
    /// </summary>
    public const float MAX_HEAD_X_SHIFT = 0f;
    /// <summary>
    /// Readonly and set in the constructor to (-10, 10): x is the lowest head pitch in degrees and
    /// y the highest. It is also the divisor for the z shift.
    /// </summary>
    private readonly Vector2 MAX_HEAD_X_ROTATION;

    [SerializeField] private float headRotationXWantDefault = 0f;
    private float headRotationXWant = 0f;
    private float headRotationXCurrent = 0f;

    public const float MAX_RECOIL_Y_HEAD = 0f;
    public const float MAX_RECAIL_Y_BODY = 1.5f;
    private float rotationRecoilWant = 0F;
    private float rotationRecoilCurrent = 0F;

    [SerializeField] private bool useOther = false;

    private float aimRotationYWant = 0f;
    private float aimRotationYCurrent = 0F;

    private float headOverTakeWant = 0f;
    private float headOverTakeCurrent = 0f;

    /// <summary>
    /// RotateHeadXTo sets this, and the next UpdateHeadTRansform reads it and clears it. If no
    /// request comes in a frame, the head goes back to its default pitch and the overtake target
    /// falls to 0.
    /// </summary>
    private bool headXsetThisFrame = false;

    public AnimalAnimationContoller()
    {
        MAX_HEAD_X_ROTATION = new Vector2(-10f, 10f);
    }

    public void Init(Animal animal)
    {
        this.Animal = animal;
    }

    public void Load(SaveAnimalAnimationController save)
    {
        // The base state loads after the head and recoil pairs. Save writes the same eight fields
        // before calling base.Save.
        aimRotationYCurrent = save.AimRotationYCurrent;
        aimRotationYWant = save.AimRotationYWant;
        headOverTakeCurrent = save.HeadOverTakeCurrent;
        headOverTakeWant = save.HeadOverTakeWant;
        headRotationXCurrent = save.HeadRotationXCurrent;
        headRotationXWant = save.HeadRotationXWant;
        rotationRecoilCurrent = save.RotationRecoilCurrent;
        rotationRecoilWant = save.RotationRecoilWant;

        base.Load(save);
    }

    public SaveAnimalAnimationController Save()
    {
        SaveAnimalAnimationController save = new SaveAnimalAnimationController()
        {
            AimRotationYCurrent = aimRotationYCurrent,
            AimRotationYWant = aimRotationYWant,
            HeadOverTakeCurrent = headOverTakeCurrent,
            HeadOverTakeWant = headOverTakeWant,
            HeadRotationXCurrent = headRotationXCurrent,
            HeadRotationXWant = headRotationXWant,
            RotationRecoilCurrent = rotationRecoilCurrent,
            RotationRecoilWant = rotationRecoilWant,
        };

        base.Save(save);

        return save;
    }

    public override void SetFloatVelocity(float velocity)
    {
        if (IsUseVelocity == false) return;

        Animator.SetFloat(FLOAT_VELOCITY, velocity);
    }

    public override void SetFloatSpeed(float speed)
    {
        Animator.SetFloat(FLOAT_SPEED, speed);
    }

    public void SetInstantHatch(int index)
    {
        // Plays on layer 0 from normalized time 0, which restarts the clip. For example, index 1
        // plays "state_m_hatch_1".
        Animator.Play(STATE_HATCH + index, 0, 0f);
    }

    public void SetInstantFromUnderGround(int index)
    {
        Animator.Play(STATE_FROM_UNDERGROUND + index, 0, 0f);
    }

    /// <summary>
    /// Both offset variants start the underground clip part way through; normalizedTime runs from 0
    /// at the start to 1 at the end.
    /// </summary>
    public void SetInstantFromUnderGroundWithOffset(int index, float normalizedTime)
    {
        Animator.Play(STATE_FROM_UNDERGROUND + index, 0, normalizedTime);
    }

    public void SetInstantToUnderGroundWIthOffset(int index, float normalizedTime)
    {
        Animator.Play(STATE_TO_UNDERGROUND + index, 0, normalizedTime);
    }

    public void SetFood(int index, bool value)
    {
        // Parameter names come from the index, so index 0 sets "BoolFood0". The Going and Shooter
        // setters work the same way.
        Animator.SetBool("BoolFood" + index, value);
    }

    public void SetGoingAround(int index, bool value)
    {
        Animator.SetBool("BoolGoing" + index, value);
    }

    public void SetGoingAroundAnimInstant(int index, bool value, float time)
    {
        // The bool is set before the jump, so the animator's parameters already match the state it
        // is placed in, at the given normalized time.
        SetGoingAround(index, value);

        Animator.Play(STATE_GOING_START + index, 0, time);
    }

    public void SetBoolShooter(int index, bool value)
    {
        Animator.SetBool("BoolShooter" + index, value);
    }

    public void SetModeEat00(bool value)
    {
        Animator.SetBool(BOOL_MODEEAT00, value);
    }

    public void MakeTriggerAction00()
    {
        Animator.SetTrigger(TRIGGER_ACTION00);
    }

    public override void SetAlive(int index)
    {
        // Both branches set the item layer weight to 0, so any index gives the same result.
        if (index == -1)
        {
            Animator.SetLayerWeight(LAYER_AS_ITEM, 0f);
        }
        else
        {
            Animator.SetLayerWeight(LAYER_AS_ITEM, 0f);
        }
    }

    public override void SetImmobilized(int index)
    {
        if (index == -1)
        {
            Animator.SetLayerWeight(LAYER_AS_ITEM, 1f);
            // A zero-duration cross-fade switches to the wounded state at once, with no blend.
            Animator.CrossFade(STATE_IMMOBILIZED, 0f, LAYER_AS_ITEM);
        }
        else
        {
            Animator.SetLayerWeight(LAYER_AS_ITEM, 1f);
            Animator.CrossFade(STATE_IMMOBILIZED_ + index, 0f, LAYER_AS_ITEM);
        }
    }

    public override void SetDead(int index)
    {
        if (index == -1)
        {
            Animator.SetLayerWeight(LAYER_AS_ITEM, 1f);
            // This overload also fixes the time offset and the transition time at 0, so the death
            // clip always starts from its first frame.
            Animator.CrossFade(STATE_DEAD, 0f, LAYER_AS_ITEM, 0f, 0f);
        }
        else
        {
            Animator.SetLayerWeight(LAYER_AS_ITEM, 1f);
            Animator.CrossFade(STATE_DEAD_ + index, 0f, LAYER_AS_ITEM, 0f, 0f);
        }
    }

    public override void SetSleeping(int index, bool value, CreatureAnimationController.SLEEP_STATE sleepState)
    {
        if (index == -1)
        {
            if(value)
            {
                Animator.SetLayerWeight(LAYER_AS_ITEM, 1f);
                Animator.CrossFade(STATE_SLEEP, 0f, LAYER_AS_ITEM);
            }
            else
            {
                // Turning sleep off only removes the override layer; no wake state is played.
                Animator.SetLayerWeight(LAYER_AS_ITEM, 0f);
            }
        }
        else
        {
            if (value)
            {
                Animator.SetLayerWeight(LAYER_AS_ITEM, 1f);
                Animator.CrossFade(STATE_SLEEP_ + index, 0f, LAYER_AS_ITEM);
            }
            else
            {
                Animator.SetLayerWeight(LAYER_AS_ITEM, 0f);
            }
        }
    }

    public override void TriggerAttack(EquipmentBase.EQUIPMENTTYPE equipmentType, int index)
    {
        // Whatever the equipment type and index, this cross-fades layer 0 straight to the first
        // low attack state.
        Animator.CrossFade(STATE_ATTACK_LOW_START, 0f, 0);
    }

    public override int GetSleepIndex()
    {
        // The cast fails with InvalidCastException if ItemCreature is not an ItemAnimal, and the
        // member access throws if ItemCreature is null. The same holds for every getter below.
        if(((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IsUseItemLayerIndices)
        {
            return ((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IndexSleep;
        }
        else
        {
            return -1;
        }
    }

    public override int GetImmobilizedIndex()
    {
        if (((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IsUseItemLayerIndices)
        {
            return ((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IndexWounded;
        }
        else
        {
            return -1;
        }
    }

    public override int GetDeadIndex()
    {
        if (((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IsUseItemLayerIndices)
        {
            return ((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IndexDead;
        }
        else
        {
            return -1;
        }
    }

    public override int GetHatchIndex()
    {
        if (((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IsUseItemLayerIndices)
        {
            return ((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IndexHatch;
        }
        else
        {
            return -1;
        }
    }

    public override int GetFromUnderGroundIndex()
    {
        if (((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IsUseItemLayerIndices)
        {
            return ((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IndexFromUnderGround;
        }
        else
        {
            return -1;
        }
    }

    public override int GetToUnderGroundIndex()
    {
        if (((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IsUseItemLayerIndices)
        {
            return ((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IndexToUnderGround;
        }
        else
        {
            return -1;
        }
    }

    public override float GetFromUnderGroundStartOffSet()
    {
        if(((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.IsUseItemLayerIndices)
        {
            return ((ItemAnimal)Animal.ItemCreature).PSIAnimalAnimationInfo.FromUnderGroundStartOffSet;
        }
        else
        {
            // Without item indices the underground clip starts at its beginning.
            return 0f;
        }
    }

    public override void LateUpdateAnimationController()
    {
        UpdateHeadTRansform();
    }

    public void RotateHeadXTo(float value)
    {
        // Clamps to the pitch range; a request of 25 becomes 10, and one of -40 becomes -10.
        headRotationXWant = Mathf.Clamp(value, MAX_HEAD_X_ROTATION.x, MAX_HEAD_X_ROTATION.y); 
        headXsetThisFrame = true;
    }

    private void UpdateHeadTRansform()
    {
        if (transformHead == null) return;

        // While the animal sleeps, is dead or is immobilized, the head is left entirely to the
        // animator and the want/current values stay frozen.
        if (Animal.AnimalStatusController.IsSleeping() || Animal.AnimalStatusController.IsDead() || Animal.AnimalStatusController.IsImmobilized()) return;

        if (headXsetThisFrame == false)
        {
            headRotationXWant = headRotationXWantDefault;
        }

        // Overtake aims for full weight only in a frame where a pitch was requested. It is eased
        // with 0.15, while the angles use 1.
        headOverTakeWant = headXsetThisFrame ? 1f : 0f;
        headXsetThisFrame = false;

        // While the combat controller reports aiming, the aim target is 3.9, and 0 otherwise.
        aimRotationYWant = Animal.CreatureCombatController.IsAiming ? 0f + 3.9f : 0f;

        headRotationXCurrent = Tools.NearToValue(headRotationXCurrent, headRotationXWant, 1f);
        aimRotationYCurrent = Tools.NearToValue(aimRotationYCurrent, aimRotationYWant, 1f);
        headOverTakeCurrent = Tools.NearToValue(headOverTakeCurrent, headOverTakeWant, 0.15f);

        if(useOther == true)
        {
            Quaternion quaternion = Quaternion.Euler(new Vector3(headRotationXCurrent, 0f, 0f));
            // Blending the animated local rotation toward a pure pitch rotation with t =
            // headOverTakeCurrent keeps the animator's pose at 0 and replaces it fully at 1.
            Vector3 angles = Quaternion.Lerp(transformHead.localRotation, quaternion, headOverTakeCurrent).eulerAngles;

            Vector3 vec3 = transformHead.localPosition;
            vec3.z += (headRotationXCurrent / MAX_HEAD_X_ROTATION.y) * MAX_HEAD_X_SHIFT;

            rotationRecoilCurrent = Tools.NearToValue(rotationRecoilCurrent, rotationRecoilWant, 0.3f);
            angles.y += rotationRecoilCurrent * MAX_RECOIL_Y_HEAD;

            transformHead.localRotation = Quaternion.Euler(angles);
            transformHead.localPosition = vec3;
        }
        else
        {
            // The other mode blends toward identity, then adds the current pitch on top of the
            // blended angles.
            Vector3 angles = Quaternion.Lerp(transformHead.localRotation, Quaternion.identity, headOverTakeCurrent).eulerAngles;
            angles.x += headRotationXCurrent;

            Vector3 vec3 = transformHead.localPosition;
            vec3.z += (headRotationXCurrent / MAX_HEAD_X_ROTATION.y) * MAX_HEAD_X_SHIFT;

            rotationRecoilCurrent = Tools.NearToValue(rotationRecoilCurrent, rotationRecoilWant, 0.3f);
            angles.y += rotationRecoilCurrent * MAX_RECOIL_Y_HEAD;

            transformHead.localRotation = Quaternion.Euler(angles);
            transformHead.localPosition = vec3;
        }

        // Once current recoil exactly equals the want of 1, the want drops back to 0, so one
        // MakeRecoilAction gives one kick out and back.
        if(rotationRecoilCurrent == rotationRecoilWant)
        {
            rotationRecoilWant = 0F;
        }
    }

    public void CalculateHeadAngleXToTarget(Vector3 myPosition, Vector3 targetPosition)
    {
        // The vector points from the target to this animal. Its angle to its own horizontal
        // projection is the elevation, made negative when the animal is above the target. If the
        // target is straight above or below, the projection is zero and Vector3.Angle returns 0.
        // Example: self at (0,1,0), target at (0,0,1). The heading is (0,1,-1), the angle is 45
        // and becomes -45, adding AddAngleX 5 gives -40, and RotateHeadXTo(40) clamps it to 10.
        Vector3 heading = myPosition - targetPosition;
        Vector3 projectedV3 = new Vector3(heading.x, 0, heading.z);

        float angle = Vector3.Angle(heading, projectedV3) * (heading.y > 0 ? -1 : 1);

        angle = Mathf.Clamp(angle, -50f, 50f);
        angle += AddAngleX;

        RotateHeadXTo(-angle);
    }

    public void MakeRecoilAction()
    {
        // UpdateHeadTRansform clears this want once the current recoil reaches it.
        rotationRecoilWant = 1f;
    }
}
