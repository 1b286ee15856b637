/*
 * Turns deserialized JSON records into runtime objects for build components, SM, SR and SE
 * entries, tools and ordinary items, and registers finished items in ItemDataBase. The file
 * loaders share one pattern: build a path with CreatePath, read a container with LoadT, walk each
 * typed list in a fixed order, create the matching item, run the shared copy step and then the
 * subtype step, and hand the item to the database. The build-component methods only fill an item
 * they are given, mostly by passing each JSON block through JsonPSI.Convert. The fence method also
 * picks mesh data by key. LoadItems and the tool and item loaders are coroutines that yield
 * between steps, while the SM, SR and SE loaders run in a single pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static partial class ItemLoader {

    /// <summary>
    /// Fills the general PSI blocks of a build component with one JsonPSI.Convert call per block.
    /// It creates nothing and registers nothing; it only writes to i.
    /// </summary>
    static void LoadJsonItemBuildComponent(ItemBuildComponent i, ItemLoader.JsonItems.JsonItemBuildComponent j) {
        i.PSIBuildGeneral = JsonPSI.Convert(j.JsonPSIBuildGeneral);
        i.PSIBuildBlockInfo = JsonPSI.Convert(j.JsonPSIBuildBlockInfo);
        i.PSIBuildInfo = JsonPSI.Convert(j.JsonPSIBuildInfo);
        i.PSIBuildRepairInfo = JsonPSI.Convert(j.JsonPSIBuildRepairInfo);
        i.PSIBuildWeatherInfo = JsonPSI.Convert(j.JsonPSIBuildWeatherInfo);
        i.PSIBuildFailInfo = JsonPSI.Convert(j.JsonPSIBuildFailInfo);
        i.PSIBuildStatus = JsonPSI.Convert(j.JsonPSIBuildStatus);
        i.PSIBuildRoomInfo = JsonPSI.Convert(j.JsonPSIBuildRoomInfo);
        i.PSIBuildModules = JsonPSI.Convert(j.JsonPSIBuildModules);
        i.PSIBuildDefenceInfo = JsonPSI.Convert(j.JsonPSIBuildDefenceInfo);
        i.PSIBuildFunctionInfo = JsonPSI.Convert(j.JsonPSIBuildFunctionInfo);
        i.PSIBuildExplosionInfo = JsonPSI.Convert(j.JsonPSIBuildExplosionInfo);
        i.PSIToolEffectInfo = JsonPSI.Convert(j.JsonPSIToolEffectInfo);
        i.PSIBuildAttackReactInfo = JsonPSI.Convert(j.JsonPSIBuildAttackReactInfo);
    }
    /// <summary>
    /// This and the one-line loaders after it each convert a single JSON block into the matching
    /// PSI field of one component subtype.
    /// </summary>
    static void LoadJsonItemBuildComponentNoticeBoard(ItemBuildComponentNoticeBoard i, ItemLoader.JsonItems.JsonItemBuildComponentNoticeBoard j) {
        i.PSIBuildNoticeBoardInfo = JsonPSI.Convert(j.JsonPSIBuildNoticeBoardInfo);
    }
    static void LoadJsonItemBuildComponentEntertainment(ItemBuildComponentEntertainment i, ItemLoader.JsonItems.JsonItemBuildComponentEntertainment j) {
        i.PSIBuildEntertainmentInfo = JsonPSI.Convert(j.JsonPSIBuildEntertainmentInfo);
    }
    static void LoadJsonItemBuildComponentOnWall(ItemBuildComponentOnWall i, ItemLoader.JsonItems.JsonItemBuildComponentOnWall j) {
        i.PSIBuildOnWallPictureInfo = JsonPSI.Convert(j.JsonPSIBuildOnWallPictureInfo);
    }
    static void LoadJsonItemBuildComponentGatheringPoint(ItemBuildComponentGatheringPoint i, ItemLoader.JsonItems.JsonItemBuildComponentGatheringPoint j) {
        i.PSIBuildGatheringPointInfo = JsonPSI.Convert(j.JsonPSIBuildGatheringPointInfo);
    }
    static void LoadJsonItemBuildComponentInteraction(ItemBuildComponentInteraction i, ItemLoader.JsonItems.JsonItemBuildComponentInteraction j) {
        i.PSIBuildInteractionInfo = JsonPSI.Convert(j.JsonPSIBuildInteractionInfo);
    }
    static void LoadJsonItemBuildComponentRadioComponent(ItemBuildComponentRadioComponent i, ItemLoader.JsonItems.JsonItemBuildComponentRadioComponent j) {
        i.PSIBuildRadioComponentInfo = JsonPSI.Convert(j.JsonPSIBuildRadioComponentInfo);
    }
    static void LoadJsonItemBuildComponentSpaceProgram(ItemBuildComponentSpaceProgram i, ItemLoader.JsonItems.JsonItemBuildComponentSpaceProgram j) {
        i.PSIBuildSpaceProgramInfo = JsonPSI.Convert(j.JsonPSIBuildSpaceProgramInfo);
    }
    static void LoadJsonItemBuildComponentBed(ItemBuildComponentBed i, ItemLoader.JsonItems.JsonItemBuildComponentBed j) {
        i.PSIBuildBedInfo = JsonPSI.Convert(j.JsonPSIBuildBedInfo);
    }
    static void LoadJsonItemBuildComponentDoor(ItemBuildComponentDoor i, ItemLoader.JsonItems.JsonItemBuildComponentDoor j) {
        i.PSIBuildDoorInfo = JsonPSI.Convert(j.JsonPSIBuildDoorInfo);
    }
    static void LoadJsonItemBuildComponentWindow(ItemBuildComponentWindow i, ItemLoader.JsonItems.JsonItemBuildComponentWindow j) {
        i.PSIBuildWindowInfo = JsonPSI.Convert(j.JsonPSIBuildWindowInfo);
    }
    static void LoadJsonItemBuildComponentCraft(ItemBuildComponentCraft i, ItemLoader.JsonItems.JsonItemBuildComponentCraft j) {
        i.PSIBuildCraftInfo = JsonPSI.Convert(j.JsonPSIBuildCraftInfo);
    }
    /// <summary>
    /// After converting the fence block, picks mesh plane data by MeshKey. The key must match
    /// exactly: comparison is case-sensitive, so "Wood" or "wood " match no branch. A key outside
    /// the four listed, including a null key, leaves all three mesh fields as they were.
    /// </summary>
    static void LoadJsonItemBuildComponentFences(ItemBuildComponentFence i, ItemLoader.JsonItems.JsonItemBuildComponentFence j) {
        i.PSIBuildComponentFence = JsonPSI.Convert(j.JsonPSIBuildComponentFence);

        // Wood, stone and metal each use one mesh set for the main, second and total fields, so
        // all three fields get the same value.
        if (i.PSIBuildComponentFence.MeshKey == "wood") {
            // Every branch reads through MainManager.BuildingManager.BuildMeshManager, so that
            // chain must be reachable when fence items load.
            i.MeshPlanesInfoFence = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoFence00;
            i.MeshPlanesInfoFence2 = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoFence00;
            i.MeshPlanesInfoFenceTotal = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoFence00;
        }
        else if (i.PSIBuildComponentFence.MeshKey == "stone") {
            i.MeshPlanesInfoFence = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoStoneFence00;
            i.MeshPlanesInfoFence2 = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoStoneFence00;
            i.MeshPlanesInfoFenceTotal = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoStoneFence00;
        }
        else if (i.PSIBuildComponentFence.MeshKey == "barbedwire") {
            i.MeshPlanesInfoFence = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoBarbedWireFence00;
            i.MeshPlanesInfoFence2 = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoBarbedWireFence00_Wire;
            i.MeshPlanesInfoFenceTotal = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoBarbedWireFence00_Total;
        }
        else if (i.PSIBuildComponentFence.MeshKey == "metal") {
            i.MeshPlanesInfoFence = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoMetalFence00;
            i.MeshPlanesInfoFence2 = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoMetalFence00;
            i.MeshPlanesInfoFenceTotal = MainManager.BuildingManager.BuildMeshManager.MeshPlanesInfoMetalFence00;
        }
    }
    static void LoadJsonItemBuildComponentPowerGenerator(ItemBuildComponentPowerGenerator i, ItemLoader.JsonItems.JsonItemBuildComponentPowerGenerator j) {
 
    }
    static void LoadJsonItemBuildComponentPowerBattery(ItemBuildComponentPowerBattery i, ItemLoader.JsonItems.JsonItemBuildComponentPowerBattery j) {
  
    }
    static void LoadJsonItemBuildComponentCoolingSystem(ItemBuildComponentCoolingSystem i, ItemLoader.JsonItems.JsonItemBuildComponentCoolingSystem j) {
   
    }
    static void LoadJsonItemBuildComponentScience(ItemBuildComponentScience i, ItemLoader.JsonItems.JsonItemBuildComponentScience j) {
        i.PSIBuildScienceInfo = JsonPSI.Convert(j.JsonPSIBuildScienceInfo);
    }
    static void LoadJsonItemBuildComponentTestTarget(ItemBuildComponentTestTarget i, ItemLoader.JsonItems.JsonItemBuildComponentTestTarget j) {
        i.PSIBuildTestTargetInfo = JsonPSI.Convert(j.JsonPSIBuildTestTargetInfo);
    }
    /// <summary>
    /// A turret converts four separate blocks: its own component block plus range, gun and shell
    /// data.
    /// </summary>
    static void LoadJsonItemBuildComponentTurret(ItemBuildComponentTurret i, ItemLoader.JsonItems.JsonItemBuildComponentTurret j) {
        i.PSIBuildComponentTurret = JsonPSI.Convert(j.JsonPSIBuildComponentTurret);
        i.PSICombatInfoRange = JsonPSI.Convert(j.JsonPSICombatInfoRange);
        i.PSIWeaponGunInfo = JsonPSI.Convert(j.JsonPSIWeaponGunInfo);
        i.PSIWeaponShellInfo = JsonPSI.Convert(j.JsonPSIWeaponShellInfo);
    }
    /// <summary>
    /// Artillery converts its component block, its artillery weapon data and its ammo item data,
    /// each separately.
    /// </summary>
    static void LoadJsonItemBuildComponentArtillery(ItemBuildComponentArtillery i, ItemLoader.JsonItems.JsonItemBuildComponentArtillery j) {
        i.PSIBuildComponentArtillery = JsonPSI.Convert(j.JsonPSIBuildComponentArtillery);
        i.PSIWeaponArtilleryInfo = JsonPSI.Convert(j.JsonPSIWeaponArtilleryInfo);
        i.PSIWeaponAmmoItemsInfo = JsonPSI.Convert(j.JsonPSIWeaponAmmoItemsInfo);
    }
    static void LoadJsonItemBuildComponentResourceScanner(ItemBuildComponentResourceScanner i, ItemLoader.JsonItems.JsonItemBuildComponentResourceScanner j) {
        i.PSIBuildComponentResourceScanner = JsonPSI.Convert(j.JsonPSIBuildComponentResourceScanner);
    }
    static void LoadJsonItemBuildComponentDeepDrilling(ItemBuildComponentDeepDrilling i, ItemLoader.JsonItems.JsonItemBuildComponentDeepDrilling j) {
        i.PSIBuildComponentDeepDrilling = JsonPSI.Convert(j.JsonPSIBuildComponentDeepDrilling);
    }
    static void LoadJsonItemBuildComponentDisposal(ItemBuildComponentDisposal i, ItemLoader.JsonItems.JsonItemBuildComponentDisposal j) {
        i.PSIBuildComponentDisposal = JsonPSI.Convert(j.JsonPSIBuildComponentDisposal);
    }
    static void LoadJsonItemBuildComponentNest(ItemBuildComponentNest i, ItemLoader.JsonItems.JsonItemBuildComponentNest j) {
        i.PSIBuildComponentNest = JsonPSI.Convert(j.JsonPSIBuildComponentNest);
    }
    static void LoadJsonItemBuildComponentReactorComponent(ItemBuildComponentReactorComponent i, ItemLoader.JsonItems.JsonItemBuildComponentReactorComponent j) {
        i.PSIBuildComponentReactorComponent = JsonPSI.Convert(j.JsonPSIBuildComponentReactorComponent);
    }
    static void LoadJsonItemBuildComponentGrave(ItemBuildComponentGrave i, ItemLoader.JsonItems.JsonItemBuildComponentGrave j) {
        i.PSIBuildComponentGrave = JsonPSI.Convert(j.JsonPSIBuildComponentGrave);
    }
    static void LoadJsonItemBuildComponentWeatherForecastMachine(ItemBuildComponentWeatherForecastMachine i, ItemLoader.JsonItems.JsonItemBuildComponentWeatherForecastMachine j) {
        i.PSIBuildComponentWeatherForecastMachine = JsonPSI.Convert(j.JsonPSIBuildComponentWeatherForecastMachine);
    }
    static void LoadJsonItemBuildComponentSprinkler(ItemBuildComponentSprinkler i, ItemLoader.JsonItems.JsonItemBuildComponentSprinkler j) {
        i.PSIBuildComponentSprinkler = JsonPSI.Convert(j.JsonPSIBuildComponentSprinkler);
    }
    static void LoadJsonItemBuildComponentColonyStone(ItemBuildComponentColonyStone i, ItemLoader.JsonItems.JsonItemBuildComponentColonyStone j) {
        i.PSIBuildComponentColonyStone = JsonPSI.Convert(j.JsonPSIBuildComponentColonyStone);
    }
    static void LoadJsonItemBuildComponentResourceBurner(ItemBuildComponentResourceBurner i, ItemLoader.JsonItems.JsonItemBuildComponentResourceBurner j) {
        i.PSIBuildResourceBurnInfo = JsonPSI.Convert(j.JsonPSIBuildResourceBurnInfo);
    }
    /// <summary>
    /// The target field is spelled Lighting and the source Lightning, so a rename or search must
    /// cover both spellings.
    /// </summary>
    static void LoadJsonItemBuildComponentLightningProtector(ItemBuildComponentLightningProtector i,
        ItemLoader.JsonItems.JsonItemBuildComponentLightningProtector j) {
		i.PSIBuildComponentLightingProtector = JsonPSI.Convert(j.JsonPSIBuildComponentLightningProtector);
	}

    /// <summary>
    /// Reads the SM container once and registers its four lists in this order: special, temporary,
    /// expire, expectation. Each item gets the shared LoadJsonItemSM step first and its subtype
    /// step second, so a field set by both ends with the subtype value. A null list makes its
    /// foreach throw, and an empty list registers nothing. Any handling of a repeated ID is left to
    /// LoadItemSMInDataBase.
    /// </summary>
    static void LoadItemsSM() {
        string path = CreatePath(LOC_ITEMS_SM);
        ItemLoader.JsonItemsSMContrainer jc = LoadT<ItemLoader.JsonItemsSMContrainer>(path);

        foreach (ItemLoader.JsonItemsSM.JsonItemSMSpecial j in jc.JsonItemsSMSpecial) {
            ItemSMSpecial i = new ItemSMSpecial();
            LoadJsonItemSM(i, j);
            LoadJsonItemSMSpecial(i, j);
            ItemDataBase.LoadItemSMInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSM.JsonItemSMTemporary j in jc.JsonItemsSMTemporary) {
            ItemSMTemporary i = new ItemSMTemporary();
            LoadJsonItemSM(i, j);
            LoadJsonItemSMTemporary(i, j);
            ItemDataBase.LoadItemSMInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSM.JsonItemSMExpire j in jc.JsonItemsSMExpire) {
            ItemSMExpire i = new ItemSMExpire();
            LoadJsonItemSM(i, j);
            LoadJsonItemSMExpire(i, j);
            ItemDataBase.LoadItemSMInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSM.JsonItemSMExpectation j in jc.JsonItemsSMExpectation) {
            ItemSMExpectation i = new ItemSMExpectation();
            LoadJsonItemSM(i, j);
            LoadJsonItemSMExpectation(i, j);
            ItemDataBase.LoadItemSMInDataBase(i);
        }
    }
    /// <summary>
    /// Copies the fields shared by every SM subtype. Title and Msg are passed through
    /// LanguageManager.GetEntry for display text, and the raw keys are also kept in TitleKey and
    /// DescriptionKey, so the item carries both the looked-up text and its key. Note that Msg feeds
    /// Description.
    /// </summary>
    static void LoadJsonItemSM(ItemSM i, ItemLoader.JsonItemsSM.JsonItemSM j) {
        i.ID = j.ID;
        i.Title = LanguageManager.GetEntry(j.Title);
        i.Description = LanguageManager.GetEntry(j.Msg);
        i.MoodValue = j.MoodValue;
        i.MoodSpan = j.MoodSpan;
        i.MoodValues = j.MoodValues;
        i.TitleKey = j.Title;
        i.DescriptionKey = j.Msg;
    }
    static void LoadJsonItemSMSpecial(ItemSMSpecial i, ItemLoader.JsonItemsSM.JsonItemSMSpecial j) {
        // Appends one looked-up entry per key, in the same order as j.Titles. Because it adds to
        // i.Titles, that list must already exist on a new ItemSMSpecial, and running this twice on
        // one item would list every title twice.
        for (int k = 0; k < j.Titles.Count; k++) {
            i.Titles.Add(LanguageManager.GetEntry(j.Titles[k]));
        }
        i.MoodSpan = j.MoodSpan;
        i.MoodValues = j.MoodValues;
        i.TimeExpire = j.TimeExpire;
    }
    static void LoadJsonItemSMTemporary(ItemSMTemporary i, ItemLoader.JsonItemsSM.JsonItemSMTemporary j) {
        i.MoodValues = j.MoodValues;
    }
    static void LoadJsonItemSMExpire(ItemSMExpire i, ItemLoader.JsonItemsSM.JsonItemSMExpire j) {
        // Expire timing, stacking and reset data are copied as read, with no range check here.
        i.TimeExpire = j.TimeExpire;
        i.MaxStackCount = j.MaxStackCount;
        i.IsResetOnTrigger = j.IsResetOnTrigger;
    }
    static void LoadJsonItemSMExpectation(ItemSMExpectation i, ItemLoader.JsonItemsSM.JsonItemSMExpectation j) {
    }
    /// <summary>
    /// Follows the LoadItemsSM pattern with three lists registered in the order special, temporary,
    /// expire, each through LoadItemSRInDataBase after the shared LoadJsonItemSR step.
    /// </summary>
    static void LoadItemsSR() {
        string path = CreatePath(LOC_ITEMS_SR);
        ItemLoader.JsonItemsSRContrainer jc = LoadT<ItemLoader.JsonItemsSRContrainer>(path);

        foreach (ItemLoader.JsonItemsSR.JsonItemSRSpecial j in jc.JsonItemsSRSpecial) {
            ItemSRSpecial i = new ItemSRSpecial();
            LoadJsonItemSR(i, j);
            LoadJsonItemSRSpecial(i, j);
            ItemDataBase.LoadItemSRInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSR.JsonItemSRTemporary j in jc.JsonItemsSRTemporary) {
            ItemSRTemporary i = new ItemSRTemporary();
            LoadJsonItemSR(i, j);
            LoadJsonItemSRTemporary(i, j);
            ItemDataBase.LoadItemSRInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSR.JsonItemSRExpire j in jc.JsonItemsSRExpire) {
            ItemSRExpire i = new ItemSRExpire();
            LoadJsonItemSR(i, j);
            LoadJsonItemSRExpire(i, j);
            ItemDataBase.LoadItemSRInDataBase(i);
        }
    }
    /// <summary>
    /// Unlike the SM shared step, this keeps only the looked-up text and stores no title or
    /// description keys. It reads the description key from Description rather than Msg.
    /// </summary>
    static void LoadJsonItemSR(ItemSR i, ItemLoader.JsonItemsSR.JsonItemSR j) {
        i.ID = j.ID;
        i.Title = LanguageManager.GetEntry(j.Title);
        i.Description = LanguageManager.GetEntry(j.Description);
        i.RSValue = j.RSValue;
    }
    static void LoadJsonItemSRSpecial(ItemSRSpecial i, ItemLoader.JsonItemsSR.JsonItemSRSpecial j) {
        // The two trait flags are copied as read.
        i.IsShowAction0Trait = j.IsShowAction0Trait;
        i.IsShowAction1Trait = j.IsShowAction1Trait;
    }
    static void LoadJsonItemSRTemporary(ItemSRTemporary i, ItemLoader.JsonItemsSR.JsonItemSRTemporary j) {
    }
    static void LoadJsonItemSRExpire(ItemSRExpire i, ItemLoader.JsonItemsSR.JsonItemSRExpire j) {
        // Expire entries copy their timer, reset flag and stack limit as read.
        i.TimeExpire = j.TimeExpire;
        i.IsResetOnTrigger = j.IsResetOnTrigger;
        i.MaxStackCount = j.MaxStackCount;
    }
    /// <summary>
    /// Health status items come from one file in eight lists. Each list is registered in the order
    /// shown, after the shared step and then the subtype step.
    /// </summary>
    static void LoadItemsSE() {
        string path = CreatePath(LOC_ITEMS_SE);
        ItemLoader.JsonItemsSEContrainer jc = LoadT<ItemLoader.JsonItemsSEContrainer>(path);

        foreach (ItemLoader.JsonItemsSE.JsonItemSESpecial j in jc.JsonItemsSESpecial) {
            ItemSESpecial i = new ItemSESpecial();
            LoadJsonItemSE(i, j);
            LoadJsonItemSESpecial(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSE.JsonItemSEExpire j in jc.JsonItemsSEExpire) {
            ItemSEExpire i = new ItemSEExpire();
            LoadJsonItemSE(i, j);
            LoadJsonItemSEExpire(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSE.JsonItemSEPoisoning j in jc.JsonItemsSEPoisoning) {
            ItemSEPoisoning i = new ItemSEPoisoning();
            LoadJsonItemSE(i, j);
            LoadJsonItemSEPoisoning(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSE.JsonItemSEBleeding j in jc.JsonItemsSEBleeding) {
            ItemSEBleeding i = new ItemSEBleeding();
            LoadJsonItemSE(i, j);
            LoadJsonItemSEBleeding(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSE.JsonItemSEBurning j in jc.JsonItemsSEBurning) {
            ItemSEBurning i = new ItemSEBurning();
            LoadJsonItemSE(i, j);
            LoadJsonItemSEBurning(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
        // The permanent list creates ItemSETemporary objects and fills them through
        // LoadJsonItemSEPermanent.
        foreach (ItemLoader.JsonItemsSE.JsonItemSEPermanent j in jc.JsonItemsSEPermanent) {
            ItemSETemporary i = new ItemSETemporary();
            LoadJsonItemSE(i, j);
            LoadJsonItemSEPermanent(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
        foreach (ItemLoader.JsonItemsSE.JsonItemSEInjury j in jc.JsonItemsSEInjury) {
            ItemSEInjury i = new ItemSEInjury();
            LoadJsonItemSE(i, j);
            LoadJsonItemSEInjury(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
        // Virus records are read as plain JsonItemSE and get only the shared step before
        // registration.
        foreach (ItemLoader.JsonItemsSE.JsonItemSE j in jc.JsonItemsSEVirus) {
            ItemSEVirus i = new ItemSEVirus();
            LoadJsonItemSE(i, j);
            ItemDataBase.LoadItemSEInDataBase(i);
        }
    }
    /// <summary>
    /// Shared step for every SE list. It sets the ID and the looked-up title, keeps the title key,
    /// and loads two sprites by name with false as LoadSprite's second argument, so each SE entry
    /// makes two sprite loads.
    /// </summary>
    static void LoadJsonItemSE(ItemSE i, ItemLoader.JsonItemsSE.JsonItemSE j) {
        i.ID = j.ID;
        i.Title = LanguageManager.GetEntry(j.Title);
        i.Sprite = LoadSprite(j.Sprite, false);
        i.SpriteBack = LoadSprite(j.SpriteBack, false);
        i.TitleKey = j.Title;
    }
    static void LoadJsonItemSESpecial(ItemSESpecial i, ItemLoader.JsonItemsSE.JsonItemSESpecial j) {
        // Converts the JSON attribute list with cause ATT_MOD_CAUSE.UNKNOWN and -1 as the last
        // argument; both values are fixed for every special SE.
        i.NpcAttributeInfos = GetNpcAttributeInfosList(j.JsonNpcAttributeInfos, NpcAttributeManager.ATT_MOD_CAUSE.UNKNOWN, -1);
    }
    static void LoadJsonItemSEExpire(ItemSEExpire i, ItemLoader.JsonItemsSE.JsonItemSEExpire j) {
        i.MaxTimeRecover = j.MaxTimeRecover;
        i.MaxDamage = j.MaxDamage;
        i.MaxValue = j.MaxValue;
    }
    static void LoadJsonItemSEPoisoning(ItemSEPoisoning i, ItemLoader.JsonItemsSE.JsonItemSEPoisoning j) {
        i.MaxRecoverTime = j.MaxRecoverTime;
        i.UpdateRate = j.UpdateRate;
		// Type is mapped from its JSON key by ItemSEPoisoning.GetTypeOfKey, so the key must be one
		// that method recognizes.
		i.Type = ItemSEPoisoning.GetTypeOfKey(j.Type);
        i.UIPriority = j.UIPriority;
        i.IsMortal = j.IsMortal;
        i.StatusDamage = j.StatusDamage;
        i.StatusDamageFactor = j.StatusDamageFactor;
        i.ImmobilizedRange = j.ImmobilizedRange;
        i.IsReactingToHealingFactor = j.IsReactingToHealingFactor;
        // The attribute list is stored here in its JSON form, whereas the special SE step converts
        // its list through GetNpcAttributeInfosList.
        i.JsonNpcAttributeInfos = j.JsonNpcAttributeInfos;
        // The mood, face, follow-up and overflow data each go through JsonItemsSE.Convert.
        i.ItemSEMoodInfluenceInfos = JsonItemsSE.Convert(j.ItemSEMoodInfluenceInfos);
        i.ItemSEFaceInfluenceInfo = JsonItemsSE.Convert(j.ItemSEFaceInfluenceInfo);
        i.ItemSEPoisoningFollowSE = JsonItemsSE.Convert(j.ItemSEPoisoningFollowSE);
        i.ItemSEPoisoningOverFlowSE = JsonItemsSE.Convert(j.ItemSEPoisoningOverFlowSE);
    }
    static void LoadJsonItemSEBleeding(ItemSEBleeding i, ItemLoader.JsonItemsSE.JsonItemSEBleeding j) {
        i.RecoverFactor = j.RecoverFactor;
    }
    static void LoadJsonItemSEBurning(ItemSEBurning i, ItemLoader.JsonItemsSE.JsonItemSEBurning j) {
        // Titles are appended in the same way as in the SM special step, so i.Titles must exist on
        // a new ItemSEBurning.
        for (int k = 0; k < j.Titles.Count; k++) {
            i.Titles.Add(LanguageManager.GetEntry(j.Titles[k]));
        }
        // The shock, immobilize and recovery values are copied as read.
        i.ShockTime = j.ShockTime;
        i.ImmobilizedTime = j.ImmobilizedTime;
        i.ImmobilizedWhenUnder = j.ImmobilizedWhenUnder;
        i.RecoverFactor = j.RecoverFactor;
    }
    static void LoadJsonItemSEPermanent(ItemSETemporary i, ItemLoader.JsonItemsSE.JsonItemSEPermanent j) {
        
    }
    static void LoadJsonItemSEInjury(ItemSEInjury i, ItemLoader.JsonItemsSE.JsonItemSEInjury j) {

    }

    /// <summary>
    /// Coroutine wrapper that runs only the tool loader. It is nested with yield return, so the
    /// caller waits until every tool is registered.
    /// </summary>
    static IEnumerator LoadCItems() {
		yield return LoadItemsCTool();
	}

	/// <summary>
	/// Registers each tool through LoadItemCTInDataBase and then yields null, which in a Unity
	/// coroutine waits one frame. A file with 40 tools therefore takes 40 frames.
	/// </summary>
	static IEnumerator LoadItemsCTool() {
		string destination = CreatePath(LOC_ITEMS_CTOOLS);
		ItemLoader.JsonItemsCToolContrainer jc = LoadT<ItemLoader.JsonItemsCToolContrainer>(destination);
		foreach (ItemLoader.JsonItems.JsonItemCTool j in jc.JsonItemsCTool) {
			ItemCTool i = new ItemCTool();
			LoadJsonItemCTool(i, j);
			ItemDataBase.LoadItemCTInDataBase(i);
			yield return null;
		}
	}
	/// <summary>
	/// Loads the prefab named by PrefabTool and copies Key. Unlike the item loaders below, this
	/// runs no shared LoadJsonItem step.
	/// </summary>
	static void LoadJsonItemCTool(ItemCTool i, ItemLoader.JsonItems.JsonItemCTool j) {
		i.PrefabTool = LoadPrefab(j.PrefabTool);
        i.Key = j.Key;
	}

    /// <summary>
    /// Runs sixteen item-file loaders one after another, each preceded by a progress message. Each
    /// yield return waits for the nested coroutine to finish, so files enter the database in
    /// exactly this order. currentInitItems++ is read before it increments: with the counter at 0
    /// and maxInitItems at 20, the first message reads [0/20], the last reads [15/20], and the
    /// counter ends 16 higher.
    /// </summary>
    static IEnumerator LoadItems() {
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemTerrainTrees();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemTerrainPlants();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemTerrainRocks();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemMineralResources();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemCurrency();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemQuestObjects();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemSpecial();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemResources();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemAmmos();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemMedicine();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemConsumables();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemButcher();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemWeapons();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemClothes();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemAnimals();
        yield return MainManager.CreateMsg("Load item files [" + currentInitItems++ + "/" + maxInitItems + "]...", 0.6f);
        yield return LoadItemColonists();
        yield break;
    }

	/// <summary>
	/// Runs three steps on each entry, in the order base item, resource, medicine, then registers
	/// the item and yields one frame. If a later step writes a field an earlier step already set,
	/// the later value is kept.
	/// </summary>
	static IEnumerator LoadItemMedicine() {
		string destination = CreatePath(LOC_ITEMS_MEDICINE);
		ItemLoader.JsonItemsMedicineContainer jc = LoadT<ItemLoader.JsonItemsMedicineContainer>(destination);
		foreach (ItemLoader.JsonItems.JsonItemMedicine j in jc.JsonItemsMedicine) {
			ItemMedicine i = new ItemMedicine();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemMedicine(i, j);
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}

	/// <summary>
	/// Plain resources get only the base item step and the resource step, and are created as
	/// ItemResourceNormal.
	/// </summary>
	static IEnumerator LoadItemResources() {
		string destination = CreatePath(LOC_ITEMS_RESOURCES);
		ItemLoader.JsonItemsResourceContrainer jc = LoadT<ItemLoader.JsonItemsResourceContrainer>(destination);
		foreach (ItemLoader.JsonItems.JsonItemResource j in jc.JsonItemsResource) {
			ItemResourceNormal i = new ItemResourceNormal();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}

	/// <summary>
	/// Reads the same container type as LoadItemResources, but from LOC_ITEMS_CURRENCY, and walks
	/// only its JsonItemsCurrency list. The currency step runs last.
	/// </summary>
	static IEnumerator LoadItemCurrency() {
		string destination = CreatePath(LOC_ITEMS_CURRENCY);
		ItemLoader.JsonItemsResourceContrainer jc = LoadT<ItemLoader.JsonItemsResourceContrainer>(destination);
		foreach (ItemLoader.JsonItems.JsonItemCurrency j in jc.JsonItemsCurrency) {
			ItemCurrency i = new ItemCurrency();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemCurrency(i, j);
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}

	/// <summary>
	/// Also reads the resource container type, here from LOC_ITEMS_QUESTS, and walks only its
	/// JsonItemQuestObject list. The quest-object step runs after the base item and resource steps.
	/// </summary>
	static IEnumerator LoadItemQuestObjects() {
		string destination = CreatePath(LOC_ITEMS_QUESTS);
		ItemLoader.JsonItemsResourceContrainer jc = LoadT<ItemLoader.JsonItemsResourceContrainer>(destination);
		foreach (ItemLoader.JsonItems.JsonItemQuestObject j in jc.JsonItemQuestObject) {
			ItemQuestObject i = new ItemQuestObject();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemQuestObject(i, j);
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}
}
