using System;

/// <summary>
/// Saved state of an AnimalLookController. All of it is the look controller base (blood and burn
/// effects).
/// </summary>
[Serializable]
public class SaveAnimalLookController : SaveLookController
{
}
