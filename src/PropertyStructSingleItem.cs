/*
 * Serializable data holders for item definitions. ItemBuildComponent subclasses attach PSI data
 * blocks to buildable items. Item subclasses cover terrain plants, grass, rocks, trees and
 * clothes. The PSI classes describe explosions, radiation, crafting, decay, combat, weapons, food
 * and creatures. Unity serializes the public fields of these [System.Serializable] classes, so
 * values are set in the inspector and saved with the owning asset, and many nested blocks and
 * lists are created at declaration so they are non-null after construction. The methods here only
 * read fields: a range maximum, validity and emptiness checks, and a lookup by level.
 */
using System.Collections.Generic;
using UnityEngine;

// Item Default Build Component
[System.Serializable]
public class ItemBuildComponentWeatherForecastMachine : ItemBuildComponent
{
    /// <summary>
    /// The block is created at declaration, so code can read its fields without a null check even
    /// before Unity fills in serialized values.
    /// </summary>
    [SerializeField]
    public PSIBuildComponentWeatherForecastMachine PSIBuildComponentWeatherForecastMachine = new PSIBuildComponentWeatherForecastMachine();
}
[System.Serializable]
public class ItemBuildComponentSprinkler : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildComponentSprinkler PSIBuildComponentSprinkler = new PSIBuildComponentSprinkler();
}
[System.Serializable]
public class ItemBuildComponentColonyStone : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildComponentColonyStone PSIBuildComponentColonyStone = new PSIBuildComponentColonyStone();
}
[System.Serializable]
public class ItemBuildComponentNest : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildComponentNest PSIBuildComponentNest = new PSIBuildComponentNest();
}
[System.Serializable]
public class ItemBuildComponentArtillery : ItemBuildComponent
{
    /// <summary>
    /// Artillery combines three blocks: the build component data, the artillery weapon data, and
    /// the ammo list from PSIWeaponAmmoItemsInfo.
    /// </summary>
    [SerializeField]
    public PSIBuildComponentArtillery PSIBuildComponentArtillery = new PSIBuildComponentArtillery();
    [SerializeField]
    public PSIWeaponArtilleryInfo PSIWeaponArtilleryInfo = new PSIWeaponArtilleryInfo();
    [SerializeField]
    public PSIWeaponAmmoItemsInfo PSIWeaponAmmoItemsInfo = new PSIWeaponAmmoItemsInfo();
}
[System.Serializable]
public class ItemBuildComponentTestTarget : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildTestTargetInfo PSIBuildTestTargetInfo = new PSIBuildTestTargetInfo();
}
[System.Serializable]
public class ItemBuildComponentBed : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildBedInfo PSIBuildBedInfo = new PSIBuildBedInfo();
}
[System.Serializable]
public class ItemBuildComponentDoor : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildDoorInfo PSIBuildDoorInfo = new PSIBuildDoorInfo();
}
[System.Serializable]
public class ItemBuildComponentWindow : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildWindowInfo PSIBuildWindowInfo = new PSIBuildWindowInfo();
}
[System.Serializable]
public class ItemBuildComponentCraft : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildCraftInfo PSIBuildCraftInfo = new PSIBuildCraftInfo();
}
[System.Serializable]
public class ItemBuildComponentResourceBurner : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildResourceBurnInfo PSIBuildResourceBurnInfo = new PSIBuildResourceBurnInfo();
}
[System.Serializable]
public class ItemBuildComponentNoticeBoard : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildNoticeBoardInfo PSIBuildNoticeBoardInfo = new PSIBuildNoticeBoardInfo();
}
[System.Serializable]
public class ItemBuildComponentEntertainment : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildEntertainmentInfo PSIBuildEntertainmentInfo = new PSIBuildEntertainmentInfo();
}

[System.Serializable]
public class ItemBuildComponentOnWall : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildOnWallPictureInfo PSIBuildOnWallPictureInfo = new PSIBuildOnWallPictureInfo();
}
[System.Serializable]
public class ItemBuildComponentGatheringPoint : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildGatheringPointInfo PSIBuildGatheringPointInfo = new PSIBuildGatheringPointInfo();
}
[System.Serializable]
public class ItemBuildComponentInteraction : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildInteractionInfo PSIBuildInteractionInfo = new PSIBuildInteractionInfo();
}
[System.Serializable]
public class ItemBuildComponentRadioComponent : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildRadioComponentInfo PSIBuildRadioComponentInfo = new PSIBuildRadioComponentInfo();
}
[System.Serializable]
public class ItemBuildComponentSpaceProgram : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildSpaceProgramInfo PSIBuildSpaceProgramInfo = new PSIBuildSpaceProgramInfo();
}

/// <summary>
/// Adds no fields, so it differs from ItemBuildComponent only by its type; the other empty
/// subclasses below are the same.
/// </summary>
[System.Serializable]
public class ItemBuildComponentFurniture : ItemBuildComponent
{

}

[System.Serializable]
public class ItemBuildComponentPowerCable : ItemBuildComponent
{

}

[System.Serializable]
public class ItemBuildComponentPowerSwitch : ItemBuildComponent
{

}
[System.Serializable]
public class ItemBuildComponentPowerMPConnector : ItemBuildComponent
{

}
[System.Serializable]
public class ItemBuildComponentPowerGenerator : ItemBuildComponent
{

}
[System.Serializable]
public class ItemBuildComponentDisposal : ItemBuildComponent
{
    /// <summary>
    /// This field has no [SerializeField], but Unity still serializes it because it is public in a
    /// [System.Serializable] class.
    /// </summary>
    public PSIBuildComponentDisposal PSIBuildComponentDisposal = new PSIBuildComponentDisposal();
}
[System.Serializable]
public class ItemBuildComponentReactorComponent : ItemBuildComponent
{
    public PSIBuildComponentReactorComponent PSIBuildComponentReactorComponent = new PSIBuildComponentReactorComponent();
}
[System.Serializable]
public class ItemBuildComponentPowerBattery : ItemBuildComponent
{

}

[System.Serializable]
public class ItemBuildComponentCoolingSystem : ItemBuildComponent
{

}
[System.Serializable]
public class ItemBuildComponentFence : ItemBuildComponent
{
    /// <summary>
    /// The three fence mesh infos have no initializer, unlike PSIBuildComponentFence below. Code
    /// reading them cannot assume they were created here.
    /// </summary>
    public MeshPlanesInfoFence MeshPlanesInfoFence;
    public MeshPlanesInfoFence MeshPlanesInfoFence2;
    public MeshPlanesInfoFence MeshPlanesInfoFenceTotal;
    public PSIBuildComponentFence PSIBuildComponentFence = new PSIBuildComponentFence();
}
[System.Serializable]
public class ItemBuildComponentScience : ItemBuildComponent
{
    public PSIBuildScienceInfo PSIBuildScienceInfo = new PSIBuildScienceInfo();
}

[System.Serializable]
public class ItemBuildComponentWall : ItemBuildComponent
{
    /// <summary>
    /// The field has no initializer, so the wall data comes only from what is assigned or
    /// serialized.
    /// </summary>
    [SerializeField]
    public PropertyStructItemBuildComponentWall PropertyStructItemBuildComponentWall;

}

[System.Serializable]
public class ItemBuildComponentStair : ItemBuildComponent
{
    /// <summary>
    /// Like the wall data, this has no initializer.
    /// </summary>
    [SerializeField]
    public PropertyStructItemBuildComponentStair PropertyStructItemBuildComponentStair;

}
[System.Serializable]
public class ItemBuildComponentRoof : ItemBuildComponent
{
    /// <summary>
    /// A single material reference for the roof chimney; it stays unset unless assigned.
    /// </summary>
    [SerializeField]
    public Material MaterialChimney;

}
[System.Serializable]
public class ItemBuildComponentDeepDrilling : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildComponentDeepDrilling PSIBuildComponentDeepDrilling = new PSIBuildComponentDeepDrilling();

}
[System.Serializable]
public class ItemBuildComponentResourceScanner : ItemBuildComponent
{
    [SerializeField]
    public PSIBuildComponentResourceScanner PSIBuildComponentResourceScanner = new PSIBuildComponentResourceScanner();

}
[System.Serializable]
public class ItemBuildComponentLightningProtector : ItemBuildComponent
{
    /// <summary>
    /// The field name differs from its type name. Renaming it would drop values already serialized
    /// under the current name.
    /// </summary>
    [SerializeField]
    public PSIBuildComponentLightningProtector PSIBuildComponentLightingProtector = new PSIBuildComponentLightningProtector();
}



// Item Terrain Plant
[System.Serializable]
public class ItemTerrainPlant : Item
{
    /// <summary>
    /// A terrain plant carries its own data, a health and recovery block, and a temperature
    /// preference block; trees below reuse PSILikeTemperature.
    /// </summary>
    [SerializeField]
    public PSITerrainPlant PSITerrainPlant = new PSITerrainPlant();
    [SerializeField]
    public PSITerrainPlantStatusInfo PSITerrainPlantStatusInfo = new PSITerrainPlantStatusInfo();
    [SerializeField]
    public PSILikeTemperature PSILikeTemperature = new PSILikeTemperature();
}

// Item Terrain Grass
[System.Serializable]
public class ItemTerrainGrass : Item
{
    [SerializeField]
    public PSITerrainGrass PSITerrainGrass = new PSITerrainGrass();
}

// Item Terrain Stone || Tree || Haverst
[System.Serializable]
public class ItemTerrainRock : Item
{
    /// <summary>
    /// Rocks hold only PSITerrainRock, with no temperature block, unlike plants and trees.
    /// </summary>
    [SerializeField]
    public PSITerrainRock PSITerrainRock = new PSITerrainRock();

}
[System.Serializable]
public class ItemTerrainTree : Item
{
    [SerializeField]
    public PSITerrainTree PSITerrainTree = new PSITerrainTree();
    [SerializeField]
    public PSILikeTemperature PSILikeTemperature = new PSILikeTemperature();
}

// Item Clothes
[System.Serializable]
public class ItemClothes : Item
{
    /// <summary>
    /// Unlike the terrain items, the clothes block is not created at declaration.
    /// </summary>
    [SerializeField]
    public PSIClothesGeneral PSIClothesGeneral;
}


// Item Sprite Object Essential
[System.Serializable]
public class PSIItem
{
    /// <summary>
    /// Item ID and title are plain fields, while TitleKey and DescriptionKey below are separate
    /// string keys alongside them.
    /// </summary>
    public int ID;
    public string Title;
    [TextArea]
    public string Description = "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud " +
        "exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat " +
        "cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";
    public Sprite ItemSprite;
    /// <summary>
    /// The four flags default to false, so an item is neither blocked nor demo-restricted unless
    /// the inspector sets it.
    /// </summary>
    public bool IsBlockedByCombinedInfo;

    public string TitleKey;
    public string DescriptionKey;
    public bool IsLockedByDemo;
    public bool IsOnlyAvailableInDemo;
}
// Item Explosion
[System.Serializable]
public class PSIExplosion
{
    public int ExplosionEffectID;
    /// <summary>
    /// Vector2 fields hold a pair of values per effect, next to a single float range. For example,
    /// ExplosionDamage and ExplosionRange describe one effect.
    /// </summary>
    public Vector2 ImmobilizedTime;
    public float ImmobolizedRange;
    public Vector2 ExplosionDamage;
    public float ExplosionRange;
    public Vector2 FireDamage;
    public float FireRange;
    public Vector2 AcidDamage;
    public float AcidRange;
    /// <summary>
    /// Defaults to true, so a new explosion destroys trees on hit unless turned off.
    /// </summary>
    public bool IsDestroyTreeOnHit = true;

    /// <summary>
    /// The four direct-creature values default to -1 rather than 0.
    /// </summary>
    public float ImmobilizedTimeDirectCreature = -1f;
    public float ExplosionDamageDirectCreature = -1f;
    public float FireDamageDirectCreature = -1f;
    public float AcidDamageDirectCreature = -1f;

    /// <summary>
    /// Additional status effect entries, each with its own range. These ranges are not part of
    /// GetHighestRange.
    /// </summary>
    public List<PSIExplosionSE> PSIExplosionSEs = new List<PSIExplosionSE>();

    /// <summary>
    /// Returns the largest of the four radii through Mathf.Max. For example, ImmobolizedRange 2,
    /// ExplosionRange 5, FireRange 3 and AcidRange 0 give 5. If all four are 0 the result is 0.
    /// Ranges in PSIExplosionSEs are ignored.
    /// </summary>
    public float GetHighestRange()
    {
        float fValue = 0f;
        fValue = Mathf.Max(ImmobolizedRange, ExplosionRange, FireRange, AcidRange);

        return fValue;
    }
}

[System.Serializable]
public class PSIExplosionSE
{
    public int SEID;
    public Vector2 Value;
    public float Range;
    /// <summary>
    /// Component shock settings come as Vector2 pairs; PSIRadiationExplosion uses the same three
    /// shock fields.
    /// </summary>
    public Vector2 ComponentShockRange;
    public Vector2 ComponentShockDamage;
    public Vector2 ComponentShockOverPoweredValue;
    /// <summary>
    /// Defaults to -1, like the direct-creature fields in PSIExplosion.
    /// </summary>
    public float ValueDirectCreature = -1f;
}

[System.Serializable]
public class PSIRadiationSource
{
    public Vector3 Position;
    public Vector2 Range;
    public Vector2 RangeSound;
    public float Itensity;
    public float Time;

    /// <summary>
    /// A source counts as valid only when Itensity is exactly nonzero; Range, Time and Position are
    /// not checked. A negative intensity such as -0.5 also counts as valid, since the test is != 0
    /// on the raw float.
    /// </summary>
    public bool IsValid()
    {
        bool IsValid = false;
        if ( this.Itensity != 0f )
        {
            IsValid = true;
        }
        return IsValid;
    }
}

[System.Serializable]
public class PSIRadiationExplosion
{
    public Vector2 Range;
    public float Itensity;
    public Vector2 ComponentShockRange;
    public Vector2 ComponentShockDamage;
    public Vector2 ComponentShockOverPoweredValue;
}

[System.Serializable]
public class PSIToolEffectInfo
{
    /// <summary>
    /// Groups the visual, animation and sound settings for one tool use. The enum types come from
    /// the NPC effect and animation controllers, and the strings are state and sound keys.
    /// </summary>
    public NpcEffectController.TYPE EffectType;
    public string KeyTool;
    public NpcAnimationController.ANIM_TYPE_TOOL_IDLE AnimTypeToolIdle;
    public NpcAnimationController.ANIM_TYPE_TOOL_ACTION AnimTypeToolAction;
    public string AnimStateToolIdle;
    public string AnimStateToolAction;
    public float RepeatTime;
    public float AnimPreOffSet;
    public int FaceType;
    public string SfxInfoKey;
}

// Item Resource
[System.Serializable]
public class PSIResource
{
    public GameObject PrefabItem;
    public GameObject PrefabTransport;
    public bool IsValidNewGame;
    public int SupplyValue;
    /// <summary>
    /// ValueNewGame and MaxPerSlot default to 1, so a resource left unedited fits one unit per
    /// slot.
    /// </summary>
    public float ValueNewGame = 1;
    public int MaxPerSlot = 1;

    public ItemFunctions.ITEM_RESOURCE_TYPE ResourceType;
}

// Item can crafted Essential
[System.Serializable]
public class PSICraft
{
    /// <summary>
    /// A recipe with ItemCount 0 is treated as empty by IsNull, whatever the other fields hold.
    /// </summary>
    public int ItemCount;
    public long ProgressTime;
    public int SkillValue;
    public bool IsAutoSwitchAllowed;
    public List<PSIItemUnit> PropertyStructItemUnitsRequired;

    /// <summary>
    /// Returns true only when ItemCount equals 0. A negative count returns false, and
    /// PropertyStructItemUnitsRequired is never consulted, so a recipe with inputs but ItemCount 0
    /// still reports empty.
    /// </summary>
    public bool IsNull()
    {
        bool IsNull = false;
        if (this.ItemCount == 0)
        {
            IsNull = true;
        }

        return IsNull;

    }
}
[System.Serializable]
public class PSIDismantle
{
    public int ItemCount;
    public long ProgressTime;
    public int SkillValue;
    public bool IsAutoSwitchAllowed;
    public List<PSIItemUnit> PropertyStructItemUnitsSpawned;

    /// <summary>
    /// Mirrors PSICraft.IsNull: true only when ItemCount is 0, ignoring
    /// PropertyStructItemUnitsSpawned and any negative count.
    /// </summary>
    public bool IsNull()
    {
        bool IsNull = false;
        if (this.ItemCount == 0)
        {
            IsNull = true;
        }

        return IsNull;

    }
}

// Item timeAusbleitung
[System.Serializable]
public class PSIDecaySingleInfo
{
    /// <summary>
    /// One decay rule; PSIDecay below holds a list of these, so an item can have several rules.
    /// </summary>
    public ItemContainerManager.DECAY_ROT_TYPE DecayRotType;
    public ItemContainerManager.DECAY_PLACE_TYPE DecayPlaceType = ItemContainerManager.DECAY_PLACE_TYPE.ITEMZONE;
    /// <summary>
    /// 60 * 60 * 8 evaluates to 28800.
    /// </summary>
    public float TimeRotting = 60f * 60f * 8f; // 8 ingame hours
    /// <summary>
    /// The list starts empty; its values are stored as given, with no ordering enforced here.
    /// </summary>
    public List<float> States = new List<float>();
}

[System.Serializable]
public class PSIDecay
{
    /// <summary>
    /// Besides the rule list, a decay definition only marks whether the item is toxic waste.
    /// </summary>
    public bool IsToxicWaste;
    public List<PSIDecaySingleInfo> PSIDecaySingleInfos = new List<PSIDecaySingleInfo>();
}


[System.Serializable]
public class PSIResourceBurn
{
    public List<PSIResourceBurnInfo> PSIResourceBurnInfos = new List<PSIResourceBurnInfo>();

    /// <summary>
    /// Scans PSIResourceBurnInfos in list order and returns the first entry whose RequiredLevel
    /// equals level. With entries at levels 1, 2 and 2, asking for 2 returns the earlier of the
    /// two. If no entry matches or the list is empty, it returns null, so callers must check the
    /// result.
    /// </summary>
    public PSIResourceBurnInfo GetPSIResourceBurnInfoByLevel(int level)
    {
        foreach (PSIResourceBurnInfo t in PSIResourceBurnInfos)
        {
            if (t.RequiredLevel == level)
            {
                return t;
            }
        }

        return null;

    }
}

[System.Serializable]
public class PSIResourceBurnInfo
{
    /// <summary>
    /// Each entry pairs a time and a skill value with the level that selects it in
    /// GetPSIResourceBurnInfoByLevel.
    /// </summary>
    public float Time;
    public int Skill;
    public int RequiredLevel;
}

[System.Serializable]
public class PSIRocket
{
    public GameObject PrefabRocket;
    public string ProjectileType;
}

[System.Serializable]
public class PSIEquipment
{
    public EquipmentBase.EQUIPMENTTYPE EquipmentType;

    /// <summary>
    /// Holds two prefab slots and the melee and range defence values for one piece of equipment.
    /// </summary>
    public GameObject PrefabEquipment;
    public GameObject PrefabEquipment2;

    public float WeaponMeleeDefence;
    public float WeaponRangeDefence;

    /// <summary>
    /// The blood effect textures and attribute list start empty.
    /// </summary>
    public List<Texture2D> TexturesBloodEffects = new List<Texture2D>();

    public List<NpcAttributeInfo> NpcAttributeInfos = new List<NpcAttributeInfo>();
}

[System.Serializable]
public class PSIAIPlayerEquipment
{
    public EquipmentBase.AIEQUIPMENTTYPE AIEquipmentType;
    /// <summary>
    /// AIEquipmentValue defaults to 10, while AIEquipmentValueCaluclate has no default and starts
    /// at 0.
    /// </summary>
    public int AIEquipmentValue = 10;
    public int AIEquipmentValueCaluclate;
}
/// <summary>
/// An empty base class; the range and melee subclasses each declare their own injury, skill and
/// poisoning fields instead of sharing them here.
/// </summary>
[System.Serializable]
public class PSICombatInfo
{

}

[System.Serializable]
public class PSICombatSEinjuryInfo
{
    public float Damage;
    public float DamageBuildComponent;
    public float BleedingDamagePerMinute;
    public float BleedingTime;
    public float RecoverTime;
    public float MedicateValue;
    /// <summary>
    /// SEID defaults to -1, while the damage and timing values default to 0.
    /// </summary>
    public int SEID = -1;
}

[System.Serializable]
public class PSICombatInfoRange : PSICombatInfo
{
    public string ProjectileType;

    public float WeaponRangeForce;

    /// <summary>
    /// RangeMax defaults to 5 and RangeHunting to 1.5, so unedited range weapons hunt at a shorter
    /// distance than their maximum.
    /// </summary>
    public float RangeMax = 5f;
    public float RangeHunting = 1.5f;

    public PSICombatSEinjuryInfo PSICombatSEinjuryInfo = new PSICombatSEinjuryInfo();
    public PSICombatSkillInfo PSICombatSkillInfo = new PSICombatSkillInfo();
    public List<PSISEPoisoningInfo> PSISEPoisoningInfos = new List<PSISEPoisoningInfo>();
}

[System.Serializable]
public class PSICombatInfoMelee : PSICombatInfo
{
    public float WeaponMeleeForce;
    public float WeaponMeleeSpeed;

    /// <summary>
    /// IsAOE defaults to false, so the RangeAOE, CoolDownAOE and ChanceAOE defaults apply only once
    /// it is enabled. ChanceAOE starts at 1 and CoolDownAOE at 2.5.
    /// </summary>
    public bool IsAOE;
    public float RangeAOE;
    public float AnimationOffSet = 0.25f;
    public float CoolDownAOE = 2.5f;
    public float ChanceAOE = 1f;

    public PSICombatSEinjuryInfo PSICombatSEinjuryInfo = new PSICombatSEinjuryInfo();
    public PSICombatSkillInfo PSICombatSkillInfo = new PSICombatSkillInfo();
    public List<PSISEPoisoningInfo> PSISEPoisoningInfos = new List<PSISEPoisoningInfo>();
}
[System.Serializable]
public class PSICombatInfoDefence
{
    /// <summary>
    /// Five plain defence values and five shield defence values, one for each damage kind: melee,
    /// range, explosion, fire and poisoning.
    /// </summary>
    public float WeaponMeleeDefence;
    public float WeaponRangeDefence;
    public float WeaponExplosionDefence;
    public float WeaponFireDefence;
    public float WeaponPoisoningDefence;

    public float WeaponMeleeShieldDefence;
    public float WeaponRangeShieldDefence;
    public float WeaponExplosionShieldDefence;
    public float WeaponFireShieldDefence;
    public float WeaponPoisoningShieldDefence;
}

[System.Serializable]
public class PSICombatSkillInfo
{
    public int SkillValueCreature;
    public int SkillValueConstruction;
}
[System.Serializable]
public class PSIWeaponShootInfo 
{
    public float ShootAccuracy;
}

[System.Serializable]
public class PSIWeaponShieldInfo
{
    public string MaterialType;
}

[System.Serializable]
public class PSIWeaponBowInfo
{
    /// <summary>
    /// The bow and gun blocks share SpriteSecondSlot, ProjectileType, AimingTime, ShootAccuracy and
    /// a shot sound block, which is created at declaration.
    /// </summary>
    public Sprite SpriteSecondSlot;

    public string ProjectileType;
    public float AimingTime;
    public float BendTime;
    public float CoolDownAfterShotTime; // => Time after arrow fly

    public float ShootAccuracy;
    public PSIAudioInfo PSIAudioInfoShot = new PSIAudioInfo();
}

[System.Serializable]
public class PSIWeaponGunInfo
{
    public Sprite SpriteSecondSlot;

    public string ProjectileType;
    public float AimingTime;
    /// <summary>
    /// BulletsPerShot and AdditionalBursts are integers, with TimeBetweenBursts as the pause
    /// between bursts.
    /// </summary>
    public int BulletsPerShot;
    public int AdditionalBursts;
    public float TimeBetweenBursts;

    public float ShootAccuracy;
    public PSIAudioInfo PSIAudioInfoShot = new PSIAudioInfo();
}

[System.Serializable]
public class PSIWeaponRPGInfo
{
    public float AimingTime;
    /// <summary>
    /// ShootSpeed defaults to 10; the other RPG timing values default to 0.
    /// </summary>
    public float ShootSpeed = 10f;
    public float ReloadingTime;

    public float ShootAccuracy;
    public PSIAudioInfo PSIAudioInfoShot = new PSIAudioInfo();
}

[System.Serializable]
public class PSIWeaponFlamethrowerInfo
{
    public float AimingTime;
    public float ItemLossPerSecond;
}

[System.Serializable]
public class PSIWeaponAmmoItemsInfo
{
    /// <summary>
    /// The ammo list starts empty; IsFuelUse is a separate flag beside it.
    /// </summary>
    public bool IsFuelUse;
    public List<ItemUnitResource> AmmoItems = new List<ItemUnitResource>();
}

[System.Serializable]
public class PSIWeaponShellInfo
{
    public string ShellType;
    public float ShellSpeed;
    /// <summary>
    /// The spread factor is a Vector2 pair, alongside a scalar speed and angular velocity.
    /// </summary>
    public Vector2 ShellSpreadFactor;
    public float ShellAngularVelocity;
}













[System.Serializable]
public class PSIConsume
{
    // Consume
    public float ConsumeTime;
    /// <summary>
    /// IsAllowedBreakDown defaults to false.
    /// </summary>
    public float ConsumeValue;
    public bool IsAllowedBreakDown;

    /// <summary>
    /// CausingSMs holds plain integer IDs, while SEPoisoningInfos holds full entries with
    /// probability and value.
    /// </summary>
    public List<int> CausingSMs = new List<int>();
    public List<PSISEPoisoningInfo> SEPoisoningInfos = new List<PSISEPoisoningInfo>();
}

[System.Serializable]
public class PSIJobIconInfo
{
    public Sprite SpriteValid;
    public Sprite SpriteInvalid;
}

[System.Serializable]
public class PSISEPoisoningInfo
{
    public int SEID;
    /// <summary>
    /// Probability defaults to 1, so a poisoning entry left unedited applies its SEID with full
    /// probability.
    /// </summary>
    public float Probability = 1f;
    public float Value;
}
[System.Serializable]
public class PSIFood
{
    public GameObject PrefabTableSlot;
    public float DistPrefabTableSlot;

    public ItemFoodManager.FOOD_TYPE FoodType;

    public bool IsRaw;

    /// <summary>
    /// Cooking options start empty; each PSIFoodCookInfo names a target FoodType and the items it
    /// needs.
    /// </summary>
    public List<PSIFoodCookInfo> PSIFoodCookInfos = new List<PSIFoodCookInfo>();

    /// <summary>
    /// An integer sort key for food, set per item.
    /// </summary>
    public int CompareValueFoodSort;
}
[System.Serializable]
public class PSISubstance
{
    public GameObject Prefab;

    public ItemFoodManager.CONSUME_TYPE ConsumeType;
}

[System.Serializable]
public class PSIButcher
{
    public ItemFoodManager.BUTCHER_TYPE ButcherType;
}

[System.Serializable]
public class PSIFoodCookInfo
{
    public ItemFoodManager.FOOD_TYPE FoodType;
    /// <summary>
    /// RequiredCount defaults to 1, and the item list starts empty.
    /// </summary>
    public int RequiredCount = 1;
    public List<ItemUnitResource> Items = new List<ItemUnitResource>();
}
[System.Serializable]
public class PSIMedicine
{
    public float MedicateTime;
    public float MedicineValue;
    /// <summary>
    /// MedicineLevel defaults to 1, while time, value and RadiationRemoveFactor default to 0.
    /// </summary>
    public int MedicineLevel = 1;
    public float RadiationRemoveFactor;
}

[System.Serializable]
public class PSICreatureGenralInfo
{
    public GameObject PrefabCreature;
    public float MaxAge;
}

[System.Serializable]
public class PSICreatureSpawnInfo
{
    /// <summary>
    /// The two gender probabilities are separate fields; nothing here makes them sum to 1.
    /// </summary>
    public float ProbabilityGenderMale;
    public float ProbabilityGenderFemale;

    /// <summary>
    /// Each entry pairs a probability with an AgeSpan range; the list starts empty and its
    /// probabilities are not normalized here.
    /// </summary>
    public List<PSICreatureAgeSpanProbability> PSICreatureAgeSpanProbabilitys = new List<PSICreatureAgeSpanProbability>();
}
[System.Serializable]
public class PSICreatureAgeSpanProbability
{
    public float Probability;
    public Vector2 AgeSpan;
}

[System.Serializable]
public class PSICreatureGroupInfo
{
    public bool IsNest;
    /// <summary>
    /// EquipmentPointsSpawn defaults to 10 and ProbabilitySpawn to 1.
    /// </summary>
    public float EquipmentPointsSpawn = 10f;
    public float ProbabilitySpawn = 1f;
}

[System.Serializable]
public class PSICreatureLookInfo
{
    /// <summary>
    /// Creature looks come as parallel sets: info menu sprites, materials, and textures for the
    /// normal, angry, sleep, dead, hurt and decompose states.
    /// </summary>
    public Sprite SpriteInfoMenuNormal;
    public Sprite SpriteInfoMenuAngry;
    public Sprite SpriteInfoMenuSleep;
    public Sprite SpriteInfoMenuDead;
    public Sprite SpriteInfoMenuHurt;

    public Material MatNormal;
    public Material MatNormalBlink;

    public Material MatAngry;
    public Material MatAngryBlink;

    public Material MatSleep;

    public Material MatDead;

    public Material MatHurt;
    public Material MatDecompose;

    public Texture2D TextureNormal;
    public Texture2D TextureNormalBlink;
    public Texture2D TextureAngry;
    public Texture2D TextureAngryBlink;
    public Texture2D TextureSleep;
    public Texture2D TextureDead;
    public Texture2D TextureHurt;
    public Texture2D TextureDecompose;
}

[System.Serializable]
public class PSICreatureLockInfo
{
    /// <summary>
    /// The locked item IDs start empty.
    /// </summary>
    public List<int> ItemIDsLocked = new List<int>();

}

[System.Serializable]
public class PSICreatureMoveInfo
{
    public float MoveSpeed;
}

[System.Serializable]
public class PSICreatureStatusInfo
{
    public float MaxAge;
    public Vector3 PositionHealthPanel;
    public float MaxHealth;
    public int SkillValueKill;
    public float RadiationResistance;
    /// <summary>
    /// MedicateTime defaults to 30 and BuryTime to 25.
    /// </summary>
    public float MedicateTime = 30f;
    public float BuryTime = 25f;
    public List<PSICreatureBodyPartInfo> PSICreatureBodyPartInfos = new List<PSICreatureBodyPartInfo>();

    /// <summary>
    /// The two hit multipliers default to 1, as does RadiationHealingTimeMultiplier below.
    /// </summary>
    public float SkillValueMeleeHitMultiplier = 1f;
    public float SkillValueRangeHitMultiplier = 1f;

    public List<byte> Schedules = new List<byte>();

    public float RadiationHealingTimeMultiplier = 1f;

    /// <summary>
    /// ImmobilizedHurtFactor defaults to 0.3.
    /// </summary>
    public float ImmobilizedHurtFactor = 0.3f;

    /// <summary>
    /// SEsImmune holds integer status effect IDs and starts empty.
    /// </summary>
    public List<int> SEsImmune = new List<int>();

    public string MaterialWhenBodyBlock = "tmaterial_blood";
}

[System.Serializable]
public class PSITerrainPlantStatusInfo
{
    public float MaxHealth;
    /// <summary>
    /// RecoverTime defaults to 600, while MaxHealth has no default.
    /// </summary>
    public float RecoverTime = 600f;
}

[System.Serializable]
public class PSICreatureBodyPartInfo
{
    public string TitleKey;

    /// <summary>
    /// Each body part has its own probability and multipliers; the list in PSICreatureStatusInfo is
    /// not normalized by this code.
    /// </summary>
    public float Probability;
    public float DamageMultiplier;
    public float BleedingSpeedMultiplier;
    public float BleedingTimeMultiplier;
    public float RevoverTimeMultiplier;

    public bool IsCritial;
    public float CriticalDifficultyMultiplier;

    public bool IsBCReactMelee;
}
[System.Serializable]
public class PSICreatureCombatInfo
{
    public bool IsRangeAttackValid;
    public bool IsRangeRocketAttackValid;

    public bool IsMeleeCombatStatic;

    public float ViewRangeDefault;
    public float ViewRangeSleep;

    /// <summary>
    /// All nested combat blocks are created at declaration, so a creature's melee, range, gun,
    /// rocket, RPG and explosion data are non-null even when the flags above leave those attacks
    /// unused.
    /// </summary>
    public PSICreatureAIHitInfo PSICreatureAIHitInfo = new PSICreatureAIHitInfo();
    public PSICombatInfoDefence PSICombatInfoDefence = new PSICombatInfoDefence();
    public PSICombatInfoMelee PSICombatInfoMelee = new PSICombatInfoMelee();
    public PSICombatInfoRange PSICombatInfoRange = new PSICombatInfoRange();
    public PSIWeaponGunInfo PSIWeaponGunInfo = new PSIWeaponGunInfo();
    public PSIRocket PSIRocket = new PSIRocket();
    public PSIWeaponRPGInfo PSIWeaponRPGInfo = new PSIWeaponRPGInfo();
    public PSIExplosion PSIExplosion = new PSIExplosion();
}

[System.Serializable]
public class PSICreatureAIHitInfo
{
    public float ChanceHCDefaultAttackBackSingle;
    public float ChanceHCDefaultAttackBackGroup;
}

[System.Serializable]
public class PSIAnimalAnimationInfo
{
    /// <summary>
    /// The Index fields are plain integers, next to the IsUseItemLayerIndices flag.
    /// </summary>
    public bool IsUseItemLayerIndices;
    public int IndexSleep;
    public int IndexWounded;
    public int IndexDead;
    public int IndexHatch;
    public int IndexFromUnderGround;
    public int IndexToUnderGround;

    /// <summary>
    /// FromUnderGroundStartOffSet defaults to 0.1.
    /// </summary>
    public float FromUnderGroundStartOffSet = 0.1f;

    /// <summary>
    /// Two separate state lists, one for normal wandering and one for combat; both start empty.
    /// </summary>
    public List<PSIAnimalAnimationStateInfo> PSIAnimalAnimationInfosGoingAround = new List<PSIAnimalAnimationStateInfo>();
    public List<PSIAnimalAnimationStateInfo> PSIAnimalAnimationInfosGoingAroundCombat = new List<PSIAnimalAnimationStateInfo>();
}
[System.Serializable]
public class PSICreatureStaticPositionInfo
{
    public bool IsStatic;
    public bool IsSpawnDespawn;
    public bool IsRemoveTerrainGrass;
    public bool IsCanBreakThroughConstructions;
    public bool IsCanMakeJump;
    public float JumpProbabilityNormal;
    public float JumpProbabilityCombat;
    public string AudioKeyFromUnderGround;
    public string AudioKeyToUnderGround;
    /// <summary>
    /// TimeJump defaults to 5, TimeActiveJump to 1.8 and TimeJobWatch to 60. The two integer search
    /// ranges default to 8 and 6.
    /// </summary>
    public float TimeJump = 5f;
    public float TimeActiveJump = 1.8f;
    public float TimeJobWatch = 60f;
    public int RangeNavSearch = 8;
    public int RangeDefaultSearch = 6;
}

[System.Serializable]
public class PSICreatureAsItemInfo
{
    /// <summary>
    /// Both flags default to false.
    /// </summary>
    public bool IsNotTransportableWeight;
    public bool IsButcherStatic;
}
[System.Serializable]
public class PSIAnimalFoodInfo
{
    /// <summary>
    /// ConsumeTimeGround defaults to 10 and ConsumeValueGround to 2400.
    /// </summary>
    public float ConsumeTimeGround = 10f;
    public float ConsumeValueGround = 2400f;
}
