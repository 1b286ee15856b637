public static partial class ItemLoader
{

    /// <summary>
    /// Runs the whole construction-data load as one iterator that steps through 31 stages in a
    /// fixed order. Each stage first yields a progress message from MainManager.CreateMsg and then
    /// yields the loader for one category. The driver of this iterator gets every message and every
    /// nested loader, one at a time and in source order. Each later category loader feeds the same
    /// container routine. Because of that, the order of the stages decides the order in which items
    /// reach ItemDataBase.
    /// </summary>
    private static System.Collections.IEnumerator LoadBuildComponents()
    {
        // currentInitBC is a post-increment, so the message shows the counter's value before this
        // stage and then moves it up by one. For example, if it starts at 1 and maxInitBC is 31,
        // the stages read 1/31 through 31/31 and the counter ends at 32. The counter is never
        // reset here, so running this method a second time continues from where the first run
        // stopped.
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        // Material icons are loaded before any floor, wall or component data. Later stages that
        // look up icons therefore find them already present.
        yield return ItemLoader.LoadMaterialIcons();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        // Floors, walls, stairs, roofs, chimneys, power cable and fences use their own ItemLoader
        // routines, which are not in this file. Their output format may differ from the container
        // path used by the later stages.
        yield return ItemLoader.LoadFloors();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return ItemLoader.LoadWalls();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return ItemLoader.LoadStairs();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return ItemLoader.LoadRoofs();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return ItemLoader.LoadChimneys();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return ItemLoader.LoadPowerCable();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return ItemLoader.LoadFences();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        // From this stage on, every loader reads one JSON file into a
        // JsonItemsBuildComponentContrainer and passes it to LoadjsonItemBuildComponentContainer.
        yield return LoadBuildComponentsCrafting();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        // Bed data goes through the same container routine as every other category. That routine
        // also registers bed entries with BuildWallManager, so the wall manager learns about beds
        // during this stage.
        yield return LoadBuildComponentsBed();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsFurniture();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsDoors();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsWindows();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsPowerSwitches();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsPowerMPConnectors();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsPowerGenerators();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsPowerBatteries();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsWallComponents();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsScience();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsTurret();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuildComponentsArtillery();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        // The names change from LoadBuild to LoadBuilt here, but the methods follow exactly the
        // same pattern as the others.
        yield return LoadBuiltComponentsGrave();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuiltComponentsMachines();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        // The special-components stage sits between machines and protectors. Moving it would
        // change the order in which its items are registered.
        yield return LoadBuildComponentsSpecial();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuiltComponentsProtectors();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuiltComponentsReactorComponent();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuiltComponentsNest();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuiltComponentsOnWall();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuiltComponentsGatheringPoint();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        yield return LoadBuiltComponentsInteraction();
        yield return MainManager.CreateMsg("Load construction files [" + (currentInitBC++) + "/" + maxInitBC + "]...", 0.7f);
        // The space-program file is the last category. After this the counter has advanced once
        // for every CreateMsg call above.
        yield return LoadBuiltComponentsSpaceProgram();
        // Ends the iterator explicitly once the last nested loader has been yielded.
        yield break;
    }

    /// <summary>
    /// Builds the path from its location constant, deserializes the whole file into a container and
    /// then yields the container routine. Because this is an iterator, the file is not read or
    /// parsed when the method is called. That happens the first time the returned enumerator is
    /// advanced.
    /// </summary>
    private static System.Collections.IEnumerator LoadBuildComponentsCrafting()
    {
        // CreatePath turns the LOC_BUILD_CRAFTING location constant into the path that LoadT
        // reads.
        string destination = CreatePath(LOC_BUILD_CRAFTING);
        // Deserializes the file in one step, before any item is built. A parse failure therefore
        // surfaces here, before the first item is yielded.
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        // Yields the nested enumerator as a single value. The per-item yields inside it happen
        // only if whatever drives this coroutine also steps through nested enumerators.
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsBed()
    {
        // Uses the LOC_BUILD_BEDS location constant. Bed entries from any file also get a
        // BuildWallManager registration inside the container routine.
        string destination = CreatePath(LOC_BUILD_BEDS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsFurniture()
    {
        // Furniture entries get only the generic and build-component fields. The container routine
        // has no furniture-specific loader.
        string destination = CreatePath(LOC_BUILD_FURNITURE);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsDoors()
    {
        // Door entries found in this file pick up door-specific fields through
        // LoadJsonItemBuildComponentDoor.
        string destination = CreatePath(LOC_BUILD_DOORS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsWindows()
    {
        string destination = CreatePath(LOC_BUILD_WINDOWS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsPowerSwitches()
    {
        // Power-switch entries get no type-specific loader step in the container routine.
        string destination = CreatePath(LOC_BUILD_POWERSWITCHES);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsPowerMPConnectors()
    {
        string destination = CreatePath(LOC_BUILD_POWERMPCONNECTORS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsPowerGenerators()
    {
        // Generator entries pass through LoadJsonItemBuildComponentPowerGenerator before they are
        // registered.
        string destination = CreatePath(LOC_BUILD_POWERGENERATORS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsPowerBatteries()
    {
        string destination = CreatePath(LOC_BUILD_POWERBATTERIES);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsWallComponents()
    {
        string destination = CreatePath(LOC_BUILD_WALLCOMPONENTS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsScience()
    {
        string destination = CreatePath(LOC_BUILD_SCIENCE);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentTestTargets()
    {
        string destination = CreatePath(LOC_BUILD_FURNITURE);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsTurret()
    {
        // Turret entries pass through LoadJsonItemBuildComponentTurret after the shared item and
        // build-component steps.
        string destination = CreatePath(LOC_BUILD_TURRETS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsArtillery()
    {
        string destination = CreatePath(LOC_BUILD_ARTILLERY);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsGrave()
    {
        string destination = CreatePath(LOC_BUILD_GRAVES);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsMachines()
    {
        // The container routine walks every list no matter which file it came from. A machines
        // file can therefore hold, for example, weather-forecast machines, sprinklers or
        // deep-drilling entries, and each one is handled by its own list.
        string destination = CreatePath(LOC_BUILD_MACHINES);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsProtectors()
    {
        string destination = CreatePath(LOC_BUILD_PROTECTORS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsReactorComponent()
    {
        // Reactor-component entries get LoadJsonItemBuildComponentReactorComponent applied before
        // they reach ItemDataBase.
        string destination = CreatePath(LOC_BUILD_REACTORCOMPONENTS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsNest()
    {
        // Nest entries are filled through LoadJsonItemBuildComponentNest.
        string destination = CreatePath(LOC_BUILD_NESTS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsOnWall()
    {
        string destination = CreatePath(LOC_BUILD_ONWALL);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsGatheringPoint()
    {
        string destination = CreatePath(LOC_BUILD_GATHERINGPOINTS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsInteraction()
    {
        string destination = CreatePath(LOC_BUILD_INTERACTIONS);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuiltComponentsSpaceProgram()
    {
        // Space-program entries are the last list handled by the container routine, so they are
        // registered after every other kind in the same file.
        string destination = CreatePath(LOC_BUILD_SPACEPROGRAM);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    private static System.Collections.IEnumerator LoadBuildComponentsSpecial()
    {
        string destination = CreatePath(LOC_BUILD_SPECIAL);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        yield return LoadjsonItemBuildComponentContainer(jc);
    }

    /// <summary>
    /// Turns every entry of every typed list in the container into a new item object and registers
    /// it. The lists are processed in a fixed order, from beds to space program. For each entry the
    /// routine creates the matching Item class and applies LoadJsonItem and then
    /// LoadJsonItemBuildComponent, followed by the type-specific loader where one exists. It then
    /// passes the item to ItemDataBase.LoadItemInDataBase. The container and every list in it must
    /// be non-null, because each foreach dereferences them directly. Empty lists are simply
    /// skipped.
    /// </summary>
    private static System.Collections.IEnumerator LoadjsonItemBuildComponentContainer(JsonItemsBuildComponentContrainer jc)
    {
        // Beds are the only kind with a second registration, in BuildWallManager, after the item
        // database.
        foreach (var j in jc.JsonItemsBuildComponentBed)
        {
            var i = new ItemBuildComponentBed();
            // The general item fields are filled first and the build-component fields second, so
            // the type-specific step can rely on both being set.
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentBed(i, j);
            // The item is registered only after all of its fields have been copied from the JSON
            // entry.
            ItemDataBase.LoadItemInDataBase(i);
            MainManager.BuildingManager.BuildWallManager.LoadBuildComponentBed(i);
            // Yields once per item, so the load is spread over as many steps as there are entries.
            // For example, a container with 3 beds and 2 doors yields 5 times, plus nothing for
            // empty lists.
            yield return null;
        }


        // Furniture has no type-specific loader, so only the shared item and build-component
        // fields are set.
        foreach (var j in jc.JsonItemsBuildComponentFurniture)
        {
            var i = new ItemBuildComponentFurniture();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // The craft list is read after the furniture list, even though it is the first file loaded
        // in the sequence.
        foreach (var j in jc.JsonItemsBuildComponentCraft)
        {
            var i = new ItemBuildComponentCraft();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentCraft(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentDoor)
        {
            var i = new ItemBuildComponentDoor();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentDoor(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentWindow)
        {
            var i = new ItemBuildComponentWindow();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentWindow(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }


        // Fence entries arrive through this container list. The separate ItemLoader.LoadFences
        // stage in the sequence is a different routine.
        foreach (var j in jc.JsonItemsBuildComponentFences)
        {
            var i = new ItemBuildComponentFence();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentFences(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }


        // Power switches, power cables, walls and MP connectors skip the type-specific step, just
        // like furniture.
        foreach (var j in jc.JsonItemsBuildComponentPowerSwitch)
        {
            var i = new ItemBuildComponentPowerSwitch();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Cable entries in a container are turned into ItemBuildComponentPowerCable objects. The
        // earlier LoadPowerCable stage is a separate path.
        foreach (var j in jc.JsonItemsBuildComponentPowerCable)
        {
            var i = new ItemBuildComponentPowerCable();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Wall entries use only the two shared loaders before they are registered.
        foreach (var j in jc.JsonItemsBuildComponentWall)
        {
            var i = new ItemBuildComponentWall();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // The JSON list is named MPConnector, while the object type is
        // ItemBuildComponentPowerMPConnector.
        foreach (var j in jc.JsonItemsBuildComponentMPConnector)
        {
            var i = new ItemBuildComponentPowerMPConnector();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentPowerGenerator)
        {
            var i = new ItemBuildComponentPowerGenerator();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentPowerGenerator(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentPowerBattery)
        {
            var i = new ItemBuildComponentPowerBattery();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentPowerBattery(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Cooling systems have no stage of their own in the sequence. They are picked up from
        // whichever container file lists them.
        foreach (var j in jc.JsonItemsBuildComponentCoolingSystem)
        {
            var i = new ItemBuildComponentCoolingSystem();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentCoolingSystem(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentScience)
        {
            var i = new ItemBuildComponentScience();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentScience(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Test targets are built as ItemBuildComponentTestTarget from any container that contains
        // this list.
        foreach (var j in jc.JsonItemsBuildComponentTestTarget)
        {
            var i = new ItemBuildComponentTestTarget();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentTestTarget(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentTurret)
        {
            var i = new ItemBuildComponentTurret();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentTurret(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentArtillery)
        {
            var i = new ItemBuildComponentArtillery();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentArtillery(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentGrave)
        {
            var i = new ItemBuildComponentGrave();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentGrave(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Weather-forecast machines, sprinklers, colony stones, resource burners and scanners are
        // each read from their own list. Each one gets its own matching loader.
        foreach (var j in jc.JsonItemsBuildComponentWeatherForecastMachine)
        {
            var i = new ItemBuildComponentWeatherForecastMachine();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentWeatherForecastMachine(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentSprinkler)
        {
            var i = new ItemBuildComponentSprinkler();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentSprinkler(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentColonyStone)
        {
            var i = new ItemBuildComponentColonyStone();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentColonyStone(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentResourceBurner)
        {
            var i = new ItemBuildComponentResourceBurner();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentResourceBurner(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Lightning-protector entries are filled by LoadJsonItemBuildComponentLightningProtector.
        // The protectors file is one place where this list can appear.
        foreach (var j in jc.JsonItemsBuildComponentLightningProtector)
        {
            var i = new ItemBuildComponentLightningProtector();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentLightningProtector(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentResourceScanner)
        {
            var i = new ItemBuildComponentResourceScanner();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentResourceScanner(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentDeepDrilling)
        {
            var i = new ItemBuildComponentDeepDrilling();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentDeepDrilling(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Reactor components are read here whichever file contains them, not only the
        // reactor-component file.
        foreach (var j in jc.JsonItemsBuildComponentReactorComponent)
        {
            var i = new ItemBuildComponentReactorComponent();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentReactorComponent(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentDisposal)
        {
            var i = new ItemBuildComponentDisposal();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentDisposal(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentNest)
        {
            var i = new ItemBuildComponentNest();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentNest(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Notice boards and entertainment entries have no stage of their own in the sequence. They
        // appear here only when some container file lists them.
        foreach (var j in jc.JsonItemsBuildComponentNoticeBoard)
        {
            var i = new ItemBuildComponentNoticeBoard();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentNoticeBoard(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentEntertainment)
        {
            var i = new ItemBuildComponentEntertainment();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentEntertainment(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentOnWall)
        {
            var i = new ItemBuildComponentOnWall();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentOnWall(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentGatheringPoint)
        {
            var i = new ItemBuildComponentGatheringPoint();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentGatheringPoint(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentInteraction)
        {
            var i = new ItemBuildComponentInteraction();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentInteraction(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        // Radio components, like notice boards, have no stage of their own in the sequence and
        // come from whatever file lists them.
        foreach (var j in jc.JsonItemsBuildComponentRadioComponent)
        {
            var i = new ItemBuildComponentRadioComponent();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentRadioComponent(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            yield return null;
        }

        foreach (var j in jc.JsonItemsBuildComponentSpaceProgram)
        {
            var i = new ItemBuildComponentSpaceProgram();
            LoadJsonItem(i, j);
            LoadJsonItemBuildComponent(i, j);
            LoadJsonItemBuildComponentSpaceProgram(i, j);
            ItemDataBase.LoadItemInDataBase(i);
            // Last per-item yield. When the space-program list is finished, the routine ends and
            // the caller moves on to its next stage.
            yield return null;
        }
    }
}
