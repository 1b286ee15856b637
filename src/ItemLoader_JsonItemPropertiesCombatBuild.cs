/*
 * Serializable plain data classes for item properties such as resources, decay, crafting, combat,
 * equipment, food, clothes, buildings and building components, all nested in ItemLoader.JsonPSI.
 * Classes compose by holding other classes of this file as fields or lists, so one record can
 * carry, for example, a melee block with its own injury, skill and poisoning entries. Most
 * defaults are field initializers, and JsonPSIBuildGeneral sets its defaults in a constructor, so
 * a fresh instance already holds these values before any data is applied. Besides that
 * constructor, the only code is a static Convert that turns a card table slot record into its
 * runtime PSIBuildEntertainmentInfo counterpart. Field names serve as the data keys, so renaming a
 * field changes which key is read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public static partial class ItemLoader
{    
    public partial class JsonPSI
    {
        /// <summary>
        /// The three sort values are floats, so a fractional value such as 1.5 fits between 1 and
        /// 2.
        /// </summary>
        [Serializable]
        public class JsonPSISortInfo
        {            
            public float SortResourceOverview;
            public float SortBuildMenu;
            public float SortPriorityMenuBuild;
        }

        /// <summary>
        /// MaxPerSlot, ValueNewGame and SupplyValue start at 1 rather than 0, and ResourceType
        /// starts as the literal text "null", not a null reference, so a string comparison sees a
        /// value even when data omits it.
        /// </summary>
        [Serializable]
        public class JsonPSIResource
        {
            public string PrefabItem;
            public string PrefabTransport;
            public bool IsValidNewGame;
            public int MaxPerSlot = 1;
            public float ValueNewGame = 1f;
            public int SupplyValue = 1;
            public string ResourceType = "null";
        }

        [Serializable]
        public class JsonPSIResourceSecond
        {
            public bool IsFuelRod;
            public float Value;
        }

        [Serializable]
        public class JsonPSICurrency
        {
        }

        [Serializable]
        public class JsonPSIQuestObject
        {
        }

        [Serializable]
        public class JsonPSIItemSpecial
        {
        }
        
        /// <summary>
        /// Holds any number of JsonPSIDecaySingleInfo entries; the list starts empty rather than
        /// null, so a fresh instance can be iterated without a null check.
        /// </summary>
        [Serializable]
        public class JsonPSIDecay
        {
            public bool IsToxicWaste;
            public List<JsonPSIDecaySingleInfo> JsonPSIDecaySingleInfos = new List<JsonPSIDecaySingleInfo>();
        }

        /// <summary>
        /// Defaults are DecayType "itemzone", DecayRotType "rot" and TimeRotting 28800; States
        /// starts as an empty float list, so an entry without data defines no states.
        /// </summary>
        [Serializable]
        public class JsonPSIDecaySingleInfo
        {
            public string DecayType = "itemzone";
            public string DecayRotType = "rot";
            public float TimeRotting = 28800f;
            public List<float> States = new List<float>();
        }

        /// <summary>
        /// Has IsAutoSwitchAllowed true and an empty PSIItemUnits list of SaveItemUnitResource by
        /// default; ProgressTime is a long while ItemCount and SkillValue are ints.
        /// </summary>
        [Serializable]
        public class JsonPSICraft
        {
            public bool IsAutoSwitchAllowed = true;
            public List<SaveItemUnitResource> PSIItemUnits = new List<SaveItemUnitResource>();
            public int ItemCount;
            public long ProgressTime;
            public int SkillValue;
        }

        /// <summary>
        /// Same layout and defaults as JsonPSICraft field for field; the two classes are separate
        /// types, so a change to one is not carried into the other.
        /// </summary>
        [Serializable]
        public class JsonPSIDismantle
        {
            public bool IsAutoSwitchAllowed = true;
            public List<SaveItemUnitResource> PSIItemUnits = new List<SaveItemUnitResource>();
            public int ItemCount;
            public long ProgressTime;
            public int SkillValue;
        }

        /// <summary>
        /// Wraps a list of burn entries; each JsonPSIResourceBurnInfo pairs a Time with a Skill and
        /// a RequiredLevel, all zero on a fresh entry.
        /// </summary>
        [Serializable]
        public class JsonPSIResourceBurn
        {
            public List<JsonPSIResourceBurnInfo> JsonPSIResourceBurnInfos = new List<JsonPSIResourceBurnInfo>();
        }

        [Serializable]
        public class JsonPSIResourceBurnInfo
        {
            public float Time;
            public int Skill;
            public int RequiredLevel;
        }

        [Serializable]
        public class JsonPSIRocket
        {
            public string PrefabRocket;
            public string ProjectileType;
        }

        /// <summary>
        /// The blood effect texture list and attribute info list start empty, while EquipmentType
        /// and both prefab strings start null.
        /// </summary>
        [Serializable]
        public class JsonPSIEquipment
        {
            public string EquipmentType;
            public List<string> TexturesBloodEffects = new List<string>();
            public string PrefabEquipment;
            public string PrefabEquipment2;
            public List<JsonNpcAttributeInfo> JsonNpcAttributeInfos = new List<JsonNpcAttributeInfo>();
        }

        /// <summary>
        /// AIEquipmentValue defaults to 10 while AIEquipmentType starts null.
        /// </summary>
        [Serializable]
        public class JsonPSIAIPlayerEquipment
        {
            public string AIEquipmentType;
            public int AIEquipmentValue = 10;
        }

        /// <summary>
        /// Empty base type of JsonPSICombatInfoRange and JsonPSICombatInfoMelee, so either can be
        /// held through a JsonPSICombatInfo reference.
        /// </summary>
        [Serializable]
        public class JsonPSICombatInfo
        { 
        }

        /// <summary>
        /// Injury data shared by the ranged and melee combat infos; SEID starts at -1 while every
        /// other field starts at 0, and Damage and DamageBuildComponent are kept as separate
        /// values.
        /// </summary>
        [Serializable]
        public class JsonPSICombatSEinjuryInfo
        {
            public int SEID = -1;
            public float Damage;
            public float DamageBuildComponent;
            public float BleedingDamagePerMinute;
            public float BleedingTime;
            public float RecoverTime;
            public float MedicateValue;
        }

        /// <summary>
        /// Defaults are Range 15, RangeHunting 7 and WeaponRangeForce 1, so with defaults the
        /// hunting range is below the general range. The nested injury and skill blocks and the
        /// poisoning list are created with the instance, so none of them is null on a fresh object.
        /// </summary>
        [Serializable]
        public class JsonPSICombatInfoRange : JsonPSICombatInfo
        {
            public string ProjectileType;
            public float Range = 15f;
            public float RangeHunting = 7f;
            public float WeaponRangeForce = 1f;
            public JsonPSICombatSEinjuryInfo JsonPSICombatSEinjuryInfo = new JsonPSICombatSEinjuryInfo();
            public JsonPSICombatSkillInfo JsonPSICombatSkillInfo = new JsonPSICombatSkillInfo();
            public List<JsonPSISEPoisoningInfo> JsonPSISEPoisoningInfos = new List<JsonPSISEPoisoningInfo>();
        }

        /// <summary>
        /// Damage comes in three channels (explosion, fire and acid), each a Vector2 damage with a
        /// float range; ImmobilizedTime follows the same pattern with ImmobolizedRange. The three
        /// DirectCreature values start at -1, the only negative defaults in this class, and
        /// IsDestroyTreeOnHit starts true.
        /// </summary>
        [Serializable]
        public class JsonPSIExplosion
        {
            public int ExplosionEffectID;
            public bool IsDestroyTreeOnHit = true;
            public Vector2 ImmobilizedTime;
            public float ImmobolizedRange;
            public Vector2 ExplosionDamage;
            public float ExplosionRange;
            public Vector2 FireDamage;
            public float FireRange;
            public Vector2 AcidDamage;
            public float AcidRange;
            public float ExplosionDamageDirectCreature = -1f;
            public float FireDamageDirectCreature = -1f;
            public float AcidDamageDirectCreature = -1f;
            public List<JsonPSIExplosionSE> JsonPSIExplosionSEs = new List<JsonPSIExplosionSE>();            
        }

        /// <summary>
        /// SEID defaults to 0 here, unlike the -1 of JsonPSICombatSEinjuryInfo, and
        /// ValueDirectCreature starts at -1 like the DirectCreature fields of JsonPSIExplosion.
        /// </summary>
        [Serializable]
        public class JsonPSIExplosionSE
        {
            public int SEID;
            public Vector2 Value;
            public float Range;            
            public Vector2 ComponentShockRange;
            public Vector2 ComponentShockDamage;
            public Vector2 ComponentShockOverPoweredValue;
            public float ValueDirectCreature = -1f;            
        }

        /// <summary>
        /// Position is a Vector3 while Range and RangeSound are Vector2 values; every field starts
        /// at zero.
        /// </summary>
        [Serializable]
        public class JsonPSIRadiationSource
        {
            public Vector3 Position;
            public Vector2 Range;
            public Vector2 RangeSound;
            public float Itensity;
            public float Time;
        }

        /// <summary>
        /// Shares the three ComponentShock Vector2 fields with JsonPSIExplosionSE and the Itensity
        /// name with JsonPSIRadiationSource.
        /// </summary>
        [Serializable]
        public class JsonPSIRadiationExplosion
        {
            public Vector2 Range;
            public float Itensity;            
            public Vector2 ComponentShockRange;
            public Vector2 ComponentShockDamage;
            public Vector2 ComponentShockOverPoweredValue;
        }

        /// <summary>
        /// Defaults are WeaponMeleeSpeed 2.65, AnimationOffSet 0.25, CoolDownAOE 2.5 and ChanceAOE
        /// 1, while IsAOE starts false and RangeAOE at 0. The injury, skill and poisoning members
        /// mirror those of JsonPSICombatInfoRange.
        /// </summary>
        [Serializable]
        public class JsonPSICombatInfoMelee : JsonPSICombatInfo
        {            
            public float WeaponMeleeForce;
            public float WeaponMeleeSpeed = 2.65f;            
            public float AnimationOffSet = 0.25f;            
            public bool IsAOE;
            public float RangeAOE;
            public float CoolDownAOE = 2.5f;            
            public float ChanceAOE = 1f;
            public JsonPSICombatSEinjuryInfo JsonPSICombatSEinjuryInfo = new JsonPSICombatSEinjuryInfo();
            public JsonPSICombatSkillInfo JsonPSICombatSkillInfo = new JsonPSICombatSkillInfo();
            public List<JsonPSISEPoisoningInfo> JsonPSISEPoisoningInfos = new List<JsonPSISEPoisoningInfo>();
        }

        /// <summary>
        /// Ten defence values in two groups of five, plain and shield, each covering melee, range,
        /// explosion, fire and poisoning; all start at 0.
        /// </summary>
        [Serializable]
        public class JsonPSICombatInfoDefence
        {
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

        /// <summary>
        /// Splits the skill value into one for creatures and one for construction; both the melee
        /// and ranged infos embed it.
        /// </summary>
        [Serializable]
        public class JsonPSICombatSkillInfo
        {
            public int SkillValueCreature;
            public int SkillValueConstruction;
        }

        [Serializable]
        public class JsonPSIWeaponShieldInfo
        {
            public string MaterialType;
        }

        /// <summary>
        /// Shares SpriteSecondSlot, ProjectileType, ShootAccuracy, AimingTime and a
        /// PSIAudioInfoShot created with the instance with the gun info, and adds BendTime and
        /// CoolDownAfterShotTime.
        /// </summary>
        [Serializable]
        public class JsonPSIWeaponBowInfo
        {
            public string SpriteSecondSlot;
            public string ProjectileType;
            public float ShootAccuracy;
            public float AimingTime;
            public float BendTime;
            public float CoolDownAfterShotTime;
            public JsonPSIAudioInfo PSIAudioInfoShot = new JsonPSIAudioInfo();
        }

        /// <summary>
        /// Adds BulletsPerShot, AdditionalBursts and TimeBetweenBursts to the fields it shares with
        /// the bow info, all starting at 0.
        /// </summary>
        [Serializable]
        public class JsonPSIWeaponGunInfo
        {
            public string SpriteSecondSlot;
            public string ProjectileType;
            public float ShootAccuracy;
            public float AimingTime;
            public int BulletsPerShot;
            public int AdditionalBursts;
            public float TimeBetweenBursts;
            public JsonPSIAudioInfo PSIAudioInfoShot = new JsonPSIAudioInfo();
        }

        /// <summary>
        /// ShootSpeed is the only nonzero numeric default here at 10; JsonPSIWeaponArtilleryInfo
        /// has the same fields but its ShootSpeed starts at 0.
        /// </summary>
        [Serializable]
        public class JsonPSIWeaponRPGInfo
        {
            public float AimingTime;
            public float ReloadingTime;
            public float ShootAccuracy;
            public float ShootSpeed = 10f;
            public JsonPSIAudioInfo PSIAudioInfoShot = new JsonPSIAudioInfo();
        }

        [Serializable]
        public class JsonPSIWeaponFlamethrowerInfo
        {
            public float AimingTime;
            public float ItemLossPerSecond;            
        }

        /// <summary>
        /// AmmoItems starts as an empty list of SaveItemUnitResource, the same unit type used by
        /// the craft, dismantle and build lists.
        /// </summary>
        [Serializable]
        public class JsonPSIWeaponAmmoItemsInfo
        {
            public bool IsFuelUse;
            public List<SaveItemUnitResource> AmmoItems = new List<SaveItemUnitResource>();
        }

        /// <summary>
        /// ShellSpreadFactor is a Vector2 while the speed and angular velocity are single floats.
        /// </summary>
        [Serializable]
        public class JsonPSIWeaponShellInfo
        {
            public string ShellType;
            public float ShellSpeed;
            public Vector2 ShellSpreadFactor;
            public float ShellAngularVelocity;            
        }

        /// <summary>
        /// CausingSMs is a list of ints and SEPoisoningInfos reuses JsonPSISEPoisoningInfo; both
        /// lists start empty and IsAllowedBreakDown starts false.
        /// </summary>
        [Serializable]
        public class JsonPSIConsume
        {
            public bool IsAllowedBreakDown;
            public float ConsumeTime;
            public float ConsumeValue;
            public List<int> CausingSMs = new List<int>();
            public List<JsonPSISEPoisoningInfo> SEPoisoningInfos = new List<JsonPSISEPoisoningInfo>();
        }

        [Serializable]
        public class JsonPSIJobIconInfo
        {
            public string SpriteValid;
            public string SpriteInvalid;
        }

        /// <summary>
        /// Probability starts at 1 while SEID and Value start at 0.
        /// </summary>
        [Serializable]
        public class JsonPSISEPoisoningInfo
        {
            public int SEID;
            public float Probability = 1f;
            public float Value;
        }
        
        /// <summary>
        /// Nests cook entries, and each JsonPSIFoodCookInfo has its own FoodType, a RequiredCount
        /// defaulting to 1 and an Items list that starts empty.
        /// </summary>
        [Serializable]
        public class JsonPSIFood
        {
            public string PrefabTableSlot;
            public float DistPrefabTableSlot;
            public string FoodType;
            public bool IsRaw;
            public List<JsonPSIFoodCookInfo> JsonPSIFoodCookInfos = new List<JsonPSIFoodCookInfo>();
        }

        [Serializable]
        public class JsonPSISubstance
        {
            public string Prefab;
            public string ConsumeType;
        }

        [Serializable]
        public class JsonPSIButcher
        {
            public string ButcherType;
        }

        [Serializable]
        public class JsonPSIFoodCookInfo
        {
            public string FoodType;
            public int RequiredCount = 1;
            public List<SaveItemUnitResource> Items = new List<SaveItemUnitResource>();
        }

        /// <summary>
        /// MedicineLevel starts at 1; the time, value and radiation factor start at 0.
        /// </summary>
        [Serializable]
        public class JsonPSIMedicine
        {
            public int MedicineLevel = 1;
            public float MedicateTime;
            public float MedicineValue;
            public float RadiationRemoveFactor;            
        }

        /// <summary>
        /// ColorsCount defaults to 1 while PreferedStartColorIndices and ColorKeys start empty;
        /// this class does not tie the lengths of these lists to ColorsCount.
        /// </summary>
        [Serializable]
        public class JsonPSIClothesGeneral
        {
            public string ClothesType;
            public string PrefabClothes;
            public string SpriteSprite;
            public string TextureSprite;
            public string TextureBodyNormal;
            public List<string> TexturesBloodEffects = new List<string>();
            public bool IsGlasses;
            public int ColorsCount = 1;
            public List<int> PreferedStartColorIndices = new List<int>();
            public List<string> ColorKeys = new List<string>();
        }

        [Serializable]
        public partial class JsonPSIBuildGeneral
        {
            /// <summary>
            /// The four position fields become (0, 1, 0), both section strings become the text
            /// "null", MaxUnitsPerPlayer becomes -1 and both material strings become "undefined".
            /// Fields not set here keep their type defaults, so BuildTypeArea holds the underlying
            /// value 0, the booleans are false and the remaining strings are null.
            /// </summary>
            public JsonPSIBuildGeneral()
            {
                PositionInfoIcon = new Vector3(0, 1, 0);
                PositionJobSelect = new Vector3(0, 1, 0);
                PositionSelectIcon = new Vector3(0, 1, 0);
                PositionAimingIcon = new Vector3(0, 1, 0);
                BuildTypeSection = "null";
                BuildTypeUnderSection = "null";
                MaxUnitsPerPlayer = -1;
                ConstructionMaterial = "undefined";
                FenceMaterial = "undefined";
            }

            public BuildingManager.BUILD_TYPE_TYPE BuildTypeArea;
            public string FurnitureType;
            public string PrefabBuildMode;
            public string PrefabBluePrint;
            public string PrefabBuildComponent;
            public string BuildTypeSection;
            public string BuildTypeUnderSection;
            public bool IsNeedingAndBlockingTerrain;
            public int MaxUnitsPerPlayer;
            public bool IsBlockAccessPoints;
            public bool IsItemClearFromAccessPointsAllowed;
            public string ConstructionMaterial;
            public string FenceMaterial;
            public bool IsMoveAllowed;
        }

        /// <summary>
        /// Groups the build, fail, status and room records, each created with the instance, so a
        /// fresh instance has none of them null.
        /// </summary>
        [Serializable]
        public class JsonPSIMatInfos
        {
            public JsonPSIBuildInfo JsonPSIBuildInfo = new JsonPSIBuildInfo();
            public JsonPSIBuildFailInfo JsonPSIBuildFailInfo = new JsonPSIBuildFailInfo();
            public JsonPSIBuildStatus JsonPSIBuildStatus = new JsonPSIBuildStatus();
            public JsonPSIBuildRoomInfo JsonPSIBuildRoomInfo= new JsonPSIBuildRoomInfo();
        }

        /// <summary>
        /// GrassRemoveArea is a Vector3Int, so its extents are whole numbers; both removal flags
        /// start false.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildBlockInfo
        {
            public bool IsRemovingPlants;
            public bool IsRemovingGrass;
            public Vector3Int GrassRemoveArea;            
        }

        /// <summary>
        /// Defaults are BuildTime 5, SkillValue 25 and AIPriority 1; DestroyTime starts at 0 and
        /// PSIItemUnits starts empty.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildInfo
        {
            public float BuildTime = 5;
            public float DestroyTime;
            public int SkillValue = 25;
            public int AIPriority = 1;
            public List<SaveItemUnitResource> PSIItemUnits = new List<SaveItemUnitResource>();
        }

        /// <summary>
        /// RepairSpeed 1 and RepairInvalidTime 10 by default, with empty stage and effect lists;
        /// PSIBCEffectTypeInfos holds JsonPSIBuildDamageEffectInfo entries, the same type the
        /// weather info uses.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildRepairInfo
        {
            public float RepairSpeed = 1f;
            public float RepairInvalidTime = 10f;
            public List<JsonPSIBuildRepairStageInfo> PSIBuildRepairStageInfos = new List<JsonPSIBuildRepairStageInfo>();
            public List<JsonPSIBuildDamageEffectInfo> PSIBCEffectTypeInfos = new List<JsonPSIBuildDamageEffectInfo>();
        }

        [Serializable]
        public class JsonPSIBuildWeatherInfo
        {
            public bool IsActive;
            public bool IsShortCircuitRisk;
            public List<JsonPSIBuildDamageEffectInfo> PSIBCEffectTypeInfos = new List<JsonPSIBuildDamageEffectInfo>();
        }

        /// <summary>
        /// Each repair stage pairs a WhenValueLower threshold with item units;
        /// JsonPSIBuildDamageEffectInfo uses the same threshold field name.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildRepairStageInfo
        {
            public float WhenValueLower;
            public List<SaveItemUnitResource> PSIItemUnits = new List<SaveItemUnitResource>();
        }

        [Serializable]
        public class JsonPSIBuildDamageEffectInfo
        {
            public float WhenValueLower;
            public string EffectType;
            public float Value;
        }

        /// <summary>
        /// Defaults are MaxSkillLevel 5, DownFactor 0.01, MaxChanceOfFail 0.95, MinChanceOfFail 0
        /// and LostItemsFactor 0.5, so with defaults the minimum chance lies below the maximum.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildFailInfo
        {
            public int MaxSkillLevel = 5;
            public float DownFactor = 0.01f;
            public float MaxChanceOfFail = 0.95f;
            public float MinChanceOfFail;            
            public float LostItemsFactor = 0.5f;
        }

        /// <summary>
        /// Health starts at 300; AimPosition and LightningStrikePosition are Vector3 values at the
        /// origin until data sets them.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildStatus
        {
            public float Health = 300;
            public Vector3 AimPosition;
            public float LightningStrikeProbablity;
            public Vector3 LightningStrikePosition;
            public bool IsDestroyBlocked;
        }

        /// <summary>
        /// Reuses the melee combat record for a building; IsActiveMelee starts false while the
        /// nested melee block already holds its own defaults.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildAttackReactInfo
        {
            public bool IsActiveMelee;
            public JsonPSICombatInfoMelee JsonPSICombatInfoMelee = new JsonPSICombatInfoMelee();
        }

        /// <summary>
        /// BeautyFactor defaults to 2.5.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildRoomInfo
        {
            public float BeautyFactor = 2.5f;            
        }

        /// <summary>
        /// Materials and MaterialTypes are two separate string lists, both starting empty.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildTestTargetInfo
        {
            public List<string> Materials = new List<string>();
            public List<string> MaterialTypes = new List<string>();
        }

        [Serializable]
        public class JsonPSIBuildDefenceInfo
        {
            public bool IsRequirePower;
            public List<JsonNpcAttributeInfo> JsonNpcAttributeInfos = new List<JsonNpcAttributeInfo>();
        }

        [Serializable]
        public class JsonPSIBuildFunctionInfo
        {            
            public float MinValue;
            public float Factor;
        }

        /// <summary>
        /// IsActive starts false and PropabilityByLightingStrike at 0, while the nested
        /// JsonPSIExplosion is created with the instance.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildExplosionInfo
        {
            public bool IsActive;
            public float PropabilityByLightingStrike;
            public Vector3 Position;
            public JsonPSIExplosion JsonPSIExplosion = new JsonPSIExplosion();
        }

        /// <summary>
        /// String keys for the tool, its idle and action animation types and states and a sound
        /// info entry, plus RepeatTime, AnimPreOffSet and an int FaceType.
        /// </summary>
        [Serializable]
        public class JsonPSIToolEffectInfo
        {
            public string EffectType;
            public string KeyTool;
            public string AnimTypeToolIdle;
            public string AnimTypeToolAction;
            public string AnimStateToolIdle;
            public string AnimStateToolAction;
            public float RepeatTime;
            public float AnimPreOffSet;
            public int FaceType;
            public string SfxInfoKey;
        }

        [Serializable]
        public class JsonPSIBuildComponentTurret
        {
        }

        /// <summary>
        /// GraveType defaults to the text "cheap".
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentGrave
        {
            public string GraveType = "cheap";
        }


        [Serializable]
        public class JsonPSIBuildComponentWeatherForecastMachine
        {
        }

        /// <summary>
        /// Defaults are SprinklePlantRange 3, SprinklePlantGrowTimeReduce 144, LoadFerilizerTime
        /// 20, LoadSprinklerTime 10, SprinklerRounds 3, SprinkleDayTime 14 and
        /// PlantGrowSpeedEstimated 0.125; SprinklePoint, VisHeight and VisRange start at zero.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentSprinkler
        {
            public Vector3 SprinklePoint;
            public int SprinklePlantRange = 3;
            public float SprinklePlantGrowTimeReduce = 144f;
            public float LoadFerilizerTime = 20;
            public float LoadSprinklerTime = 10;
            public int SprinklerRounds = 3;
            public int SprinkleDayTime = 14;
            public float PlantGrowSpeedEstimated = 0.125f;
            public float VisHeight;
            public float VisRange;
        }

        /// <summary>
        /// The colony stone and the nest both default MinColonistRequired to 1.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentColonyStone
        {
            public int MinColonistRequired = 1;
        }

        [Serializable]
        public class JsonPSIBuildComponentNest
        {
            public int MinColonistRequired = 1;
        }

        /// <summary>
        /// Defaults are ProtectionRange 15, ProtectionProbability 0.75 and
        /// VizualizationCircleHeight 0.4; ProtectionPoint and ImpactPoint are separate Vector3
        /// values.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentLightningProtector
        {
            public string Type;
            public float VizualizationCircleHeight = 0.4f;
            public float ProtectionHeight;
            public Vector3 ProtectionPoint;
            public Vector3 ImpactPoint;
            public float ProtectionRange = 15;
            public float ProtectionProbability = 0.75f;
        }

        /// <summary>
        /// Unlike the other lists in this file, TimeModifiers and PowerUnitsRequired have no
        /// initializer, so on a fresh instance they are null until data supplies them.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentResourceScanner
        {
            public int MaxRadius;
            public float TimeGeneral;
            public List<float> TimeModifiers;
            public List<float> PowerUnitsRequired;
            public float PowerUnitsRequiredFinished;
        }

        /// <summary>
        /// TimeRequired is a long; the three MeshPipe strings are separate mesh keys.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentDeepDrilling
        {
            public long TimeRequired;
            public int MaxCount;
            public string Type;
            public string MeshPipeH1;
            public string MeshPipeH2;
            public string MeshPipeH3;
        }

        /// <summary>
        /// SlotCount defaults to 1 and DecayMultiplier to 10.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentDisposal
        {
            public int SlotCount = 1;
            public float DecayMultiplier = 10f;
        }

        /// <summary>
        /// Holds two parallel sets of explosion, radiation source and radiation explosion records,
        /// one suffixed Damaged and one Exploded, all created with the instance.
        /// DamageWhenHealthUnder defaults to 0.5 and TemperatueByDamageFactor to 1200; the core and
        /// fuel rod records are nested alongside.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildComponentReactorComponent
        {
            public string ComponentType;
            public JsonPSIExplosion PSIExplosionDamaged = new JsonPSIExplosion();
            public JsonPSIRadiationSource PSIRadiationSourceDamaged = new JsonPSIRadiationSource();
            public JsonPSIRadiationExplosion PSIRadiationExplosionDamaged = new JsonPSIRadiationExplosion();
            public JsonPSIExplosion PSIExplosionExploded = new JsonPSIExplosion();
            public JsonPSIRadiationSource PSIRadiationSourceExploded = new JsonPSIRadiationSource();
            public JsonPSIRadiationExplosion PSIRadiationExplosionExploded = new JsonPSIRadiationExplosion();                        
            public float DamageWhenHealthUnder = 0.5f;
            public float TemperatueByDamageFactor = 1200f;
            public JsonPSIReactorCore PSIReactorCore = new JsonPSIReactorCore();
            public JsonPSIFuelRodInfo PSIFuelRodInfo = new JsonPSIFuelRodInfo();            
        }

        /// <summary>
        /// Default temperatures rise in this order: cooling required 300, work 500, too hot to
        /// refill 700, alarm 1000, fast alarm and meltdown imminent both 1700, max 2000; editing
        /// one default can change this order. SpeedCooling 50 is half of SpeedHeatingUp 100.
        /// </summary>
        [Serializable]
        public class JsonPSIReactorCore
        {
            public float TemperatureMax = 2000f;
            public float TemperatureWork = 500;
            public float TemperatureCoolingRequired = 300;
            public float TemperatureAlarmOn = 1000;
            public float TemperatureAlarmFastOn = 1700;
            public float TemperatureMeltdownImminent = 1700f;
            public float TemperatureTooHotToRefill = 700;
            public float SpeedCooling = 50;
            public float SpeedHeatingUp = 100;            
        }

        /// <summary>
        /// ItemIDDefault and ItemIDAfter are two separate item ids, and every numeric field starts
        /// at 0.
        /// </summary>
        [Serializable]
        public class JsonPSIFuelRodInfo
        {
            public int ItemIDDefault;
            public int ItemIDAfter;
            public float ConsumeTime;
            public float ChangeLimit;
            public float RefuelLimit;
            public float RefuelTime;
            public float PowerUnits;
            public float PowerUnitsDone;
        }

        [Serializable]
        public class JsonPSIBuildComponentArtillery
        {
        }

        /// <summary>
        /// Same fields as JsonPSIWeaponRPGInfo, but ShootSpeed has no initializer here and starts
        /// at 0.
        /// </summary>
        [Serializable]
        public class JsonPSIWeaponArtilleryInfo
        {
            public float AimingTime;
            public float ReloadingTime;
            public float ShootAccuracy;
            public float ShootSpeed;
            public JsonPSIAudioInfo PSIAudioInfoShot = new JsonPSIAudioInfo();
        }

        [Serializable]
        public class JsonPSIBuildNoticeBoardInfo
        {
        }

        /// <summary>
        /// Defaults are EntertainmentType "default" and EntertainmentValue 1, with an empty list of
        /// nested card table slots.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildEntertainmentInfo
        {
            public string SpriteJobValid;
            public string SpriteJobInvalid;
            public string EntertainmentType = "default";
            public float EntertainmentValue = 1f;
            public List<JsonPSICardTableSlot> PSICardTableSlots = new List<JsonPSICardTableSlot>();            

            /// <summary>
            /// Slot defaults are TimePlayDefault 30, EventTriggerTime and EventAfterBlockedTime 10,
            /// and -1 for both SMIDWhenFinishedDefault and EventItemID.
            /// </summary>
            [Serializable]
            public class JsonPSICardTableSlot
            {
                public string Title;
                public int ID;
                public string SpriteIcon;
                public bool IsDisableMeshWhenNpcLinked;
                public float TimePlayDefault = 30;
                public int SMIDWhenFinishedDefault = -1;
                public float EventTriggerTime = 10;
                public float EventAfterBlockedTime = 10;
                public int EventItemID = -1;
            }

            /// <summary>
            /// Copies seven fields as they are; Title becomes the result of
            /// LanguageManager.GetEntry on the stored key, and SpriteIcon, held as a string here,
            /// becomes what LoadSprite returns for it with false as the second argument. LoadSprite
            /// is called unqualified from a static method, so it is a static member of an enclosing
            /// class. Each call builds a new slot without changing j, and a null j throws a
            /// NullReferenceException on the first field read.
            /// </summary>
            public static PSIBuildEntertainmentInfo.PSICardTableSlot Convert(JsonPSIBuildEntertainmentInfo.JsonPSICardTableSlot j)
            {
                return new PSIBuildEntertainmentInfo.PSICardTableSlot()
                {
                    Title = LanguageManager.GetEntry(j.Title),
                    ID = j.ID,
                    IsDisableMeshWhenNpcLinked = j.IsDisableMeshWhenNpcLinked,
                    TimePlayDefault = j.TimePlayDefault,
                    SMIDWhenFinishedDefault = j.SMIDWhenFinishedDefault,
                    EventTriggerTime = j.EventTriggerTime,
                    EventAfterBlockedTime = j.EventAfterBlockedTime,
                    EventItemID = j.EventItemID,
                    SpriteIcon = LoadSprite(j.SpriteIcon, false)
                };
            }
        }

        [Serializable]
        public class JsonPSIBuildOnWallPictureInfo
        {
        }

        [Serializable]
        public class JsonPSIBuildGatheringPointInfo
        {
        }

        /// <summary>
        /// PriceInfluence starts at 0.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildInteractionInfo
        {
            public float PriceInfluence;
        }

        [Serializable]
        public class JsonPSIBuildRadioComponentInfo
        {
        }

        /// <summary>
        /// Three module records for thrusters, supply module and cockpit share one type, alongside
        /// refuel and test-prepare records, all created with the instance.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildSpaceProgramInfo
        {
            public JsonPSIBuildSpaceProgramBuildModuleInfo PSIBuildSpaceProgramBuildModuleInfoThrusters = new JsonPSIBuildSpaceProgramBuildModuleInfo();
            public JsonPSIBuildSpaceProgramBuildModuleInfo PSIBuildSpaceProgramBuildModuleInfoSupplyModule = new JsonPSIBuildSpaceProgramBuildModuleInfo();
            public JsonPSIBuildSpaceProgramBuildModuleInfo PSIBuildSpaceProgramBuildModuleInfoCockpit = new JsonPSIBuildSpaceProgramBuildModuleInfo();
            public JsonPSIBuildSpaceProgramRefuelInfo PSIBuildSpaceProgramRefuelUpInfo = new JsonPSIBuildSpaceProgramRefuelInfo();
            public JsonPSIBuildSpaceProgramTestPrepareInfo PSIBuildSpaceProgramTestPrepareInfo = new JsonPSIBuildSpaceProgramTestPrepareInfo();            
        }
        
        /// <summary>
        /// Defaults are RelatedTechID 1, BuildSteps 10, BuildTimePerStep 120 and SkillPointsPerStep
        /// 50. RequiredItemUnits holds PSIItemUnit entries rather than the SaveItemUnitResource
        /// type the other item lists here use.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildSpaceProgramBuildModuleInfo
        {            
            public string Title;
            public string SpriteItem;
            public int RelatedTechID = 1;
            public string SpriteJobIconValid;
            public string SpriteJobIconInvalid;            
            public List<PSIItemUnit> RequiredItemUnits = new List<PSIItemUnit>();
            public List<JsonPSIBuildSpaceProgramBuildModulePrefabInfo> PSIBuildSpaceProgramBuildModulePrefabInfos = new List<JsonPSIBuildSpaceProgramBuildModulePrefabInfo>();
            public int BuildSteps = 10;
            public float BuildTimePerStep = 120;
            public int SkillPointsPerStep = 50;            
        }

        /// <summary>
        /// Pairs a prefab string with a RequiredBuildSteps count that starts at 0.
        /// </summary>
        [Serializable]
        public class JsonPSIBuildSpaceProgramBuildModulePrefabInfo
        {
            public string Prefab;
            public int RequiredBuildSteps;            
        }       
    }
}
