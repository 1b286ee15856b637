/*
 * Turns deserialized Json* description objects into the runtime PSI* info objects for fuel rods,
 * buildings, space program modules, audio, terrain plants, rocks, trees, grass and creatures. Each
 * Convert overload builds a new target, copies plain values across, and turns string keys into
 * assets or types through ItemLoader loaders, LanguageManager, AudioManager or the various
 * GetTypeOfKey and GetTypeFromKey lookups. Nested sections go through another Convert overload,
 * chosen by C# overload resolution from the argument's static type, so one top-level call walks
 * the whole description tree depth first. Input lists are converted element by element in their
 * JSON order, and the converters themselves keep no state between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class ItemLoader {

    #region custom items

	public partial class JsonPSI
	{
		/// <summary>
		/// Copies the eight fuel rod values one to one with no range checks. j must not be null,
		/// since reading its first field would throw a NullReferenceException.
		/// </summary>
		public static PSIFuelRodInfo Convert(JsonPSI.JsonPSIFuelRodInfo j)
		{
			PSIFuelRodInfo psifuelRodInfo = new PSIFuelRodInfo();
			psifuelRodInfo.ItemIDDefault = j.ItemIDDefault;
			psifuelRodInfo.ItemIDAfter = j.ItemIDAfter;
			psifuelRodInfo.ConsumeTime = j.ConsumeTime;
			psifuelRodInfo.ChangeLimit = j.ChangeLimit;
			psifuelRodInfo.RefuelLimit = j.RefuelLimit;
			psifuelRodInfo.RefuelTime = j.RefuelTime;
			psifuelRodInfo.PowerUnits = j.PowerUnits;
			psifuelRodInfo.PowerUnitsDone = j.PowerUnitsDone;
			return psifuelRodInfo;
		}

		/// <summary>
		/// j is never read, so the result is a freshly constructed default
		/// PSIBuildComponentArtillery, even when j is null.
		/// </summary>
		public static PSIBuildComponentArtillery Convert(JsonPSI.JsonPSIBuildComponentArtillery j)
		{
			PSIBuildComponentArtillery psibuildComponentArtillery = new PSIBuildComponentArtillery();
			return psibuildComponentArtillery;
		}

		/// <summary>
		/// The four timing and accuracy values are copied unchanged. The shot sound then goes
		/// through the PSIAudioInfo overload, which has no null guard, so a null PSIAudioInfoShot
		/// throws instead of leaving the field empty.
		/// </summary>
		public static PSIWeaponArtilleryInfo Convert(JsonPSI.JsonPSIWeaponArtilleryInfo j)
		{
			PSIWeaponArtilleryInfo psiweaponArtilleryInfo = new PSIWeaponArtilleryInfo();
			psiweaponArtilleryInfo.AimingTime = j.AimingTime;
			psiweaponArtilleryInfo.ReloadingTime = j.ReloadingTime;
			psiweaponArtilleryInfo.ShootAccuracy = j.ShootAccuracy;
			psiweaponArtilleryInfo.ShootSpeed = j.ShootSpeed;
			psiweaponArtilleryInfo.PSIAudioInfoShot = JsonPSI.Convert(j.PSIAudioInfoShot);
			return psiweaponArtilleryInfo;
		}

		/// <summary>
		/// j is never read, so a default notice board info comes back even for a null argument.
		/// </summary>
		public static PSIBuildNoticeBoardInfo Convert(JsonPSI.JsonPSIBuildNoticeBoardInfo j)
		{
			PSIBuildNoticeBoardInfo psibuildNoticeBoardInfo = new PSIBuildNoticeBoardInfo();
			return psibuildNoticeBoardInfo;
		}

		/// <summary>
		/// The entertainment type string is resolved by
		/// BuildComponentEntertainment.GetEntertainmentTypeOfKey, and both job sprites are loaded
		/// by key with the same false flag used for sprites throughout this class.
		/// </summary>
		public static PSIBuildEntertainmentInfo Convert(JsonPSI.JsonPSIBuildEntertainmentInfo j)
		{
			PSIBuildEntertainmentInfo psibuildEntertainmentInfo = new PSIBuildEntertainmentInfo();
			psibuildEntertainmentInfo.EntertainmentType = BuildComponentEntertainment.GetEntertainmentTypeOfKey(j.EntertainmentType);
			psibuildEntertainmentInfo.EntertainmentValue = j.EntertainmentValue;
			psibuildEntertainmentInfo.SpriteJobValid = ItemLoader.LoadSprite(j.SpriteJobValid, false);
			psibuildEntertainmentInfo.SpriteJobInvalid = ItemLoader.LoadSprite(j.SpriteJobInvalid, false);
			// Card table slots go through the converter nested inside
			// JsonPSIBuildEntertainmentInfo rather than a JsonPSI one. They are appended in JSON
			// order, so slot n in the result is slot n in the JSON; a null PSICardTableSlots list
			// on j throws in the foreach.
			foreach (JsonPSI.JsonPSIBuildEntertainmentInfo.JsonPSICardTableSlot item in j.PSICardTableSlots)
			{
				psibuildEntertainmentInfo.PSICardTableSlots.Add(JsonPSI.JsonPSIBuildEntertainmentInfo.Convert(item));
			}
			return psibuildEntertainmentInfo;
		}

		/// <summary>
		/// j is never read, so a default picture info comes back even for a null argument.
		/// </summary>
		public static PSIBuildOnWallPictureInfo Convert(JsonPSI.JsonPSIBuildOnWallPictureInfo j)
		{
			PSIBuildOnWallPictureInfo psibuildOnWallPictureInfo = new PSIBuildOnWallPictureInfo();
			return psibuildOnWallPictureInfo;
		}

		/// <summary>
		/// j is never read, so a default gathering point info comes back even for a null argument.
		/// </summary>
		public static PSIBuildGatheringPointInfo Convert(JsonPSI.JsonPSIBuildGatheringPointInfo j)
		{
			PSIBuildGatheringPointInfo psibuildGatheringPointInfo = new PSIBuildGatheringPointInfo();
			return psibuildGatheringPointInfo;
		}

		/// <summary>
		/// Only PriceInfluence is carried over; the result holds nothing else that is set here.
		/// </summary>
		public static PSIBuildInteractionInfo Convert(JsonPSI.JsonPSIBuildInteractionInfo j) {
			PSIBuildInteractionInfo psiBuildInteractionInfo = new PSIBuildInteractionInfo();
			psiBuildInteractionInfo.PriceInfluence = j.PriceInfluence;
			return psiBuildInteractionInfo;
		}

		/// <summary>
		/// j is never read, so a default radio info comes back even for a null argument.
		/// </summary>
		public static PSIBuildRadioComponentInfo Convert(JsonPSI.JsonPSIBuildRadioComponentInfo j)
		{
			PSIBuildRadioComponentInfo psibuildRadioComponentInfo = new PSIBuildRadioComponentInfo();
			return psibuildRadioComponentInfo;
		}

		/// <summary>
		/// Each of the five sections goes through its own overload. The three build module sections
		/// share one converter, so thrusters, supply module and cockpit are read by identical
		/// rules.
		/// </summary>
		public static PSIBuildSpaceProgramInfo Convert(JsonPSI.JsonPSIBuildSpaceProgramInfo j)
		{
			PSIBuildSpaceProgramInfo psibuildSpaceProgramInfo = new PSIBuildSpaceProgramInfo();
			psibuildSpaceProgramInfo.PSIBuildSpaceProgramBuildModuleInfoThrusters = JsonPSI.Convert(j.PSIBuildSpaceProgramBuildModuleInfoThrusters);
			psibuildSpaceProgramInfo.PSIBuildSpaceProgramBuildModuleInfoSupplyModule = JsonPSI.Convert(j.PSIBuildSpaceProgramBuildModuleInfoSupplyModule);
			psibuildSpaceProgramInfo.PSIBuildSpaceProgramBuildModuleInfoCockpit = JsonPSI.Convert(j.PSIBuildSpaceProgramBuildModuleInfoCockpit);
			psibuildSpaceProgramInfo.PSIBuildSpaceProgramRefuelUpInfo = JsonPSI.Convert(j.PSIBuildSpaceProgramRefuelUpInfo);
			psibuildSpaceProgramInfo.PSIBuildSpaceProgramTestPrepareInfo = JsonPSI.Convert(j.PSIBuildSpaceProgramTestPrepareInfo);
			return psibuildSpaceProgramInfo;
		}

		public static PSIBuildSpaceProgramBuildModuleInfo Convert(JsonPSI.JsonPSIBuildSpaceProgramBuildModuleInfo j)
		{
			PSIBuildSpaceProgramBuildModuleInfo psibuildSpaceProgramBuildModuleInfo = new PSIBuildSpaceProgramBuildModuleInfo();
			// The JSON holds a language key, and LanguageManager.GetEntry replaces it with its
			// text at load time, so Title stores resolved text; body part titles further down stay
			// as keys instead.
			psibuildSpaceProgramBuildModuleInfo.Title = LanguageManager.GetEntry(j.Title);
			psibuildSpaceProgramBuildModuleInfo.SpriteItem = ItemLoader.LoadSprite(j.SpriteItem, false);
			psibuildSpaceProgramBuildModuleInfo.SpriteJobIconValid = ItemLoader.LoadSprite(j.SpriteJobIconValid, false);
			psibuildSpaceProgramBuildModuleInfo.SpriteJobIconInvalid = ItemLoader.LoadSprite(j.SpriteJobIconInvalid, false);
			psibuildSpaceProgramBuildModuleInfo.RelatedTechID = j.RelatedTechID;
			psibuildSpaceProgramBuildModuleInfo.RequiredItemUnits = j.RequiredItemUnits;
			psibuildSpaceProgramBuildModuleInfo.BuildSteps = j.BuildSteps;
			psibuildSpaceProgramBuildModuleInfo.BuildTimePerStep = j.BuildTimePerStep;
			psibuildSpaceProgramBuildModuleInfo.SkillPointsPerStep = j.SkillPointsPerStep;
			// Prefab stages are appended in JSON order, and each keeps its own RequiredBuildSteps,
			// so both the position and the step threshold of a stage come straight from the JSON.
			foreach (JsonPSI.JsonPSIBuildSpaceProgramBuildModulePrefabInfo j2 in j.PSIBuildSpaceProgramBuildModulePrefabInfos)
			{
				psibuildSpaceProgramBuildModuleInfo.PSIBuildSpaceProgramBuildModulePrefabInfos.Add(JsonPSI.Convert(j2));
			}
			return psibuildSpaceProgramBuildModuleInfo;
		}

		/// <summary>
		/// Loads the prefab through ItemLoader.LoadPrefab and keeps, beside it, the number of build
		/// steps it needs.
		/// </summary>
		public static PSIBuildSpaceProgramBuildModulePrefabInfo Convert(JsonPSI.JsonPSIBuildSpaceProgramBuildModulePrefabInfo j)
		{
			PSIBuildSpaceProgramBuildModulePrefabInfo psibuildSpaceProgramBuildModulePrefabInfo = new PSIBuildSpaceProgramBuildModulePrefabInfo();
			psibuildSpaceProgramBuildModulePrefabInfo.Prefab = ItemLoader.LoadPrefab(j.Prefab);
			psibuildSpaceProgramBuildModulePrefabInfo.RequiredBuildSteps = j.RequiredBuildSteps;
			return psibuildSpaceProgramBuildModulePrefabInfo;
		}

		/// <summary>
		/// The thruster and supply halves are set in matching pairs: a valid job icon, an invalid
		/// job icon and a required unit count for each.
		/// </summary>
		public static PSIBuildSpaceProgramRefuelInfo Convert(JsonPSI.JsonPSIBuildSpaceProgramRefuelInfo j)
		{
			PSIBuildSpaceProgramRefuelInfo psibuildSpaceProgramRefuelInfo = new PSIBuildSpaceProgramRefuelInfo();
			psibuildSpaceProgramRefuelInfo.SpriteJobIconValidThrusters = ItemLoader.LoadSprite(j.SpriteJobIconValidThrusters, false);
			psibuildSpaceProgramRefuelInfo.SpriteJobIconInvalidThrusters = ItemLoader.LoadSprite(j.SpriteJobIconInvalidThrusters, false);
			psibuildSpaceProgramRefuelInfo.RequiredItemUnitsThrusters = j.RequiredItemUnitsThrusters;
			psibuildSpaceProgramRefuelInfo.SpriteJobIconValidSupplies = ItemLoader.LoadSprite(j.SpriteJobIconValidSupplies, false);
			psibuildSpaceProgramRefuelInfo.SpriteJobIconInvalidSupplies = ItemLoader.LoadSprite(j.SpriteJobIconInvalidSupplies, false);
			psibuildSpaceProgramRefuelInfo.RequiredItemUnitsSupplies = j.RequiredItemUnitsSupplies;
			return psibuildSpaceProgramRefuelInfo;
		}

		/// <summary>
		/// Both related IDs are copied unchanged; nothing here checks that they refer to an
		/// existing tech or build component.
		/// </summary>
		public static PSIBuildSpaceProgramTestPrepareInfo Convert(JsonPSI.JsonPSIBuildSpaceProgramTestPrepareInfo j)
		{
			PSIBuildSpaceProgramTestPrepareInfo psibuildSpaceProgramTestPrepareInfo = new PSIBuildSpaceProgramTestPrepareInfo();
			psibuildSpaceProgramTestPrepareInfo.RelatedTechID = j.RelatedTechID;
			psibuildSpaceProgramTestPrepareInfo.RelatedBuildComponentID = j.RelatedBuildComponentID;
			return psibuildSpaceProgramTestPrepareInfo;
		}

		/// <summary>
		/// Healing and comfort values are copied; each bed type goes through the converter nested
		/// in JsonPSIBuildBedInfo and is appended in JSON order.
		/// </summary>
		public static PSIBuildBedInfo Convert(JsonPSI.JsonPSIBuildBedInfo j)
		{
			PSIBuildBedInfo psibuildBedInfo = new PSIBuildBedInfo();
			psibuildBedInfo.HealingFactor = j.HealingFactor;
			psibuildBedInfo.ComfortLevel = j.ComfortLevel;
			foreach (JsonPSI.JsonPSIBuildBedInfo.JsonPSIBedTypeInfo j2 in j.PSIBedTypeInfos)
			{
				psibuildBedInfo.PSIBedTypeInfos.Add(JsonPSI.JsonPSIBuildBedInfo.Convert(j2));
			}
			return psibuildBedInfo;
		}

		public static PSIAudioInfo Convert(JsonPSI.JsonPSIAudioInfo j)
		{
			PSIAudioInfo psiaudioInfo = new PSIAudioInfo();
			psiaudioInfo.Volume = j.Volume;
			psiaudioInfo.Range = j.Range;
			psiaudioInfo.IsReactingToSpeed = j.IsReactingToSpeed;
			psiaudioInfo.IsGlobal = j.IsGlobal;
			psiaudioInfo.IsLoop = j.IsLoop;
			// The mixer group key string is mapped to its type by AudioManager.GetAMGTypeOfKey.
			psiaudioInfo.AMG = AudioManager.GetAMGTypeOfKey(j.AMG);
			// One clip is looked up per key, in order, so the result list length always equals
			// AudioClips.Count; keys a, b, a give three entries, the first and third from the same
			// key.
			foreach (string key in j.AudioClips)
			{
				psiaudioInfo.TAudioClips.Add(AudioManager.GetTAudioClipByKey(key));
			}
			return psiaudioInfo;
		}

		/// <summary>
		/// j is never read, so a default door info comes back even for a null argument.
		/// </summary>
		public static PSIBuildDoorInfo Convert(JsonPSI.JsonPSIBuildDoorInfo j)
		{
			PSIBuildDoorInfo psibuildDoorInfo = new PSIBuildDoorInfo();
			return psibuildDoorInfo;
		}

		/// <summary>
		/// j is never read, so a default window info comes back even for a null argument.
		/// </summary>
		public static PSIBuildWindowInfo Convert(JsonPSI.JsonPSIBuildWindowInfo j)
		{
			PSIBuildWindowInfo psibuildWindowInfo = new PSIBuildWindowInfo();
			return psibuildWindowInfo;
		}

		/// <summary>
		/// Only the science type ID is carried over.
		/// </summary>
		public static PSIBuildScienceInfo Convert(JsonPSI.JsonPSIBuildScienceInfo j)
		{
			PSIBuildScienceInfo psibuildScienceInfo = new PSIBuildScienceInfo();
			psibuildScienceInfo.ScienceTypeID = j.ScienceTypeID;
			return psibuildScienceInfo;
		}

		public static PSIBuildCraftInfo Convert(JsonPSI.JsonPSIBuildCraftInfo j)
		{
			PSIBuildCraftInfo psibuildCraftInfo = new PSIBuildCraftInfo();
			// The spoiling flag and both ID collections are assigned straight across; no
			// per-element conversion or lookup happens for the craft and dismantle IDs.
			psibuildCraftInfo.IsOnlySpoilingCreatureAllowed = j.IsOnlySpoilingCreatureAllowed;
			psibuildCraftInfo.ItemIdsToCraft = j.ItemIdsToCraft;
			psibuildCraftInfo.ItemIdsToDismantle = j.ItemIdsToDismantle;
			return psibuildCraftInfo;
		}

		public static PSIBuildResourceBurnInfo Convert(JsonPSI.JsonPSIBuildResourceBurnInfo j)
		{
			PSIBuildResourceBurnInfo psibuildResourceBurnInfo = new PSIBuildResourceBurnInfo();
			// Only the burn level is carried over.
			psibuildResourceBurnInfo.Level = j.Level;
			return psibuildResourceBurnInfo;
		}

		public static PSIBuildComponentFence Convert(JsonPSI.JsonPSIBuildComponentFence j)
		{
			PSIBuildComponentFence psibuildComponentFence = new PSIBuildComponentFence();
			// The three mesh keys stay strings here and are not loaded, unlike terrain meshes,
			// which go through ItemLoader.LoadMesh; IsUsingMesh2 and the per-chunk fence limit are
			// copied as given.
			psibuildComponentFence.IsUsingMesh2 = j.IsUsingMesh2;
			psibuildComponentFence.MeshKey = j.MeshKey;
			psibuildComponentFence.MeshKey2 = j.MeshKey2;
			psibuildComponentFence.MeshKeyBM = j.MeshKeyBM;
			psibuildComponentFence.MaxFencesPerChunk = j.MaxFencesPerChunk;
			return psibuildComponentFence;
		}

		public static PSIBuildModules Convert(JsonPSI.JsonPSIBuildModules j)
		{
			PSIBuildModules psibuildModules = new PSIBuildModules();
			// Fuel infos and, after them, produce infos are converted one by one in JSON order; a
			// null list on j throws in its foreach.
			foreach (JsonPSI.JsonPSIBuildFuelInfo j2 in j.JsonPSIBuildFuelInfos)
			{
				psibuildModules.PSIBuildFuelInfos.Add(JsonPSI.Convert(j2));
			}
			foreach (JsonPSI.JsonPSIProduceInfo j3 in j.JsonPSIProduceInfos)
			{
				psibuildModules.PSIProduceInfos.Add(JsonPSI.Convert(j3));
			}
			// These three overloads return null for null input, so a building whose JSON has no
			// generator, battery or consumer section ends up with that field null instead of
			// failing the load.
			psibuildModules.PSIMBuildPowerGeneratorInfo = JsonPSI.Convert(j.JsonPSIMBuildPowerGeneratorInfo);
			psibuildModules.PSIMBuildPowerBatteryInfo = JsonPSI.Convert(j.JsonPSIMBuildPowerBatteryInfo);
			psibuildModules.PSIMBuildPowerConsumerInfo = JsonPSI.Convert(j.JsonPSIMBuildPowerConsumerInfo);
			// The four behaviour flags are copied unchanged.
			psibuildModules.IsOverLoadBlocked = j.IsOverLoadBlocked;
			psibuildModules.IsSwitchStatePossible = j.IsSwitchStatePossible;
			psibuildModules.IsCreateUIIconPanel = j.IsCreateUIIconPanel;
			psibuildModules.IsForbidAllowed = j.IsForbidAllowed;
			return psibuildModules;
		}

		public static PSIBuildFuelInfo Convert(JsonPSI.JsonPSIBuildFuelInfo j)
		{
			// Only the exact value -1 is rejected, and with a plain Exception that aborts the
			// conversion; 0 or -2 pass through unchanged, and a RefillCountInit of 3 stays 3.
			if (j.RefillCountInit == -1)
			{
				throw new Exception("PSIBuildFuelInfo: -1 NOT ALLOWED");
			}
			// The type key is resolved by BCMFuelController.GetTypeFromKey; the item ID, capacity
			// and consume time are copied as given.
			return new PSIBuildFuelInfo
			{
				ItemID = j.ItemID,
				MaxCount = j.MaxCount,
				FullConsumeTime = j.FullConsumeTime,
				RefillCountInit = j.RefillCountInit,
				Type = BCMFuelController.GetTypeFromKey(j.Type)
			};
		}

		public static PSIProduceInfo Convert(JsonPSI.JsonPSIProduceInfo j)
		{
			// No null guard and no checks: the type key is resolved by
			// BCMProduceController.GetTypeOfKey and ThresholdTriggerLootFactor is copied as given.
			return new PSIProduceInfo
			{
				ItemID = j.ItemID,
				MaxCount = j.MaxCount,
				ProduceTime = j.ProduceTime,
				LootTime = j.LootTime,
				Type = BCMProduceController.GetTypeOfKey(j.Type),
				ThresholdTriggerLootFactor = j.ThresholdTriggerLootFactor
			};
		}

		public static PSIMBuildPowerGeneratorInfo Convert(JsonPSI.JsonPSIMBuildPowerGeneratorInfo j)
		{
			// Null in gives null out, which is what lets PSIBuildModules leave the generator slot
			// empty.
			if (j == null)
			{
				return null;
			}
			return new PSIMBuildPowerGeneratorInfo
			{
				Type = BCMPowerGeneratorController.GetTypeFromKey(j.Type),
				ProducingUnits = j.ProducingUnits,
				IsPowerOnOffBlocked = j.IsPowerOnOffBlocked
			};
		}

		public static PSIMBuildPowerBatteryInfo Convert(JsonPSI.JsonPSIMBuildPowerBatteryInfo j)
		{
			// Null in gives null out, so the battery slot of PSIBuildModules can stay empty.
			if (j == null)
			{
				return null;
			}
			return new PSIMBuildPowerBatteryInfo
			{
				MaxUnits = j.MaxUnits
			};
		}

		public static PSIMBuildPowerConsumerInfo Convert(JsonPSI.JsonPSIMBuildPowerConsumerInfo j)
		{
			// Null in gives null out, so the consumer slot of PSIBuildModules can stay empty.
			if (j == null)
			{
				return null;
			}
			return new PSIMBuildPowerConsumerInfo
			{
				RequiredUnits = j.RequiredUnits,
				IsPowerOnOffBlocked = j.IsPowerOnOffBlocked
			};
		}

		public static PSIMBuildJobPreferInfo Convert(JsonPSI.JsonPSIMBuildJobPreferInfo j)
		{
			// Both job preference values are copied; j must not be null here.
			return new PSIMBuildJobPreferInfo
			{
				JobPreferCooking = j.JobPreferCooking,
				JobPreferCrafting = j.JobPreferCrafting
			};
		}

		public static PSITerrainPlant Convert(JsonPSI.JsonPSITerrainPlant j)
		{
			// A null plant section yields null, and no lists or assets are touched in that case.
			if (j == null)
			{
				return null;
			}
			// Timings, skill values and flags are copied; spawn units go through
			// ConvertPSIItemUnitsList and the material is loaded by key.
			PSITerrainPlant psiterrainPlant = new PSITerrainPlant
			{
				IsSeedable = j.IsSeedable,
				TimePrepare = j.TimePrepare,
				TimeGrow = j.TimeGrow,
				TimeHarvest = j.TimeHarvest,
				TimeFertilized = j.TimeFertilized,
				SkillValuePrepare = j.SkillValuePrepare,
				SkillValueHarvest = j.SkillValueHarvest,
				PreparedMeshIndex = j.PreparedMeshIndex,
				IsRandomRotation = j.IsRandomRotation,
				IsFreeGrowing = j.IsFreeGrowing,
				IsBurned = j.IsBurned,
				ItemUnitsSpawn = JsonPSI.ConvertPSIItemUnitsList(j.PSIItemUnits),
				MatPlant = ItemLoader.LoadMaterial(j.Material, false),
				MeshMultiplier = j.MeshMultiplier
			};
			// Meshes are appended in JSON order, so each keeps its JSON index in
			// PSITerrainPlantMeshes; a null entry stays a null element, since the mesh overload
			// returns null for null.
			for (int i = 0; i < j.JsonPSITerrainPlantMeshes.Count; i++)
			{
				psiterrainPlant.PSITerrainPlantMeshes.Add(JsonPSI.Convert(j.JsonPSITerrainPlantMeshes[i]));
			}
			// Plant objects are appended the same way, each object's grow stages being converted
			// by its own overload.
			for (int j2 = 0; j2 < j.JsonPSITerrainPlantObjects.Count; j2++)
			{
				psiterrainPlant.PSITerrainPlantObjects.Add(JsonPSI.Convert(j.JsonPSITerrainPlantObjects[j2]));
			}
			return psiterrainPlant;
		}

		public static PSITerrainPlantObject Convert(JsonPSI.JsonPSITerrainPlantObject j)
		{
			if (j == null)
			{
				return null;
			}
			PSITerrainPlantObject psiterrainPlantObject = new PSITerrainPlantObject();
			// Grow stages keep their JSON order; a null stage becomes a null element rather than
			// being skipped.
			for (int i = 0; i < j.JsonPSITerrainPlantObjectGrowStages.Count; i++)
			{
				psiterrainPlantObject.PSITerrainPlantObjectGrowStages.Add(JsonPSI.Convert(j.JsonPSITerrainPlantObjectGrowStages[i]));
			}
			return psiterrainPlantObject;
		}

		public static PSITerrainPlantObjectGrowStage Convert(JsonPSI.JsonPSITerrainPlantObjectObjectGrowStage j)
		{
			if (j == null)
			{
				return null;
			}
			// A grow stage keeps only its mesh index.
			return new PSITerrainPlantObjectGrowStage
			{
				MeshIndex = j.MeshIndex
			};
		}

		public static PSITerrainPlantMeshes Convert(JsonPSI.JsonPSITerrainPlantMeshes j)
		{
			if (j == null)
			{
				return null;
			}
			// Loads the single mesh by key through ItemLoader.LoadMesh.
			PSITerrainPlantMeshes result = new PSITerrainPlantMeshes
			{
				Mesh = ItemLoader.LoadMesh(j.Mesh)
			};
			return result;
		}

		public static PSITerrainRock Convert(JsonPSI.JsonPSITerrainRock j)
		{
			if (j == null)
			{
				return null;
			}
			// Rock meshes go through ConvertMeshStrings, so an empty Meshes list gives an empty
			// list, while mine time and skill value are copied as given.
			return new PSITerrainRock
			{
				Meshes = JsonPSI.ConvertMeshStrings(j.Meshes),
				MatRock = ItemLoader.LoadMaterial(j.MatRock, false),
				ItemUnitsSpawn = JsonPSI.ConvertPSIItemUnitsList(j.PSIItemUnits),
				MineTime = j.MineTime,
				SkillValueMine = j.SkillValueMine
			};
		}

		public static PSITerrainTree Convert(JsonPSI.JsonPSITerrainTree j)
		{
			if (j == null)
			{
				return null;
			}
			// The tree type string is resolved by TerrainTree.GetTreeTypeOfKey and the material is
			// loaded by key before the mesh and object lists are filled.
			PSITerrainTree psiterrainTree = new PSITerrainTree
			{
				Type = TerrainTree.GetTreeTypeOfKey(j.Type),
				MatTree = ItemLoader.LoadMaterial(j.Material, false)
			};
			// Tree meshes, then tree objects, are appended in JSON order; null entries stay as
			// null elements.
			for (int i = 0; i < j.JsonPSITerrainTreeMeshes.Count; i++)
			{
				psiterrainTree.PSITerrainTreeMeshes.Add(JsonPSI.Convert(j.JsonPSITerrainTreeMeshes[i]));
			}
			for (int j2 = 0; j2 < j.JsonPSITerrainTreeObjects.Count; j2++)
			{
				psiterrainTree.PSITerrainTreeObjects.Add(JsonPSI.Convert(j.JsonPSITerrainTreeObjects[j2]));
			}
			return psiterrainTree;
		}

		public static PSITerrainTreeObject Convert(JsonPSI.JsonPSITerrainTreeObject j)
		{
			if (j == null)
			{
				return null;
			}
			// GrowTime is set first, then each grow stage is converted and appended in order.
			PSITerrainTreeObject psiterrainTreeObject = new PSITerrainTreeObject
			{
				GrowTime = j.GrowTime
			};
			for (int i = 0; i < j.JsonPSITerrainTreeObjectObjectGrowStages.Count; i++)
			{
				psiterrainTreeObject.PSITerrainTreeObjectObjectGrowStages.Add(JsonPSI.Convert(j.JsonPSITerrainTreeObjectObjectGrowStages[i]));
			}
			return psiterrainTreeObject;
		}

		public static PSITerrainTreeObjectObjectGrowStage Convert(JsonPSI.JsonPSITerrainTreeObjectObjectGrowStage j)
		{
			if (j == null)
			{
				return null;
			}
			// Spawn units, cut time, skill value and aim position live on each grow stage, so
			// these values can differ from one stage of the same tree to the next.
			return new PSITerrainTreeObjectObjectGrowStage
			{
				MeshIndex = j.MeshIndex,
				ItemUnitsSpawn = JsonPSI.ConvertPSIItemUnitsList(j.PSIItemUnits),
				CutTime = j.CutTime,
				SkillValueCut = j.SkillValueCut,
				AimPosition = j.AimPosition
			};
		}

		public static PSITerrainTreeMeshes Convert(JsonPSI.JsonPSITerrainTreeMeshes j)
		{
			if (j == null)
			{
				return null;
			}
			// Four meshes are loaded by key; MeshUV2s starts as a new empty Mesh, so each
			// converted mesh set owns its own instance rather than sharing one.
			PSITerrainTreeMeshes psiterrainTreeMeshes = new PSITerrainTreeMeshes
			{
				Mesh = ItemLoader.LoadMesh(j.Mesh),
				MeshCTrunk = ItemLoader.LoadMesh(j.MeshCTrunk),
				MeshCLeafs = ItemLoader.LoadMesh(j.MeshCLeafs),
				MeshTrunkCut = ItemLoader.LoadMesh(j.MeshTrunkCut),
				MeshUV2s = new Mesh()
			};
			// This must run after the initializer, because it reads the Mesh just loaded and
			// passes it together with the empty MeshUV2s to TerrainMeshCreator.
			TerrainMeshCreator.ReCreateTerrainTreeMeshUV2(psiterrainTreeMeshes.Mesh, psiterrainTreeMeshes.MeshUV2s);
			return psiterrainTreeMeshes;
		}

		public static PSICreatureGenralInfo Convert(JsonPSI.JsonPSICreatureGenralInfo j)
		{
			// Only the creature prefab is loaded; j must not be null.
			return new PSICreatureGenralInfo
			{
				PrefabCreature = ItemLoader.LoadPrefab(j.PrefabCreature)
			};
		}

		public static PSICreatureSpawnInfo Convert(JsonPSI.JsonPSICreatureSpawnInfo j)
		{
			// Both gender probabilities are copied without normalising, so values of 0.6 and 0.6
			// stay 0.6 and 0.6; age span entries are then appended in order.
			PSICreatureSpawnInfo psicreatureSpawnInfo = new PSICreatureSpawnInfo
			{
				ProbabilityGenderMale = j.ProbabilityGenderMale,
				ProbabilityGenderFemale = j.ProbabilityGenderFemale
			};
			foreach (JsonPSI.JsonPSICreatureAgeSpanProbability j2 in j.PSICreatureAgeSpanProbabilitys)
			{
				psicreatureSpawnInfo.PSICreatureAgeSpanProbabilitys.Add(JsonPSI.Convert(j2));
			}
			return psicreatureSpawnInfo;
		}

		public static PSICreatureAgeSpanProbability Convert(JsonPSI.JsonPSICreatureAgeSpanProbability j)
		{
			// Probability and age span are copied as a pair.
			return new PSICreatureAgeSpanProbability
			{
				Probability = j.Probability,
				AgeSpan = j.AgeSpan
			};
		}

		public static PSICreatureGroupInfo Convert(JsonPSI.JsonPSICreatureGroupInfo j)
		{
			// The JSON field SpawnValue feeds ProbabilitySpawn; the names differ, but the value
			// passes through unchanged.
			return new PSICreatureGroupInfo
			{
				EquipmentPointsSpawn = j.EquipmentPointsSpawn,
				ProbabilitySpawn = j.SpawnValue
			};
		}

		public static PSICreatureLookInfo Convert(JsonPSI.JsonPSICreatureLookInfo j)
		{
			// Loads five info menu sprites, eight materials and eight textures by key, each with
			// the false flag; the sprites have no blink or decompose variant, while materials and
			// textures do.
			return new PSICreatureLookInfo
			{
				SpriteInfoMenuNormal = ItemLoader.LoadSprite(j.SpriteInfoMenuNormal, false),
				SpriteInfoMenuAngry = ItemLoader.LoadSprite(j.SpriteInfoMenuAngry, false),
				SpriteInfoMenuSleep = ItemLoader.LoadSprite(j.SpriteInfoMenuSleep, false),
				SpriteInfoMenuDead = ItemLoader.LoadSprite(j.SpriteInfoMenuDead, false),
				SpriteInfoMenuHurt = ItemLoader.LoadSprite(j.SpriteInfoMenuHurt, false),
				MatNormal = ItemLoader.LoadMaterial(j.MaterialNormal, false),
				MatNormalBlink = ItemLoader.LoadMaterial(j.MaterialNormalBlink, false),
				MatAngry = ItemLoader.LoadMaterial(j.MaterialAngry, false),
				MatAngryBlink = ItemLoader.LoadMaterial(j.MaterialAngryBlink, false),
				MatSleep = ItemLoader.LoadMaterial(j.MaterialSleep, false),
				MatDead = ItemLoader.LoadMaterial(j.MaterialDead, false),
				MatHurt = ItemLoader.LoadMaterial(j.MaterialHurt, false),
				MatDecompose = ItemLoader.LoadMaterial(j.MatDecompose, false),
				TextureNormal = ItemLoader.LoadTexture2D(j.TextureNormal, false),
				TextureNormalBlink = ItemLoader.LoadTexture2D(j.TextureNormalBlink, false),
				TextureAngry = ItemLoader.LoadTexture2D(j.TextureAngry, false),
				TextureAngryBlink = ItemLoader.LoadTexture2D(j.TextureAngryBlink, false),
				TextureSleep = ItemLoader.LoadTexture2D(j.TextureSleep, false),
				TextureDead = ItemLoader.LoadTexture2D(j.TextureDead, false),
				TextureDecompose = ItemLoader.LoadTexture2D(j.TextureDecompose, false),
				TextureHurt = ItemLoader.LoadTexture2D(j.TextureHurt, false)
			};
		}

		public static PSICreatureLockInfo Convert(JsonPSI.JsonPSICreatureLockInfo j)
		{
			// The locked item IDs are assigned as given.
			return new PSICreatureLockInfo
			{
				ItemIDsLocked = j.ItemIDsLocked
			};
		}

		public static PSICreatureMoveInfo Convert(JsonPSI.JsonPSICreatureMoveInfo j)
		{
			// Only the move speed is carried over.
			return new PSICreatureMoveInfo
			{
				MoveSpeed = j.MoveSpeed
			};
		}

		public static PSICreatureStatusInfo Convert(JsonPSI.JsonPSICreatureStatusInfo j)
		{
			// All plain values, including the Schedules and SEsImmune collections, are assigned as
			// given before the body parts are converted.
			PSICreatureStatusInfo psicreatureStatusInfo = new PSICreatureStatusInfo
			{
				MaxAge = j.MaxAge,
				PositionHealthPanel = j.PositionHealthPanel,
				MaxHealth = j.MaxHealth,
				MedicateTime = j.MedicateTime,
				BuryTime = j.BuryTime,
				SkillValueKill = j.SkillValueKill,
				SkillValueMeleeHitMultiplier = j.SkillValueMeleeHitMultiplier,
				SkillValueRangeHitMultiplier = j.SkillValueRangeHitMultiplier,
				Schedules = j.Schedules,
				RadiationResistance = j.RadiationResistance,
				RadiationHealingTimeMultiplier = j.RadiationHealingTimeMultiplier,
				ImmobilizedHurtFactor = j.ImmobilizedHurtFactor,
				SEsImmune = j.SEsImmune,
				MaterialWhenBodyBlock = j.MaterialWhenBodyBlock
			};
			// The source list is PJsonPSICreatureBodyPartInfos, with the leading P, and parts are
			// appended in its order.
			for (int i = 0; i < j.PJsonPSICreatureBodyPartInfos.Count; i++)
			{
				psicreatureStatusInfo.PSICreatureBodyPartInfos.Add(JsonPSI.Convert(j.PJsonPSICreatureBodyPartInfos[i]));
			}
			return psicreatureStatusInfo;
		}

		public static PSITerrainPlantStatusInfo Convert(JsonPSI.JsonPSITerrainPlantStatusInfo j)
		{
			// Maximum health and recover time are copied unchanged.
			return new PSITerrainPlantStatusInfo
			{
				MaxHealth = j.MaxHealth,
				RecoverTime = j.RecoverTime
			};
		}

		public static PSICreatureBodyPartInfo Convert(JsonPSI.JsonPSICreatureBodyPartInfo j)
		{
			// Title is stored as TitleKey without going through LanguageManager, so this field
			// holds a language key rather than text.
			return new PSICreatureBodyPartInfo
			{
				TitleKey = j.Title,
				Probability = j.Probability,
				DamageMultiplier = j.DamageMultiplier,
				BleedingSpeedMultiplier = j.BleedingSpeedMultiplier,
				BleedingTimeMultiplier = j.BleedingTimeMultiplier,
				RevoverTimeMultiplier = j.RevoverTimeMultiplier,
				IsCritial = j.IsCritial,
				CriticalDifficultyMultiplier = j.CriticalDifficultyMultiplier,
				IsBCReactMelee = j.IsBCReactMelee
			};
		}

		public static PSICreatureCombatInfo Convert(JsonPSI.JsonPSICreatureCombatInfo j)
		{
			// Eight nested sections are converted by their own overloads; the AI hit overload has
			// no null guard, so JsonPSICreatureAIHitInfo must be present. The range flags and both
			// view ranges are copied.
			return new PSICreatureCombatInfo
			{
				PSICreatureAIHitInfo = JsonPSI.Convert(j.JsonPSICreatureAIHitInfo),
				PSICombatInfoDefence = JsonPSI.Convert(j.JsonPSICombatInfoDefence),
				PSICombatInfoMelee = JsonPSI.Convert(j.JsonPSICombatInfoMelee),
				PSICombatInfoRange = JsonPSI.Convert(j.JsonPSICombatInfoRange),
				PSIWeaponGunInfo = JsonPSI.Convert(j.JsonPSIWeaponGunInfo),
				PSIRocket = JsonPSI.Convert(j.JsonPSIRocket),
				PSIWeaponRPGInfo = JsonPSI.Convert(j.JsonPSIWeaponRPGInfo),
				PSIExplosion = JsonPSI.Convert(j.JsonPSIExplosion),
				IsRangeAttackValid = j.IsRangeAttackValid,
				IsRangeRocketAttackValid = j.IsRangeRocketAttackValid,
				IsMeleeCombatStatic = j.IsMeleeCombatStatic,
				ViewRangeDefault = j.ViewRangeDefault,
				ViewRangeSleep = j.ViewRangeSleep
			};
		}

		public static PSICreatureAIHitInfo Convert(JsonPSI.JsonPSICreatureAIHitInfo j)
		{
			// Both attack-back chances are copied; j must not be null.
			return new PSICreatureAIHitInfo
			{
				ChanceHCDefaultAttackBackSingle = j.ChanceHCDefaultAttackBackSingle,
				ChanceHCDefaultAttackBackGroup = j.ChanceHCDefaultAttackBackGroup
			};
		}

		public static PSIAnimalFoodInfo Convert(JsonPSI.JsonPSIAnimalFoodInfo j)
		{
			// Ground consume time and value are copied unchanged.
			PSIAnimalFoodInfo psianimalFoodInfo = new PSIAnimalFoodInfo
			{
				ConsumeTimeGround = j.ConsumeTimeGround,
				ConsumeValueGround = j.ConsumeValueGround
			};
			return psianimalFoodInfo;
		}

		public static PSIAnimalAnimationInfo Convert(JsonPSI.JsonPSIAnimalAnimationInfo j)
		{
			// Animation indices and the underground offset are copied; the two going-around lists
			// are then filled by the animation state overload.
			PSIAnimalAnimationInfo psianimalAnimationInfo = new PSIAnimalAnimationInfo
			{
				IsUseItemLayerIndices = j.IsUseItemLayerIndices,
				IndexSleep = j.IndexSleep,
				IndexWounded = j.IndexWounded,
				IndexDead = j.IndexDead,
				IndexHatch = j.IndexHatch,
				IndexFromUnderGround = j.IndexFromUnderGround,
				IndexToUnderGround = j.IndexToUnderGround,
				FromUnderGroundStartOffSet = j.FromUnderGroundStartOffSet
			};
			// Normal and combat going-around states are converted separately and keep their JSON
			// order in their own lists.
			for (int i = 0; i < j.PSIAnimalAnimationInfosGoingAround.Count; i++)
			{
				psianimalAnimationInfo.PSIAnimalAnimationInfosGoingAround.Add(JsonPSI.Convert(j.PSIAnimalAnimationInfosGoingAround[i]));
			}
			for (int j2 = 0; j2 < j.PSIAnimalAnimationInfosGoingAroundCombat.Count; j2++)
			{
				psianimalAnimationInfo.PSIAnimalAnimationInfosGoingAroundCombat.Add(JsonPSI.Convert(j.PSIAnimalAnimationInfosGoingAroundCombat[j2]));
			}
			return psianimalAnimationInfo;
		}

		public static PSICreatureStaticPositionInfo Convert(JsonPSI.JsonPSICreatureStaticPositionInfo j)
		{
			PSICreatureStaticPositionInfo psicreatureStaticPositionInfo = new PSICreatureStaticPositionInfo();
			// All fourteen values are copied unchanged; the two audio keys stay strings and are
			// not resolved to clips here.
			psicreatureStaticPositionInfo.IsStatic = j.IsStatic;
			psicreatureStaticPositionInfo.IsSpawnDespawn = j.IsSpawnDespawn;
			psicreatureStaticPositionInfo.IsRemoveTerrainGrass = j.IsRemoveTerrainGrass;
			psicreatureStaticPositionInfo.IsCanBreakThroughConstructions = j.IsCanBreakThroughConstructions;
			psicreatureStaticPositionInfo.IsCanMakeJump = j.IsCanMakeJump;
			psicreatureStaticPositionInfo.JumpProbabilityNormal = j.JumpProbabilityNormal;
			psicreatureStaticPositionInfo.JumpProbabilityCombat = j.JumpProbabilityCombat;
			psicreatureStaticPositionInfo.TimeJump = j.TimeJump;
			psicreatureStaticPositionInfo.TimeActiveJump = j.TimeActiveJump;
			psicreatureStaticPositionInfo.TimeJobWatch = j.TimeJobWatch;
			psicreatureStaticPositionInfo.RangeNavSearch = j.RangeNavSearch;
			psicreatureStaticPositionInfo.RangeDefaultSearch = j.RangeDefaultSearch;
			psicreatureStaticPositionInfo.AudioKeyFromUnderGround = j.AudioKeyFromUnderGround;
			psicreatureStaticPositionInfo.AudioKeyToUnderGround = j.AudioKeyToUnderGround;
			return psicreatureStaticPositionInfo;
		}

		public static PSICreatureAsItemInfo Convert(JsonPSI.JsonPSICreatureAsItemInfo j)
		{
			PSICreatureAsItemInfo psicreatureAsItemInfo = new PSICreatureAsItemInfo();
			// Only the two flags are carried over.
			psicreatureAsItemInfo.IsNotTransportableWeight = j.IsNotTransportableWeight;
			psicreatureAsItemInfo.IsButcherStatic = j.IsButcherStatic;
			return psicreatureAsItemInfo;
		}

		public static PSIAnimalAnimationStateInfo Convert(JsonPSI.JsonPSIAnimalAnimationStateInfo j)
		{
			// LanguageKeysDoing is kept as keys; nothing here looks them up in LanguageManager.
			return new PSIAnimalAnimationStateInfo
			{
				AnimationStateName = j.AnimationStateName,
				Probability = j.Probability,
				Index = j.Index,
				LanguageKeysDoing = j.LanguageKeysDoing
			};
		}

		public static PSIAnimalLookInfo Convert(JsonPSI.JsonPSIAnimalLookInfo j)
		{
			PSIAnimalLookInfo psianimalLookInfo = new PSIAnimalLookInfo();
			// The blood effect textures are loaded in one call through ItemLoader.LoadTextures2D.
			psianimalLookInfo.TexturesBloodEffects = ItemLoader.LoadTextures2D(j.TexturesBloodEffects);
			return psianimalLookInfo;
		}

		public static PSILikeTemperature Convert(JsonPSI.JsonPSILikeTemperature j)
		{
			// A null section yields null; MinTemperature and MaxTemperature are copied without
			// comparing them.
			if (j == null)
			{
				return null;
			}
			return new PSILikeTemperature
			{
				MinTemperature = j.MinTemperature,
				MaxTemperature = j.MaxTemperature
			};
		}

		public static PSITerrainGrass Convert(JsonPSI.JsonPSITerrainGrass j)
		{
			// A null grass section yields null; otherwise the material, the meshes and the
			// textures are each loaded by key.
			if (j == null)
			{
				return null;
			}
			return new PSITerrainGrass
			{
				MatPlant = ItemLoader.LoadMaterial(j.Material, false),
				Meshes = JsonPSI.ConvertMeshStrings(j.Meshes),
				Textures = JsonPSI.ConvertTexture2DStrings(j.Textures)
			};
		}

		/// <summary>
		/// Returns one loaded mesh per key, in the same order and with the same length; an empty
		/// list gives an empty result, and a null list throws on Count.
		/// </summary>
		private static List<Mesh> ConvertMeshStrings(List<string> msgs)
		{
			List<Mesh> list = new List<Mesh>();
			for (int i = 0; i < msgs.Count; i++)
			{
				list.Add(ItemLoader.LoadMesh(msgs[i]));
			}
			return list;
		}

		/// <summary>
		/// Works like ConvertMeshStrings, but loads each key with ItemLoader.LoadTexture2D and the
		/// false flag.
		/// </summary>
		private static List<Texture2D> ConvertTexture2DStrings(List<string> msgs)
		{
			List<Texture2D> list = new List<Texture2D>();
			for (int i = 0; i < msgs.Count; i++)
			{
				list.Add(ItemLoader.LoadTexture2D(msgs[i], false));
			}
			return list;
		}

		/// <summary>
		/// Public fields on a [Serializable] class are the ones Unity's serializer reads and
		/// writes, so each JSON item maps onto these names.
		/// </summary>
		[Serializable]
		public class JsonPSIItem
		{
			public int ID;
			public string Title;
			public string Description;
			public string ItemSprite;
			public bool IsBlockedByCombinedInfo;
			public bool IsLockedByDemo;
			public bool IsOnlyAvailableInDemo;

            /// <summary>
            /// The body is empty, so every field starts at 0, null or false until it is filled.
            /// </summary>
            public JsonPSIItem() {}
		}
	}

    #endregion
}
