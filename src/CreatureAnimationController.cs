/*
 * Saves and restores a creature's Unity Animator for save games, and declares virtual animation
 * hooks that a subclass can override. Save copies every layer's weight, every bool, float and int
 * parameter, and each layer's current state into a SaveAnimationController. Load writes these back
 * in a fixed order: weights, then parameters, then states, then one manual Animator step. In this
 * class the hooks do nothing, and the index getters return -1 or 0. LayerWeighter is a separate
 * fade value between 0 and 1 that moves in one of two directions.
 */
using UnityEngine;

public class CreatureAnimationController : MonoBehaviour {

    [SerializeField]
    public Animator Animator;

    /// <summary>
    /// A fade value kept in CurrentTransition between 0 and 1. IsUp sets the direction and Speed
    /// sets the rate; Layer is only carried through Save and Load.
    /// </summary>
    protected class LayerWeighter
    {
        public int Layer;

        public float CurrentTransition = 0.0f;

        public bool IsUp;

        public float Speed;

        public LayerWeighter()
        {
        }

        /// <summary>
        /// Example: Speed 2, speedModifier 1 and DELTA 0.1 give +0.2 per call. Starting at 0.9, the
        /// value becomes 1.1 and is clamped to 1. After that, IsInTransition is false, so further
        /// calls return early.
        /// </summary>
        public void Update(float speedModifier)
        {
            if (!IsInTransition())
                return;

            if (IsUp)
                CurrentTransition += Speed * speedModifier * NTTimeManager.DELTA;
            else
                CurrentTransition -= Speed * speedModifier * NTTimeManager.DELTA;

            CurrentTransition = Mathf.Clamp01(CurrentTransition);
        }

        /// <summary>
        /// The fade is at rest only when it sits at the end its direction points to. A value of 0
        /// with IsUp true is still in transition and will rise.
        /// </summary>
        public bool IsInTransition()
        {
            if (CurrentTransition == 0.0f && IsUp == false)
                return false;

            if (CurrentTransition == 1.0f && IsUp == true)
                return false;

            return true;
        }

        /// <summary>
        /// Speed is neither loaded nor saved, so it keeps whatever value the object already had.
        /// </summary>
        public void Load(SaveAnimationController.SaveLayerWeighter save)
        {
            CurrentTransition = save.CurrentTransition;
            IsUp = save.IsUp;
            Layer = save.Layer;
        }

        public  SaveAnimationController.SaveLayerWeighter Save()
        {
            return new SaveAnimationController.SaveLayerWeighter() { CurrentTransition = CurrentTransition, IsUp = IsUp, Layer = Layer };
        }
    }



    public SaveAnimationController Save(SaveAnimationController save)
    {
        save.SaveLayers = new SaveAnimationController.SaveLayer[Animator.layerCount];
        for (int i = 0; i < Animator.layerCount; i++)
        {
            save.SaveLayers[i] = new SaveAnimationController.SaveLayer() { Index = i, Weight = Animator.GetLayerWeight(i) };
        }

        save.SaveParameters = new SaveAnimationController.SaveParameter[Animator.parameterCount];
        for (int i = 0; i < Animator.parameterCount; i++)
        {
            SaveAnimationController.SaveParameter newSaveParameter = new SaveAnimationController.SaveParameter();
            newSaveParameter.Name = Animator.parameters[i].name;

            // Parameter kinds are coded as 0 for bool, 1 for float and 2 for int, and Load reads
            // the same codes. Any other parameter kind gets none of the three values set.
            if (Animator.parameters[i].type == AnimatorControllerParameterType.Bool)
            {
                newSaveParameter.Type = 0;
                newSaveParameter.ValueBool = Animator.GetBool(newSaveParameter.Name);
            }

            if (Animator.parameters[i].type == AnimatorControllerParameterType.Float)
            {
                newSaveParameter.Type = 1;
                newSaveParameter.ValueFloat = Animator.GetFloat(newSaveParameter.Name);
            }

            if (Animator.parameters[i].type == AnimatorControllerParameterType.Int)
            {
                newSaveParameter.Type = 2;
                newSaveParameter.ValueInt = Animator.GetInteger(newSaveParameter.Name);
            }

            save.SaveParameters[i] = newSaveParameter;
        }
        // One state entry per layer, with the same indexing as SaveLayers.
        save.SaveStates = new SaveAnimationController.SaveState[Animator.layerCount];
        for (int i = 0; i < Animator.layerCount; i++)
        {
            save.SaveStates[i] = new SaveAnimationController.SaveState();

            AnimatorStateInfo animatorStateInfo = Animator.GetCurrentAnimatorStateInfo(i);
            AnimatorTransitionInfo animatorTransitionInfo = Animator.GetAnimatorTransitionInfo(i);
            AnimatorClipInfo[] animatorClipInfo = Animator.GetCurrentAnimatorClipInfo(i);
            AnimatorClipInfo[] animatorNextClipInfo = Animator.GetNextAnimatorClipInfo(i);

            save.SaveStates[i].Layer = i;
            save.SaveStates[i].NormalizedTime = animatorStateInfo.normalizedTime;
            save.SaveStates[i].Hash = animatorStateInfo.fullPathHash;
            save.SaveStates[i].Hash1 = animatorStateInfo.tagHash;
            save.SaveStates[i].Hash2 = animatorStateInfo.shortNameHash;
            // Load plays each state by this clip name. Animator.Play only finds the state when the
            // state carries the same name as its first current clip.
            save.SaveStates[i].Name = animatorClipInfo[0].clip.name;
        }




        return save;

    }

    public void Load(SaveAnimationController save)
    {
        // All three loops run over the saved array lengths, not over the Animator's current layer
        // and parameter counts.
        for (int i = 0; i < save.SaveLayers.Length; i++)
            Animator.SetLayerWeight(save.SaveLayers[i].Index, save.SaveLayers[i].Weight);

        for (int i = 0; i < save.SaveParameters.Length; i++)
        {
            SaveAnimationController.SaveParameter loadParameter = save.SaveParameters[i];
            if (loadParameter.Type == 0)
                Animator.SetBool(loadParameter.Name, loadParameter.ValueBool);
            if (loadParameter.Type == 1)
                Animator.SetFloat(loadParameter.Name, loadParameter.ValueFloat);
            if (loadParameter.Type == 2)
                Animator.SetInteger(loadParameter.Name, loadParameter.ValueInt);

        }

        for (int i = 0; i < save.SaveStates.Length; i++)
        {
            // Starts each layer at the saved normalized time, so a looping clip resumes partway
            // through instead of from its start.
            Animator.Play(save.SaveStates[i].Name, save.SaveStates[i].Layer, save.SaveStates[i].NormalizedTime);
        }

        // Virtual; in this class it does nothing.
        SetFloatSpeed(0);

        // Advances the Animator by 0.1 seconds at once, so the restored weights, parameters and
        // states are evaluated before the next frame.
        Animator.Update(0.1f);

    }

	public virtual  void SetFloatSpeedTool(float speed)
    {

    }


	public virtual  void SetFloatSpeed(float speed)
    {

    }


	public virtual  void SetFloatVelocity(float velocity)
    {

    }


	public virtual  void TriggerAttack(EquipmentBase.EQUIPMENTTYPE equipmentType, int index)
    {

    }

	public virtual  void LateUpdateAnimationController()
    {

    }


    public enum SLEEP_STATE { NULL, DB_LEFT_0, DB_RIGHT_0, SPACESHIP };

    public virtual void SetSleeping(int index, bool value, SLEEP_STATE sleepState = global::CreatureAnimationController.SLEEP_STATE.NULL)
    {
	}

    public virtual void SetAlive(int index)
    {
    }


    public virtual void SetImmobilized(int index)
    {

    }

    public virtual void SetDead(int index)
    {

    }


    /// <summary>
    /// Each index getter returns -1 in this class; only an override supplies a real index.
    /// </summary>
    public virtual  int GetSleepIndex()
    {
        return -1;
    }

    public virtual  int GetImmobilizedIndex()
    {
        return -1;
    }

    public virtual  int GetDeadIndex()
    {
        return -1;
    }


    public virtual int GetHatchIndex()
    {
        return -1;
    }


    public virtual int GetFromUnderGroundIndex()
    {
        return -1;
    }


    public virtual int GetToUnderGroundIndex()
    {
        return -1;
    }

    public virtual float GetFromUnderGroundStartOffSet()
    {
        return 0.0f;
    }


}
