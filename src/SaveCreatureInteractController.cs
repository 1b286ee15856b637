using System;

/// <summary>
/// Base of the saved interact controllers; CreatureInteractController.LoadBase and SaveBase take
/// it and store nothing of their own.
/// </summary>
[Serializable]
public class SaveCreatureInteractController
{
}
