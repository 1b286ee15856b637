/*
 * Adds a construction speed module to the base attribute controller. It is saved and loaded
 * together with the base run-speed and consume modules, and updated each frame with game time
 * after the base update.
 */
using UnityEngine;

public class AnimalAttributeController : CreatureAttributeController
{
    public Animal Animal;

    public NpcAttributeSpeedModule NpcAttributeSpeedModuleConstruction = new NpcAttributeSpeedModule();

    public void Init(Animal animal)
    {
        // The base is set up from the animal before this class keeps its own Animal reference.
        InitBase(animal);

        this.Animal = animal;
    }

    public SaveAnimalAttributeController Save()
    {
        SaveAnimalAttributeController save = new SaveAnimalAttributeController()
        {
            SaveNpcAttributeSpeedModuleRunSpeed = NpcAttributeSpeedModuleRunSpeed.Save(),
            SaveNpcAttributeSpeedConsume = NpcAttributeSpeedConsume.Save(),
            SaveNpcAttributeSpeedModuleConstruction = NpcAttributeSpeedModuleConstruction.Save()
        };

        return save;
    }

    public void Load(SaveAnimalAttributeController save)
    {
        NpcAttributeSpeedModuleRunSpeed.Load(save.SaveNpcAttributeSpeedModuleRunSpeed);
        NpcAttributeSpeedConsume.Load(save.SaveNpcAttributeSpeedConsume);
        NpcAttributeSpeedModuleConstruction.Load(save.SaveNpcAttributeSpeedModuleConstruction);

        // The finishing call uses Animal, so Init must run before Load.
        NpcAttributeManager.IntiFinishAnimal(Animal);
    }

    public override void UpdateAttributeController()
    {
        base.UpdateAttributeController();

        NpcAttributeSpeedModuleConstruction.UpdateController(NTTimeManager.NTTimeGame);
    }
}
