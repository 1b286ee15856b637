using System;

/// <summary>
/// Base of the saved effect controllers; CreatureEffectController.LoadBase and SaveBase take it
/// and store nothing of their own.
/// </summary>
[Serializable]
public class SaveCreatureEffectController
{
}
