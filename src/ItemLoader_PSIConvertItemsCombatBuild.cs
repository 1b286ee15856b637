using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

public static partial class ItemLoader
{
	#region json classes

	#region PropertyStructureItems

	public partial class JsonPSI
	{
		#region PSIDecay
		public static PSIDecay Convert(JsonPSIDecay json)
		{
			PSIDecay psi = new PSIDecay();
			psi.IsToxicWaste = json.IsToxicWaste;
			for (int k = 0; k < json.JsonPSIDecaySingleInfos.Count; k++)
			{
				psi.PSIDecaySingleInfos.Add(JsonPSI.Convert(json.JsonPSIDecaySingleInfos[k]));
			}
			return psi;
		}

		public static PSIDecaySingleInfo Convert(JsonPSIDecaySingleInfo json)
		{
			return new PSIDecaySingleInfo()
			{
				DecayPlaceType = ItemContainerManager.GetDecayPlaceType(json.DecayType),
				DecayRotType = ItemContainerManager.GetDecayRotType(json.DecayRotType),
				TimeRotting = json.TimeRotting,
				States = json.States
			};
		}
		#endregion

		#region PSICraft
		public static PSICraft Convert(JsonPSICraft json)
		{
			PSICraft psi = new PSICraft();
			psi.ItemCount = json.ItemCount;
			psi.ProgressTime = json.ProgressTime;
			psi.SkillValue = json.SkillValue;
			psi.IsAutoSwitchAllowed = json.IsAutoSwitchAllowed;
			psi.PropertyStructItemUnitsRequired = ConvertPSIItemUnitsList(json.PSIItemUnits);

			return psi;
		}
		#endregion

		#region PSIDismantle
		public static PSIDismantle Convert(JsonPSIDismantle json)
		{
			PSIDismantle psi = new PSIDismantle();
			psi.ItemCount = json.ItemCount;
			psi.ProgressTime = json.ProgressTime;
			psi.SkillValue = json.SkillValue;
			psi.IsAutoSwitchAllowed = json.IsAutoSwitchAllowed;
			psi.PropertyStructItemUnitsSpawned = ConvertPSIItemUnitsList(json.PSIItemUnits);
			return psi;
		}
		#endregion

		#region PSIResourceBurn
		public static PSIResourceBurn Convert(JsonPSIResourceBurn json)
		{
			PSIResourceBurn psi = new PSIResourceBurn();
			foreach (JsonPSIResourceBurnInfo j in json.JsonPSIResourceBurnInfos)
			{
				psi.PSIResourceBurnInfos.Add(Convert(j));
			}
			return psi;
		}

		public static PSIResourceBurnInfo Convert(JsonPSIResourceBurnInfo json)
		{
			return new PSIResourceBurnInfo()
			{
				Time = json.Time,
				Skill = json.Skill,
				RequiredLevel = json.RequiredLevel
			};
		}
		#endregion

		#region PSIRocket
		public static PSIRocket Convert(JsonPSIRocket json)
		{
			return new PSIRocket()
			{
				PrefabRocket = ItemLoader.LoadPrefab(json.PrefabRocket),
				ProjectileType = json.ProjectileType
			};
		}
		#endregion

		#region PSIEquipment
		#region JSON
		public static PSIEquipment Convert(JsonPSIEquipment json)
		{
			return new PSIEquipment()
			{
				EquipmentType = EquipmentBase.GetEquipmentTypeFromKey(json.EquipmentType),
				PrefabEquipment = ItemLoader.LoadPrefab(json.PrefabEquipment),
				PrefabEquipment2 = ItemLoader.LoadPrefab(json.PrefabEquipment2),
				TexturesBloodEffects = ItemLoader.LoadTextures2D(json.TexturesBloodEffects),
				NpcAttributeInfos = ItemLoader.GetNpcAttributeInfosList(json.JsonNpcAttributeInfos,
				NpcAttributeManager.ATT_MOD_CAUSE.UNKNOWN, -1)
			};
		}

		public static PSIAIPlayerEquipment Convert(JsonPSIAIPlayerEquipment json)
		{
			Log.Writeln(EquipmentBase.GetAIEquipmentTypeTypeByKey(json.AIEquipmentType) + " " + json.AIEquipmentValue);
			return new PSIAIPlayerEquipment()
			{
				AIEquipmentType = EquipmentBase.GetAIEquipmentTypeTypeByKey(json.AIEquipmentType),
				AIEquipmentValue = json.AIEquipmentValue
			};
		}
		#endregion
		#endregion

		#region PSICombatInfo
		public static PSICombatInfo ConvertCombatInfo(PSICombatInfo psi, JsonPSICombatInfo json)
		{
			return psi;
		}

		public static PSICombatSEinjuryInfo Convert(JsonPSICombatSEinjuryInfo json)
		{
			PSICombatSEinjuryInfo record = new PSICombatSEinjuryInfo();
			record.SEID = json.SEID;
			record.Damage = json.Damage;
			record.DamageBuildComponent = json.DamageBuildComponent;
			record.BleedingDamagePerMinute = json.BleedingDamagePerMinute;
			record.BleedingTime = json.BleedingTime;
			record.RecoverTime = json.RecoverTime;
			record.MedicateValue = json.MedicateValue;
			if (record.BleedingDamagePerMinute <= 0F && record.BleedingTime > 0F || record.BleedingDamagePerMinute > 0F && record.BleedingTime <= 0F)
			{
				throw new System.Exception("Load Bleeding invalid! ");
			}
			return record;
		}

		public static PSICombatInfoRange Convert(JsonPSICombatInfoRange json)
		{
			PSICombatInfoRange psi = new PSICombatInfoRange();

			psi.ProjectileType = json.ProjectileType;
			psi.RangeMax = json.Range;
			psi.RangeHunting = json.RangeHunting;
			psi.WeaponRangeForce = json.WeaponRangeForce;
			psi.PSICombatSEinjuryInfo = Convert(json.JsonPSICombatSEinjuryInfo);

			foreach (JsonPSISEPoisoningInfo info in json.JsonPSISEPoisoningInfos)
			{
				psi.PSISEPoisoningInfos.Add(Convert(info));
			}
			psi.PSICombatSkillInfo = ItemLoader.JsonPSI.Convert(json.JsonPSICombatSkillInfo);

			ItemLoader.JsonPSI.ConvertCombatInfo(psi, json);
			return psi;
		}

		public static PSIExplosion Convert(JsonPSIExplosion json)
		{
			PSIExplosion psi = new PSIExplosion();
			psi.IsDestroyTreeOnHit = json.IsDestroyTreeOnHit;
			psi.ExplosionEffectID = json.ExplosionEffectID;
			psi.ImmobilizedTime = json.ImmobilizedTime;
			psi.ImmobolizedRange = json.ImmobolizedRange;

			psi.ExplosionDamage = json.ExplosionDamage;
			psi.ExplosionRange = json.ExplosionRange;

			psi.FireDamage = json.FireDamage;
			psi.FireRange = json.FireRange;

			psi.AcidDamage = json.AcidDamage;
			psi.AcidRange = json.AcidRange;

			foreach (JsonPSIExplosionSE el in json.JsonPSIExplosionSEs)
			{
				psi.PSIExplosionSEs.Add(ItemLoader.JsonPSI.Convert(el));
			}

			return psi;
		}

		public static PSIExplosionSE Convert(JsonPSIExplosionSE json)
		{
			return new PSIExplosionSE()
			{
				SEID = json.SEID,
				Value = json.Value,
				ValueDirectCreature = json.ValueDirectCreature,
				Range = json.Range,
				ComponentShockRange = json.ComponentShockRange,
				ComponentShockDamage = json.ComponentShockDamage,
				ComponentShockOverPoweredValue = json.ComponentShockOverPoweredValue
			};
		}

		public static PSIRadiationSource Convert(JsonPSIRadiationSource json)
		{
			return new PSIRadiationSource()
			{
				Position = json.Position,
				Range = json.Range,
				RangeSound = json.RangeSound,
				Itensity = json.Itensity,
				Time = json.Time
			};
		}

		public static PSIRadiationExplosion Convert(JsonPSIRadiationExplosion json)
		{
			return new PSIRadiationExplosion()
			{
				Range = json.Range,
				Itensity = json.Itensity,
				ComponentShockRange = json.ComponentShockRange,
				ComponentShockDamage = json.ComponentShockDamage,
				ComponentShockOverPoweredValue = json.ComponentShockOverPoweredValue
			};
		}

		public static PSICombatInfoMelee Convert(JsonPSICombatInfoMelee json)
		{
			PSICombatInfoMelee psi = new PSICombatInfoMelee();
			psi.WeaponMeleeForce = json.WeaponMeleeForce;
			psi.WeaponMeleeSpeed = json.WeaponMeleeSpeed;
			psi.AnimationOffSet = json.AnimationOffSet;

			psi.IsAOE = json.IsAOE;
			psi.RangeAOE = json.RangeAOE;
			psi.CoolDownAOE = json.CoolDownAOE;
			psi.ChanceAOE = json.ChanceAOE;

			psi.PSICombatSEinjuryInfo = Convert(json.JsonPSICombatSEinjuryInfo);
			foreach (JsonPSISEPoisoningInfo info in json.JsonPSISEPoisoningInfos)
			{
				psi.PSISEPoisoningInfos.Add(Convert(info));
			}
			psi.PSICombatSkillInfo = ItemLoader.JsonPSI.Convert(json.JsonPSICombatSkillInfo);

			ItemLoader.JsonPSI.ConvertCombatInfo(psi, json);
			return psi;
		}

		public static PSICombatInfoDefence Convert(JsonPSICombatInfoDefence json)
		{
			PSICombatInfoDefence psi = new PSICombatInfoDefence();

			psi.WeaponMeleeDefence = json.WeaponMeleeDefence;
			psi.WeaponRangeDefence = json.WeaponRangeDefence;
			psi.WeaponExplosionDefence = json.WeaponExplosionDefence;
			psi.WeaponFireDefence = json.WeaponFireDefence;
			psi.WeaponPoisoningDefence = json.WeaponPoisoningDefence;

			psi.WeaponMeleeShieldDefence = json.WeaponMeleeShieldDefence;
			psi.WeaponRangeShieldDefence = json.WeaponRangeShieldDefence;
			psi.WeaponExplosionShieldDefence = json.WeaponExplosionShieldDefence;
			psi.WeaponFireShieldDefence = json.WeaponFireShieldDefence;
			psi.WeaponPoisoningShieldDefence = json.WeaponPoisoningShieldDefence;

			return psi;
		}

		public static PSICombatSkillInfo Convert(JsonPSICombatSkillInfo json)
		{
			PSICombatSkillInfo psi = new PSICombatSkillInfo();
			psi.SkillValueCreature = json.SkillValueCreature;
			psi.SkillValueConstruction = json.SkillValueConstruction;
			return psi;
		}

		#region Shield
		public static PSIWeaponShieldInfo Convert(JsonPSIWeaponShieldInfo json)
		{
			PSIWeaponShieldInfo psi = new PSIWeaponShieldInfo();
			psi.MaterialType = json.MaterialType;
			return psi;
		}
		#endregion
		#region Weapons
		public static PSIWeaponBowInfo Convert(JsonPSIWeaponBowInfo json)
		{
			PSIWeaponBowInfo psi = new PSIWeaponBowInfo();
			psi.SpriteSecondSlot = ItemLoader.LoadSprite(json.SpriteSecondSlot, false);

			psi.ProjectileType = json.ProjectileType;
			psi.ShootAccuracy = json.ShootAccuracy;
			psi.AimingTime = json.AimingTime;
			psi.BendTime = json.BendTime;
			psi.CoolDownAfterShotTime = json.CoolDownAfterShotTime;
			psi.PSIAudioInfoShot = Convert(json.PSIAudioInfoShot);

			return psi;
		}

		public static PSIWeaponGunInfo Convert(JsonPSIWeaponGunInfo json)
		{
			PSIWeaponGunInfo psi = new PSIWeaponGunInfo();
			psi.SpriteSecondSlot = ItemLoader.LoadSprite(json.SpriteSecondSlot, false);

			psi.ProjectileType = json.ProjectileType;
			psi.ShootAccuracy = json.ShootAccuracy;
			psi.AimingTime = json.AimingTime;
			psi.BulletsPerShot = json.BulletsPerShot;
			psi.AdditionalBursts = json.AdditionalBursts;
			psi.TimeBetweenBursts = json.TimeBetweenBursts;
			psi.PSIAudioInfoShot = Convert(json.PSIAudioInfoShot);

			return psi;
		}

		public static PSIWeaponRPGInfo Convert(JsonPSIWeaponRPGInfo json)
		{
			PSIWeaponRPGInfo psi = new PSIWeaponRPGInfo();
			psi.AimingTime = json.AimingTime;
			psi.ReloadingTime = json.ReloadingTime;
			psi.ShootAccuracy = json.ShootAccuracy;
			psi.ShootSpeed = json.ShootSpeed;

			psi.PSIAudioInfoShot = Convert(json.PSIAudioInfoShot);

			return psi;
		}

		public static PSIWeaponFlamethrowerInfo Convert(JsonPSIWeaponFlamethrowerInfo json)
		{
			PSIWeaponFlamethrowerInfo psi = new PSIWeaponFlamethrowerInfo();
			psi.AimingTime = json.AimingTime;
			psi.ItemLossPerSecond = json.ItemLossPerSecond;

			return psi;
		}

		public static PSIWeaponAmmoItemsInfo Convert(JsonPSIWeaponAmmoItemsInfo json)
		{
			PSIWeaponAmmoItemsInfo psi = new PSIWeaponAmmoItemsInfo();
			psi.IsFuelUse = json.IsFuelUse;

			for (int i = 0; i < json.AmmoItems.Count; i++)
			{
				psi.AmmoItems.Add(SaveItemUnitResource.ConvertTo(json.AmmoItems[i]));
			}
			return psi;
		}

		public static PSIWeaponShellInfo Convert(JsonPSIWeaponShellInfo json)
		{
			PSIWeaponShellInfo psi = new PSIWeaponShellInfo();
			psi.ShellType = json.ShellType;
			psi.ShellSpeed = json.ShellSpeed;
			psi.ShellSpreadFactor = json.ShellSpreadFactor;
			psi.ShellAngularVelocity = json.ShellAngularVelocity;
			return psi;
		}
		#endregion
		#endregion

		#region PSIConsume
		public static PSIConsume Convert(JsonPSIConsume json)
		{
			PSIConsume psi = new PSIConsume();
			psi.ConsumeTime = json.ConsumeTime;
			psi.ConsumeValue = json.ConsumeValue;
			psi.CausingSMs = json.CausingSMs;
			psi.IsAllowedBreakDown = json.IsAllowedBreakDown;

			foreach (JsonPSISEPoisoningInfo info in json.SEPoisoningInfos)
			{
				psi.SEPoisoningInfos.Add(Convert(info));
			}

			return psi;
		}
		#endregion

		#region PSIJobIconInfo
		public static PSIJobIconInfo Convert(JsonPSIJobIconInfo json)
		{
			PSIJobIconInfo psi = new PSIJobIconInfo();
			psi.SpriteValid = ItemLoader.LoadSprite(json.SpriteValid, false);
			psi.SpriteInvalid = ItemLoader.LoadSprite(json.SpriteInvalid, false);
			return psi;
		}
		#endregion

		#region PSISEPoisoningInfo
		public static PSISEPoisoningInfo Convert(JsonPSISEPoisoningInfo json)
		{
			return new PSISEPoisoningInfo()
			{
				SEID = json.SEID,
				Value = json.Value,
				Probability = json.Probability
			};
		}
		#endregion

		#region PSIItemFood
		public static PSIFood Convert(JsonPSIFood json)
		{
			PSIFood psi = new PSIFood();

			psi.PrefabTableSlot = ItemLoader.LoadPrefab(json.PrefabTableSlot);
			psi.DistPrefabTableSlot = json.DistPrefabTableSlot;
			psi.FoodType = ItemFoodManager.GetFoodTypeFromKey(json.FoodType);
			psi.IsRaw = json.IsRaw;

			for (int i = 0; i < json.JsonPSIFoodCookInfos.Count; i++)
			{
				psi.PSIFoodCookInfos.Add(new PSIFoodCookInfo()
				{
					FoodType = ItemFoodManager.GetFoodTypeFromKey(json.JsonPSIFoodCookInfos[i].FoodType),
					RequiredCount = json.JsonPSIFoodCookInfos[i].RequiredCount
				});

				for (int j = 0; j < json.JsonPSIFoodCookInfos[i].Items.Count; j++)
				{
					psi.PSIFoodCookInfos[i].Items.Add(SaveItemUnitResource.ConvertTo(json.JsonPSIFoodCookInfos[i].Items[j]));
				}
			}
			return psi;
		}

		public static PSISubstance Convert(JsonPSISubstance json)
		{
			PSISubstance psi = new PSISubstance();
			psi.Prefab = ItemLoader.LoadPrefab(json.Prefab);
			psi.ConsumeType = ItemFoodManager.GetConsumeTypeFromKey(json.ConsumeType);
			return psi;
		}

		public static PSIButcher Convert(JsonPSIButcher json)
		{
			PSIButcher psi = new PSIButcher();
			psi.ButcherType = ItemFoodManager.GetButcherTypeFromKey(json.ButcherType);
			return psi;
		}

		#region PSIMedicine
		public static PSIMedicine Convert(JsonPSIMedicine json)
		{
			return new PSIMedicine()
			{
				MedicineLevel = json.MedicineLevel,
				MedicateTime = json.MedicateTime,
				MedicineValue = json.MedicineValue,
				RadiationRemoveFactor = json.RadiationRemoveFactor
			};
		}
		#endregion
		#endregion

		#region PSIClothesGeneral
		public static PSIClothesGeneral Convert(JsonPSIClothesGeneral json)
		{
			return new PSIClothesGeneral()
			{
				ClothesType = PSIClothesGeneral.GetTypeFromKey(json.ClothesType),
				PrefabClothes = ItemLoader.LoadPrefab(json.PrefabClothes),
				SpriteSprite = ItemLoader.LoadSprite(json.SpriteSprite, false),
				TextureSprite = ItemLoader.LoadTexture2D(json.TextureSprite, false),
				TextureBodyNormal = ItemLoader.LoadTexture2D(json.TextureBodyNormal, false),
				TexturedBloodEffects = ItemLoader.LoadTextures2D(json.TexturesBloodEffects),
				ColorsCount = json.ColorsCount,
				PreferedStartColorIndices = json.PreferedStartColorIndices,
				ColorKeys = json.ColorKeys,
				IsGlasses = json.IsGlasses
			};
		}
		#endregion

		#region general
		private static List<PSIItemUnit> ConvertPSIItemUnitsList(List<SaveItemUnitResource> saves)
		{
			List<PSIItemUnit> records = new List<PSIItemUnit>();
			foreach (SaveItemUnitResource recordSaved in saves)
			{
				records.Add(new PSIItemUnit()
				{
					IDItem = recordSaved.ItemID,
					Count = recordSaved.Count
				});
			}
			return records;
		}
		#endregion
		#region PSIBuild
		public static PSIBuildGeneral Convert(JsonPSIBuildGeneral json)
		{
			PSIBuildGeneral psi = new PSIBuildGeneral();

			psi.BuildTypeArea = json.BuildTypeArea;
			psi.FurnitureType = BuildingManager.GetBuildFurnitureTypeByKey(json.FurnitureType);

			psi.PrefabBuildMode = ItemLoader.LoadPrefab(json.PrefabBuildMode);
			psi.PrefabBuildComponentPre = ItemLoader.LoadPrefab(json.PrefabBluePrint);
			psi.PrefabBuildComponent = ItemLoader.LoadPrefab(json.PrefabBuildComponent);
			psi.PositionInfoIcon = json.PositionInfoIcon;
			psi.PositionJobSelect = json.PositionJobSelect;
			psi.PositionSelectIcon = json.PositionSelectIcon;
			psi.PositionAimingIcon = json.PositionAimingIcon;

			psi.BuildTypeSection = BuildingManager.GetBuildTypeSectionByKey(json.BuildTypeSection);
			psi.BuildTypeWindowSection = BuildingManager.GetBuildTypeWindowSectionByKey(json.BuildTypeUnderSection);
			psi.BuildTypeCraftSection = BuildingManager.GetBuildTypeCraftSectionByKey(json.BuildTypeUnderSection);
			psi.BuildTypeFurnitureSection = BuildingManager.GetBuildTypeEntertainmentSectionByKey(json.BuildTypeUnderSection);
			psi.BuildTypePowerSection = BuildingManager.GetBuildTypePowerSectionByKey(json.BuildTypeUnderSection);
			psi.BuildTypeDefenceSection = BuildingManager.GetBuildTypeDefenceSectionByKey(json.BuildTypeUnderSection);

			psi.IsNeedingAndBlockingTerrain = json.IsNeedingAndBlockingTerrain;
			psi.MaxUnitsPerPlayer = json.MaxUnitsPerPlayer;
			psi.IsBlockAccessPoints = json.IsBlockAccessPoints;
			psi.IsItemClearFromAccessPointsAllowed = json.IsItemClearFromAccessPointsAllowed;

			psi.ConstructionMaterial = BuildComponent.GetConstructionMaterialOfKey(json.ConstructionMaterial);
			psi.FenceMaterial = BuildComponent.GetFenceMaterialOfKey(json.FenceMaterial);

			psi.IsMoveAllowed = json.IsMoveAllowed;
			return psi;
		}

		public static PSIMatInfos Convert(JsonPSIMatInfos json)
		{
			return new PSIMatInfos()
			{
				PSIBuildInfo = ItemLoader.JsonPSI.Convert(json.JsonPSIBuildInfo),
				PSIBuildFailInfo = ItemLoader.JsonPSI.Convert(json.JsonPSIBuildFailInfo),
				PSIBuildStatus = ItemLoader.JsonPSI.Convert(json.JsonPSIBuildStatus),
				PSIBuildRoomInfo = ItemLoader.JsonPSI.Convert(json.JsonPSIBuildRoomInfo)
			};
		}

		public static PSIBuildBlockInfo Convert(JsonPSIBuildBlockInfo json)
		{
			return new PSIBuildBlockInfo()
			{
				IsRemovingPlants = json.IsRemovingPlants,
				IsRemovingGrass = json.IsRemovingGrass,
				GrassRemoveArea = json.GrassRemoveArea
			};
		}

		public static PSIBuildInfo Convert(JsonPSIBuildInfo json)
		{
			return new PSIBuildInfo()
			{
				BuildTime = json.BuildTime,
				DestroyTime = json.DestroyTime == 0f ? json.BuildTime : json.DestroyTime,
				SkillValue = json.SkillValue,
				AIPriority = json.AIPriority < 1 ? 1 : json.AIPriority,
				RequiredItemUnits = ConvertPSIItemUnitsList(json.PSIItemUnits)
			};
		}

		public static PSIBuildRepairInfo Convert(JsonPSIBuildRepairInfo json)
		{
			PSIBuildRepairInfo record = new PSIBuildRepairInfo();

			record.RepairSpeed = json.RepairSpeed;
			record.RepairInvalidTime = json.RepairInvalidTime;

			foreach (JsonPSIBuildDamageEffectInfo el in json.PSIBCEffectTypeInfos)
			{
				record.PSIBCEffectTypeInfos.Add(Convert(el));
			}

			foreach (JsonPSIBuildRepairStageInfo el in json.PSIBuildRepairStageInfos)
			{
				record.PSIBuildRepairStageInfos.Add(Convert(el));
			}

			return record;
		}

		public static PSIBuildWeatherInfo Convert(JsonPSIBuildWeatherInfo json)
		{
			PSIBuildWeatherInfo record = new PSIBuildWeatherInfo();

			record.IsActive = json.IsActive;
			record.IsShortCircuitRisk = json.IsShortCircuitRisk;

			foreach (JsonPSIBuildDamageEffectInfo el in json.PSIBCEffectTypeInfos)
			{
				record.PSIBCEffectTypeInfos.Add(Convert(el));
			}

			return record;
		}

		public static PSIBuildRepairStageInfo Convert(JsonPSIBuildRepairStageInfo json)
		{
			return new PSIBuildRepairStageInfo()
			{
				WhenValueLower = json.WhenValueLower,
				RequiredItemUnits = ConvertPSIItemUnitsList(json.PSIItemUnits)
			};
		}

		public static PSIBCEffectTypeInfo Convert(JsonPSIBuildDamageEffectInfo json)
		{
			return new PSIBCEffectTypeInfo()
			{
				WhenValueLower = json.WhenValueLower,
				EffectType = BuildComponent.GetBCEffectTypeOfKey(json.EffectType),
				Value = json.Value
			};
		}

		public static PSIBuildFailInfo Convert(JsonPSIBuildFailInfo json)
		{
			return new PSIBuildFailInfo()
			{
				MaxSkillLevel = json.MaxSkillLevel,
				DownFactor = json.DownFactor,
				MinChanceOfFail = json.MinChanceOfFail,
				MaxChanceOfFail = json.MaxChanceOfFail,
				LostItemsFactor = json.LostItemsFactor
			};
		}

		public static PSIBuildStatus Convert(JsonPSIBuildStatus json)
		{
			return new PSIBuildStatus()
			{
				Health = json.Health,
				IsDestroyBlocked = json.IsDestroyBlocked,
				AimPosition = json.AimPosition,
				LightningStrikeProbablity = json.LightningStrikeProbablity,
				LightningStrikePosition = json.LightningStrikePosition
			};
		}

		public static PSIBuildAttackReactInfo Convert(JsonPSIBuildAttackReactInfo json)
		{
			return new PSIBuildAttackReactInfo()
			{
				IsActiveMelee = json.IsActiveMelee,
				PSICombatInfoMelee = ItemLoader.JsonPSI.Convert(json.JsonPSICombatInfoMelee)
			};
		}

		public static PSIBuildRoomInfo Convert(JsonPSIBuildRoomInfo json)
		{
			return new PSIBuildRoomInfo()
			{
				BeautyFactor = json.BeautyFactor
			};
		}

		public static PSIBuildTestTargetInfo Convert(JsonPSIBuildTestTargetInfo json)
		{
			PSIBuildTestTargetInfo psi = new PSIBuildTestTargetInfo();

			for (int i = 0; i < json.Materials.Count; i++)
			{
				psi.Materials.Add(ItemLoader.LoadMaterial(json.Materials[i], false));
			}

			for (int i = 0; i < json.MaterialTypes.Count; i++)
			{
				psi.MaterialTypes.Add(json.MaterialTypes[i]);
			}
			return psi;
		}

		public static PSIBuildDefenceInfo Convert(JsonPSIBuildDefenceInfo json)
		{
			PSIBuildDefenceInfo record = new PSIBuildDefenceInfo();
			record.IsRequirePower = json.IsRequirePower;
			record.NpcAttributeInfos = ItemLoader.GetNpcAttributeInfosList(json.JsonNpcAttributeInfos,
				NpcAttributeManager.ATT_MOD_CAUSE.UNKNOWN, -1);
			return record;
		}

		public static PSIBuildFunctionInfo Convert(JsonPSIBuildFunctionInfo json)
		{
			PSIBuildFunctionInfo psi = new PSIBuildFunctionInfo();
			psi.MinValue = json.MinValue;
			psi.Factor = json.Factor;
			return psi;
		}

		public static PSIBuildExplosionInfo Convert(JsonPSIBuildExplosionInfo json)
		{
			return new PSIBuildExplosionInfo()
			{
				IsActive = json.IsActive,
				Position = json.Position,
				PropabilityByLightingStrike = json.PropabilityByLightingStrike,
				PSIExplosion = ItemLoader.JsonPSI.Convert(json.JsonPSIExplosion)
			};
		}

		public static PSIToolEffectInfo Convert(JsonPSIToolEffectInfo json)
		{
			PSIToolEffectInfo psi = new PSIToolEffectInfo();
			psi.EffectType = NpcEffectController.GetEffectTypeTypeByKey(json.EffectType);

			psi.KeyTool = json.KeyTool;
			psi.AnimTypeToolIdle = NpcAnimationController.GeAnimaTypeToolIdleByKey(json.AnimTypeToolIdle);
			psi.AnimTypeToolAction = NpcAnimationController.GetAnimTypeToolActionByKey(json.AnimTypeToolAction);
			psi.AnimStateToolIdle = json.AnimStateToolIdle;
			psi.AnimStateToolAction = json.AnimStateToolAction;
			psi.RepeatTime = json.RepeatTime;
			psi.AnimPreOffSet = json.AnimPreOffSet;
			psi.FaceType = json.FaceType;
			psi.SfxInfoKey = json.SfxInfoKey;
			return psi;
		}
		#endregion
		#region PSIBuildComponent
		public static PSIBuildComponentTurret Convert(JsonPSIBuildComponentTurret json)
		{
			PSIBuildComponentTurret psi = new PSIBuildComponentTurret();
			return psi;
		}

		public static PSIBuildComponentGrave Convert(JsonPSIBuildComponentGrave json)
		{
			PSIBuildComponentGrave psi = new PSIBuildComponentGrave();
			psi.GraveType = BuildComponentGrave.GetGraveTypeOfKey(json.GraveType);
			return psi;
		}

		public static PSIBuildComponentWeatherForecastMachine Convert(JsonPSIBuildComponentWeatherForecastMachine json)
		{
			PSIBuildComponentWeatherForecastMachine psi = new PSIBuildComponentWeatherForecastMachine();
			return psi;
		}

		public static PSIBuildComponentSprinkler Convert(JsonPSIBuildComponentSprinkler json)
		{
			PSIBuildComponentSprinkler psi = new PSIBuildComponentSprinkler();
			psi.SprinklePoint = json.SprinklePoint;
			psi.VisRange = json.VisRange;
			psi.VisHeight = json.VisHeight;
			psi.SprinklePlantRange = json.SprinklePlantRange;
			psi.SprinklePlantGrowTimeReduce = json.SprinklePlantGrowTimeReduce;
			psi.LoadFerilizerTime = json.LoadFerilizerTime;
			psi.LoadSprinklerTime = json.LoadSprinklerTime;
			psi.SprinklerRounds = json.SprinklerRounds;
			psi.SprinkleDayTime = json.SprinkleDayTime;
			psi.PlantGrowSpeedEstimated = json.PlantGrowSpeedEstimated;
			return psi;
		}

		public static PSIBuildComponentColonyStone Convert(JsonPSIBuildComponentColonyStone json)
		{
			PSIBuildComponentColonyStone psi = new PSIBuildComponentColonyStone();
			psi.MinColonistRequired = json.MinColonistRequired;
			return psi;
		}

		public static PSIBuildComponentNest Convert(JsonPSIBuildComponentNest json)
		{
			PSIBuildComponentNest psi = new PSIBuildComponentNest();
			psi.MinColonistRequired = json.MinColonistRequired;
			return psi;
		}

		public static PSIBuildComponentLightningProtector Convert(JsonPSIBuildComponentLightningProtector json)
		{
			PSIBuildComponentLightningProtector psi = new PSIBuildComponentLightningProtector();
			psi.Type = BuildComponentLightningProtector.GetTypeFromKey(json.Type);
			psi.ProtectionRange = json.ProtectionRange;
			psi.ProtectionProbability = json.ProtectionProbability;
			psi.ProtectionHeight = json.ProtectionHeight;
			psi.ProtectionPoint = json.ProtectionPoint;
			psi.VizualizationCircleHeight = json.VizualizationCircleHeight;
			psi.ImpactPoint = json.ImpactPoint;
			return psi;
		}

		public static PSIBuildComponentResourceScanner Convert(JsonPSIBuildComponentResourceScanner json)
		{
			PSIBuildComponentResourceScanner psi = new PSIBuildComponentResourceScanner();
			psi.MaxRadius = json.MaxRadius;
			psi.TimeGeneral = json.TimeGeneral;
			psi.TimeModifiers = json.TimeModifiers;
			psi.PowerUnitsRequired = json.PowerUnitsRequired;
			psi.PowerUnitsRequiredFinished = json.PowerUnitsRequiredFinished;
			return psi;
		}

		public static PSIBuildComponentDeepDrilling Convert(JsonPSIBuildComponentDeepDrilling json)
		{
			PSIBuildComponentDeepDrilling psi = new PSIBuildComponentDeepDrilling();
			psi.TimeRequired = json.TimeRequired;
			psi.MaxCount = json.MaxCount;
			psi.Type = TerrainMineralResourceManager.GetMineralResourceTypeOfKey(json.Type);
			psi.MeshPipeH1 = ItemLoader.LoadMesh(json.MeshPipeH1);
			psi.MeshPipeH2 = ItemLoader.LoadMesh(json.MeshPipeH2);
			psi.MeshPipeH3 = ItemLoader.LoadMesh(json.MeshPipeH3);
			return psi;
		}

		public static PSIBuildComponentDisposal Convert(JsonPSIBuildComponentDisposal json)
		{
			PSIBuildComponentDisposal psi = new PSIBuildComponentDisposal();
			psi.SlotCount = json.SlotCount;
			psi.DecayMultiplier = json.DecayMultiplier;
			return psi;
		}

		public static PSIBuildComponentReactorComponent Convert(JsonPSIBuildComponentReactorComponent json)
		{
			return new PSIBuildComponentReactorComponent()
			{
				ComponentType = BuildReactorManager.GetComponentTypeOfKey(json.ComponentType),
				PSIExplosionDamaged = Convert(json.PSIExplosionDamaged),
				PSIRadiationSourceDamaged = Convert(json.PSIRadiationSourceDamaged),
				PSIRadiationExplosionDamaged = Convert(json.PSIRadiationExplosionDamaged),
				PSIExplosionExploded = Convert(json.PSIExplosionExploded),
				PSIRadiationSourceExploded = Convert(json.PSIRadiationSourceExploded),
				PSIRadiationExplosionExploded = Convert(json.PSIRadiationExplosionExploded),
				PSIReactorCore = Convert(json.PSIReactorCore),
				PSIFuelRodInfo = Convert(json.PSIFuelRodInfo),
				DamageWhenHealthUnder = json.DamageWhenHealthUnder
			};
		}

		public static PSIReactorCore Convert(JsonPSIReactorCore json)
		{
			return new PSIReactorCore()
			{
				TemperatureMax = json.TemperatureMax,
				TemperatureWork = json.TemperatureWork,
				TemperatureCoolingRequired = json.TemperatureCoolingRequired,
				TemperatureAlarmOn = json.TemperatureAlarmOn,
				TemperatureAlarmFastOn = json.TemperatureAlarmFastOn,
				TemperatureMeltdownImminent = json.TemperatureMeltdownImminent,
				TemperatureTooHotToRefill = json.TemperatureTooHotToRefill,
				SpeedCooling = json.SpeedCooling,
				SpeedHeatingUp = json.SpeedHeatingUp
			};
		}
		#endregion
	}
	#endregion

	#endregion

}
