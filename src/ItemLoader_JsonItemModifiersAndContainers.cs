/*
 * Defines the shapes that JSON item data is read into and converts a few nested effect records
 * into their runtime counterparts. Each container class holds one list per record kind, and the
 * list's field name is the JSON key it reads from. Item records build up by inheritance: JsonItem
 * carries the shared JsonPSIItem and JsonPSISortInfo blocks, and subclasses such as
 * JsonItemResource, JsonItemConsumable and JsonItemFood each add further JsonPSI blocks. The
 * static Convert overloads in JsonItemsSE copy poisoning, mood and face data into Item* objects.
 * Field initializers and constructors supply the defaults that a record keeps when its JSON leaves
 * a key out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ITEM LOADER CLASS
/// </summary>
public static partial class ItemLoader
{
	partial class JsonItemsSM
	{
		/// <summary>
		/// Adds no fields to JsonItemSM. Its only effect is that these entries have their own type,
		/// separate from the other JsonItemSM records.
		/// </summary>
		[Serializable]
		public class JsonItemSMTemporary : JsonItemSM { } // for short term buffs managed by a timer
		[Serializable]
		public class JsonItemSMExpire : JsonItemSM        // for long term smods, mainly from SE, that dynamically adjust their value to the circumstances with caps, expirations, etc.
		{
			/// <summary>
			/// Has no initializer, so a record without this key gets 0. JsonItemSRExpire instead
			/// defaults its TimeExpire to 360.
			/// </summary>
			public float TimeExpire;
			public bool IsResetOnTrigger;
			/// <summary>
			/// int.MaxValue leaves stacking uncapped in practice unless the data sets a lower
			/// limit.
			/// </summary>
			public int MaxStackCount = int.MaxValue;
		}
		/// <summary>
		/// Like JsonItemSMTemporary, this adds no fields and only separates these entries by type.
		/// </summary>
		[Serializable]
		public class JsonItemSMExpectation : JsonItemSM { } // for expectations. should mainly be set depending on relationships, faction status, title, wealth, status, reputation, etc.
    }

	/// <summary> ResourceSide</summary>
	[Serializable]
	class JsonItemsSRContrainer
	{
		/// <summary>
		/// Each list is created empty, so a serializer that builds the object before filling it
		/// leaves an empty list rather than null when the JSON has no array for that key.
		/// </summary>
		public List<JsonItemsSR.JsonItemSRSpecial> JsonItemsSRSpecial = new List<JsonItemsSR.JsonItemSRSpecial>();
		public List<JsonItemsSR.JsonItemSRTemporary> JsonItemsSRTemporary = new List<JsonItemsSR.JsonItemSRTemporary>();
		public List<JsonItemsSR.JsonItemSRExpire> JsonItemsSRExpire = new List<JsonItemsSR.JsonItemSRExpire>();
	}
	[Serializable]
	class JsonItemsSR
    {
		[Serializable]
		public class JsonItemSR
		{
			public int ID;
			public string Title;
			public string Description;
			/// <summary>
			/// Defaults to 1, not 0, so a record that omits RSValue still carries a value of one.
			/// </summary>
			public int RSValue = 1;
		}
		[Serializable]
		public class JsonItemSRSpecial : JsonItemSR  // used for unique side-effects
		{
			/// <summary>
			/// This flag and the next are plain bools, so both are false unless the JSON turns them
			/// on.
			/// </summary>
			public bool IsShowAction0Trait;
			public bool IsShowAction1Trait;
		}
		[Serializable]
		public class JsonItemSRTemporary : JsonItemSR { } // for short term buffs managed by a timer
	    [Serializable]
		public class JsonItemSRExpire : JsonItemSR        // for long term smods, mainly from SE, that dynamically adjust their value to the circumstances with caps, expirations, etc.
		{
			public bool IsResetOnTrigger;
			/// <summary>
			/// A record that gives no TimeExpire falls back to 360.
			/// </summary>
			public float TimeExpire = 360f;
			public int MaxStackCount = int.MaxValue;
		}
	}
	/// <summary> SideEffect</summary>
	[Serializable]
	class JsonItemsSEContrainer
	{
		/// <summary>
		/// Follows the same scheme as the JsonItemsSR container: one list per subclass, so each
		/// array is read into the subclass that has its extra fields.
		/// </summary>
		public List<JsonItemsSE.JsonItemSESpecial> JsonItemsSESpecial = new List<JsonItemsSE.JsonItemSESpecial>();
		public List<JsonItemsSE.JsonItemSEExpire> JsonItemsSEExpire = new List<JsonItemsSE.JsonItemSEExpire>();
		public List<JsonItemsSE.JsonItemSEPoisoning> JsonItemsSEPoisoning = new List<JsonItemsSE.JsonItemSEPoisoning>();
		public List<JsonItemsSE.JsonItemSEBleeding> JsonItemsSEBleeding = new List<JsonItemsSE.JsonItemSEBleeding>();
		public List<JsonItemsSE.JsonItemSEBurning> JsonItemsSEBurning   = new List<JsonItemsSE.JsonItemSEBurning>();
		public List<JsonItemsSE.JsonItemSEPermanent> JsonItemsSEPermanent   = new List<JsonItemsSE.JsonItemSEPermanent>();
		public List<JsonItemsSE.JsonItemSEInjury> JsonItemsSEInjury   = new List<JsonItemsSE.JsonItemSEInjury>();
		/// <summary>
		/// This list is typed to the base JsonItemSE, so virus entries read only ID, Title, Sprite
		/// and SpriteBack, and any other keys in those objects are not read into it.
		/// </summary>
		public List<JsonItemsSE.JsonItemSE> JsonItemsSEVirus = new List<JsonItemsSE.JsonItemSE>();
	}
	[Serializable]
	partial class JsonItemsSE
    {
		/// <summary>
		/// Builds a new ItemSEPoisoningFollowSE and copies the four values across one by one. No
		/// check is made on the input, so a null j throws when its first field is read.
		/// </summary>
		public static ItemSEPoisoningFollowSE Convert(JsonItemsSE.JsonItemSEPoisoningFollowSE j)
        {
			ItemSEPoisoningFollowSE item = new ItemSEPoisoningFollowSE
			{
				PeakRange = j.PeakRange,
				PeakProbability = j.PeakProbability,
				PeakValue = j.PeakValue,
				SEFollow = j.SEFollow,
			};
			return item;
		}
		/// <summary>
		/// Copies the multiplier and the SEOverFlow id straight across with no scaling. For
		/// example, OverFlowMultiplier 1.5 and SEOverFlow 7 give a runtime object holding 1.5 and
		/// 7.
		/// </summary>
		public static ItemSEPoisoningOverFlowSE Convert(JsonItemsSE.JsonItemSEPoisoningOverFlowSE j)
		{
			ItemSEPoisoningOverFlowSE item = new ItemSEPoisoningOverFlowSE
			{
				OverFlowMultiplier = j.OverFlowMultiplier,
				SEOverFlow = j.SEOverFlow,
			};
			return item;
		}
		/// <summary>
		/// Maps each entry through the single-item overload and keeps the input order, so three
		/// JSON entries give three runtime entries in the same order. An empty list gives an empty
		/// list. A null list throws when foreach starts.
		/// </summary>
		public static List<ItemSEMoodInfluenceInfo> Convert(List<JsonItemsSE.JsonItemSEMoodInfluenceInfo> jl)
		{
			List<ItemSEMoodInfluenceInfo> list = new List<ItemSEMoodInfluenceInfo>();
			foreach (JsonItemsSE.JsonItemSEMoodInfluenceInfo j in jl)
			{
				// Overload resolution picks Convert(JsonItemSEMoodInfluenceInfo) here because j
				// has that static type, so this call does not recurse into the list overload.
				list.Add(Convert(j));
			}
			return list;
		}
		/// <summary>
		/// SMIDs is assigned by reference, so the runtime object and the JSON object share one
		/// List&lt;int&gt;. A change to one list shows in the other.
		/// </summary>
		public static ItemSEMoodInfluenceInfo Convert(JsonItemsSE.JsonItemSEMoodInfluenceInfo j)
		{
			ItemSEMoodInfluenceInfo item = new ItemSEMoodInfluenceInfo
			{
				Range = j.Range,
				SMIDs = j.SMIDs,
			};
			return item;
		}
		/// <summary>
		/// Range is copied directly, while the nested face expression goes through
		/// Convert(JsonPSIFaceExpression), so the face-set lookup also runs here.
		/// </summary>
		public static ItemSEFaceInfluenceInfo Convert(JsonItemsSE.JsonItemSEFaceInfluenceInfo j)
		{
			ItemSEFaceInfluenceInfo item = new ItemSEFaceInfluenceInfo
			{
				Range = j.Range,
				PSIFaceExpression = Convert(j.PSIFaceExpression)
			};
			return item;
		}
		/// <summary>
		/// FaceSet is a string key in the JSON. It is turned into the runtime face-set value by
		/// NpcCustomizationManager.GetFaceSetTypeOfKey, and Priority is copied unchanged.
		/// </summary>
		public static PSIFaceExpression Convert(JsonItemsSE.JsonPSIFaceExpression j)
		{
			PSIFaceExpression item = new PSIFaceExpression
			{
				FaceSet = NpcCustomizationManager.GetFaceSetTypeOfKey(j.FaceSet),
				Priority = j.Priority
			};
			return item;
		}

		[Serializable]
		public class JsonItemSE
		{
			public int ID;
			/// <summary>
			/// The default is the four-letter text "null", not a null reference. A record that
			/// omits Title therefore passes a null check and shows that text.
			/// </summary>
			public string Title = "null";
			public string Sprite;
			public string SpriteBack;
		}
		[Serializable]
		public class JsonItemSEExpire : JsonItemSE
		{
			public float MaxTimeRecover;
			public float MaxValue;
			public float MaxDamage;
			public float RunSpeedModifier;
			public float WorkSpeedModifier;
		}
	    [Serializable]
		public class JsonItemSEPoisoning : JsonItemSE
		{
			public string Type;
			/// <summary>
			/// Defaults to 0.1 when the data gives no UpdateRate.
			/// </summary>
			public float UpdateRate = 0.1f;
			public float MaxRecoverTime;
			/// <summary>
			/// Unset, this stays the zero vector (0, 0).
			/// </summary>
			public Vector2 ImmobilizedRange;
			public float UIPriority;
			public float StatusDamage;
			public float StatusDamageFactor;
			public bool IsMortal;
			public bool IsReactingToHealingFactor;
			/// <summary>
			/// These nested lists and objects start non-null. Code that reads them, for example
			/// Convert(JsonItemSEFaceInfluenceInfo), which reads j.PSIFaceExpression, then gets
			/// empty defaults instead of a null when the JSON leaves a block out.
			/// </summary>
			public List<JsonNpcAttributeInfo> JsonNpcAttributeInfos = new List<JsonNpcAttributeInfo>();
			public List<JsonItemsSE.JsonItemSEMoodInfluenceInfo> ItemSEMoodInfluenceInfos = new List<JsonItemsSE.JsonItemSEMoodInfluenceInfo>();
			public JsonItemsSE.JsonItemSEFaceInfluenceInfo ItemSEFaceInfluenceInfo = new JsonItemsSE.JsonItemSEFaceInfluenceInfo();
			public JsonItemsSE.JsonItemSEPoisoningFollowSE ItemSEPoisoningFollowSE = new JsonItemsSE.JsonItemSEPoisoningFollowSE();
			public JsonItemsSE.JsonItemSEPoisoningOverFlowSE ItemSEPoisoningOverFlowSE = new JsonItemsSE.JsonItemSEPoisoningOverFlowSE();
		}
		[Serializable]
		public partial class JsonItemSEPoisoningFollowSE
		{
			/// <summary>
			/// An int id that the poisoning follow-up Convert copies into the runtime SEFollow.
			/// </summary>
			public int SEFollow;
		}
		[Serializable]
		public class JsonItemSEPoisoningOverFlowSE
		{
			/// <summary>
			/// Copied as is by the overflow Convert. Unset, it stays 0.
			/// </summary>
			public float OverFlowMultiplier;
			public int SEOverFlow;
		}
		[Serializable]
		public partial class JsonItemSEMoodInfluenceInfo
        {
			public List<int> SMIDs;
			/// <summary>
			/// Range defaults to (0, 1) and SMIDs to an empty list. A mood entry given with no keys
			/// therefore still has a full range and no ids.
			/// </summary>
			public JsonItemSEMoodInfluenceInfo()
            {
				Range = new Vector2(0, 1);
				SMIDs = new List<int>();
			}
        }
		[Serializable]
		public partial class JsonItemSEFaceInfluenceInfo
		{
			public JsonPSIFaceExpression PSIFaceExpression;
			/// <summary>
			/// Sets Range to (0, 1) and always creates PSIFaceExpression. This keeps the nested
			/// Convert from receiving null when the JSON has no face expression.
			/// </summary>
			public JsonItemSEFaceInfluenceInfo()
			{
				Range = new Vector2(0, 1);
				PSIFaceExpression = new JsonPSIFaceExpression();
			}
		}
		[Serializable]
		public class JsonPSIFaceExpression
		{
			/// <summary>
			/// A key string that Convert(JsonPSIFaceExpression) resolves through
			/// NpcCustomizationManager.
			/// </summary>
			public string FaceSet;
			public float Priority;
		}
		/// <summary>
		/// Adds only the attribute list, which starts empty, to the base JsonItemSE fields.
		/// </summary>
		[Serializable]
		public class JsonItemSESpecial : JsonItemSE { public List<JsonNpcAttributeInfo> JsonNpcAttributeInfos = new List<JsonNpcAttributeInfo>(); }
		[Serializable]
		public class JsonItemSEBleeding : JsonItemSE
		{
			/// <summary>
			/// Defaults to 0.5 when the data omits it.
			/// </summary>
			public float RecoverFactor = 0.5f;
		}
		[Serializable]
		public partial class JsonItemSEBurning : JsonItemSE
		{
			//right / bottom / left
			public List<string> Titles;
			/// <summary>
			/// Has no initializer, so it is 0 when absent.
			/// </summary>
			public float ImmobilizedWhenUnder;
			public float RecoverFactor;

			/// <summary>
			/// Sets the defaults for a burning record: an empty Titles list, zero ShockTime and
			/// ImmobilizedTime ranges, and a RecoverFactor of 0.5, the same as JsonItemSEBleeding.
			/// </summary>
			public JsonItemSEBurning()
			{
				Titles = new List<string>();
				ShockTime = new Vector2(0, 0);
				ImmobilizedTime = new Vector2(0, 0);
				RecoverFactor = 0.5f;
			}
		}
		/// <summary>
		/// This and JsonItemSEInjury add no fields. Their separate types only route each JSON array
		/// into its own container list.
		/// </summary>
		[Serializable]
		public class JsonItemSEPermanent : JsonItemSE { }
		[Serializable]
		public class JsonItemSEInjury : JsonItemSE { }
	}

	/// <summary> CToolboxs </summary>
	[Serializable]
	class JsonItemsCToolContrainer
    {
		/// <summary>
		/// The one list here holds JsonItemCTool, which does not derive from JsonItem and so has no
		/// PSI blocks.
		/// </summary>
		public List<JsonItems.JsonItemCTool> JsonItemsCTool = new List<JsonItems.JsonItemCTool>();
	}

	/// <summary> Summmaries json array of all resources </summary>
	[Serializable]
	class JsonItemsResourceContrainer
	{
		/// <summary>
		/// Each list is typed to the subclass it reads. A currency or rocket entry therefore gets
		/// its extra JsonPSI blocks in addition to all the JsonItemResource fields.
		/// </summary>
		public List<JsonItems.JsonItemResource> JsonItemsResource = new List<JsonItems.JsonItemResource>();
		public List<JsonItems.JsonItemRocket> JsonItemsRocket = new List<JsonItems.JsonItemRocket>();
		public List<JsonItems.JsonItemCurrency> JsonItemsCurrency = new List<JsonItems.JsonItemCurrency>();
		/// <summary>
		/// The key for this list is exactly JsonItemQuestObject, singular and without the JsonItems
		/// prefix. JsonItemSpecial below follows the same pattern, so the data has to use these
		/// exact names.
		/// </summary>
		public List<JsonItems.JsonItemQuestObject> JsonItemQuestObject = new List<JsonItems.JsonItemQuestObject>();
		public List<JsonItems.JsonItemSpecial> JsonItemSpecial = new List<JsonItems.JsonItemSpecial>();
	}

	/// <summary>
	/// One list per weapon kind. The field name of each list is the JSON array key that fills it.
	/// </summary>
	[Serializable]
	class JsonItemsWeaponContrainer
	{
		public List<JsonItems.JsonItemWeaponMeele> JsonItemsWeaponMeele = new List<JsonItems.JsonItemWeaponMeele>();
		public List<JsonItems.JsonItemWeaponBlock> JsonItemsWeaponBlock = new List<JsonItems.JsonItemWeaponBlock>();
		public List<JsonItems.JsonItemWeaponRange> JsonItemsWeaponRange = new List<JsonItems.JsonItemWeaponRange>();
		public List<JsonItems.JsonItemWeaponRangeBow> JsonItemsWeaponRangeBow = new List<JsonItems.JsonItemWeaponRangeBow>();
		public List<JsonItems.JsonItemWeaponRangeGun> JsonItemsWeaponRangeGun = new List<JsonItems.JsonItemWeaponRangeGun>();
		public List<JsonItems.JsonItemWeaponRangeRPG> JsonItemsWeaponRangeRPG = new List<JsonItems.JsonItemWeaponRangeRPG>();
		public List<JsonItems.JsonItemWeaponRangeFlamethrower> JsonItemsWeaponRangeFlamethrower = new List<JsonItems.JsonItemWeaponRangeFlamethrower>();
	}

	/// <summary>
	/// Food and substance entries are read from two separate arrays of this one container.
	/// </summary>
	[Serializable]
	class JsonItemsFoodContrainer
	{
		public List<JsonItems.JsonItemFood> JsonItemsFood = new List<JsonItems.JsonItemFood>();
		public List<JsonItems.JsonItemSubstance> JsonItemsSubstance = new List<JsonItems.JsonItemSubstance>();
	}

	/// <summary>
	/// Holds a single list. An absent JsonItemsButcher array leaves it empty.
	/// </summary>
	[Serializable]
	class JsonItemsButcherContrainer
	{
		public List<JsonItems.JsonItemButcher> JsonItemsButcher = new List<JsonItems.JsonItemButcher>();
	}

	[Serializable]
	class JsonItemsClothesContrainer
	{
		public List<JsonItems.JsonItemClothes> JsonItemsClothes = new List<JsonItems.JsonItemClothes>();
	}

	/// <summary>
	/// This is the only container here spelled "Container". The JSON key is the field name below in
	/// any case.
	/// </summary>
	[Serializable]
	class JsonItemsMedicineContainer
	{
		public List<JsonItems.JsonItemMedicine> JsonItemsMedicine = new List<JsonItems.JsonItemMedicine>();
	}

	/// <summary>
	/// One list per build component kind. Field names do not always match their types: Fence is
	/// read from the key JsonItemsBuildComponentFences, and PowerMPConnector from
	/// JsonItemsBuildComponentMPConnector.
	/// </summary>
	[Serializable]
	class JsonItemsBuildComponentContrainer
    {
		// should match: BuildComponentInfoPrefix enum
		public List<JsonItems.JsonItemBuildComponentCraft> JsonItemsBuildComponentCraft = new List<JsonItems.JsonItemBuildComponentCraft>();
		public List<JsonItems.JsonItemBuildComponentBed> JsonItemsBuildComponentBed = new List<JsonItems.JsonItemBuildComponentBed>();
		public List<JsonItems.JsonItemBuildComponentFurniture> JsonItemsBuildComponentFurniture = new List<JsonItems.JsonItemBuildComponentFurniture>();
		public List<JsonItems.JsonItemBuildComponentDoor> JsonItemsBuildComponentDoor = new List<JsonItems.JsonItemBuildComponentDoor>();
		public List<JsonItems.JsonItemBuildComponentWindow> JsonItemsBuildComponentWindow = new List<JsonItems.JsonItemBuildComponentWindow>();
		public List<JsonItems.JsonItemBuildComponentFence> JsonItemsBuildComponentFences = new List<JsonItems.JsonItemBuildComponentFence>();
		public List<JsonItems.JsonItemBuildComponentPowerSwitch> JsonItemsBuildComponentPowerSwitch = new List<JsonItems.JsonItemBuildComponentPowerSwitch>();
		public List<JsonItems.JsonItemBuildComponentPowerCable> JsonItemsBuildComponentPowerCable = new List<JsonItems.JsonItemBuildComponentPowerCable>();
		public List<JsonItems.JsonItemBuildComponentWall> JsonItemsBuildComponentWall = new List<JsonItems.JsonItemBuildComponentWall>();
		public List<JsonItems.JsonItemBuildComponentPowerMPConnector> JsonItemsBuildComponentMPConnector = new List<JsonItems.JsonItemBuildComponentPowerMPConnector>();
		public List<JsonItems.JsonItemBuildComponentPowerGenerator> JsonItemsBuildComponentPowerGenerator = new List<JsonItems.JsonItemBuildComponentPowerGenerator>();
		public List<JsonItems.JsonItemBuildComponentPowerBattery> JsonItemsBuildComponentPowerBattery = new List<JsonItems.JsonItemBuildComponentPowerBattery>();
		public List<JsonItems.JsonItemBuildComponentCoolingSystem> JsonItemsBuildComponentCoolingSystem = new List<JsonItems.JsonItemBuildComponentCoolingSystem>();
		public List<JsonItems.JsonItemBuildComponentScience> JsonItemsBuildComponentScience = new List<JsonItems.JsonItemBuildComponentScience>();
		public List<JsonItems.JsonItemBuildComponentTestTarget> JsonItemsBuildComponentTestTarget = new List<JsonItems.JsonItemBuildComponentTestTarget>();
		public List<JsonItems.JsonItemBuildComponentTurret> JsonItemsBuildComponentTurret = new List<JsonItems.JsonItemBuildComponentTurret>();
		public List<JsonItems.JsonItemBuildComponentArtillery> JsonItemsBuildComponentArtillery = new List<JsonItems.JsonItemBuildComponentArtillery>();
		public List<JsonItems.JsonItemBuildComponentGrave> JsonItemsBuildComponentGrave = new List<JsonItems.JsonItemBuildComponentGrave>();
		public List<JsonItems.JsonItemBuildComponentWeatherForecastMachine> JsonItemsBuildComponentWeatherForecastMachine = new List<JsonItems.JsonItemBuildComponentWeatherForecastMachine>();
		public List<JsonItems.JsonItemBuildComponentSprinkler> JsonItemsBuildComponentSprinkler = new List<JsonItems.JsonItemBuildComponentSprinkler>();
		public List<JsonItems.JsonItemBuildComponentLightningProtector> JsonItemsBuildComponentLightningProtector = new List<JsonItems.JsonItemBuildComponentLightningProtector>();
		public List<JsonItems.JsonItemBuildComponentColonyStone> JsonItemsBuildComponentColonyStone = new List<JsonItems.JsonItemBuildComponentColonyStone>();
		public List<JsonItems.JsonItemBuildComponentResourceBurner> JsonItemsBuildComponentResourceBurner = new List<JsonItems.JsonItemBuildComponentResourceBurner>();
		public List<JsonItems.JsonItemBuildComponentResourceScanner> JsonItemsBuildComponentResourceScanner = new List<JsonItems.JsonItemBuildComponentResourceScanner>();
		public List<JsonItems.JsonItemBuildComponentDeepDrilling> JsonItemsBuildComponentDeepDrilling = new List<JsonItems.JsonItemBuildComponentDeepDrilling>();
		public List<JsonItems.JsonItemBuildComponentReactorComponent> JsonItemsBuildComponentReactorComponent = new List<JsonItems.JsonItemBuildComponentReactorComponent>();
		public List<JsonItems.JsonItemBuildComponentDisposal> JsonItemsBuildComponentDisposal = new List<JsonItems.JsonItemBuildComponentDisposal>();
		public List<JsonItems.JsonItemBuildComponentNest> JsonItemsBuildComponentNest = new List<JsonItems.JsonItemBuildComponentNest>();
		public List<JsonItems.JsonItemBuildComponentNoticeBoard> JsonItemsBuildComponentNoticeBoard = new List<JsonItems.JsonItemBuildComponentNoticeBoard>();
		public List<JsonItems.JsonItemBuildComponentEntertainment> JsonItemsBuildComponentEntertainment = new List<JsonItems.JsonItemBuildComponentEntertainment>();
		public List<JsonItems.JsonItemBuildComponentOnWall> JsonItemsBuildComponentOnWall = new List<JsonItems.JsonItemBuildComponentOnWall>();
		public List<JsonItems.JsonItemBuildComponentGatheringPoint> JsonItemsBuildComponentGatheringPoint = new List<JsonItems.JsonItemBuildComponentGatheringPoint>();
		public List<JsonItems.JsonItemBuildComponentInteraction> JsonItemsBuildComponentInteraction = new List<JsonItems.JsonItemBuildComponentInteraction>();
		public List<JsonItems.JsonItemBuildComponentRadioComponent> JsonItemsBuildComponentRadioComponent = new List<JsonItems.JsonItemBuildComponentRadioComponent>();
		public List<JsonItems.JsonItemBuildComponentSpaceProgram> JsonItemsBuildComponentSpaceProgram = new List<JsonItems.JsonItemBuildComponentSpaceProgram>();
	}

	/// <summary>
	/// Grass and plant entries for terrain are read from two arrays of this one container.
	/// </summary>
	[Serializable]
	class JsonItemsTerrainPlantContrainer
    {
		public List<JsonItems.JsonItemTerrainGrass> JsonItemsTerrainGrass = new List<JsonItems.JsonItemTerrainGrass>();
		public List<JsonItems.JsonItemTerrainPlant> JsonItemsTerrainPlant = new List<JsonItems.JsonItemTerrainPlant>();
    }

	[Serializable]
	class JsonItemsTerrainRockContrainer
	{
		public List<JsonItems.JsonItemTerrainRock> JsonItemsTerrainRock = new List<JsonItems.JsonItemTerrainRock>();
	}

	[Serializable]
	class JsonItemsTerrainTreeContrainer
	{
		public List<JsonItems.JsonItemTerrainTree> JsonItemsTerrainTree = new List<JsonItems.JsonItemTerrainTree>();
	}

	[Serializable]
	class JsonItemsMineralResourcesContrainer
	{
		public List<JsonItems.JsonItemMineralResource> JsonItemsMineralResource = new List<JsonItems.JsonItemMineralResource>();
	}

	/// <summary>
	/// Combined-info, colonist and animal records are read into three separate lists of one
	/// container.
	/// </summary>
	[Serializable]
	class JsonItemsCreaturesContrainer
	{
		/// <summary>
		/// Entries here are JsonItemCombinedInfo, which carries the shared JsonItem blocks plus a
		/// list of int ids.
		/// </summary>
		public List<JsonItems.JsonItemCombinedInfo> JsonItemCombinedInfos = new List<JsonItems.JsonItemCombinedInfo>();
		public List<JsonItems.JsonItemColonist> JsonItemsColonist = new List<JsonItems.JsonItemColonist>();
		public List<JsonItems.JsonItemAnimal> JsonItemsAnimal = new List<JsonItems.JsonItemAnimal>();
	}

	/// <summary>
	/// JSON Item Classes.
	/// </summary>
	[Serializable]
	partial class JsonItems
    {
		/// <summary>
		/// ItemsCombined starts as an empty list, so an entry without that key holds no ids rather
		/// than null.
		/// </summary>
		[Serializable]
		public class JsonItemCombinedInfo : JsonItem
		{
			public List<int> ItemsCombined = new List<int>();
		}
		/// <summary>
		/// Top level class that declares common members of all Item types.
		/// </summary>
		[Serializable]
		public class JsonItem
		{
			/// <summary>
			/// Every record type that derives from JsonItem starts with these two blocks already
			/// created, even if the JSON omits them.
			/// </summary>
			public JsonPSI.JsonPSIItem JsonPSIItem = new JsonPSI.JsonPSIItem();
			public JsonPSI.JsonPSISortInfo JsonPSISortInfo = new JsonPSI.JsonPSISortInfo();
		}
		/// <summary>
		/// Holds only two strings, PrefabTool and Key, and has none of the shared JsonItem blocks.
		/// </summary>
		[Serializable]
		public class JsonItemCTool
        {
			public string PrefabTool;
			public string Key;
		}
		/// <summary>
		/// The base for currency, quest objects, special items, rockets and consumables. Each of
		/// these inherits all seven blocks below, and every block is pre-created.
		/// </summary>
		[Serializable]
		public class JsonItemResource : JsonItem
		{
			public JsonPSI.JsonPSIResource	  JsonPSIResource     = new JsonPSI.JsonPSIResource();
			public JsonPSI.JsonPSIResourceSecond JsonPSIResourceSecond = new JsonPSI.JsonPSIResourceSecond();
			public JsonPSI.JsonPSIDecay		  JsonPSIDecay 	      = new JsonPSI.JsonPSIDecay();
			public JsonPSI.JsonPSICraft		  JsonPSICraft 	      = new JsonPSI.JsonPSICraft();
			public JsonPSI.JsonPSIDismantle	  JsonPSIDismantle    = new JsonPSI.JsonPSIDismantle();
			public JsonPSI.JsonPSIResourceBurn JsonPSIResourceBurn = new JsonPSI.JsonPSIResourceBurn();
			public JsonPSI.JsonPSIRadiationSource JsonPSIRadiationSource = new JsonPSI.JsonPSIRadiationSource();
		}
		/// <summary>
		/// Adds one JsonPSICurrency block on top of everything in JsonItemResource.
		/// </summary>
		[Serializable]
		public class JsonItemCurrency : JsonItemResource
		{
			public JsonPSI.JsonPSICurrency JsonPSICurrency = new JsonPSI.JsonPSICurrency();
		}
		/// <summary>
		/// Adds one JsonPSIQuestObject block on top of the resource fields.
		/// </summary>
		[Serializable]
		public class JsonItemQuestObject : JsonItemResource
        {
			public JsonPSI.JsonPSIQuestObject JsonPSIQuestObject = new JsonPSI.JsonPSIQuestObject();
		}
		/// <summary>
		/// Adds one JsonPSIItemSpecial block on top of the resource fields.
		/// </summary>
		[Serializable]
		public class JsonItemSpecial : JsonItemResource
		{
			public JsonPSI.JsonPSIItemSpecial JsonPSIItemSpecial = new JsonPSI.JsonPSIItemSpecial();
		}

		/// <summary>
		/// Besides the inherited JsonPSIRadiationSource, a rocket holds a second radiation source
		/// block, AmmoPSIRadiationSource, and a radiation explosion block. These are separate
		/// objects with separate JSON keys.
		/// </summary>
		[Serializable]
		public class JsonItemRocket : JsonItemResource
		{
			/// <summary>
			/// A string key. It has no initializer, so it is null when the JSON omits it.
			/// </summary>
			public string KeyRadiationObject;
			public JsonPSI.JsonPSIRocket JsonPSIRocket = new JsonPSI.JsonPSIRocket();
			public JsonPSI.JsonPSIExplosion JsonPSIExplosion = new JsonPSI.JsonPSIExplosion();
			public JsonPSI.JsonPSIRadiationSource AmmoPSIRadiationSource = new JsonPSI.JsonPSIRadiationSource();
			public JsonPSI.JsonPSIRadiationExplosion AmmoPSIRadiationExplosion = new JsonPSI.JsonPSIRadiationExplosion();
		}

		/// <summary>
		/// No container list shown takes this type directly. It is the base that JsonItemFood
		/// extends.
		/// </summary>
		[Serializable]
		public class JsonItemConsumable : JsonItemResource
		{
			public JsonPSI.JsonPSIConsume JsonPSIConsume = new JsonPSI.JsonPSIConsume();
			public JsonPSI.JsonPSIJobIconInfo JsonPSIJobIconInfo = new JsonPSI.JsonPSIJobIconInfo();
		}

		/// <summary>
		/// The chain here is JsonItem, then JsonItemResource, then JsonItemConsumable, then
		/// JsonItemFood. A food record therefore carries the shared item blocks, the resource
		/// blocks, the consume and job-icon blocks, and JsonPSIFood.
		/// </summary>
		[Serializable]
		public class JsonItemFood : JsonItemConsumable
		{
			public JsonPSI.JsonPSIFood JsonPSIFood = new JsonPSI.JsonPSIFood();
		}
	}
}
