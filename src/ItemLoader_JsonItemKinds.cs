/*
 * Defines the serializable shapes that item definitions are read into, one class per item kind,
 * nested in ItemLoader.JsonItems, plus a few of JsonPSI's Convert overloads that turn one JSON
 * section into its runtime PSI object. Each kind extends a base kind and adds named JsonPSI
 * section fields, so a derived kind carries every section along its inheritance chain. Every
 * section field is created by its initializer, so a newly constructed instance has no null
 * sections. The Convert overloads resolve text keys through LanguageManager and asset names
 * through ItemLoader.LoadSprite or LoadPrefab, and copy other values unchanged.
 */
using UnityEngine;
using System;

public static partial class ItemLoader
{
	private partial class JsonItems
	{
		/// <summary>
		/// Extends the consumable kind with a substance section and a tool-effect section; both are
		/// filled in when the object is constructed.
		/// </summary>
		[Serializable]
		public class JsonItemSubstance : JsonItemConsumable
		{
			public JsonPSI.JsonPSISubstance JsonPSISubstance = new JsonPSI.JsonPSISubstance ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfo = new JsonPSI.JsonPSIToolEffectInfo ();
		}

		/// <summary>
		/// Adds only a butcher section to the resource base; JsonItemCreature below declares a
		/// field of the same type and name, so both kinds use the same key for it.
		/// </summary>
		[Serializable]
		public class JsonItemButcher : JsonItemResource
		{
			public JsonPSI.JsonPSIButcher JsonPSIButcher = new JsonPSI.JsonPSIButcher ();
		}

		/// <summary>
		/// Adds only a medicine section to the resource base.
		/// </summary>
		[Serializable]
		public class JsonItemMedicine : JsonItemResource
		{
			public JsonPSI.JsonPSIMedicine JsonPSIMedicine = new JsonPSI.JsonPSIMedicine ();
		}

		/// <summary>
		/// Base of every weapon kind in this file, so its equipment and AI-player equipment
		/// sections are inherited by the melee, block and all ranged classes.
		/// </summary>
		[Serializable]
		public class JsonItemEquipment : JsonItemResource
		{
			public JsonPSI.JsonPSIEquipment JsonPSIEquipment = new JsonPSI.JsonPSIEquipment ();
			public JsonPSI.JsonPSIAIPlayerEquipment JsonPSIAIPlayerEquipment = new JsonPSI.JsonPSIAIPlayerEquipment ();
        }

		/// <summary>
		/// A melee weapon has defence, melee and skill sections of its own plus the two inherited
		/// from equipment, five JsonPSI sections in all.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponMeele : JsonItemEquipment
		{
			public JsonPSI.JsonPSICombatInfoDefence JsonPSICombatInfoDefence = new JsonPSI.JsonPSICombatInfoDefence ();
			public JsonPSI.JsonPSICombatInfoMelee JsonPSICombatInfoMelee = new JsonPSI.JsonPSICombatInfoMelee ();
			public JsonPSI.JsonPSICombatSkillInfo JsonPSICombatSkillInfo = new JsonPSI.JsonPSICombatSkillInfo ();
		}

		/// <summary>
		/// Shares the defence section type with melee weapons but has a shield section in place of
		/// the melee and skill sections.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponBlock : JsonItemEquipment
		{
			public JsonPSI.JsonPSICombatInfoDefence JsonPSICombatInfoDefence = new JsonPSI.JsonPSICombatInfoDefence ();
			public JsonPSI.JsonPSIWeaponShieldInfo JsonPSIWeaponShieldInfo = new JsonPSI.JsonPSIWeaponShieldInfo ();
		}

		/// <summary>
		/// Repeats the defence, melee and skill fields of the melee kind instead of deriving from
		/// it, because it extends JsonItemEquipment directly; anything added later to
		/// JsonItemWeaponMeele does not reach ranged weapons.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponRange : JsonItemEquipment
		{
			public JsonPSI.JsonPSICombatInfoDefence JsonPSICombatInfoDefence = new JsonPSI.JsonPSICombatInfoDefence ();
			public JsonPSI.JsonPSICombatInfoMelee JsonPSICombatInfoMelee = new JsonPSI.JsonPSICombatInfoMelee ();
			public JsonPSI.JsonPSICombatInfoRange JsonPSICombatInfoRange = new JsonPSI.JsonPSICombatInfoRange ();
			public JsonPSI.JsonPSICombatSkillInfo JsonPSICombatSkillInfo = new JsonPSI.JsonPSICombatSkillInfo ();
		}

		/// <summary>
		/// Adds a bow section to everything a ranged weapon already carries.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponRangeBow : JsonItemWeaponRange
		{
			public JsonPSI.JsonPSIWeaponBowInfo JsonPSIWeaponBowInfo = new JsonPSI.JsonPSIWeaponBowInfo ();
		}

		/// <summary>
		/// Gun and shell sections; JsonItemBuildComponentTurret declares the same two section types
		/// under the same field names, so guns and turrets use the same keys for them.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponRangeGun : JsonItemWeaponRange
		{
			public JsonPSI.JsonPSIWeaponGunInfo JsonPSIWeaponGunInfo = new JsonPSI.JsonPSIWeaponGunInfo ();
			public JsonPSI.JsonPSIWeaponShellInfo JsonPSIWeaponShellInfo = new JsonPSI.JsonPSIWeaponShellInfo ();
		}

		/// <summary>
		/// Intermediate base for the RPG and flamethrower kinds; its ammo-items section is
		/// inherited by both.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponRangeAmmo : JsonItemWeaponRange
		{
			public JsonPSI.JsonPSIWeaponAmmoItemsInfo JsonPSIWeaponAmmoItemsInfo = new JsonPSI.JsonPSIWeaponAmmoItemsInfo ();
		}

		/// <summary>
		/// Traced along its chain Equipment, Range, Ammo, RPG, this kind gets 2 + 4 + 1 + 2 = 9
		/// JsonPSI sections, plus whatever JsonItemResource holds.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponRangeRPG : JsonItemWeaponRangeAmmo
		{
			public JsonPSI.JsonPSIWeaponRPGInfo JsonPSIWeaponRPGInfo = new JsonPSI.JsonPSIWeaponRPGInfo ();
			public JsonPSI.JsonPSIExplosion JsonPSIExplosion = new JsonPSI.JsonPSIExplosion ();
		}

		/// <summary>
		/// Inherits the ammo-items section and adds a flamethrower section.
		/// </summary>
		[Serializable]
		public class JsonItemWeaponRangeFlamethrower : JsonItemWeaponRangeAmmo
		{
			public JsonPSI.JsonPSIWeaponFlamethrowerInfo JsonPSIWeaponFlamethrowerInfo = new JsonPSI.JsonPSIWeaponFlamethrowerInfo ();
		}

		/// <summary>
		/// Derives from JsonItem directly, not from JsonItemResource, so clothes carry none of the
		/// resource-level data.
		/// </summary>
		[Serializable]
		public class JsonItemClothes : JsonItem
		{
			public JsonPSI.JsonPSIClothesGeneral JsonPSIClothesGeneral = new JsonPSI.JsonPSIClothesGeneral ();
		}

		/// <summary>
		/// Base of every building kind below; each subclass inherits all fourteen of these
		/// sections, including a tool-effect section of the same type that substances use.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponent : JsonItem
		{
			public JsonPSI.JsonPSIBuildGeneral JsonPSIBuildGeneral = new JsonPSI.JsonPSIBuildGeneral ();
			public JsonPSI.JsonPSIBuildBlockInfo JsonPSIBuildBlockInfo = new JsonPSI.JsonPSIBuildBlockInfo ();
			public JsonPSI.JsonPSIBuildInfo JsonPSIBuildInfo = new JsonPSI.JsonPSIBuildInfo ();
			public JsonPSI.JsonPSIBuildRepairInfo JsonPSIBuildRepairInfo = new JsonPSI.JsonPSIBuildRepairInfo ();
			public JsonPSI.JsonPSIBuildWeatherInfo JsonPSIBuildWeatherInfo = new JsonPSI.JsonPSIBuildWeatherInfo ();
			public JsonPSI.JsonPSIBuildFailInfo JsonPSIBuildFailInfo = new JsonPSI.JsonPSIBuildFailInfo ();
			public JsonPSI.JsonPSIBuildStatus JsonPSIBuildStatus = new JsonPSI.JsonPSIBuildStatus ();
			public JsonPSI.JsonPSIBuildRoomInfo JsonPSIBuildRoomInfo = new JsonPSI.JsonPSIBuildRoomInfo ();
			public JsonPSI.JsonPSIBuildModules JsonPSIBuildModules = new JsonPSI.JsonPSIBuildModules ();
			public JsonPSI.JsonPSIBuildDefenceInfo JsonPSIBuildDefenceInfo = new JsonPSI.JsonPSIBuildDefenceInfo ();
			public JsonPSI.JsonPSIBuildFunctionInfo JsonPSIBuildFunctionInfo = new JsonPSI.JsonPSIBuildFunctionInfo ();
			public JsonPSI.JsonPSIBuildExplosionInfo JsonPSIBuildExplosionInfo = new JsonPSI.JsonPSIBuildExplosionInfo ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfo = new JsonPSI.JsonPSIToolEffectInfo ();
			public JsonPSI.JsonPSIBuildAttackReactInfo JsonPSIBuildAttackReactInfo = new JsonPSI.JsonPSIBuildAttackReactInfo ();
        }

		/// <summary>
		/// Adds a test-target section to the fourteen building sections.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentTestTarget : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildTestTargetInfo JsonPSIBuildTestTargetInfo = new JsonPSI.JsonPSIBuildTestTargetInfo ();
		}

        /// <summary>
        /// Combines a turret section with the range, gun and shell section types used by ranged
        /// weapons; it does not inherit defence, melee or skill sections because it is not a weapon
        /// class.
        /// </summary>
        [Serializable]
		public class JsonItemBuildComponentTurret : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentTurret JsonPSIBuildComponentTurret = new JsonPSI.JsonPSIBuildComponentTurret ();
			public JsonPSI.JsonPSICombatInfoRange JsonPSICombatInfoRange = new JsonPSI.JsonPSICombatInfoRange ();
			public JsonPSI.JsonPSIWeaponGunInfo JsonPSIWeaponGunInfo = new JsonPSI.JsonPSIWeaponGunInfo ();
			public JsonPSI.JsonPSIWeaponShellInfo JsonPSIWeaponShellInfo = new JsonPSI.JsonPSIWeaponShellInfo ();
		}

        /// <summary>
        /// Each kind from here to JsonItemBuildComponentGrave adds exactly one section specific to
        /// that building to the inherited building set.
        /// </summary>
        [Serializable]
		public class JsonItemBuildComponentWeatherForecastMachine : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentWeatherForecastMachine JsonPSIBuildComponentWeatherForecastMachine = new JsonPSI.JsonPSIBuildComponentWeatherForecastMachine ();
		}

        [Serializable]
		public class JsonItemBuildComponentSprinkler : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentSprinkler JsonPSIBuildComponentSprinkler = new JsonPSI.JsonPSIBuildComponentSprinkler ();
		}

        [Serializable]
		public class JsonItemBuildComponentColonyStone : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentColonyStone JsonPSIBuildComponentColonyStone = new JsonPSI.JsonPSIBuildComponentColonyStone ();
		}

		[Serializable]
		public class JsonItemBuildComponentNest : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentNest JsonPSIBuildComponentNest = new JsonPSI.JsonPSIBuildComponentNest ();
		}

        [Serializable]
		public class JsonItemBuildComponentLightningProtector : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentLightningProtector JsonPSIBuildComponentLightningProtector = new JsonPSI.JsonPSIBuildComponentLightningProtector ();
		}

        [Serializable]
		public class JsonItemBuildComponentResourceScanner : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentResourceScanner JsonPSIBuildComponentResourceScanner = new JsonPSI.JsonPSIBuildComponentResourceScanner ();
		}

        [Serializable]
		public class JsonItemBuildComponentDeepDrilling : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentDeepDrilling JsonPSIBuildComponentDeepDrilling = new JsonPSI.JsonPSIBuildComponentDeepDrilling ();
		}

        [Serializable]
		public class JsonItemBuildComponentDisposal : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentDisposal JsonPSIBuildComponentDisposal = new JsonPSI.JsonPSIBuildComponentDisposal ();
		}

        [Serializable]
		public class JsonItemBuildComponentReactorComponent : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentReactorComponent JsonPSIBuildComponentReactorComponent = new JsonPSI.JsonPSIBuildComponentReactorComponent ();
		}

        /// <summary>
        /// Like JsonItemWeaponRangeAmmo it carries an ammo-items section, but declared here, since
        /// this class is in the building chain and not the weapon chain.
        /// </summary>
        [Serializable]
		public class JsonItemBuildComponentArtillery : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentArtillery JsonPSIBuildComponentArtillery = new JsonPSI.JsonPSIBuildComponentArtillery ();
			public JsonPSI.JsonPSIWeaponArtilleryInfo JsonPSIWeaponArtilleryInfo = new JsonPSI.JsonPSIWeaponArtilleryInfo ();
			public JsonPSI.JsonPSIWeaponAmmoItemsInfo JsonPSIWeaponAmmoItemsInfo = new JsonPSI.JsonPSIWeaponAmmoItemsInfo ();
        }

        [Serializable]
		public class JsonItemBuildComponentGrave : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentGrave JsonPSIBuildComponentGrave = new JsonPSI.JsonPSIBuildComponentGrave ();
		}

        /// <summary>
        /// Adds a bed section to the building base.
        /// </summary>
        [Serializable]
		public class JsonItemBuildComponentBed : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildBedInfo JsonPSIBuildBedInfo = new JsonPSI.JsonPSIBuildBedInfo ();
		}

		/// <summary>
		/// Declares no fields, so its JSON shape is exactly that of JsonItemBuildComponent; only
		/// the type differs.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentFurniture : JsonItemBuildComponent
		{
		}

		/// <summary>
		/// The kinds from here through JsonItemBuildComponentSpaceProgram each add one
		/// building-specific info section, marked with SerializeField.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentNoticeBoard : JsonItemBuildComponent
		{
			[SerializeField]
			public JsonPSI.JsonPSIBuildNoticeBoardInfo JsonPSIBuildNoticeBoardInfo = new JsonPSI.JsonPSIBuildNoticeBoardInfo ();
		}

		[Serializable]
		public class JsonItemBuildComponentEntertainment : JsonItemBuildComponent
		{
			[SerializeField]
			public JsonPSI.JsonPSIBuildEntertainmentInfo JsonPSIBuildEntertainmentInfo = new JsonPSI.JsonPSIBuildEntertainmentInfo ();
		}

		[Serializable]
		public class JsonItemBuildComponentOnWall : JsonItemBuildComponent
		{
			[SerializeField]
			public JsonPSI.JsonPSIBuildOnWallPictureInfo JsonPSIBuildOnWallPictureInfo = new JsonPSI.JsonPSIBuildOnWallPictureInfo ();
		}

		[Serializable]
		public class JsonItemBuildComponentGatheringPoint : JsonItemBuildComponent
		{
			[SerializeField]
			public JsonPSI.JsonPSIBuildGatheringPointInfo JsonPSIBuildGatheringPointInfo = new JsonPSI.JsonPSIBuildGatheringPointInfo ();
		}

		[Serializable]
		public class JsonItemBuildComponentInteraction : JsonItemBuildComponent
		{
			[SerializeField]
			public JsonPSI.JsonPSIBuildInteractionInfo JsonPSIBuildInteractionInfo = new JsonPSI.JsonPSIBuildInteractionInfo ();
		}

		[Serializable]
		public class JsonItemBuildComponentRadioComponent : JsonItemBuildComponent
		{
			[SerializeField]
			public JsonPSI.JsonPSIBuildRadioComponentInfo JsonPSIBuildRadioComponentInfo = new JsonPSI.JsonPSIBuildRadioComponentInfo ();
		}

		[Serializable]
		public class JsonItemBuildComponentSpaceProgram : JsonItemBuildComponent
		{
			[SerializeField]
			public JsonPSI.JsonPSIBuildSpaceProgramInfo JsonPSIBuildSpaceProgramInfo = new JsonPSI.JsonPSIBuildSpaceProgramInfo ();
		}

		/// <summary>
		/// Adds a door section; JsonItemBuildComponentWindow below follows the same pattern with a
		/// window section.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentDoor : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildDoorInfo JsonPSIBuildDoorInfo = new JsonPSI.JsonPSIBuildDoorInfo ();
        }

		[Serializable]
		public class JsonItemBuildComponentWindow : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildWindowInfo JsonPSIBuildWindowInfo = new JsonPSI.JsonPSIBuildWindowInfo ();
        }

		/// <summary>
		/// Adds a crafting section to the building base.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentCraft : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildCraftInfo JsonPSIBuildCraftInfo = new JsonPSI.JsonPSIBuildCraftInfo ();
		}

		/// <summary>
		/// Adds a resource-burning section to the building base.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentResourceBurner : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildResourceBurnInfo JsonPSIBuildResourceBurnInfo = new JsonPSI.JsonPSIBuildResourceBurnInfo ();
		}

		/// <summary>
		/// Adds a fence section to the building base.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentFence : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildComponentFence JsonPSIBuildComponentFence = new JsonPSI.JsonPSIBuildComponentFence ();
		}

		/// <summary>
		/// This and the six kinds after it, through JsonItemBuildComponentCoolingSystem, declare no
		/// fields and share the base building shape, differing only by type.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentPowerSwitch : JsonItemBuildComponent
		{
		}

		[Serializable]
		public class JsonItemBuildComponentPowerMPConnector : JsonItemBuildComponent
		{
		}

		[Serializable]
		public class JsonItemBuildComponentPowerCable : JsonItemBuildComponent
		{
		}

		[Serializable]
		public class JsonItemBuildComponentWall : JsonItemBuildComponent
		{
		}

		[Serializable]
		public class JsonItemBuildComponentPowerGenerator : JsonItemBuildComponent
		{
		}

		[Serializable]
		public class JsonItemBuildComponentPowerBattery : JsonItemBuildComponent
		{
		}

		[Serializable]
		public class JsonItemBuildComponentCoolingSystem : JsonItemBuildComponent
		{
		}

		/// <summary>
		/// Adds a science section to the building base.
		/// </summary>
		[Serializable]
		public class JsonItemBuildComponentScience : JsonItemBuildComponent
		{
			public JsonPSI.JsonPSIBuildScienceInfo JsonPSIBuildScienceInfo = new JsonPSI.JsonPSIBuildScienceInfo ();
		}

		/// <summary>
		/// Plant, plant-status and temperature-preference sections; JsonItemTerrainTree below uses
		/// the same temperature section type under the same field name.
		/// </summary>
		[Serializable]
		public class JsonItemTerrainPlant : JsonItem
		{
			public JsonPSI.JsonPSITerrainPlant JsonPSITerrainPlant = new JsonPSI.JsonPSITerrainPlant ();
			public JsonPSI.JsonPSITerrainPlantStatusInfo JsonPSITerrainPlantStatusInfo = new JsonPSI.JsonPSITerrainPlantStatusInfo ();
			public JsonPSI.JsonPSILikeTemperature JsonPSILikeTemperature = new JsonPSI.JsonPSILikeTemperature ();
		}

		/// <summary>
		/// Rock and grass terrain kinds each add a single terrain section to JsonItem.
		/// </summary>
		[Serializable]
		public class JsonItemTerrainRock : JsonItem
		{
			public JsonPSI.JsonPSITerrainRock JsonPSITerrainRock = new JsonPSI.JsonPSITerrainRock ();
		}

		[Serializable]
		public class JsonItemTerrainGrass : JsonItem
		{
			public JsonPSI.JsonPSITerrainGrass JsonPSITerrainGrass = new JsonPSI.JsonPSITerrainGrass ();
		}

		[Serializable]
		public class JsonItemTerrainTree : JsonItem
		{
			public JsonPSI.JsonPSITerrainTree JsonPSITerrainTree = new JsonPSI.JsonPSITerrainTree ();
			public JsonPSI.JsonPSILikeTemperature JsonPSILikeTemperature = new JsonPSI.JsonPSILikeTemperature ();
		}

		/// <summary>
		/// Unlike the other kinds, holds its data as plain fields declared on the class rather than
		/// in a JsonPSI section.
		/// </summary>
		[Serializable]
		public class JsonItemMineralResource : JsonItem
		{
			public string Title;
			public string Sprite;
			public int ID;
			public string Type;
			/// <summary>
			/// Set to 1.0 by the constructor rather than the float default of 0.
			/// </summary>
			public float Probability;
			public int ItemIDGet;
			public int ItemCountGet;
			public float ItemTimeGet;
			public int ItemCountPickUpInit;
			/// <summary>
			/// Set to (1, 1) by the constructor rather than the Vector2 default of (0, 0).
			/// </summary>
			public Vector2 DespositModifier;

			/// <summary>
			/// An instance made through this constructor starts at Probability 1 and modifier (1,
			/// 1); every other field keeps its default, for example ID and ItemIDGet at 0 and
			/// Title, Sprite and Type at null.
			/// </summary>
			public JsonItemMineralResource ()
			{
				Probability = 1.0f;
				DespositModifier = new Vector2 (1.0f, 1.0f);
			}
		}

		/// <summary>
		/// Nine creature sections plus a butcher section on top of the resource base; colonists and
		/// animals both inherit all ten.
		/// </summary>
		[Serializable]
		public class JsonItemCreature : JsonItemResource
		{
			public JsonPSI.JsonPSICreatureGenralInfo JsonPSICreatureGenralInfo = new JsonPSI.JsonPSICreatureGenralInfo ();
			public JsonPSI.JsonPSICreatureLookInfo JsonPSICreatureLookInfo = new JsonPSI.JsonPSICreatureLookInfo ();
			public JsonPSI.JsonPSICreatureLockInfo JsonPSICreatureLockInfo = new JsonPSI.JsonPSICreatureLockInfo ();
			public JsonPSI.JsonPSICreatureMoveInfo JsonPSICreatureMoveInfo = new JsonPSI.JsonPSICreatureMoveInfo ();
			public JsonPSI.JsonPSICreatureStatusInfo JsonPSICreatureStatusInfo = new JsonPSI.JsonPSICreatureStatusInfo ();
			public JsonPSI.JsonPSICreatureCombatInfo JsonPSICreatureCombatInfo = new JsonPSI.JsonPSICreatureCombatInfo ();
			public JsonPSI.JsonPSICreatureSpawnInfo JsonPSICreatureSpawnInfo = new JsonPSI.JsonPSICreatureSpawnInfo ();
			public JsonPSI.JsonPSICreatureGroupInfo JsonPSICreatureGroupInfo = new JsonPSI.JsonPSICreatureGroupInfo ();
			public JsonPSI.JsonPSICreatureAsItemInfo JsonPSICreatureAsItemInfo = new JsonPSI.JsonPSICreatureAsItemInfo ();
			public JsonPSI.JsonPSIButcher JsonPSIButcher = new JsonPSI.JsonPSIButcher ();
		}

		[Serializable]
		public class JsonItemColonist : JsonItemCreature
		{
			/// <summary>
			/// Starts at 1000 when the object is constructed.
			/// </summary>
			public int SkillValueJoin = 1000;
			/// <summary>
			/// Seven fields of the same tool-effect type, one per named task, so each task's values
			/// sit under its own key and are read separately.
			/// </summary>
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfoCutTree = new JsonPSI.JsonPSIToolEffectInfo ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfoButcherStatic = new JsonPSI.JsonPSIToolEffectInfo ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfoMineBlock = new JsonPSI.JsonPSIToolEffectInfo ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfoSeedPlant = new JsonPSI.JsonPSIToolEffectInfo ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfoHarvestPlant = new JsonPSI.JsonPSIToolEffectInfo ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfoSupplyBag = new JsonPSI.JsonPSIToolEffectInfo ();
			public JsonPSI.JsonPSIToolEffectInfo JsonPSIToolEffectInfoDrink = new JsonPSI.JsonPSIToolEffectInfo ();
		}

		/// <summary>
		/// Adds animation, food, look and static-position sections on top of the ten inherited
		/// creature sections.
		/// </summary>
		[Serializable]
		public class JsonItemAnimal : JsonItemCreature
		{
			public JsonPSI.JsonPSIAnimalAnimationInfo JsonPSIAnimalAnimationInfo = new JsonPSI.JsonPSIAnimalAnimationInfo ();
			public JsonPSI.JsonPSIAnimalFoodInfo JsonPSIAnimalFoodInfo = new JsonPSI.JsonPSIAnimalFoodInfo ();
			public JsonPSI.JsonPSIAnimalLookInfo JsonPSIAnimalLookInfo = new JsonPSI.JsonPSIAnimalLookInfo ();
			public JsonPSI.JsonPSICreatureStaticPositionInfo JsonPSICreatureStaticPositionInfo = new JsonPSI.JsonPSICreatureStaticPositionInfo ();
		}
	}

	[Serializable]
	public partial class JsonPSI
	{
		/// <summary>
		/// Job icon data held on each JsonPSI instance, created along with it like the section
		/// fields above.
		/// </summary>
		[SerializeField]
		public PSIJobIconInfo PSIJobIconInfo = new PSIJobIconInfo ();

		/// <summary>
		/// Builds the runtime item header; a null argument throws a NullReferenceException at the
		/// first field read.
		/// </summary>
		public static PSIItem Convert (JsonPSI.JsonPSIItem j)
		{
			// Title and Description hold the text returned by LanguageManager.GetEntry, while
			// TitleKey and DescriptionKey keep the raw keys, so the key stays available after
			// translation. The sprite comes from ItemLoader.LoadSprite; the remaining flags are
			// copied unchanged.
			return new PSIItem () {
				ID = j.ID,
				Title = LanguageManager.GetEntry (j.Title),
				Description = LanguageManager.GetEntry (j.Description),
				ItemSprite = ItemLoader.LoadSprite (j.ItemSprite, false),
				IsBlockedByCombinedInfo = j.IsBlockedByCombinedInfo,
				TitleKey = j.Title,
				DescriptionKey = j.Description,
				IsLockedByDemo = j.IsLockedByDemo,
				IsOnlyAvailableInDemo = j.IsOnlyAvailableInDemo,
			};
		}

		/// <summary>
		/// Copies the three sort values unchanged; no lookups are involved.
		/// </summary>
		public static PSISortInfo Convert (JsonPSI.JsonPSISortInfo j)
		{
			return new PSISortInfo () {
				SortResourceOverview = j.SortResourceOverview,
				SortBuildMenu = j.SortBuildMenu,
				SortPriorityMenuBuild = j.SortPriorityMenuBuild,
			};
		}

		/// <summary>
		/// Both prefab names go through ItemLoader.LoadPrefab, and the resource-type key is turned
		/// into a resource type by ItemFunctions.GetItemResourceTypeFromKey; the numeric and flag
		/// values are copied unchanged.
		/// </summary>
		public static PSIResource Convert (JsonPSI.JsonPSIResource j)
		{
			return new PSIResource () {
				PrefabItem = ItemLoader.LoadPrefab (j.PrefabItem),
				PrefabTransport = ItemLoader.LoadPrefab (j.PrefabTransport),
				MaxPerSlot = j.MaxPerSlot,
				ValueNewGame = j.ValueNewGame,
				IsValidNewGame = j.IsValidNewGame,
				SupplyValue = j.SupplyValue,
				ResourceType = ItemFunctions.GetItemResourceTypeFromKey (j.ResourceType),
			};
		}

		/// <summary>
		/// Copies the fuel-rod flag and value unchanged.
		/// </summary>
		public static PSIResourceSecond Convert (JsonPSI.JsonPSIResourceSecond j)
		{
			return new PSIResourceSecond () {
				IsFuelRod = j.IsFuelRod,
				Value = j.Value,
			};
		}

		/// <summary>
		/// Returns a new object without reading the argument, so any fields PSICurrency has keep
		/// their defaults and a null argument does not throw; the quest-object and special-item
		/// overloads below behave the same way.
		/// </summary>
		public static PSICurrency Convert (JsonPSI.JsonPSICurrency j)
		{
			return new PSICurrency () {
			};
		}

		public static PSIQuestObject Convert (JsonPSI.JsonPSIQuestObject j)
		{
			return new PSIQuestObject () {  	
			};
		}

		public static PSIItemSpecial Convert (JsonPSI.JsonPSIItemSpecial j)
		{
			return new PSIItemSpecial () {			
			};
		}
	}
}
