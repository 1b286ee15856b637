using System;

/// <summary>
/// Saved state of NpcEffectController.
/// NpcEffectController.Save fills it and NpcEffectController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcEffectController : SaveCreatureEffectController
{
	public NpcEffectController.TYPE Type;
	public bool IsFaceAngry;
	public NpcAnimationController.ANIM_TYPE_TOOL_IDLE AnimTypeToolIdle;
	public NpcAnimationController.ANIM_TYPE_TOOL_ACTION AnimTypeToolAction;
	public string AnimStateToolIdle;
	public string AnimStateToolAction;
	public string ToolKey;
	public SaveNTTimerCustonSpeed NTTimerCS;
	public float AnimPreOffset;
	public string SfxInfoKey;
	public int LinkedBuildComponentID;
	public int LinkedCreatureID;
	public bool IsAnimTriggered;
}
