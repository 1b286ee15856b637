/*
 * Declares the serializable data shapes that ItemLoader's JSON reading fills: build modules, beds,
 * audio, terrain plants, rocks, trees, grass, creature stats, technologies, technology points and
 * panels, NPC skills and NPC traits. Each type holds public fields. Field initializers or
 * constructors give a freshly created object its starting values, and nested types and lists of
 * them mirror nested JSON objects and arrays. The one conversion method is
 * JsonPSIBuildBedInfo.Convert, which turns a single bed-type entry into its runtime
 * PSIBuildBedInfo.PSIBedTypeInfo. The technology, panel, skill and attribute-icon shapes are
 * private to ItemLoader, while the JsonPSI shapes, the attribute info and the trait shapes are
 * public.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public static partial class ItemLoader
{
	public partial class JsonPSI
	{
		/// <summary>
		/// Refuel requirements come in two parallel tracks, thrusters and supplies. Each track has
		/// its own required item units and its own valid and invalid job icon sprite keys, and both
		/// lists start empty rather than null.
		/// </summary>
		[Serializable]
		public class JsonPSIBuildSpaceProgramRefuelInfo
		{
			public List<PSIItemUnit> RequiredItemUnitsThrusters = new List<PSIItemUnit>();
			public List<PSIItemUnit> RequiredItemUnitsSupplies = new List<PSIItemUnit>();
			public string SpriteJobIconValidThrusters;

			public string SpriteJobIconInvalidThrusters;

			public string SpriteJobIconValidSupplies;

			public string SpriteJobIconInvalidSupplies;
		}
		/// <summary>
		/// Both IDs start at 1 rather than 0 when an object is created and nothing replaces them.
		/// </summary>
		[Serializable]
		public class JsonPSIBuildSpaceProgramTestPrepareInfo
		{
			public int RelatedBuildComponentID = 1;
			public int RelatedTechID = 1;
		}
		/// <summary>
		/// HealingFactor and ComfortLevel apply to the whole bed. The per-type entries below are
		/// converted one at a time through Convert.
		/// </summary>
		[Serializable]
		public class JsonPSIBuildBedInfo
		{
			public float HealingFactor;
			public int ComfortLevel;
			public List<JsonPSIBuildBedInfo.JsonPSIBedTypeInfo> PSIBedTypeInfos = new List<JsonPSIBuildBedInfo.JsonPSIBedTypeInfo>();

			/// <summary>
			/// Builds the runtime bed-type entry from one JSON entry. BedType is resolved by key
			/// through BuildComponentBed.GetBedTypeSectionByKey, and TextureBedType is loaded with
			/// ItemLoader.LoadTexture2D, passing false as its second argument. Only the entry
			/// passed in is read, so HealingFactor and ComfortLevel are not part of the result.
			/// </summary>
			public static PSIBuildBedInfo.PSIBedTypeInfo Convert(JsonPSIBuildBedInfo.JsonPSIBedTypeInfo j)
			{
				PSIBuildBedInfo.PSIBedTypeInfo result = new PSIBuildBedInfo.PSIBedTypeInfo
				{
					BedType = BuildComponentBed.GetBedTypeSectionByKey(j.BedType),
					TextureBedType = ItemLoader.LoadTexture2D(j.TextureBedType, false)
				};
				return result;
			}
			[Serializable]
			public class JsonPSIBedTypeInfo
			{
				public string BedType;
				public string TextureBedType;
			}
		}
		[Serializable]
		public partial class JsonPSIAudioInfo
		{
			public List<string> AudioClips;
			public float Volume;
			public bool IsReactingToSpeed;
			public bool IsGlobal;
			public bool IsLoop;
			public string AMG;
			/// <summary>
			/// Starting values are Volume 1, Range from 5 to 30, speed reaction on, an empty clip
			/// list, and AMG set to the four-letter text "null". That text is a real string and not
			/// a null reference, so a null check on AMG does not catch it.
			/// </summary>
			public JsonPSIAudioInfo()
			{
				AudioClips = new List<string>();
				Volume = 1f;
				Range = new Vector2(5f, 30f);
				IsReactingToSpeed = true;
				AMG = "null";
			}
		}
		[Serializable]
		public class JsonPSIBuildDoorInfo
		{
		}
		[Serializable]
		public class JsonPSIBuildWindowInfo
		{
		}
		[Serializable]
		public class JsonPSIBuildScienceInfo
		{
			public int ScienceTypeID;

		}
		[Serializable]
		public class JsonPSIBuildCraftInfo
		{
			public bool IsOnlySpoilingCreatureAllowed;
			public List<int> ItemIdsToCraft = new List<int>();
			public List<int> ItemIdsToDismantle = new List<int>();
		}
		[Serializable]
		public class JsonPSIBuildResourceBurnInfo
		{
			/// <summary>
			/// Level starts at 1, not 0.
			/// </summary>
			public int Level = 1;
		}
		[Serializable]
		public class JsonPSIBuildComponentFence
		{
			/// <summary>
			/// The per-chunk limit starts at 1024 unless the data sets another value.
			/// </summary>
			public int MaxFencesPerChunk = 1024;

			public bool IsUsingMesh2;

			public string MeshKey;

			public string MeshKey2;

			public string MeshKeyBM;
		}
		/// <summary>
		/// The three power info objects have no initializer, unlike the fuel and produce lists. An
		/// instance made with new therefore starts with those power parts null but with both lists
		/// empty, so a hand-built instance needs a null check before any power part is read.
		/// </summary>
		[Serializable]
		public class JsonPSIBuildModules
		{
			public JsonPSIMBuildPowerGeneratorInfo JsonPSIMBuildPowerGeneratorInfo;
			public JsonPSIMBuildPowerBatteryInfo JsonPSIMBuildPowerBatteryInfo;
			public JsonPSIMBuildPowerConsumerInfo JsonPSIMBuildPowerConsumerInfo;
			public bool IsOverLoadBlocked;
			public bool IsSwitchStatePossible;
			public bool IsCreateUIIconPanel;
			public bool IsForbidAllowed;
			public List<JsonPSIBuildFuelInfo> JsonPSIBuildFuelInfos = new List<JsonPSIBuildFuelInfo>();
			public List<JsonPSIProduceInfo> JsonPSIProduceInfos = new List<JsonPSIProduceInfo>();
		}
		[Serializable]
		public class JsonPSIBuildFuelInfo
		{
			/// <summary>
			/// RefillCountInit starts at -1, while every other field here starts at 0 or null.
			/// </summary>
			public int RefillCountInit = -1;
			public int ItemID;
			public int MaxCount;
			public float FullConsumeTime;
			public string Type;
		}
		[Serializable]
		public class JsonPSIProduceInfo
		{
			public int ItemID;
			public int MaxCount;
			public float ProduceTime;
			public float LootTime;
			public string Type;
			public float ThresholdTriggerLootFactor;
			public JsonPSIProduceInfo()
			{
			}
		}
		/// <summary>
		/// Type is kept as a raw string here, and ProducingUnits is a float amount.
		/// </summary>
		[Serializable]
		public class JsonPSIMBuildPowerGeneratorInfo
		{
			public string Type;
			public float ProducingUnits;
			public bool IsPowerOnOffBlocked;
		}
		[Serializable]
		public class JsonPSIMBuildPowerBatteryInfo
		{
			public float MaxUnits;
		
		}
		/// <summary>
		/// Mirrors the generator shape: a float amount plus its own IsPowerOnOffBlocked flag.
		/// </summary>
		[Serializable]
		public class JsonPSIMBuildPowerConsumerInfo
		{
			public float RequiredUnits;
			public bool IsPowerOnOffBlocked;
		}
		[Serializable]
		public class JsonPSIMBuildJobPreferInfo
		{
			/// <summary>
			/// Both job preferences start at 100.
			/// </summary>
			public int JobPreferCooking = 100;
			public int JobPreferCrafting = 100;
		}
		[Serializable]
		public partial class JsonPSITerrainPlant
		{
			public bool IsSeedable;
			public float TimePrepare;
			public float TimeGrow;
			public float TimeHarvest;
			public float TimeFertilized;
			public int SkillValuePrepare;
			public int SkillValueHarvest;
			public int PreparedMeshIndex;
			public bool IsRandomRotation;
			public bool IsFreeGrowing;
			public bool IsBurned;
			/// <summary>
			/// Plant yields use SaveItemUnitResource, the same element type as rock and tree
			/// grow-stage yields.
			/// </summary>
			public List<SaveItemUnitResource> PSIItemUnits;

			public List<JsonPSITerrainPlantMeshes> JsonPSITerrainPlantMeshes;

			public List<JsonPSITerrainPlantObject> JsonPSITerrainPlantObjects;

			public string Material;
			/// <summary>
			/// Sets growth defaults: prepare and harvest 10 each, grow 1440, and fertilized 1320,
			/// which is 120 below grow. It also sets skill 60 to prepare and 100 to harvest, turns
			/// random rotation and free growing on, and sets MeshMultiplier to 1.2 on every axis.
			/// IsSeedable and IsBurned stay false, and all three lists are created empty.
			/// </summary>
			public JsonPSITerrainPlant()
			{
				TimePrepare = 10f;
				TimeGrow = 1440f;
				TimeHarvest = 10f;
				TimeFertilized = 1320f;
				SkillValuePrepare = 60;
				SkillValueHarvest = 100;
				IsRandomRotation = true;
				IsFreeGrowing = true;
				PSIItemUnits = new List<SaveItemUnitResource>();
				this.JsonPSITerrainPlantMeshes = new List<JsonPSITerrainPlantMeshes>();
				JsonPSITerrainPlantObjects = new List<JsonPSITerrainPlantObject>();
				MeshMultiplier = new Vector3(1.2f, 1.2f, 1.2f);

			}
		}
		/// <summary>
		/// A plant object is a list of grow stages, and each stage stores only a mesh index.
		/// </summary>
		[Serializable]
		public class JsonPSITerrainPlantObject
		{
			public List<JsonPSITerrainPlantObjectObjectGrowStage> JsonPSITerrainPlantObjectGrowStages = new List<JsonPSITerrainPlantObjectObjectGrowStage>();
		}
		[Serializable]
		public class JsonPSITerrainPlantObjectObjectGrowStage
		{
			public int MeshIndex;
		}
		[Serializable]
		public class JsonPSITerrainPlantMeshes
		{
			public string Mesh;
			
		}
		[Serializable]
		public class JsonPSITerrainRock
		{
			/// <summary>
			/// A new rock takes 50 to mine and needs skill 100. Its mesh and yield lists start
			/// empty.
			/// </summary>
			public float MineTime = 50f;
			public int SkillValueMine = 100;
			public string MatRock;
			public List<string> Meshes = new List<string>();
			public List<SaveItemUnitResource> PSIItemUnits = new List<SaveItemUnitResource>();
		}
		[Serializable]
		public class JsonPSITerrainTree
		{
			public string Type;
			public string Material;
			public List<JsonPSITerrainTreeMeshes> JsonPSITerrainTreeMeshes = new List<JsonPSITerrainTreeMeshes>();
			public List<JsonPSITerrainTreeObject> JsonPSITerrainTreeObjects = new List<JsonPSITerrainTreeObject>();
		}
		[Serializable]
		public class JsonPSITerrainTreeObject
		{
			/// <summary>
			/// Each tree object carries its own grow time, 5000 by default, and its own ordered
			/// grow stages.
			/// </summary>
			public float GrowTime = 5000f;
			public List<JsonPSITerrainTreeObjectObjectGrowStage> JsonPSITerrainTreeObjectObjectGrowStages = new List<JsonPSITerrainTreeObjectObjectGrowStage>();
		}
		[Serializable]
		public class JsonPSITerrainTreeObjectObjectGrowStage
		{
			/// <summary>
			/// Each stage has its own cut time, aim position, yields and required cut skill. The
			/// skill starts at 100 and the cut time at 0.
			/// </summary>
			public int MeshIndex;
			public float CutTime;
			public Vector3 AimPosition;
			public List<SaveItemUnitResource> PSIItemUnits = new List<SaveItemUnitResource>();
			public int SkillValueCut = 100;
		}
		[Serializable]
		public class JsonPSITerrainTreeMeshes
		{
			/// <summary>
			/// Besides the main mesh, each entry names separate trunk, leaf and cut-trunk meshes.
			/// </summary>
			public string Mesh;
			public string MeshCTrunk;
			public string MeshCLeafs;
			public string MeshTrunkCut;

		}
		[Serializable]
		public class JsonPSICreatureGenralInfo
		{
			public string PrefabCreature;
		}
		[Serializable]
		public class JsonPSICreatureSpawnInfo
		{
			/// <summary>
			/// Both gender values start at 1, so a new spawn info treats the two genders alike.
			/// </summary>
			public float ProbabilityGenderMale = 1f;
			public float ProbabilityGenderFemale = 1f;
			public List<JsonPSICreatureAgeSpanProbability> PSICreatureAgeSpanProbabilitys = new List<JsonPSICreatureAgeSpanProbability>();
		}
		[Serializable]
		public partial class JsonPSICreatureAgeSpanProbability
		{
			public float Probability;

			/// <summary>
			/// A new entry starts with Probability 1 and AgeSpan from 1 to 2.
			/// </summary>
			public JsonPSICreatureAgeSpanProbability()
			{
				Probability = 1f;
				AgeSpan = new Vector2(1f, 2f);
			}
		}
		[Serializable]
		public class JsonPSICreatureGroupInfo
		{
			/// <summary>
			/// Spawn equipment points start at 10 and the spawn value at 1.
			/// </summary>
			public float EquipmentPointsSpawn = 10f;
			public float SpawnValue = 1f;
		}
		[Serializable]
		public class JsonPSICreatureLookInfo
		{
			/// <summary>
			/// Each creature state (normal, angry, sleep, dead, hurt) has its own sprite, material
			/// and texture key. Normal and angry also carry a blink variant.
			/// </summary>
			public string SpriteInfoMenuNormal;
			public string SpriteInfoMenuAngry;
			public string SpriteInfoMenuSleep;
			public string SpriteInfoMenuDead;
			public string SpriteInfoMenuHurt;
			public string MaterialNormal;
			public string MaterialNormalBlink;
			public string MaterialAngry;
			public string MaterialAngryBlink;
			public string MaterialSleep;
			public string MaterialDead;
			public string MaterialHurt;
			public string MatDecompose;
			public string TextureNormal;
			public string TextureNormalBlink;
			public string TextureAngry;
			public string TextureAngryBlink;
			public string TextureSleep;
			public string TextureDead;
			public string TextureDecompose;
			public string TextureHurt;
		}
		[Serializable]
		public class JsonPSICreatureLockInfo
		{
			public List<int> ItemIDsLocked = new List<int>();
		}
		[Serializable]
		public class JsonPSICreatureMoveInfo
		{
			public float MoveSpeed;

		}
		[Serializable]
		public class JsonPSICreatureStatusInfo
		{
			public float MaxHealth;
			public Vector3 PositionHealthPanel;
			/// <summary>
			/// MaxAge starts at 100, BuryTime at 25, and ImmobilizedHurtFactor at 0.3.
			/// MedicateTime, MaxHealth and SkillValueKill start at 0.
			/// </summary>
			public float MaxAge = 100f;
			public float MedicateTime;
			public float BuryTime = 25;
			public int SkillValueKill;
			public float RadiationResistance;
			public List<JsonPSICreatureBodyPartInfo> PJsonPSICreatureBodyPartInfos = new List<JsonPSICreatureBodyPartInfo>();
			/// <summary>
			/// Both hit multipliers, like RadiationHealingTimeMultiplier below, start at 1, so an
			/// unset value leaves the scaled amount unchanged.
			/// </summary>
			public float SkillValueMeleeHitMultiplier = 1f;
			public float SkillValueRangeHitMultiplier = 1f;
			/// <summary>
			/// Schedule entries are bytes, so each value lies between 0 and 255.
			/// </summary>
			public List<byte> Schedules = new List<byte>();
			public float RadiationHealingTimeMultiplier = 1f;
			public float ImmobilizedHurtFactor = 0.3f;
			public List<int> SEsImmune = new List<int>();
			/// <summary>
			/// The default material key is the text tmaterial_blood unless the data gives another.
			/// </summary>
			public string MaterialWhenBodyBlock = "tmaterial_blood"; 

		}
		[Serializable]
		public class JsonPSITerrainPlantStatusInfo
		{
			/// <summary>
			/// A new plant status has MaxHealth 50 and RecoverTime 600.
			/// </summary>
			public float MaxHealth = 50f;
			public float RecoverTime = 600f;
		}
		[Serializable]
		public class JsonPSICreatureBodyPartInfo
		{
			/// <summary>
			/// Each body part has its own hit probability and damage, bleeding and recovery
			/// multipliers. The critical flag and its difficulty multiplier are separate fields.
			/// </summary>
			public string Title;
			public float Probability;
			public float DamageMultiplier;
			public float BleedingSpeedMultiplier;
			public float BleedingTimeMultiplier;
			public float RevoverTimeMultiplier;
			public bool IsCritial;
			public float CriticalDifficultyMultiplier;
			public bool IsBCReactMelee;
		}
		/// <summary>
		/// Every nested combat part is created by its initializer, so a new instance never starts
		/// with a null part. This differs from the power parts of JsonPSIBuildModules.
		/// </summary>
		[Serializable]
		public class JsonPSICreatureCombatInfo
		{
			public bool IsRangeAttackValid;
			public bool IsRangeRocketAttackValid;
			public bool IsMeleeCombatStatic;

			public float ViewRangeDefault;
			public float ViewRangeSleep;

			public JsonPSICreatureAIHitInfo JsonPSICreatureAIHitInfo = new JsonPSICreatureAIHitInfo();
			public JsonPSICombatInfoDefence JsonPSICombatInfoDefence = new JsonPSICombatInfoDefence();

			public JsonPSICombatInfoMelee JsonPSICombatInfoMelee = new JsonPSICombatInfoMelee();
			public JsonPSICombatInfoRange JsonPSICombatInfoRange = new JsonPSICombatInfoRange();
			public JsonPSIWeaponGunInfo JsonPSIWeaponGunInfo = new JsonPSIWeaponGunInfo();
			public JsonPSIRocket JsonPSIRocket = new JsonPSIRocket();
			public JsonPSIWeaponRPGInfo JsonPSIWeaponRPGInfo = new JsonPSIWeaponRPGInfo();
			public JsonPSIExplosion JsonPSIExplosion = new JsonPSIExplosion();
		}
		[Serializable]
		public class JsonPSICreatureAIHitInfo
		{
			/// <summary>
			/// The single attack-back chance starts at 0. The group chance has no initializer and
			/// so also starts at 0.
			/// </summary>
			public float ChanceHCDefaultAttackBackSingle = 0f;

			public float ChanceHCDefaultAttackBackGroup;
		}
		[Serializable]
		public class JsonPSIAnimalFoodInfo
		{
			/// <summary>
			/// A new instance consumes ground food over 10 for a value of 2400.
			/// </summary>
			public float ConsumeTimeGround = 10f;
			public float ConsumeValueGround = 2400f;

		}
		[Serializable]
		public class JsonPSIAnimalAnimationInfo
		{
			/// <summary>
			/// FromUnderGroundStartOffSet starts at 0.1. Every animation index starts at 0, so
			/// unset indices all point to the same slot.
			/// </summary>
			public float FromUnderGroundStartOffSet = 0.1f;
			public bool IsUseItemLayerIndices;
			public int IndexSleep;
			public int IndexWounded;
			public int IndexDead;
			public int IndexHatch;
			public int IndexFromUnderGround;
			public int IndexToUnderGround;
			/// <summary>
			/// Idle and combat wandering use separate lists of weighted animation states, and both
			/// start empty.
			/// </summary>
			public List<JsonPSIAnimalAnimationStateInfo> PSIAnimalAnimationInfosGoingAround = new List<JsonPSIAnimalAnimationStateInfo>();
			public List<JsonPSIAnimalAnimationStateInfo> PSIAnimalAnimationInfosGoingAroundCombat = new List<JsonPSIAnimalAnimationStateInfo>();
		}
		[Serializable]
		public class JsonPSICreatureStaticPositionInfo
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
			/// Jump and watch timings start at 5, 1.8 and 4. The navigation and default search
			/// ranges are integers starting at 8 and 6.
			/// </summary>
			public float TimeJump = 5f;
			public float TimeActiveJump = 1.8f;
			public float TimeJobWatch = 4f;
			public int RangeNavSearch = 8;
			public int RangeDefaultSearch = 6;
		}
		[Serializable]
		public class JsonPSICreatureAsItemInfo
		{
			public bool IsNotTransportableWeight;
			public bool IsButcherStatic;
		}
		[Serializable]
		public class JsonPSIAnimalAnimationStateInfo
		{
			public string AnimationStateName;
			public float Probability;
			public int Index;
			/// <summary>
			/// LanguageKeysDoing has no initializer, so a state made with new holds null here
			/// rather than an empty list.
			/// </summary>
			public List<string> LanguageKeysDoing;
		}
		[Serializable]
		public class JsonPSIAnimalLookInfo
		{
			public List<string> TexturesBloodEffects = new List<string>();
		}
		[Serializable]
		public class JsonPSILikeTemperature
		{
			/// <summary>
			/// Nothing here checks that MinTemperature does not exceed MaxTemperature.
			/// </summary>
			public float MinTemperature;
			public float MaxTemperature;
		}
		[Serializable]
		public class JsonPSITerrainGrass
		{
			/// <summary>
			/// Grass keeps its meshes and textures as two independent lists of keys.
			/// </summary>
			public string Material;
			public List<string> Meshes = new List<string>();
			public List<string> Textures = new List<string>();
		}
	}
	/// <summary>
	/// Wraps the technology list in one object, so a JSON object with a single array field can be
	/// read into it.
	/// </summary>
	[Serializable]
	private class JsonScienceFieldContrainer
	{
		public List<JsonTechnology> JsonTechnologies = new List<JsonTechnology>();
	}
	[Serializable]
	private class JsonTechnology
	{
		/// <summary>
		/// PanelId starts as the text default unless the data names another panel.
		/// </summary>
		public string PanelId = "default";
		public int ID;
		public string Key;
		public string Title;
		public string Description;
		public string SpriteValid;
		public string SpriteInvalid;
		public bool IsLockedByVersion;
		public bool IsLockedByDemo;
		public bool IsIgnore;
		public string SectionType;
		/// <summary>
		/// The tree position is an integer grid coordinate.
		/// </summary>
		public Vector2Int TechnologyTreePosition;
		/// <summary>
		/// Prerequisites are listed as integer values, and the list starts empty for a technology
		/// with none.
		/// </summary>
		public List<int> RequiredTechnologyFields = new List<int>();
		public List<JsonTechnologyPointInfo> TechnologyPointInfos = new List<JsonTechnologyPointInfo>();
		public List<JsonTechnologyLockInfo> TechnologyLockInfos = new List<JsonTechnologyLockInfo>();
		[Serializable]
		public class JsonTechnologyPointInfo
		{
			public int SciencePointType;
			/// <summary>
			/// A point requirement asks for at least 1 point unless the data says otherwise.
			/// </summary>
			public int MaxRequiredPoints = 1;
		}
		[Serializable]
		public class JsonTechnologyLockInfo
		{
			public int ItemID;
			/// <summary>
			/// A lock entry can carry two single item IDs, a key and a list of IDs at once.
			/// ItemLockType is a raw string.
			/// </summary>
			public int ItemID2;
		
			public string ItemKey;
			public string ItemLockType;
			public List<int> ItemIDs = new List<int>();
		}
	}
	[Serializable]
	private class JsonTechnologyPointContainer
	{
		public List<JsonTechnologyPoint> JsonTechnologyPoints = new List<JsonTechnologyPoint>();
	}
	[Serializable]
	private class JsonTechnologyPoint
	{
		/// <summary>
		/// Value and SkillValue are both floats, though ID is an int.
		/// </summary>
		public int ID;
		public string Title;
		public string SpriteValid;
		public string SpriteInvalid;
		public float Value;
		public float SkillValue;
	}
	[Serializable]
	private class JsonTechnologPanelContainer
	{
		public List<JsonTechnologyPanel> JsonTechnologyPanels = new List<JsonTechnologyPanel>();
	}
	[Serializable]
	private class JsonTechnologyPanel
	{
		public string Title;
		public List<JsonTechnologyPanelSection> TechnologyPanelSections = new List<JsonTechnologyPanelSection>();
		/// <summary>
		/// Panel ID is a string, the same type as JsonTechnology.PanelId. Dimension and section
		/// Dimension are integer pairs.
		/// </summary>
		public string ID;
		public Vector2Int Dimension;
	}
	[Serializable]
	private class JsonTechnologyPanelSection
	{
		public string Title;
		public Vector2Int Dimension;
		/// <summary>
		/// Section colors are stored as strings, not Color values.
		/// </summary>
		public string ColorEnabled;
		public string ColorDisabled;
	}
	/// <summary>
	/// One file section holds both the skill list and the attribute icon list.
	/// </summary>
	[Serializable]
	private class JsonNpcSkillInfoContainer
	{
		public List<JsonNpcSkillInfo> JsonNpcSkillInfos = new List<JsonNpcSkillInfo>();
		public List<JsonAttModIconInfo> JsonAttModIconInfos = new List<JsonAttModIconInfo>();
	}
	[Serializable]
	private class JsonNpcSkillInfo
	{
		public int ID;
		public string Title;
		public string Description;
		public string SpriteValid;
		public string SpriteInvalid;
		public List<JsonNpcAttributeInfo> NpcAttributeInfos = new List<JsonNpcAttributeInfo>();
		public List<JsonNpcSkillInfoAttribute> NpcSkillInfoAttributes = new List<JsonNpcSkillInfoAttribute>();
	}
	[Serializable]
	private class JsonAttModIconInfo
	{
		public string Key;
		public string Sprite;
	}
	/// <summary>
	/// This attribute shape is public and shared by skills, skill attributes and traits. Both
	/// AttrType, a string, and Type, an int, describe its kind.
	/// </summary>
	[Serializable]
	public class JsonNpcAttributeInfo
	{
		public int ID;
		public string AttrType;
		public int Type;
		public float Value;
	}
	[Serializable]
	private class JsonNpcSkillInfoAttribute
	{
		/// <summary>
		/// Attribute IDs are bytes, and RequiredNpcSkillInfos below uses the same byte type, so
		/// both lie between 0 and 255.
		/// </summary>
		public byte ID;
		public string Name;
		public string Description;
		public Vector2Int Position;
		public int RequiredPoints;
		public string SpriteValid;
		public string SpriteInvalid;
		public List<JsonNpcAttributeInfo> NpcAttributeInfos = new List<JsonNpcAttributeInfo>();
		public List<byte> RequiredNpcSkillInfos = new List<byte>();
	}
	/// <summary>
	/// Holds the traits plus two separate lists of conflict entries of the same type.
	/// </summary>
	[Serializable]
	public class JsonNpcTraitInfoContainer
	{
		public List<JsonNpcTraitInfo> JsonNpcTraitInfos = new List<JsonNpcTraitInfo>();
		public List<JsonNpcTraitConflictInfo> JsonNpcTraitConflictInfos = new List<JsonNpcTraitConflictInfo>();
		public List<JsonNpcTraitConflictInfo> JsonNpcTraitConflictInfosRS = new List<JsonNpcTraitConflictInfo>();
	}
	[Serializable]
	public partial class JsonNpcTraitInfo
	{
		/// <summary>
		/// Each trait bundles its identity, price, job and skill restrictions, attribute modifiers,
		/// and one nested info object per behaviour area.
		/// </summary>
		public bool IsLockedByDemo;

		public int ID;
		public int SortIndex;
		public string Key;
		public string TraitType;
		public string Title;
		public string Description;
		public string EffectPoints;
		public float Price;
		/// <summary>
		/// Both NewGameValue and SpawnValue start at 10.
		/// </summary>
		public int NewGameValue = 10;
		public int SpawnValue = 10;
		public bool IsValueInfluencedByAIMelee;
		public bool IsValueInfluencedByAIRange;
		/// <summary>
		/// Job sections and skills are listed by string name, while discarded moods are listed by
		/// integer ID.
		/// </summary>
		public List<string> DisabledJobSection = new List<string>();
		public List<string> DisabledSkills = new List<string>();
		public List<string> SupportJobSection = new List<string>();
		public List<int> DiscardedMoodIDs = new List<int>();
		public List<JsonNpcAttributeInfo> NpcAttributeInfos = new List<JsonNpcAttributeInfo>();
		/// <summary>
		/// Every nested trait info object is created by its initializer, so a new trait never
		/// starts with a null part.
		/// </summary>
		public JsonNpcTraitKillInfoX NpcTraitKillInfo = new JsonNpcTraitKillInfoX();
		public JsonNpcTraitWeaponInfoX NpcTraitWeaponInfo = new JsonNpcTraitWeaponInfoX();
		public JsonNpcTraitSuppliesInfoX NpcTraitSuppliesInfo = new JsonNpcTraitSuppliesInfoX();
		public JsonNpcTraitScienceInfoX NpcTraitScienceInfo = new JsonNpcTraitScienceInfoX();
		public JsonNpcTraitStatusInfoX NpcTraitStatusInfo = new JsonNpcTraitStatusInfoX();
		public JsonNpcTraitMoodInfoX NpcTraitMoodInfo = new JsonNpcTraitMoodInfoX();
		public JsonNpcTraitConstructionInfoX NpcTraitConstructionInfo = new JsonNpcTraitConstructionInfoX();
		public JsonNpcTraitFarmerInfoX NpcTraitFarmerInfo = new JsonNpcTraitFarmerInfoX();
		public JsonNpcTraitDayNightInfoX NpcTraitDayNightInfo = new JsonNpcTraitDayNightInfoX();
		public JsonNpcTraitRoomInfoX NpcTraitRoomInfo = new JsonNpcTraitRoomInfoX();
		public JsonNpcTraitTradeInfoX NpcTraitTradeInfo = new JsonNpcTraitTradeInfoX();
		public JsonNpcTraitCannibalInfoX NpcTraitCannibalInfo = new JsonNpcTraitCannibalInfoX();
		public JsonNpcTraitRelationShipInfoX NpcTraitRelationShipInfo = new JsonNpcTraitRelationShipInfoX();
		/// <summary>
		/// The kill info keeps three separate ID lists for killing an enemy colonist, an own
		/// colonist and an animal.
		/// </summary>
		[Serializable]
		public class JsonNpcTraitKillInfoX
		{
			public List<int> SMIDsWhenKillEnemyColonist = new List<int>();

			public List<int> SMIDsWhenKillOwnColonist = new List<int>();

			public List<int> SMIDsWhenKillAnimal = new List<int>();
		}
		[Serializable]
		public class JsonNpcTraitWeaponInfoX
		{
			/// <summary>
			/// Arming and unarming a weapon each have their own ID list.
			/// </summary>
			public List<int> SMIDsWhenArmWeapon = new List<int>();
			public List<int> SMIDsWhenUnarmWeapon = new List<int>();
		}
		[Serializable]
		public class JsonNpcTraitSuppliesInfoX
		{
			/// <summary>
			/// The three ranges and the multiplier all start at 0. The positive and negative ID
			/// lists start empty.
			/// </summary>
			public bool IsWantMedicalSupplies;
			public float ColonistMuliplier;
			public float RangeNegative;
			public float RangePositive;
			public float RangeDefault;
			public List<int> SMIDsPositive = new List<int>();
			public List<int> SMIDsNegative = new List<int>();
		}
	}
}
