/*
 * Fills the game's runtime registries from containers that LoadT returns for paths built by
 * CreatePath: effects, main-menu scenario and graphics presets, colonist names, job sections,
 * terrain blocks, power cables, material icons, and floor, wall, fence, stair, roof and chimney
 * materials. Each loader reads one container, walks its lists in order and hands each converted
 * object to a manager's Add or Load method. Text keys are resolved through
 * LanguageManager.GetEntry, and assets through LoadPrefab, LoadSprite and LoadTexture2D. The
 * IEnumerator loaders yield null after each entry, so work spreads over frames when Unity runs
 * them as coroutines. LoadBuildComponentsFencesFromManager reads fence materials already
 * registered in BuildWallManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static partial class ItemLoader
{
    /// <summary>
    /// Runs the five effect files one after another. When Unity drives this as a coroutine,
    /// yielding a nested IEnumerator waits until that loader has finished, so the TMaterial file is
    /// fully processed before the impact file is read.
    /// </summary>
    private static IEnumerator LoadEffects()
    {
        yield return LoadEffectsTMaterials();
        yield return LoadEffectsImpacts();
        yield return LoadEffectsProjectiles();
        yield return LoadEffectsExplosions();
        yield return LoadEffectsDefault();
    }
    /// <summary>
    /// The five per-file loaders differ only in their path constant. All of them read a
    /// JsonEffectsContainer and pass it to the shared LoadEffectsContainer, so any effect file may
    /// hold entries of any kind, and lists a file does not use are walked zero times.
    /// </summary>
    private static IEnumerator LoadEffectsTMaterials()
    {
        string destination = CreatePath(LOC_EFFECTS_TMATERIAL);
        JsonEffectsContainer jc = LoadT<JsonEffectsContainer>(destination);
        // Yielding the inner enumerator passes its per-entry frame pauses up to the caller,
        // instead of processing the whole container in one step.
        yield return LoadEffectsContainer(jc);
    }
    private static IEnumerator LoadEffectsImpacts()
    {
        string destination = CreatePath(LOC_EFFECTS_IMPACTS);
        JsonEffectsContainer jc = LoadT<JsonEffectsContainer>(destination);
        yield return LoadEffectsContainer(jc);
    }
    private static IEnumerator LoadEffectsProjectiles()
    {
        string destination = CreatePath(LOC_EFFECTS_PROJECTILES);
        JsonEffectsContainer jc = LoadT<JsonEffectsContainer>(destination);
        yield return LoadEffectsContainer(jc);
    }
    private static IEnumerator LoadEffectsExplosions()
    {
        string destination = CreatePath(LOC_EFFECTS_EXPLOSIONS);
        JsonEffectsContainer jc = LoadT<JsonEffectsContainer>(destination);
        yield return LoadEffectsContainer(jc);
    }
    private static IEnumerator LoadEffectsDefault()
    {
        string destination = CreatePath(LOC_EFFECTS_DEFAULT);
        JsonEffectsContainer jc = LoadT<JsonEffectsContainer>(destination);
        yield return LoadEffectsContainer(jc);
    }
    /// <summary>
    /// Registers one container's entries in a fixed order: TMaterials, impacts, arrows, bullets,
    /// shells, rockets, artillery projectiles, explosions, default effects, then stay projectiles.
    /// Each of the ten lists is read through .Count, so each must be non-null even when empty; a
    /// null list throws NullReferenceException and the lists after it are not reached. One frame is
    /// yielded per entry, so a container with 3 impacts and 2 rockets takes 5 frames.
    /// </summary>
    private static IEnumerator LoadEffectsContainer(JsonEffectsContainer jc)
    {
        for (int i = 0; i < jc.JsonEffectsTMaterial.Count; i++)
        {
            // Only the Type value of each TMaterial entry is passed on; nothing else in the entry
            // is read here.
            TMaterial.LoadTMaterial(jc.JsonEffectsTMaterial[i].Type);
            Log.Writeln("Loaded TMaterial: " + jc.JsonEffectsTMaterial[i].Type);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsImpact.Count; i++)
        {
            // An impact effect pairs a TMaterialType with an ImpactType. Its prefab is resolved
            // now, the JSON field IsBlockArrows feeds IsBlockArrow, and audio settings pass
            // through JsonPSI.Convert.
            ImpactManager.LoadEffectImpact(new ImpactEffect
            {
                Prefab = LoadPrefab(jc.JsonEffectsImpact[i].Prefab),
                TMaterialType = jc.JsonEffectsImpact[i].TMaterialType,
                ImpactType = jc.JsonEffectsImpact[i].ImpactType,
                IsBlockArrow = jc.JsonEffectsImpact[i].IsBlockArrows,
                IsStick = jc.JsonEffectsImpact[i].IsStick,
                PSIAudioInfo = JsonPSI.Convert(jc.JsonEffectsImpact[i].PSIAudioInfo)
            });
            // Impact entries carry no Key, so the log line identifies an impact by its
            // TMaterialType and ImpactType pair.
            Log.Writeln("Loaded ImpactEffect: " + jc.JsonEffectsImpact[i].TMaterialType + " | " + jc.JsonEffectsImpact[i].ImpactType);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsProjectilesArrow.Count; i++)
        {
            // An arrow entry holds three prefabs under one Key: projectile, stick and blocked.
            // LoadPrefab resolves each one separately.
            ProjectileManager.LoadEffectProjectileArrow(new EffectProjectileArrow
            {
                Key = jc.JsonEffectsProjectilesArrow[i].Key,
                PrefabProjectile = LoadPrefab(jc.JsonEffectsProjectilesArrow[i].PrefabProjectile),
                PrefabStick = LoadPrefab(jc.JsonEffectsProjectilesArrow[i].PrefabStick),
                PrefabBlocked = LoadPrefab(jc.JsonEffectsProjectilesArrow[i].PrefabBlocked)
            });
            Log.Writeln("Loaded Projectile Arrow: " + jc.JsonEffectsProjectilesArrow[i].Key);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsProjectilesBullet.Count; i++)
        {
            // Bullet, shell, rocket, artillery and stay entries all have the same shape, a Key and
            // one prefab. They differ only in which ProjectileManager method receives them.
            ProjectileManager.LoadEffectProjectileBullet(new EffectProjectileBullet()
            {
                Key = jc.JsonEffectsProjectilesBullet[i].Key,
                Prefab = LoadPrefab(jc.JsonEffectsProjectilesBullet[i].Prefab)
            });
            Log.Writeln("Loaded Projectile Bullet: " + jc.JsonEffectsProjectilesBullet[i].Key);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsProjectilesShell.Count; i++)
        {
            ProjectileManager.LoadEffectProjectileShell(new EffectProjectileShell()
            {
                Key = jc.JsonEffectsProjectilesShell[i].Key,
                Prefab = LoadPrefab(jc.JsonEffectsProjectilesShell[i].Prefab)
            });
            Log.Writeln("Loaded Projectile Bullet: " + jc.JsonEffectsProjectilesShell[i].Key);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsProjectilesRocket.Count; i++)
        {
            ProjectileManager.LoadEffectProjectileRocket(new EffectProjectileRocket()
            {
                Key = jc.JsonEffectsProjectilesRocket[i].Key,
                Prefab = LoadPrefab(jc.JsonEffectsProjectilesRocket[i].Prefab)
            });
            Log.Writeln("Loaded Projectile Rocket: " + jc.JsonEffectsProjectilesRocket[i].Key);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsProjectilesArtilleryProjectile.Count; i++)
        {
            ProjectileManager.LoadEffectProjectileArtilleryProjectile(new EffectProjectileArtilleryProjectile()
            {
                Key = jc.JsonEffectsProjectilesArtilleryProjectile[i].Key,
                Prefab = LoadPrefab(jc.JsonEffectsProjectilesArtilleryProjectile[i].Prefab)
            });
            Log.Writeln("Loaded Projectile Artillers: " + jc.JsonEffectsProjectilesArtilleryProjectile[i].Key);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsExplosion.Count; i++)
        {
            // Explosions are identified by ID rather than Key, and also bring audio settings
            // converted by JsonPSI.Convert.
            ProjectileManager.LoadEffectExplosion(new EffectExplosion
            {
                ID = jc.JsonEffectsExplosion[i].ID,
                Prefab = LoadPrefab(jc.JsonEffectsExplosion[i].Prefab),
                PSIAudioInfo = JsonPSI.Convert(jc.JsonEffectsExplosion[i].PSIAudioInfo)
            });
            Log.Writeln("Loaded Explosion - ID: " + jc.JsonEffectsExplosion[i].ID);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsDefault.Count; i++)
        {
            // Default effects carry both an ID and a Key plus audio settings; the log line prints
            // only the Key.
            ProjectileManager.LoadEffectDefault(new EffectDefault
            {
                ID = jc.JsonEffectsDefault[i].ID,
                Key = jc.JsonEffectsDefault[i].Key,
                Prefab = LoadPrefab(jc.JsonEffectsDefault[i].Prefab),
                PSIAudioInfo = JsonPSI.Convert(jc.JsonEffectsDefault[i].PSIAudioInfo)
            });
            Log.Writeln("Loaded Default - : " + jc.JsonEffectsDefault[i].Key);
            yield return null;
        }
        for (int i = 0; i < jc.JsonEffectsProjectilesStay.Count; i++)
        {
            ProjectileManager.LoadEffectProjectileStay(new EffectProjectileStay()
            {
                Key = jc.JsonEffectsProjectilesStay[i].Key,
                Prefab = LoadPrefab(jc.JsonEffectsProjectilesStay[i].Prefab)
            });
            Log.Writeln("Loaded Projectile Stay: " + jc.JsonEffectsProjectilesStay[i].Key);
            yield return null;
        }
    }
    /// <summary>
    /// Builds the new-game scenario presets and the graphics presets from the main-menu container
    /// in one call, without yielding. It only appends to the target lists and clears none of them,
    /// so a second call adds all entries again beside the first set.
    /// </summary>
    private static void LoadMainMenu()
    {
        string destination = CreatePath(LOC_MAINMENU);
        JsonMainMenuContrainer jc = LoadT<JsonMainMenuContrainer>(destination);
        // Colonist presets are appended to the list held by the new-game scenario panel, reached
        // through MainManager.UIManager. That chain of UI objects must therefore exist before this
        // method runs.
        for (int i = 0; i < jc.MainMenuScenarioColonists.Count; i++)
        {
            // Title and Description are stored twice: as text resolved by LanguageManager.GetEntry
            // at load time, and as the raw keys in TitleKey and DescriptionKey.
            MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameScenarioPanelScript.UIItemScenarioColonists.Add(
                new UINewGameScenarioPanelScript.UIItemScenarioColonist()
                {
                    Title               = LanguageManager.GetEntry(jc.MainMenuScenarioColonists[i].Title),
                    Description         = LanguageManager.GetEntry(jc.MainMenuScenarioColonists[i].Description),
                    Colonists           = jc.MainMenuScenarioColonists[i].ColonistCount,
                    MaxSkillLevel       = jc.MainMenuScenarioColonists[i].MaxSkillLevels,
                    TitleKey            = jc.MainMenuScenarioColonists[i].Title,
                    DescriptionKey      = jc.MainMenuScenarioColonists[i].Description
                });
        }
        for (int i = 0; i < jc.MainMenuScenarioItems.Count; i++)
        {
            // Each item preset starts with its own empty ItemUnits list. The loop below fills it
            // with the JSON units, converted by SaveItemUnitResource.ConvertTo in file order.
            UINewGameScenarioPanelScript.UIItemScenarioItem item = new UINewGameScenarioPanelScript.UIItemScenarioItem()
            {
                Title                   = LanguageManager.GetEntry(jc.MainMenuScenarioItems[i].Title),
                Description             = LanguageManager.GetEntry(jc.MainMenuScenarioItems[i].Description),
                MaxStartItemsValue      = jc.MainMenuScenarioItems[i].MaxStartItemsValue,
                ItemUnits               = new List<ItemUnitResource>(),
                TitleKey                = jc.MainMenuScenarioItems[i].Title,
                DescriptionKey          = jc.MainMenuScenarioItems[i].Description
            };
            for (int j = 0; j < jc.MainMenuScenarioItems[i].ItemUnits.Count; j++)
            {
                item.ItemUnits.Add(
                    SaveItemUnitResource.ConvertTo(jc.MainMenuScenarioItems[i].ItemUnits[j]));
            }
            // The preset is appended only after its units are filled, so the panel list receives
            // it complete.
            MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameScenarioPanelScript.UIItemScenarioItems.Add(item);
        }
        for (int i = 0; i < jc.MainMenuScenarioTechnologies.Count; i++)
        {
            // Technology presets copy the listed integers into a new ScienceFields list one by
            // one, so the preset holds its own list rather than the container's.
            UINewGameScenarioPanelScript.UIItemScenarioTechnology item = new UINewGameScenarioPanelScript.UIItemScenarioTechnology()
            {
                Title           = LanguageManager.GetEntry(jc.MainMenuScenarioTechnologies[i].Title),
                Description     = LanguageManager.GetEntry(jc.MainMenuScenarioTechnologies[i].Description),
                ScienceFields   = new List<int>(),
                TitleKey        = jc.MainMenuScenarioTechnologies[i].Title,
                DescriptionKey  = jc.MainMenuScenarioTechnologies[i].Description
            };
            for (int j = 0; j < jc.MainMenuScenarioTechnologies[i].Technologies.Count; j++)
            {
                item.ScienceFields.Add(jc.MainMenuScenarioTechnologies[i].Technologies[j]);
            }
            MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameScenarioPanelScript.UIItemScenarioTechnologies.Add(item);
        }
        // Graphics quality presets are copied field by field into
        // Settings.GraphicsQualityContainers. Unlike the scenario presets, Title is taken as
        // stored and is not passed through LanguageManager.
        for (int i = 0; i < jc.JsonGraphicsQualityContainers.Count; i++)
        {
            Settings.GraphicsQualityContainer item = new Settings.GraphicsQualityContainer()
            {
                Title                   = jc.JsonGraphicsQualityContainers[i].Title,
                MXAA                    = jc.JsonGraphicsQualityContainers[i].MXAA,
                FXAA                    = jc.JsonGraphicsQualityContainers[i].FXAA,
                SHADOWS_ON              = jc.JsonGraphicsQualityContainers[i].SHADOWS_ON,
                SHADOWS_RES             = jc.JsonGraphicsQualityContainers[i].SHADOWS_RES,
                SHADOWS_CAS             = jc.JsonGraphicsQualityContainers[i].SHADOWS_CAS,
                SHADOW_DISTANCE         = jc.JsonGraphicsQualityContainers[i].SHADOW_DISTANCE,
                VSYNC                   = jc.JsonGraphicsQualityContainers[i].VSYNC,
                TONEMAPPING             = jc.JsonGraphicsQualityContainers[i].TONEMAPPING,
                COLOREXPOSURE           = jc.JsonGraphicsQualityContainers[i].COLOREXPOSURE,
                COLORGRADING            = jc.JsonGraphicsQualityContainers[i].COLORGRADING,
                DEPTHOFFIELD            = jc.JsonGraphicsQualityContainers[i].DEPTHOFFIELD,
                DEPTHOFFIELD_VALUE      = jc.JsonGraphicsQualityContainers[i].DEPTHOFFIELD_VALUE,
                CLOUDS                  = jc.JsonGraphicsQualityContainers[i].CLOUDS,
                GRASS_VIEW_RANGE        = jc.JsonGraphicsQualityContainers[i].GRASS_VIEW_RANGE,
                PLANT_VIEW_RANGE        = jc.JsonGraphicsQualityContainers[i].PLANT_VIEW_RANGE
            };
            Settings.GraphicsQualityContainers.Add(item);
        }
        // Two lists of color grading presets are built with the same sixteen fields: Title, six
        // grading values and nine channel values. The exposure list goes to
        // GraphicsColorGradiendContainersExposure and the other to
        // GraphicsColorGradiendContainers, so which JSON list an entry sits in decides where it
        // ends up.
        for (int i = 0; i < jc.JsonGraphicsColorGradiendContainersExposure.Count; i++)
        {
            Settings.GraphicsColorGradiendContainer item = new Settings.GraphicsColorGradiendContainer()
            {
                Title           = jc.JsonGraphicsColorGradiendContainersExposure[i].Title,
                PostExposure    = jc.JsonGraphicsColorGradiendContainersExposure[i].PostExposure,
                Temperature     = jc.JsonGraphicsColorGradiendContainersExposure[i].Temperature,
                HueShift        = jc.JsonGraphicsColorGradiendContainersExposure[i].HueShift,
                Tint            = jc.JsonGraphicsColorGradiendContainersExposure[i].Tint,
                Contrast        = jc.JsonGraphicsColorGradiendContainersExposure[i].Contrast,
                Saturation      = jc.JsonGraphicsColorGradiendContainersExposure[i].Saturation,
                ChannelRX       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelRX,
                ChannelRY       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelRY,
                ChannelRZ       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelRZ,
                ChannelGX       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelGX,
                ChannelGY       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelGY,
                ChannelGZ       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelGZ,
                ChannelBX       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelBX,
                ChannelBY       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelBY,
                ChannelBZ       = jc.JsonGraphicsColorGradiendContainersExposure[i].ChannelBZ
            };
            Settings.GraphicsColorGradiendContainersExposure.Add(item);
        }
        for (int i = 0; i < jc.JsonGraphicsColorGradiendContainers.Count; i++)
        {
            Settings.GraphicsColorGradiendContainer item = new Settings.GraphicsColorGradiendContainer()
            {
                Title           = jc.JsonGraphicsColorGradiendContainers[i].Title,
                PostExposure    = jc.JsonGraphicsColorGradiendContainers[i].PostExposure,
                Temperature     = jc.JsonGraphicsColorGradiendContainers[i].Temperature,
                HueShift        = jc.JsonGraphicsColorGradiendContainers[i].HueShift,
                Tint            = jc.JsonGraphicsColorGradiendContainers[i].Tint,
                Contrast        = jc.JsonGraphicsColorGradiendContainers[i].Contrast,
                Saturation      = jc.JsonGraphicsColorGradiendContainers[i].Saturation,
                ChannelRX       = jc.JsonGraphicsColorGradiendContainers[i].ChannelRX,
                ChannelRY       = jc.JsonGraphicsColorGradiendContainers[i].ChannelRY,
                ChannelRZ       = jc.JsonGraphicsColorGradiendContainers[i].ChannelRZ,
                ChannelGX       = jc.JsonGraphicsColorGradiendContainers[i].ChannelGX,
                ChannelGY       = jc.JsonGraphicsColorGradiendContainers[i].ChannelGY,
                ChannelGZ       = jc.JsonGraphicsColorGradiendContainers[i].ChannelGZ,
                ChannelBX       = jc.JsonGraphicsColorGradiendContainers[i].ChannelBX,
                ChannelBY       = jc.JsonGraphicsColorGradiendContainers[i].ChannelBY,
                ChannelBZ       = jc.JsonGraphicsColorGradiendContainers[i].ChannelBZ
            };
            Settings.GraphicsColorGradiendContainers.Add(item);
        }
        // Tone mapping presets hold black and white input and output levels plus WhiteClip and
        // WhiteLevel, each copied unchanged.
        for (int i = 0; i < jc.JsonGraphicsToneMappingContainers.Count; i++)
        {
            Settings.GraphicsToneMappingContainer item = new Settings.GraphicsToneMappingContainer()
            {
                Title = jc.JsonGraphicsToneMappingContainers[i].Title,
                BlackIn = jc.JsonGraphicsToneMappingContainers[i].BlackIn,
                WhiteIn = jc.JsonGraphicsToneMappingContainers[i].WhiteIn,
                BlackOut = jc.JsonGraphicsToneMappingContainers[i].BlackOut,
                WhiteOut = jc.JsonGraphicsToneMappingContainers[i].WhiteOut,
                WhiteClip = jc.JsonGraphicsToneMappingContainers[i].WhiteClip,
                WhiteLevel = jc.JsonGraphicsToneMappingContainers[i].WhiteLevel
            };
            Settings.GraphicsToneMappingContainers.Add(item);
        }
    }
    /// <summary>
    /// Replaces the three name pools in NpcCreator by plain assignment from the container. The
    /// previous pools are dropped, and no copy is made here.
    /// </summary>
    private static void LoadColonistNames()
    {
        string destination = CreatePath(LOC_COLONIST_NAMES);
        JsonColonistNamesContrainer jc = LoadT<JsonColonistNamesContrainer>(destination);
        NpcCreator.FIRST_NAMES_MALE = jc.FirstNamesMale;
        NpcCreator.FIRST_NAMES_FEMALE = jc.FirstNamesFemale;
        NpcCreator.LAST_NAMES = jc.LastNames;
    }
    /// <summary>
    /// Registers the job sections first and the doctor sub-sections second.
    /// NpcJobManager.FinishLoading is called only after both loops, once, when everything has been
    /// passed in.
    /// </summary>
    private static void LoadJobSections()
    {
        string destination = CreatePath(LOC_NPCJOB_SECTIONS);
        JsonColonistJobsectionsContrainer jc = LoadT<JsonColonistJobsectionsContrainer>(destination);
        for(int i = 0; i < jc.JsonColonistJobsections.Count; i++)
        {
            // The JSON Type goes through GetNpcJobSectionByKey to get the section type. The on and
            // off sprites are loaded with false as the second argument, as in every LoadSprite and
            // LoadTexture2D call in these loaders.
            NpcJobManager.LoadNpcJobSectionInfo(new NpcJobManager.NpcJobSectionInfo()
            {
                Title = LanguageManager.GetEntry(jc.JsonColonistJobsections[i].Title),
                Description = LanguageManager.GetEntry(jc.JsonColonistJobsections[i].Description),
                Type = NpcJobManager.GetNpcJobSectionByKey(jc.JsonColonistJobsections[i].Type),
                Priority = jc.JsonColonistJobsections[i].Priority,
                SpriteOn = LoadSprite(jc.JsonColonistJobsections[i].SpriteIconOn, false),
                SpriteOff = LoadSprite(jc.JsonColonistJobsections[i].SpriteIconOff, false)
            });
        }
        for (int i = 0; i < jc.JsonColonistJobSubSectionsDoctor.Count; i++)
        {
            // Doctor sub-sections use the same layout, but their type is resolved through
            // GetNpcJobSubSectionDoctorTypeOfKey and stored in SubType.
            NpcJobManager.LoadNpcJobSubSectionDoctor(new NpcJobManager.NpcJobSubSection()
            {
                Title       = LanguageManager.GetEntry(jc.JsonColonistJobSubSectionsDoctor[i].Title),
                Description = LanguageManager.GetEntry(jc.JsonColonistJobSubSectionsDoctor[i].Description),
                SubType     = NpcJobManager.GetNpcJobSubSectionDoctorTypeOfKey(jc.JsonColonistJobSubSectionsDoctor[i].Type),
                Priority    = jc.JsonColonistJobSubSectionsDoctor[i].Priority,
                SpriteOn    = LoadSprite(jc.JsonColonistJobSubSectionsDoctor[i].SpriteIconOn, false),
                SpriteOff   = LoadSprite(jc.JsonColonistJobSubSectionsDoctor[i].SpriteIconOff, false)
            });
        }
        NpcJobManager.FinishLoading();
    }
    /// <summary>
    /// Registers one TerrainBlockTypeInfo per JSON block, without yielding. Mining, probability,
    /// skill and spawn-item values are copied as stored; only Title and Description are localized,
    /// and the texture is loaded up front.
    /// </summary>
    private static void LoadTerrainBlocks()
    {
        string destination = CreatePath(LOC_TERRAINBLOCKS);
        JsonTerrainBlockContrainer jc = LoadT<JsonTerrainBlockContrainer>(destination);
        for (int i = 0; i < jc.JsonTerrainBlocks.Count; i++)
        {
            TerrainBlockTypeInfo tbti = new TerrainBlockTypeInfo()
            {
                Title           = LanguageManager.GetEntry(jc.JsonTerrainBlocks[i].Title),
                Description     = LanguageManager.GetEntry(jc.JsonTerrainBlocks[i].Description),
                Texture         = LoadTexture2D(jc.JsonTerrainBlocks[i].Texture, false),
                IsGrowBlock     = jc.JsonTerrainBlocks[i].IsGrowBlock,
                IsGrassBlock    = jc.JsonTerrainBlocks[i].IsGrassBlock,
                MineValue       = jc.JsonTerrainBlocks[i].MineValue,
                Probability     = jc.JsonTerrainBlocks[i].Probability,
                SkillValue      = jc.JsonTerrainBlocks[i].SkillValue,
                SpawnItemID     = jc.JsonTerrainBlocks[i].SpawnItemID,
                SpawnItemCount  = jc.JsonTerrainBlocks[i].SpawnItemCount,
            };
            TerrainBlockManager.AddTerrainBlockTypeInfo(tbti);
        }
    }
    /// <summary>
    /// Delegates to BuildPowerManager.LoadItem, then yields one frame, so a caller waiting on it
    /// resumes a frame later.
    /// </summary>
    private static IEnumerator LoadPowerCable()
    {
        MainManager.BuildingManager.BuildPowerManager.LoadItem();
        yield return null;
    }
    /// <summary>
    /// Material icons are registered under their Key, with a localized name and a sprite, one frame
    /// per icon.
    /// </summary>
    private static IEnumerator LoadMaterialIcons()
    {
        string destination = CreatePath(LOC_MATERIAL_ICONS);
        JsonMaterialIconContrainer jc = LoadT<JsonMaterialIconContrainer>(destination);
        for (int i = 0; i < jc.JsonMaterialIcons.Count; i++)
        {
            BuildWallManager.AddMaterialIconInfo(new BuildWallManager.MaterialIconInfo()
            {
                Key = jc.JsonMaterialIcons[i].Key,
                NameMaterial = LanguageManager.GetEntry(jc.JsonMaterialIcons[i].Name),
                SpriteMaterial = LoadSprite(jc.JsonMaterialIcons[i].SpriteMaterial, false)
            });
            yield return null;
        }
    }
    /// <summary>
    /// Floor materials keep Name as the raw JSON string, unlike the localized icon names.
    /// ConstructionMaterial is resolved from its key by
    /// BuildComponent.GetConstructionMaterialOfKey, and color data is converted by
    /// JsonMaterialColorInfoTotal.Convert.
    /// </summary>
    private static IEnumerator LoadFloors()
    {
        string destination = CreatePath(LOC_FLOORS);
        JsonFloorInfoContrainer jc = LoadT<JsonFloorInfoContrainer>(destination);
        for (int i = 0; i < jc.JsonFloorMaterialInfos0.Count; i++)
        {
            BuildWallManager.FloorMaterialInfo matInfo = new BuildWallManager.FloorMaterialInfo()
            {
                IsLockedByDemo          = jc.JsonFloorMaterialInfos0[i].IsLockedByDemo,
                Name                    = jc.JsonFloorMaterialInfos0[i].Name,
                ID                      = jc.JsonFloorMaterialInfos0[i].ID,
                TMaterialType           = jc.JsonFloorMaterialInfos0[i].TMaterialType,
                TextureFloor            = LoadTexture2D(jc.JsonFloorMaterialInfos0[i].TextureFloor, false),
                SpriteeIconFloor        = LoadSprite(jc.JsonFloorMaterialInfos0[i].SpriteeIconFloor, false),
                MaterialIconKey         = jc.JsonFloorMaterialInfos0[i].MaterialIconKey,
                MatItemInfo             = JsonPSI.Convert(jc.JsonFloorMaterialInfos0[i].JsonPSIMatInfos),
                ConstructionMaterial    = BuildComponent.GetConstructionMaterialOfKey(jc.JsonFloorMaterialInfos0[i].ConstructionMaterial),
                MaterialColorInfoTotal  = JsonMaterialColorInfoTotal.Convert(jc.JsonFloorMaterialInfos0[i].MaterialColorInfoTotal)
            };
            // AddFloorMaterial receives the finished info, with its texture and sprite already
            // loaded. One frame is then yielded per floor.
            BuildWallManager.AddFloorMaterial(matInfo);
            yield return null;
        }
    }
    /// <summary>
    /// Walls come in two lists. WallMaterialInfos0 entries fill the wall, half-wall and three frame
    /// textures, four icons, five material infos and a ConstructionMaterial. WallMaterialInfos1
    /// entries set only the wall textures, one icon and one material info, and leave the other
    /// fields unset here.
    /// </summary>
    private static IEnumerator LoadWalls()
    {
        string destination = CreatePath(LOC_WALLS);
        JsonWallInfoContrainer jc = LoadT<JsonWallInfoContrainer>(destination);
        for (int i = 0; i < jc.JsonWallMaterialInfos0.Count; i++)
        {
            // The JSON Title becomes Name. The five material infos come from the W, W2, WF, CF and
            // DF JSON lists, mapped to MatItemInfoWall00, MatItemInfoWall01, MatItemInfoWall00WF,
            // MatItemInfoWall00CF and MatItemInfoWall00DF.
            BuildWallManager.AddWallMaterialInfo0(new BuildWallManager.WallMaterialInfo0()
            {
                IsLockedByDemo              = jc.JsonWallMaterialInfos0[i].IsLockedByDemo,
                Name                        = jc.JsonWallMaterialInfos0[i].Title,
                ID                          = jc.JsonWallMaterialInfos0[i].ID,
                TMaterialType               = jc.JsonWallMaterialInfos0[i].TMaterialType,
                MaterialColorInfoTotal      = JsonMaterialColorInfoTotal.Convert(jc.JsonWallMaterialInfos0[i].MaterialColorInfoTotal),
                TextureWall                 = LoadTexture2D(jc.JsonWallMaterialInfos0[i].TextureWall, false),
                TextureWallHalf             = LoadTexture2D(jc.JsonWallMaterialInfos0[i].TextureWallHalf, false),
                TextureDoorFrame            = LoadTexture2D(jc.JsonWallMaterialInfos0[i].TextureDoorFrame, false),
                TextureWindowFrame          = LoadTexture2D(jc.JsonWallMaterialInfos0[i].TextureWindowFrame, false),
                TextureComponentFrame       = LoadTexture2D(jc.JsonWallMaterialInfos0[i].TextureComponentFrame, false),
                SpriteIconWall              = LoadSprite(jc.JsonWallMaterialInfos0[i].SpriteIconWall, false),
                SpriteIconDoorFrame         = LoadSprite(jc.JsonWallMaterialInfos0[i].SpriteIconDoorFrame, false),
                SpriteIconWindowFrame       = LoadSprite(jc.JsonWallMaterialInfos0[i].SpriteIconWindowFrame, false),
                SpriteIconComponentFrame    = LoadSprite(jc.JsonWallMaterialInfos0[i].SpriteIconComponentFrame, false),
                MaterialIconKey             = jc.JsonWallMaterialInfos0[i].MaterialIconKey,
                MatItemInfoWall00           = JsonPSI.Convert(jc.JsonWallMaterialInfos0[i].JsonPSIMatInfosW),
                MatItemInfoWall01           = JsonPSI.Convert(jc.JsonWallMaterialInfos0[i].JsonPSIMatInfosW2),
                MatItemInfoWall00WF         = JsonPSI.Convert(jc.JsonWallMaterialInfos0[i].JsonPSIMatInfosWF),
                MatItemInfoWall00CF         = JsonPSI.Convert(jc.JsonWallMaterialInfos0[i].JsonPSIMatInfosCF),
                MatItemInfoWall00DF         = JsonPSI.Convert(jc.JsonWallMaterialInfos0[i].JsonPSIMatInfosDF),
                ConstructionMaterial        = BuildComponent.GetConstructionMaterialOfKey(jc.JsonWallMaterialInfos0[i].ConstructionMaterial)
            });
            yield return null;
        }
        for (int i = 0; i < jc.JsonWallMaterialInfos1.Count; i++)
        {
            // The single material info of these entries goes into MatItemInfoWall01, the same slot
            // that the first list fills from JsonPSIMatInfosW2.
            BuildWallManager.AddWallMaterialInfo1(new BuildWallManager.WallMaterialInfo1()
            {
                IsLockedByDemo              = jc.JsonWallMaterialInfos1[i].IsLockedByDemo,
                Name                        = jc.JsonWallMaterialInfos1[i].Title,
                ID                          = jc.JsonWallMaterialInfos1[i].ID,
                TMaterialType               = jc.JsonWallMaterialInfos1[i].TMaterialType,
                MaterialColorInfoTotal      = JsonMaterialColorInfoTotal.Convert(jc.JsonWallMaterialInfos1[i].MaterialColorInfoTotal),
                TextureWall                 = LoadTexture2D(jc.JsonWallMaterialInfos1[i].TextureWall, false),
                TextureWallHalf             = LoadTexture2D(jc.JsonWallMaterialInfos1[i].TextureWallHalf, false),
                SpriteIconWall              = LoadSprite(jc.JsonWallMaterialInfos1[i].SpriteIconWall, false),
                MaterialIconKey             = jc.JsonWallMaterialInfos1[i].MaterialIconKey,
                MatItemInfoWall01           = JsonPSI.Convert(jc.JsonWallMaterialInfos1[i].JsonPSIMatInfosWall)
            });
            yield return null;
        }
    }
    /// <summary>
    /// Converts and registers each fence material, one frame per entry.
    /// BuildWallManager.LoadFencesFromItemLoader is called once after the loop, when all fence
    /// materials from this container have been added.
    /// </summary>
    private static IEnumerator LoadFences()
    {
        string destination = CreatePath(LOC_FENCES_MATS);
        JsonFenceMaterialInfoContainer jc = LoadT<JsonFenceMaterialInfoContainer>(destination);
        for (int i = 0; i < jc.JsonFenceMaterialInfos.Count; i++)
        {
            BuildWallManager.AddFenceMaterialInfo(JsonFenceMaterialInfoContainer.Convert(jc.JsonFenceMaterialInfos[i]));
            yield return null;
        }
        BuildWallManager.LoadFencesFromItemLoader();
    }
    /// <summary>
    /// Creates fence and fence-door items for each pair of fence material and color. For each pair
    /// it clones the JSON templates from the build-fences file whose IDs match that material's
    /// ItemIDFence or ItemIDFenceDoor, then registers each item in the fence lookups and in
    /// ItemDataBase. Only materials already present in BuildWallManager.FenceMaterialInfos are
    /// covered.
    /// </summary>
    public static void LoadBuildComponentsFencesFromManager()
    {
        string destination = CreatePath(LOC_BUILD_FENCES);
        JsonItemsBuildComponentContrainer jc = LoadT<JsonItemsBuildComponentContrainer>(destination);
        // idCount is shared across all materials and colors, so generated IDs run from 34400
        // upward in creation order. For example, 2 materials with 3 colors each, and one fence and
        // one door template per material, give 12 items with IDs 34400 through 34411.
        int idCount = 0;
        foreach (KeyValuePair<int, BuildWallManager.FenceMaterialInfo> item0 in BuildWallManager.FenceMaterialInfos)
        {
            foreach (KeyValuePair<int, BuildWallManager.MaterialColorInfo> item1 in item0.Value.MaterialColorInfoTotal.MaterialColorInfos)
            {
                // Every JSON entry is tested against both the fence ID and the door ID of the
                // current material. One pass over the templates can therefore produce zero, one or
                // several items for a color.
                for (int i = 0; i < jc.JsonItemsBuildComponentFences.Count; i++)
                {
                    if (jc.JsonItemsBuildComponentFences[i].JsonPSIItem.ID == item0.Value.ItemIDFence)
                    {
                        ItemBuildComponentFence item_fence = new ItemBuildComponentFence();
                        // The three loaders fill the new item from the template in this order. The
                        // ID is overwritten afterwards, so the template's ID only selects the
                        // template and does not stay on the item.
                        LoadJsonItem(item_fence, jc.JsonItemsBuildComponentFences[i]);
                        LoadJsonItemBuildComponent(item_fence, jc.JsonItemsBuildComponentFences[i]);
                        LoadJsonItemBuildComponentFences(item_fence, jc.JsonItemsBuildComponentFences[i]);
                        // Recording the material and color IDs, with UsedMaterials set to 1, ties
                        // the item to a single material slot. The item's own sprite becomes the
                        // icon for that slot.
                        item_fence.PSIItem.ID = 34400 + idCount++;
                        item_fence.PSIBuildMaterial.MaterialID0 = item0.Value.ID;
                        item_fence.PSIBuildMaterial.ColorID0 = item1.Value.ID;
                        item_fence.PSIBuildMaterial.UsedMaterials = 1;
                        item_fence.PSIBuildMaterial.SpriteIconMat0 = item_fence.PSIItem.ItemSprite;

                        // new Material copies the prefab's MaterialN, so setting _Color to this
                        // color's ColorShader tints only this item's copy and not the material on
                        // the prefab.
                        Material fence_material = new Material(item_fence.PSIBuildGeneral.PrefabBuildComponent.GetComponent<BuildComponentFence>().MaterialN);
                        fence_material.SetColor("_Color", item1.Value.ColorShader);
                        BuildWallManager.FenceMaterialsFence.Add(item_fence, fence_material);
                        // The lookup key is a Vector2Int of material ID and color ID;
                        // FenceMaterialsFence also maps the item to its tinted material.
                        BuildWallManager.ItemBuildComponentsFence.Add(new Vector2Int(item0.Value.ID, item1.Value.ID), item_fence);
                        ItemDataBase.LoadItemInDataBase(item_fence);
                    }
                    // The door branch repeats the fence steps for ItemIDFenceDoor and draws from
                    // the same counter. It differs in taking its base material from the door
                    // component's BuildComponentTransparentConroller.MaterialNormal and in filling
                    // the door lookups.
                    if (jc.JsonItemsBuildComponentFences[i].JsonPSIItem.ID == item0.Value.ItemIDFenceDoor)
                    {
                        ItemBuildComponentFence item_fence = new ItemBuildComponentFence();
                        LoadJsonItem(item_fence, jc.JsonItemsBuildComponentFences[i]);
                        LoadJsonItemBuildComponent(item_fence, jc.JsonItemsBuildComponentFences[i]);
                        LoadJsonItemBuildComponentFences(item_fence, jc.JsonItemsBuildComponentFences[i]);
                        item_fence.PSIItem.ID = 34400 + idCount++;
                        item_fence.PSIBuildMaterial.MaterialID0 = item0.Value.ID;
                        item_fence.PSIBuildMaterial.ColorID0 = item1.Value.ID;
                        item_fence.PSIBuildMaterial.UsedMaterials = 1;
                        item_fence.PSIBuildMaterial.SpriteIconMat0 = item_fence.PSIItem.ItemSprite;

                        Material fence_material = new Material(item_fence.PSIBuildGeneral.PrefabBuildComponent.GetComponent<BuildComponentFenceDoor>().BuildComponentTransparentConroller.MaterialNormal);
                        fence_material.SetColor("_Color", item1.Value.ColorShader);
                        BuildWallManager.FenceMaterialsFenceDoor.Add(item_fence, fence_material);
                        BuildWallManager.ItemBuildComponentsFenceDoor.Add(new Vector2Int(item0.Value.ID, item1.Value.ID), item_fence);
                        ItemDataBase.LoadItemInDataBase(item_fence);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Each stair material covers three shapes, straight, right and left. Each shape has a base
    /// texture, a T texture, an icon and a material info, and one frame is yielded per stair
    /// material.
    /// </summary>
    private static IEnumerator LoadStairs()
    {
        string destination = CreatePath(LOC_STAIRS);
        JsonStairInfoContrainer jc = LoadT<JsonStairInfoContrainer>(destination);
        for (int i = 0; i < jc.JsonStairMaterialInfosFull.Count; i++)
        {
            BuildWallManager.AddStairMaterialInfoFull(new BuildWallManager.StairMaterialInfo()
            {
                IsLockedByDemo      = jc.JsonStairMaterialInfosFull[i].IsLockedByDemo,
                Name                = jc.JsonStairMaterialInfosFull[i].Title,
                ID                  = jc.JsonStairMaterialInfosFull[i].ID,
                TMaterialType       = jc.JsonStairMaterialInfosFull[i].TMaterialType,
                TextureStairStraight00  = LoadTexture2D(jc.JsonStairMaterialInfosFull[i].TextureStairStraight, false),
                TextureStairStraight00T = LoadTexture2D(jc.JsonStairMaterialInfosFull[i].TextureStairStraightT, false),
                TextureStairRight00     = LoadTexture2D(jc.JsonStairMaterialInfosFull[i].TextureStairRight, false),
                TextureStairRight00T    = LoadTexture2D(jc.JsonStairMaterialInfosFull[i].TextureStairRightT, false),
                TextureStairLeft00      = LoadTexture2D(jc.JsonStairMaterialInfosFull[i].TextureStairLeft, false),
                TextureStairLeft00T     = LoadTexture2D(jc.JsonStairMaterialInfosFull[i].TextureStairLeftT, false),
                SpriteIconStairStraight00 = LoadSprite(jc.JsonStairMaterialInfosFull[i].SpriteIconStairStraight, false),
                SpriteIconStairRight00  = LoadSprite(jc.JsonStairMaterialInfosFull[i].SpriteIconStairRight, false),
                SpriteIconStairLeft00   = LoadSprite(jc.JsonStairMaterialInfosFull[i].SpriteIconStairLeft, false),
                MaterialIconKey         = jc.JsonStairMaterialInfosFull[i].MaterialIconKey,
                MatItemInfoStraight     = JsonPSI.Convert(jc.JsonStairMaterialInfosFull[i].JsonPSIMatInfosStraight),
                MatItemInfoRight        = JsonPSI.Convert(jc.JsonStairMaterialInfosFull[i].JsonPSIMatInfosRight),
                MatItemInfoLeft         = JsonPSI.Convert(jc.JsonStairMaterialInfosFull[i].JsonPSIMatInfosLeft),
                ConstructionMaterial    = BuildComponent.GetConstructionMaterialOfKey(jc.JsonStairMaterialInfosFull[i].ConstructionMaterial),
                MaterialColorInfoTotal  = JsonMaterialColorInfoTotal.Convert(jc.JsonStairMaterialInfosFull[i].MaterialColorInfoTotal)
            });
            yield return null;
        }
    }
    /// <summary>
    /// Roof materials load the roof texture and two base textures, plus fifteen icon sprites for
    /// the S, CI, CO, T0 to T5 and B0 to B5 pieces, before registering. One frame is yielded per
    /// roof.
    /// </summary>
    private static IEnumerator LoadRoofs()
    {
        string destination = CreatePath(LOC_ROOFS);
        JsonRoofInfoContrainer jc = LoadT<JsonRoofInfoContrainer>(destination);
        for (int i = 0; i < jc.JsonRoofMaterialInfos.Count; i++)
        {
            BuildWallManager.AddRoofMaterialInfo(new BuildWallManager.RoofMaterialInfo()
            {
                IsLockedByDemo      = jc.JsonRoofMaterialInfos[i].IsLockedByDemo,
                Name                = jc.JsonRoofMaterialInfos[i].Title,
                ID                  = jc.JsonRoofMaterialInfos[i].ID,
                TMaterialType       = jc.JsonRoofMaterialInfos[i].TMaterialType,
                TextureRoof         = LoadTexture2D(jc.JsonRoofMaterialInfos[i].TextureRoof, false),
                TextureBase         = LoadTexture2D(jc.JsonRoofMaterialInfos[i].TextureBase, false),
                TextureBase2        = LoadTexture2D(jc.JsonRoofMaterialInfos[i].TextureBase2, false),
                SpriteIconRoofS     = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofS, false),
                SpriteIconRoofCI    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofCI, false),
                SpriteIconRoofCO    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofCO, false),
                SpriteIconRoofT0    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofT0, false),
                SpriteIconRoofT1    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofT1, false),
                SpriteIconRoofT2    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofT2, false),
                SpriteIconRoofT3    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofT3, false),
                SpriteIconRoofT4    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofT4, false),
                SpriteIconRoofT5    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofT5, false),
                SpriteIconRoofB0    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofB0, false),
                SpriteIconRoofB1    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofB1, false),
                SpriteIconRoofB2    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofB2, false),
                SpriteIconRoofB3    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofB3, false),
                SpriteIconRoofB4    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofB4, false),
                SpriteIconRoofB5    = LoadSprite(jc.JsonRoofMaterialInfos[i].SpriteIconRoofB5, false),
                MaterialIconKey               = jc.JsonRoofMaterialInfos[i].MaterialIconKey,
                MatItemInfo         = JsonPSI.Convert(jc.JsonRoofMaterialInfos[i].JsonPSIMatInfos),
                ConstructionMaterial = BuildComponent.GetConstructionMaterialOfKey(jc.JsonRoofMaterialInfos[i].ConstructionMaterial),
                MaterialColorInfoTotal = JsonMaterialColorInfoTotal.Convert(jc.JsonRoofMaterialInfos[i].MaterialColorInfoTotal)
            });
            yield return null;
        }
    }
    /// <summary>
    /// Each chimney material needs one texture, one icon and one material info, plus its
    /// construction material and color data, and is registered with one frame per entry.
    /// </summary>
    private static IEnumerator LoadChimneys()
    {
        string destination = CreatePath(LOC_CHIMNEYS);
        JsonChimneyInfoContrainer jc = LoadT<JsonChimneyInfoContrainer>(destination);
        for (int i = 0; i < jc.JsonChimneyMaterialInfos.Count; i++)
        {
            BuildWallManager.AddChimneyMaterialInfo(new BuildWallManager.ChimneyMaterialInfo()
            {
                IsLockedByDemo      = jc.JsonChimneyMaterialInfos[i].IsLockedByDemo,
                Name                = jc.JsonChimneyMaterialInfos[i].Title,
                ID                  = jc.JsonChimneyMaterialInfos[i].ID,
                TextureChimney      = LoadTexture2D(jc.JsonChimneyMaterialInfos[i].TextureChimney, false),
                SpriteIconChimney   = LoadSprite(jc.JsonChimneyMaterialInfos[i].SpriteIconChimney, false),
                MaterialIconKey     = jc.JsonChimneyMaterialInfos[i].MaterialIconKey,
                MatItemInfo         = JsonPSI.Convert(jc.JsonChimneyMaterialInfos[i].JsonPSIMatInfos),
                TMaterialType       = jc.JsonChimneyMaterialInfos[i].TMaterialType,
                ConstructionMaterial = BuildComponent.GetConstructionMaterialOfKey(jc.JsonChimneyMaterialInfos[i].ConstructionMaterial),
                MaterialColorInfoTotal = JsonMaterialColorInfoTotal.Convert(jc.JsonChimneyMaterialInfos[i].MaterialColorInfoTotal)
            });
            yield return null;
        }
    }
}
