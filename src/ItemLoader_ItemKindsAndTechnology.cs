/*
 * Reads item and technology definitions from JSON resource files and turns each entry into a typed
 * object registered in ItemDataBase. Each LoadItem* coroutine builds a path with CreatePath,
 * deserializes a container with LoadT, then for every entry in each list creates the concrete
 * item, runs it through a chain of LoadJson* fillers from the general LoadJsonItem to the
 * kind-specific one, registers it, and yields null. Most fillers only convert JSON PSI blocks with
 * JsonPSI.Convert onto same-named item fields. The technology loaders are plain methods rather
 * than iterators; the science-field loader links required fields by ID in a second pass once every
 * field is registered.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public static partial class ItemLoader
{
    #region LoadInDataBase

	/// <summary>
	/// Reads the special-item file into the same container type the ammo loader uses, but walks
	/// only its JsonItemSpecial list; each entry becomes an ItemSpecial carrying base, resource and
	/// special blocks.
	/// </summary>
	static IEnumerator LoadItemSpecial()
	{
        string destination = CreatePath(LOC_ITEMS_SPECIAL);
		ItemLoader.JsonItemsResourceContrainer jc = LoadT<ItemLoader.JsonItemsResourceContrainer>(destination);
		
		foreach(var j in jc.JsonItemSpecial)
		{
			ItemSpecial i = new ItemSpecial();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemSpecial(i, j);
			ItemDataBase.LoadItemInDataBase(i);
			// Yielding null after each registered item gives whatever drives this iterator one
			// pause point per item; the item is already in the database when the pause happens,
			// and the other item loaders below follow the same pattern.
			yield return null;
		}
	}
	
	/// <summary>
	/// Handles two lists from one file: plain resources become ItemResourceNormal with only base
	/// and resource data, then rockets get the extra rocket block; every plain resource is
	/// registered before the first rocket.
	/// </summary>
	static IEnumerator LoadItemAmmos()
	{
        string destination = CreatePath(LOC_ITEMS_AMMO);
		ItemLoader.JsonItemsResourceContrainer jc = LoadT<ItemLoader.JsonItemsResourceContrainer>(destination);
		
		foreach(var j in jc.JsonItemsResource)
		{
			ItemResourceNormal i = new ItemResourceNormal();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);

			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}

		foreach(var j in jc.JsonItemsRocket)
		{
			ItemRocket i = new ItemRocket();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemRocket(i, j);

			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}
	
	/// <summary>
	/// Food and substances both pass through LoadJsonItemConsumable, between the resource filler
	/// and their own filler, so both kinds carry PSIConsume and PSIJobIconInfo.
	/// </summary>
	static IEnumerator LoadItemConsumables()
	{
		string destination = CreatePath(LOC_ITEMS_FOOD);
		ItemLoader.JsonItemsFoodContrainer jc = LoadT<ItemLoader.JsonItemsFoodContrainer>(destination);
		
		foreach(var j in jc.JsonItemsFood)
		{
			ItemFood i = new ItemFood();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemConsumable(i, j);
			LoadJsonItemFood(i, j);

			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
		
		foreach(var j in jc.JsonItemsSubstance)
		{
			ItemSubstance i = new ItemSubstance();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemConsumable(i, j);
			LoadJsonItemSubstance(i, j);
			
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}
	
	/// <summary>
	/// Butcher items receive base, resource and butcher blocks; creatures get their own PSIButcher
	/// through LoadJsonItemCreature instead.
	/// </summary>
	static IEnumerator LoadItemButcher()
	{
		string destination = CreatePath(LOC_ITEMS_BUTCHER);
		ItemLoader.JsonItemsButcherContrainer jc = LoadT<ItemLoader.JsonItemsButcherContrainer>(destination);
		
		foreach(var j in jc.JsonItemsButcher)
		{
			ItemButcher i = new ItemButcher();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemButcher(i, j);
			
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}
	
	/// <summary>
	/// Walks seven weapon lists from one container in fixed order: melee, block, ranged, bow, gun,
	/// RPG, flamethrower. Every weapon gets base, resource and equipment blocks before its specific
	/// data.
	/// </summary>
	static IEnumerator LoadItemWeapons()
	{
		string destination = CreatePath(LOC_ITEMS_WEAPONS);
		ItemLoader.JsonItemsWeaponContrainer jc = LoadT<ItemLoader.JsonItemsWeaponContrainer>(destination);

		foreach(var j in jc.JsonItemsWeaponMeele)
		{
			ItemWeaponMelee i = new ItemWeaponMelee();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemEquipment(i, j);
			LoadJsonItemWeaponMelee(i, j);

			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
		
		foreach(var j in jc.JsonItemsWeaponBlock)
		{
			ItemWeaponBlock i = new ItemWeaponBlock();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemEquipment(i, j);
			LoadJsonItemWeaponBlock(i, j);

			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
		
		foreach(var j in jc.JsonItemsWeaponRange)
		{
            ItemWeaponRange i = new ItemWeaponRange();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemEquipment(i, j);
			LoadJsonItemWeaponRange(i, j);

            ItemDataBase.LoadItemInDataBase(i);
            yield return null;  
		}
		
		// Bow, gun, RPG and flamethrower items are accepted by LoadJsonItemWeaponRange, so they
		// receive the same defence, melee and range combat info as plain ranged weapons before
		// their own filler adds the subtype block.
		foreach(var j in jc.JsonItemsWeaponRangeBow)
		{
			ItemWeaponRangeBow i = new ItemWeaponRangeBow();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemEquipment(i, j);
			LoadJsonItemWeaponRange(i, j);
			LoadJsonItemWeaponRangeBow(i, j);

            ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
		
		foreach(var j in jc.JsonItemsWeaponRangeGun)
		{
			ItemWeaponRangeGun i = new ItemWeaponRangeGun();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemEquipment(i, j);
			LoadJsonItemWeaponRange(i, j);
			LoadJsonItemWeaponRangeGun(i, j);

            ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
		
		foreach(var j in jc.JsonItemsWeaponRangeRPG)
		{
			ItemWeaponRangeRPG i = new ItemWeaponRangeRPG();
			LoadJsonItem(i, j);
			LoadJsonItemResource(i, j);
			LoadJsonItemEquipment(i, j);
			LoadJsonItemWeaponRange(i, j);
			LoadJsonItemWeaponRangeRPG(i, j);

            ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
		foreach(var j in jc.JsonItemsWeaponRangeFlamethrower)
        {
            ItemWeaponRangeFlamethrower i =new ItemWeaponRangeFlamethrower();
            LoadJsonItem(i, j);
            LoadJsonItemResource(i, j);
            LoadJsonItemEquipment(i, j);
            LoadJsonItemWeaponRange(i, j);
            LoadJsonItemWeaponRangeFlamethrower(i, j);

            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }
    }
	
	/// <summary>
	/// Clothes skip LoadJsonItemResource, so their resource, decay, craft, dismantle, burn and
	/// radiation blocks are never set from JSON here.
	/// </summary>
	static IEnumerator LoadItemClothes()
	{
        string destination = CreatePath(LOC_ITEMS_CLOTHES);
		ItemLoader.JsonItemsClothesContrainer jc = LoadT<ItemLoader.JsonItemsClothesContrainer>(destination);

		foreach(var j in jc.JsonItemsClothes)
		{
			ItemClothes i = new ItemClothes();
			LoadJsonItem(i, j);
			LoadJsonItemClothes(i, j);

			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
	}

	/// <summary>
	/// Grass and plants come from one file; neither passes through LoadJsonItemResource, and grass
	/// is registered entirely before the first plant.
	/// </summary>
	static IEnumerator LoadItemTerrainPlants()
	{
        string destination = CreatePath(LOC_TERRAINPLANTS);
        ItemLoader.JsonItemsTerrainPlantContrainer jc = LoadT<ItemLoader.JsonItemsTerrainPlantContrainer>(destination);
		
		foreach(var j in jc.JsonItemsTerrainGrass)
		{
			ItemTerrainGrass i = new ItemTerrainGrass();
			LoadJsonItem(i, j);
			LoadJsonItemTerrainPlantGrass(i, j);
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}
		
		foreach(var j in jc.JsonItemsTerrainPlant)
		{
            ItemTerrainPlant i = new ItemTerrainPlant();
			LoadJsonItem(i, j);
			LoadJsonItemTerrainPlant(i, j);
			ItemDataBase.LoadItemInDataBase(i);
			yield return null;
		}

        // Runs only after both loops have registered every grass and plant item, so the vegetation
        // manager step sees the complete set in the database.
        yield return TerrainVegetationManager.LoadPlantsFromItemLoader();
	}

    /// <summary>
    /// Rocks get only base and rock data, with no resource block.
    /// </summary>
    static IEnumerator LoadItemTerrainRocks()
    {
        string destination = CreatePath(LOC_TERRAINROCKS);
        ItemLoader.JsonItemsTerrainRockContrainer jc = LoadT<ItemLoader.JsonItemsTerrainRockContrainer>(destination);

        foreach (var j in jc.JsonItemsTerrainRock)
        {
            ItemTerrainRock i = new ItemTerrainRock();
            LoadJsonItem(i, j);
            LoadJsonItemTerrainRock(i, j);

            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }
    }

    static IEnumerator LoadItemTerrainTrees()
    {
        string destination = CreatePath(LOC_TERRAINTREES);
        ItemLoader.JsonItemsTerrainTreeContrainer jc = LoadT<ItemLoader.JsonItemsTerrainTreeContrainer>(destination);

        foreach (var j in jc.JsonItemsTerrainTree)
        {
            ItemTerrainTree i = new ItemTerrainTree();
            LoadJsonItem(i, j);
            LoadJsonItemTerrainTree(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Like the plant loader, hands off to TerrainVegetationManager only after every tree is in
        // the database.
        yield return TerrainVegetationManager.LoadTreesFromItemLoader();
    }

    /// <summary>
    /// Mineral resources take a separate path: no LoadJsonItem call, a filler that copies plain
    /// fields, and registration through LoadItemMineralResourceInDataBase rather than
    /// LoadItemInDataBase.
    /// </summary>
    static IEnumerator LoadItemMineralResources()
    {
        string destination = CreatePath(LOC_MINERALRESOURCES);
        ItemLoader.JsonItemsMineralResourcesContrainer jc = LoadT<ItemLoader.JsonItemsMineralResourcesContrainer>(destination);

        foreach(var j in jc.JsonItemsMineralResource)
        {
            ItemMineralResource i = new ItemMineralResource();
            LoadJsonItemMineralResource(i, j);
            ItemDataBase.LoadItemMineralResourceInDataBase(i);
            yield return null;
        }
    }

	/// <summary>
	/// Combined infos are registered first through their own database method, then animals receive
	/// base, resource, creature and animal blocks.
	/// </summary>
	static IEnumerator LoadItemAnimals()
	{
        string destination = CreatePath(LOC_CREATURES_ANIMALS);
        ItemLoader.JsonItemsCreaturesContrainer jc = LoadT<ItemLoader.JsonItemsCreaturesContrainer>(destination);

		foreach(var j in jc.JsonItemCombinedInfos)
		{
            ItemCombinedInfo i = new ItemCombinedInfo();
            LoadJsonItem(i, j);
            LoadJsonItemCombinedInfo(i, j);
            ItemDataBase.LoadItemCombinedInfoInDataBase(i);
            yield return null;
		}
        foreach (var j in jc.JsonItemsAnimal)
        {
            ItemAnimal i = new ItemAnimal();
            LoadJsonItem(i, j);
            LoadJsonItemResource(i, j);
            LoadJsonItemCreature(i, j);
            LoadJsonItemAnimal(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

	}
	
	/// <summary>
	/// Reads the same container type as the animal loader but from the colonist path, and walks
	/// only its JsonItemsColonist list.
	/// </summary>
	static IEnumerator LoadItemColonists()
	{
        string destination = CreatePath(LOC_CREATURES_COLONISTS);
        ItemLoader.JsonItemsCreaturesContrainer jc = LoadT<ItemLoader.JsonItemsCreaturesContrainer>(destination);

        foreach (var j in jc.JsonItemsColonist)
        {
            ItemColonist i = new ItemColonist();
            LoadJsonItem(i, j);
            LoadJsonItemResource(i, j);
            LoadJsonItemCreature(i, j);
            LoadJsonItemColonist(i, j);

            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }
	}
	#endregion
	#region Function

	/// <summary>
	/// Copies the ItemsCombined value across as it is, without any JsonPSI conversion.
	/// </summary>
	static void LoadJsonItemCombinedInfo(ItemCombinedInfo i, ItemLoader.JsonItems.JsonItemCombinedInfo j, bool lm = true)
	{
        i.ItemsCombined = j.ItemsCombined;
    }

	/// <summary>
	/// Shared first step for every item kind here except mineral resources, setting the item block
	/// and the sort info block.
	/// </summary>
	static void LoadJsonItem(Item i, ItemLoader.JsonItems.JsonItem j)
	{
        i.PSIItem = ItemLoader.JsonPSI.Convert(j.JsonPSIItem);
        i.PSISortInfo = ItemLoader.JsonPSI.Convert(j.JsonPSISortInfo);
    }
	
	/// <summary>
	/// Converts the seven resource-level blocks: primary and second resource, decay, craft,
	/// dismantle, burn and radiation source.
	/// </summary>
	static void LoadJsonItemResource(ItemResource i, ItemLoader.JsonItems.JsonItemResource j)
	{
		i.PSIResource = ItemLoader.JsonPSI.Convert(j.JsonPSIResource);
		i.PSIResourceSecond = ItemLoader.JsonPSI.Convert(j.JsonPSIResourceSecond);
		i.PSIDecay = ItemLoader.JsonPSI.Convert(j.JsonPSIDecay);
		i.PSICraft = ItemLoader.JsonPSI.Convert(j.JsonPSICraft);
		i.PSIDismantle = ItemLoader.JsonPSI.Convert(j.JsonPSIDismantle);
		i.PSIResourceBurn = ItemLoader.JsonPSI.Convert(j.JsonPSIResourceBurn);
		i.PSIRadiationSource = ItemLoader.JsonPSI.Convert(j.JsonPSIRadiationSource);
	}
    /// <summary>
    /// Converts the single currency block onto an ItemCurrency.
    /// </summary>
    static void LoadJsonItemCurrency(ItemCurrency i, ItemLoader.JsonItems.JsonItemCurrency j)
    {
        i.PSICurrency = ItemLoader.JsonPSI.Convert(j.JsonPSICurrency);
    }
    /// <summary>
    /// Converts the single quest-object block onto an ItemQuestObject.
    /// </summary>
    static void LoadJsonItemQuestObject(ItemQuestObject i, ItemLoader.JsonItems.JsonItemQuestObject j)
    {
        i.PSIQuestObject = ItemLoader.JsonPSI.Convert(j.JsonPSIQuestObject);
    }

	static void LoadJsonItemSpecial(ItemSpecial i, ItemLoader.JsonItems.JsonItemSpecial j)
	{
		i.PSIItemSpecial = ItemLoader.JsonPSI.Convert(j.JsonPSIItemSpecial);
	}
	
	/// <summary>
	/// Converts the single medicine block onto an ItemMedicine.
	/// </summary>
	static void LoadJsonItemMedicine(ItemMedicine i, ItemLoader.JsonItems.JsonItemMedicine j)
	{
		i.PSIMedicine = ItemLoader.JsonPSI.Convert(j.JsonPSIMedicine);
    }

	/// <summary>
	/// Converts rocket, explosion and the two ammo radiation blocks; KeyRadiationObject is copied
	/// unconverted.
	/// </summary>
	static void LoadJsonItemRocket(ItemRocket i, ItemLoader.JsonItems.JsonItemRocket j)
	{
		i.PSIRocket = ItemLoader.JsonPSI.Convert(j.JsonPSIRocket);
		i.PSIExplosion = ItemLoader.JsonPSI.Convert(j.JsonPSIExplosion);
		i.AmmoPSIRadiationSource = ItemLoader.JsonPSI.Convert(j.AmmoPSIRadiationSource);
		i.AmmoPSIRadiationExplosion = ItemLoader.JsonPSI.Convert(j.AmmoPSIRadiationExplosion);
        i.KeyRadiationObject = j.KeyRadiationObject;
    }

	/// <summary>
	/// Sets the equipment block and the AI player equipment block that every weapon kind in this
	/// file receives.
	/// </summary>
	static void LoadJsonItemEquipment(ItemEquipment i, ItemLoader.JsonItems.JsonItemEquipment j)
	{
		i.PSIEquipment = ItemLoader.JsonPSI.Convert(j.JsonPSIEquipment);
        i.PSIAIPlayerEquipment   = ItemLoader.JsonPSI.Convert(j.JsonPSIAIPlayerEquipment);
    }

	/// <summary>
	/// Melee weapons carry defence and melee combat info; the JSON parameter type keeps the
	/// spelling JsonItemWeaponMeele.
	/// </summary>
	static void LoadJsonItemWeaponMelee(ItemWeaponMelee i, ItemLoader.JsonItems.JsonItemWeaponMeele j)
	{
		i.PSICombatInfoDefence = ItemLoader.JsonPSI.Convert(j.JsonPSICombatInfoDefence); 
		i.PSICombatInfoMelee = ItemLoader.JsonPSI.Convert(j.JsonPSICombatInfoMelee);
    }
	/// <summary>
	/// Shields pair defence info with shield info and carry no melee block.
	/// </summary>
	static void LoadJsonItemWeaponBlock(ItemWeaponBlock i, ItemLoader.JsonItems.JsonItemWeaponBlock j)
	{
		i.PSICombatInfoDefence = ItemLoader.JsonPSI.Convert(j.JsonPSICombatInfoDefence);
		i.PSIWeaponShieldInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponShieldInfo);
    }
	/// <summary>
	/// Ranged weapons carry defence, melee and range combat info, so they can also fight in close
	/// combat.
	/// </summary>
	static void LoadJsonItemWeaponRange(ItemWeaponRange i, ItemLoader.JsonItems.JsonItemWeaponRange j)
	{
		i.PSICombatInfoDefence = ItemLoader.JsonPSI.Convert(j.JsonPSICombatInfoDefence);
		i.PSICombatInfoMelee = ItemLoader.JsonPSI.Convert(j.JsonPSICombatInfoMelee);
		i.PSICombatInfoRange = ItemLoader.JsonPSI.Convert(j.JsonPSICombatInfoRange);
    }
	/// <summary>
	/// Adds only the bow block; the range data comes from LoadJsonItemWeaponRange, called just
	/// before.
	/// </summary>
	static void LoadJsonItemWeaponRangeBow(ItemWeaponRangeBow i, ItemLoader.JsonItems.JsonItemWeaponRangeBow j)
	{
		i.PSIWeaponBowInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponBowInfo);
    }
	/// <summary>
	/// Guns carry both a gun block and a shell block.
	/// </summary>
	static void LoadJsonItemWeaponRangeGun(ItemWeaponRangeGun i, ItemLoader.JsonItems.JsonItemWeaponRangeGun j)
	{
		i.PSIWeaponGunInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponGunInfo);
		i.PSIWeaponShellInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponShellInfo);
    }
	/// <summary>
	/// RPGs carry their own block plus an ammo-items block, the same ammo block type flamethrowers
	/// use.
	/// </summary>
	static void LoadJsonItemWeaponRangeRPG(ItemWeaponRangeRPG i, ItemLoader.JsonItems.JsonItemWeaponRangeRPG j)
	{
		i.PSIWeaponRPGInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponRPGInfo);
		i.PSIWeaponAmmoItemsInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponAmmoItemsInfo);
    }
    /// <summary>
    /// Flamethrowers carry their own block plus the ammo-items block shared with RPGs.
    /// </summary>
    static void LoadJsonItemWeaponRangeFlamethrower(ItemWeaponRangeFlamethrower i, ItemLoader.JsonItems.JsonItemWeaponRangeFlamethrower j)
    {
        i.PSIWeaponFlamethrowerInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponFlamethrowerInfo);
        i.PSIWeaponAmmoItemsInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIWeaponAmmoItemsInfo);
    }
	/// <summary>
	/// Shared by food and substances, converting the consume and job icon blocks.
	/// </summary>
	static void LoadJsonItemConsumable(ItemConsumable i, ItemLoader.JsonItems.JsonItemConsumable j)
	{
		i.PSIConsume = ItemLoader.JsonPSI.Convert(j.JsonPSIConsume);
		i.PSIJobIconInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIJobIconInfo);
	}
	
	static void LoadJsonItemFood(ItemFood i, ItemLoader.JsonItems.JsonItemFood j)
	{
		i.PSIFood = ItemLoader.JsonPSI.Convert(j.JsonPSIFood);
    }

	/// <summary>
	/// Substances add a substance block and a tool effect block.
	/// </summary>
	static void LoadJsonItemSubstance(ItemSubstance i, ItemLoader.JsonItems.JsonItemSubstance j)
	{
		i.PSISubstance = ItemLoader.JsonPSI.Convert(j.JsonPSISubstance);
		i.PSIToolEffectInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfo);
    }
	
	static void LoadJsonItemButcher(ItemButcher i, ItemLoader.JsonItems.JsonItemButcher j)
	{
		i.PSIButcher = ItemLoader.JsonPSI.Convert(j.JsonPSIButcher);
    }

	static void LoadJsonItemClothes(ItemClothes i, ItemLoader.JsonItems.JsonItemClothes j)
	{
		i.PSIClothesGeneral = ItemLoader.JsonPSI.Convert(j.JsonPSIClothesGeneral);
    }

	/// <summary>
	/// Plants carry plant, status and liked-temperature blocks; trees also carry a
	/// liked-temperature block.
	/// </summary>
	static void LoadJsonItemTerrainPlant(ItemTerrainPlant i, ItemLoader.JsonItems.JsonItemTerrainPlant j)
	{
        i.PSITerrainPlant = ItemLoader.JsonPSI.Convert(j.JsonPSITerrainPlant);
        i.PSITerrainPlantStatusInfo = ItemLoader.JsonPSI.Convert(j.JsonPSITerrainPlantStatusInfo);
        i.PSILikeTemperature = ItemLoader.JsonPSI.Convert(j.JsonPSILikeTemperature);
    }

	static void LoadJsonItemTerrainRock(ItemTerrainRock i, ItemLoader.JsonItems.JsonItemTerrainRock j)
	{
        i.PSITerrainRock = ItemLoader.JsonPSI.Convert(j.JsonPSITerrainRock);
    }

    /// <summary>
    /// Builds the mineral resource field by field instead of from PSI blocks; numeric and ID values
    /// are copied straight from the JSON.
    /// </summary>
    static void LoadJsonItemMineralResource(ItemMineralResource i, ItemLoader.JsonItems.JsonItemMineralResource j)
    {
        i.ID = j.ID;
        // The JSON holds a language key; the item keeps only the text LanguageManager.GetEntry
        // returns for it.
        i.Title = LanguageManager.GetEntry(j.Title);
        i.Sprite = LoadSprite(j.Sprite);
        // The type arrives as a key and is resolved into a mineral resource type by
        // TerrainMineralResourceManager.
        i.Type = TerrainMineralResourceManager.GetMineralResourceTypeOfKey(j.Type);
        i.Probability = j.Probability;
        i.ItemCountGet = j.ItemCountGet;
        i.ItemTimeGet = j.ItemTimeGet;
        i.ItemIDGet = j.ItemIDGet;
        i.ItemCountPickUpInit = j.ItemCountPickUpInit;
        i.DespositModifier = j.DespositModifier;
    }

	static void LoadJsonItemTerrainPlantGrass(ItemTerrainGrass i, ItemLoader.JsonItems.JsonItemTerrainGrass j)
	{
        i.PSITerrainGrass = ItemLoader.JsonPSI.Convert(j.JsonPSITerrainGrass);
    }

	/// <summary>
	/// Trees carry a tree block and a liked-temperature block.
	/// </summary>
	static void LoadJsonItemTerrainTree(ItemTerrainTree i, ItemLoader.JsonItems.JsonItemTerrainTree j)
	{
        i.PSITerrainTree = ItemLoader.JsonPSI.Convert(j.JsonPSITerrainTree);
        i.PSILikeTemperature = ItemLoader.JsonPSI.Convert(j.JsonPSILikeTemperature);       
    }

	/// <summary>
	/// Converts the nine creature blocks plus a butcher block, shared by animals and colonists.
	/// </summary>
	static void LoadJsonItemCreature(ItemCreature i, ItemLoader.JsonItems.JsonItemCreature j)
	{
        i.PSICreatureGenralInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureGenralInfo);
		i.PSICreatureLookInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureLookInfo);
		i.PSICreatureLockInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureLockInfo);
		i.PSICreatureMoveInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureMoveInfo);
		i.PSICreatureStatusInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureStatusInfo);
		i.PSICreatureCombatInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureCombatInfo);
		i.PSICreatureSpawnInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureSpawnInfo);
		i.PSICreatureGroupInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureGroupInfo);
		i.PSICreatureAsItemInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureAsItemInfo);
		i.PSIButcher = ItemLoader.JsonPSI.Convert(j.JsonPSIButcher);
	}
	
	/// <summary>
	/// Animals add animation, food and look blocks plus a static position block.
	/// </summary>
	static void LoadJsonItemAnimal(ItemAnimal i, ItemLoader.JsonItems.JsonItemAnimal j)
	{
		i.PSIAnimalAnimationInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIAnimalAnimationInfo);
		i.PSIAnimalFoodInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIAnimalFoodInfo);
		i.PSIAnimalLookInfo = ItemLoader.JsonPSI.Convert(j.JsonPSIAnimalLookInfo);
		i.PSICreatureStaticPositionInfo = ItemLoader.JsonPSI.Convert(j.JsonPSICreatureStaticPositionInfo);
	}

	/// <summary>
	/// SkillValueJoin is copied directly; the seven tool effect blocks each cover one kind of job.
	/// </summary>
	static void LoadJsonItemColonist(ItemColonist i, ItemLoader.JsonItems.JsonItemColonist j)
	{
		i.SkillValueJoin = j.SkillValueJoin;
		i.PSIToolEffectInfoCutTree = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfoCutTree);
		i.PSIToolEffectInfoButcherStatic = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfoButcherStatic);
		i.PSIToolEffectInfoMineBlock = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfoMineBlock);
		i.PSIToolEffectInfoSeedPlant = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfoSeedPlant);
		i.PSIToolEffectInfoHarvestPlant = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfoHarvestPlant);
		i.PSIToolEffectInfoSupplyBag = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfoSupplyBag);
        i.PSIToolEffectInfoDrink = ItemLoader.JsonPSI.Convert(j.JsonPSIToolEffectInfoDrink);
    }

    /// <summary>
    /// Builds every science field in a first pass and links required fields in a second, because a
    /// field may require one that appears later in the file and is not yet registered during the
    /// first pass.
    /// </summary>
    static void LoadJsonTchnologyFields()
    {
        string destination = CreatePath(LOC_TECHNOLOGY_FIELDS);
        ItemLoader.JsonScienceFieldContrainer jc = LoadT<ItemLoader.JsonScienceFieldContrainer>(destination);

        foreach (var j in jc.JsonTechnologies)
        {
            // Title and Description are stored both as localized text and as their raw keys in
            // TitleKey and DescriptionKey.
            ItemSF i = new ItemSF()
            {
                ID = j.ID,
                Key = j.Key,
                Title = LanguageManager.GetEntry(j.Title),
                PanelId = j.PanelId,
                Description = LanguageManager.GetEntry(j.Description),
                SpriteValid = LoadSprite(j.SpriteValid, false),
                SpriteInvalid = LoadSprite(j.SpriteInvalid, false),
                IsLockedByVersion = j.IsLockedByVersion,
                IsLockedByDemos = j.IsLockedByDemo,
                SectionType = j.SectionType,
                ScienceTreePosition = j.TechnologyTreePosition,
                TitleKey = j.Title,
                DescriptionKey = j.Description,
                IsIgnore=j.IsIgnore
            };
            

            // Each point info pairs a science point type with its maximum required points,
            // appended in file order.
            foreach (var k in j.TechnologyPointInfos)
            {
                i.ItemSciencePointInfos.Add(new ItemSF.ItemSciencePointInfo()
                {
                    ScienceType = k.SciencePointType,
                    MaxRequiredPoints = k.MaxRequiredPoints
                });
            }

            // Only IDs are stored here; the ItemSF objects behind them are resolved in the linking
            // pass below.
            foreach (var k in j.RequiredTechnologyFields)
            {
                i.RequiredScienceFieldsIDs.Add(k);
            }

            // Each lock info copies its item IDs and key, with the lock type resolved from its key
            // by ItemExplorationManager.
            foreach(var k in j.TechnologyLockInfos)
            {
                i.ItemScienceItemLockInfos.Add(new ItemSF.ItemScienceItemLockInfo()
                {
                    ItemID = k.ItemID,
                    ItemID2 = k.ItemID2,
                    ItemIDs = k.ItemIDs,
                    ItemKey = k.ItemKey,
                    ItemLockType = ItemExplorationManager.GetEffectItemLockTypeByKey(k.ItemLockType)
                });
            }

            ItemDataBase.LoadItemSFInDataBase(i);
        }

        // Walks every entry in DataBaseSF and looks up each required ID; for example, a field
        // listing 3 and 7 gets DataBaseSF[3] and DataBaseSF[7] appended to RequiredScienceFields
        // in that order.
        foreach (var i in ItemDataBase.DataBaseSF)
        {
            foreach (var j in i.Value.RequiredScienceFieldsIDs)
            {
                ItemSF iP = ItemDataBase.DataBaseSF[j];
                // A lookup that comes back null is logged and skipped, so that field ends with
                // fewer linked fields than IDs.
                if (iP == null)
                {
                    Log.Writeln(Log.ERR_LI, "Can't link item sf : " + j);
                    continue;
                }

                i.Value.RequiredScienceFields.Add(iP);
            }
        }
    }

    /// <summary>
    /// Technology points copy Value and SkillValue as they are; only the Title passes through
    /// LanguageManager.
    /// </summary>
    static void LoadJsonTechnologyPoints()
    {
        string destination = CreatePath(LOC_TECHNOLOGY_POINTS);
        ItemLoader.JsonTechnologyPointContainer jc = LoadT<ItemLoader.JsonTechnologyPointContainer>(destination);

        foreach (var j in jc.JsonTechnologyPoints)
        {
            ItemSP i = new ItemSP()
            {
                ID = j.ID,
                Title = LanguageManager.GetEntry(j.Title),
                SpriteValid = LoadSprite(j.SpriteValid, false),
                SpriteInvalid = LoadSprite(j.SpriteInvalid, false),
                Value = j.Value,
                SkillValue = j.SkillValue
            };

            ItemDataBase.LoadItemSPInDataBase(i);
        }
    }

    /// <summary>
    /// Unlike fields and points, panel and section titles are copied raw without passing through
    /// LanguageManager.
    /// </summary>
    static void LoadJsonTechnologyPanels()
    {
        string destination = CreatePath(LOC_TECHNOLOGY_PANELS);
        ItemLoader.JsonTechnologPanelContainer jc = LoadT<ItemLoader.JsonTechnologPanelContainer>(destination);

        foreach (var i in jc.JsonTechnologyPanels)
        {
            ItemSPA item = new ItemSPA()
            {
                ID = i.ID,
                Title = i.Title,
                Dimension = i.Dimension
            };
            // Sections are appended in file order, each with enabled and disabled colors converted
            // by LoadColor.
            foreach (var j in i.TechnologyPanelSections)
            {
                item.ItemSPASections.Add(new ItemSPASection()
                {
                    Title = j.Title,
                    Dimension = j.Dimension,
                    ColorEnabled = LoadColor(j.ColorEnabled),
                    ColorDisabled = LoadColor(j.ColorDisabled)
                });
            }
            ItemDataBase.LoadItemSPAInDataBase(item);
        }
    }
	#endregion
}
