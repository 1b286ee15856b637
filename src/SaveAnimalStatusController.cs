using System;

/// <summary>
/// Saved state of an AnimalStatusController. All of it is the creature status base;
/// NpcManager.LoadAnimal reads State to know whether a corpse is loaded.
/// </summary>
[Serializable]
public class SaveAnimalStatusController : SaveNpcStatusController
{
}
