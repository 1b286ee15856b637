/*
 * Declares the nested, serializable data holders inside the static ItemLoader that loaded game
 * data is read into: AI event answers, UI sprites, weather, effects, main-menu scenarios and
 * graphics presets, colonist names and jobs, terrain blocks and building materials. Most types
 * only carry fields. Lists start empty and some fields start with set values, so an instance the
 * data doesn't fully fill still has non-null lists and those values. Three static Convert methods
 * turn material color and fence data into BuildWallManager types. The fence conversion calls the
 * color-total conversion, which calls the per-color conversion once per entry, and that one parses
 * four color strings through ItemLoader.LoadColor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class ItemLoader
{
	public partial class JsonItemAIEvents
	{
		public partial class JsonItemAIEvent
		{
			public partial class JsonAIEventEndEventInfoX
			{
				/// <summary>
				/// These string lists each start empty rather than null, so code reading them can
				/// loop without a null check when the data leaves one out.
				/// </summary>
				public List<string> Sprites = new List<string>();
				public List<string> Titles = new List<string>();
				public List<string> Descriptions = new List<string>();
				public List<string> Hints = new List<string>();
				public List<string> Lists = new List<string>();
				public List<string> AIDefendKeys = new List<string>();
				/// <summary>
				/// Starting value that stays in place when the loaded data gives no EndEventTime.
				/// </summary>
				public float EndEventTime = 7200f;
			}
		}

		/// <summary>
		/// Holds one section's answer options. The list starts empty, so a section with no options
		/// simply yields zero items.
		/// </summary>
		[Serializable]
		public class JsonItemAIEventAnswerOptionSection
		{
			public List<JsonItemAIEventAnswerOption> JsonAIEventAnswerOptions = new List<JsonItemAIEventAnswerOption>();
		}

		[Serializable]
		public class JsonItemAIEventAnswerOption
		{
			public string Title;

			/// <summary>
			/// Stored as a byte, so the data can only hold values from 0 to 255 here; a larger
			/// number can't be represented.
			/// </summary>
			public byte Type;

			public bool IsHighLight;

			public List<int> EnabledOnEndEventIndices = new List<int>();
		}
	}

	/// <summary>
	/// Three lists share one key-and-sprite entry type, so each is read the same way and they
	/// differ only by field name.
	/// </summary>
	[Serializable]
	private class JsonUIFoodContainer
	{
		public List<JsonUITypeSprite> JsonUIFoodTypeSprites = new List<JsonUITypeSprite>();

		public List<JsonUITypeSprite> JsonUIButcherTypeSprites = new List<JsonUITypeSprite>();

		public List<JsonUITypeSprite> JsonUIItemTypeSprites = new List<JsonUITypeSprite>();
	}

	/// <summary>
	/// Key and Sprite are plain strings. Nothing here checks that keys are unique or that the named
	/// sprite exists.
	/// </summary>
	[Serializable]
	private class JsonUITypeSprite
	{
		public string Key;

		public string Sprite;
	}

	/// <summary>
	/// The weather entry type is nested in its container, so the data is one object holding a
	/// JsonWeathers array.
	/// </summary>
	[Serializable]
	private class JsonWeathersContainer
	{
		[Serializable]
		public class JsonWeather
		{
			public int ID;

			public string Title;

			public string Sprite;

			public string PrefabWeather;

			public string ColorPanel;

			/// <summary>
			/// A Unity Vector2, so the data supplies two float components, x and y, rather than a
			/// single number.
			/// </summary>
			public Vector2 TimeSpan;
		}

		public List<JsonWeather> JsonWeathers = new List<JsonWeather>();
	}

	/// <summary>
	/// Each effect kind has its own entry type and its own list below, so an entry is only read
	/// from the list that matches its kind.
	/// </summary>
	[Serializable]
	private class JsonEffectsContainer
	{
		[Serializable]
		public class JsonEffectTMaterial
		{
			public string Type;
		}

		[Serializable]
		public class JsonEffectImpact
		{
			public string TMaterialType;

			public string ImpactType;

			public string Prefab;

			public bool IsBlockArrows;

			public bool IsStick;

			/// <summary>
			/// Created up front so an impact entry without audio data still has an object here, not
			/// null.
			/// </summary>
			public JsonPSI.JsonPSIAudioInfo PSIAudioInfo = new JsonPSI.JsonPSIAudioInfo();
		}

		/// <summary>
		/// Unlike the other projectile kinds, which carry one prefab, arrows name three:
		/// projectile, stick and blocked.
		/// </summary>
		[Serializable]
		public class JsonEffectProjectileArrow
		{
			public string Key;

			public string PrefabProjectile;

			public string PrefabStick;

			public string PrefabBlocked;
		}

		/// <summary>
		/// Bullet, stay, shell, rocket and artillery entries share the same Key plus Prefab layout
		/// but stay separate types, each filled from its own list.
		/// </summary>
		[Serializable]
		public class JsonEffectProjectileBullet
		{
			public string Key;

			public string Prefab;
		}

		[Serializable]
		public class JsonEffectProjectileStay
		{
			public string Key;

			public string Prefab;
		}

		[Serializable]
		public class JsonEffectProjectileShell
		{
			public string Key;

			public string Prefab;
		}

		[Serializable]
		public class JsonEffectProjectileRocket
		{
			public string Key;

			public string Prefab;
		}

		[Serializable]
		public class JsonEffectProjectileArtilleryProjectile
		{
			public string Key;

			public string Prefab;
		}

		/// <summary>
		/// Explosions are identified by an int ID instead of a string Key.
		/// </summary>
		[Serializable]
		public class JsonEffectExplosion
		{
			public int ID;

			public string Prefab;

			public JsonPSI.JsonPSIAudioInfo PSIAudioInfo = new JsonPSI.JsonPSIAudioInfo();
		}

		/// <summary>
		/// Default effects carry both an int ID and a string Key.
		/// </summary>
		[Serializable]
		public class JsonEffectDefault
		{
			public int ID;

			public string Key;

			public string Prefab;

			public JsonPSI.JsonPSIAudioInfo PSIAudioInfo = new JsonPSI.JsonPSIAudioInfo();
		}

		/// <summary>
		/// All ten effect lists start empty, so a data file that omits a kind leaves that list with
		/// zero entries rather than null.
		/// </summary>
		public List<JsonEffectTMaterial> JsonEffectsTMaterial = new List<JsonEffectTMaterial>();

		public List<JsonEffectImpact> JsonEffectsImpact = new List<JsonEffectImpact>();

		public List<JsonEffectProjectileArrow> JsonEffectsProjectilesArrow = new List<JsonEffectProjectileArrow>();

		public List<JsonEffectProjectileBullet> JsonEffectsProjectilesBullet = new List<JsonEffectProjectileBullet>();

		public List<JsonEffectProjectileStay> JsonEffectsProjectilesStay = new List<JsonEffectProjectileStay>();

		public List<JsonEffectProjectileShell> JsonEffectsProjectilesShell = new List<JsonEffectProjectileShell>();

		public List<JsonEffectProjectileRocket> JsonEffectsProjectilesRocket = new List<JsonEffectProjectileRocket>();

		public List<JsonEffectProjectileArtilleryProjectile> JsonEffectsProjectilesArtilleryProjectile = new List<JsonEffectProjectileArtilleryProjectile>();

		public List<JsonEffectExplosion> JsonEffectsExplosion = new List<JsonEffectExplosion>();

		public List<JsonEffectDefault> JsonEffectsDefault = new List<JsonEffectDefault>();
	}

	/// <summary>
	/// Holds scenario choices, graphics presets and terrain settings as separate lists and objects,
	/// all created empty so missing sections still give usable instances.
	/// </summary>
	[Serializable]
	private class JsonMainMenuContrainer
	{
		[Serializable]
		public class JsonMainMenuScenarioColonists
		{
			public string Title;

			public string Description;

			public int ColonistCount;

			/// <summary>
			/// ColonistCount and MaxSkillLevels have no initializer, so a scenario entry that omits
			/// them gets 0.
			/// </summary>
			public int MaxSkillLevels;
		}

		[Serializable]
		public class JsonMainMenuScenarioItems
		{
			public string Title;

			public string Description;

			public float MaxStartItemsValue;

			public List<SaveItemUnitResource> ItemUnits = new List<SaveItemUnitResource>();
		}

		[Serializable]
		public class JsonMainMenuScenarioTechnologies
		{
			public string Title;

			public string Description;

			/// <summary>
			/// Technologies are listed as plain ints.
			/// </summary>
			public List<int> Technologies = new List<int>();
		}

		/// <summary>
		/// Each preset field except Title and VSYNC has its own starting value, so an entry that
		/// lists only a Title gets these values rather than zeros; VSYNC has none and gets 0.
		/// </summary>
		[Serializable]
		public class JsonGraphicsQualityContainer
		{
			public string Title;

			public int VSYNC;

			public int MXAA = 3;

			public int FXAA = 1;

			public int SHADOWS_ON = 1;

			public int SHADOWS_RES = 3;

			public int SHADOWS_CAS = 2;

			public int TONEMAPPING = 1;

			public int COLOREXPOSURE = 2;

			public int COLORGRADING = 1;

			public int DEPTHOFFIELD = 1;

			/// <summary>
			/// DEPTHOFFIELD_VALUE and the three distance fields are floats, while the other
			/// settings are ints.
			/// </summary>
			public float DEPTHOFFIELD_VALUE = 0.6f;

			public int CLOUDS = 1;

			public float SHADOW_DISTANCE = 180f;

			public float GRASS_VIEW_RANGE = 150f;

			public float PLANT_VIEW_RANGE = 150f;
		}

		/// <summary>
		/// Every tone-mapping field has a non-zero starting value, so an entry with only a Title
		/// still carries the six numbers below.
		/// </summary>
		[Serializable]
		public class JsonGraphicsToneMappingContainer
		{
			public string Title;

			public float BlackIn = -0.0095f;

			public float WhiteIn = 8.75f;

			public float BlackOut = -0.043f;

			public float WhiteOut = 11.53f;

			public float WhiteLevel = 11.23f;

			public float WhiteClip = 7.27f;
		}

		/// <summary>
		/// Of the nine Channel fields only RX, GY and BZ start at 1, along with Saturation and
		/// Contrast; the other six Channel fields, PostExposure, Temperature, Tint and HueShift
		/// start at 0.
		/// </summary>
		[Serializable]
		public class JsonGraphicsColorGradiendContainer
		{
			public string Title;

			public float PostExposure;

			public float Temperature;

			public float Tint;

			public float HueShift;

			public float ChannelRY;

			public float ChannelRZ;

			public float ChannelGX;

			public float ChannelGZ;

			public float ChannelBX;

			public float ChannelBY;

			public float Saturation = 1f;

			public float Contrast = 1f;

			public float ChannelRX = 1f;

			public float ChannelGY = 1f;

			public float ChannelBZ = 1f;
		}

		/// <summary>
		/// Groups hill, cliff and resource entries for one map settings object, each in a list that
		/// starts empty.
		/// </summary>
		[Serializable]
		public class JsonMainMenuTerrainMapSettings
		{
			public List<JsonTerrainMapHillInfo> JsonTerrainMapHillInfos = new List<JsonTerrainMapHillInfo>();

			public List<JsonTerrainMapCliffInfo> JsonTerrainMapCliffInfos = new List<JsonTerrainMapCliffInfo>();

			public List<JsonTerrainMapResourceInfo> JsonTerrainMapResourceInfos = new List<JsonTerrainMapResourceInfo>();
		}

		/// <summary>
		/// Iteration counts are ints while the Factor fields are floats; fields missing from the
		/// data stay 0.
		/// </summary>
		[Serializable]
		public class JsonTerrainMapHillInfo
		{
			public int HillDensity;

			public int HillRange;

			public int HillThicknessIterations;

			public float HillThicknessFactor;

			public int HillHeight;

			public float HillHeightFactor;

			public int HillFragmentIterations;

			public float HillFragmentFactor;

			public int HillEdgeSmoothIterations;

			public int HillSmoothIterations;
		}

		[Serializable]
		public class JsonTerrainMapCliffInfo
		{
			public int CliffDensity;

			public int CliffRange;

			public int CliffSmoothIterations;
		}

		/// <summary>
		/// Three groups (chunk, ground, mineral) repeat the same Density, Range and
		/// ThicknessIterations pattern.
		/// </summary>
		[Serializable]
		public class JsonTerrainMapResourceInfo
		{
			public int ResourceChunkDensity;

			public int ResourceChunkRange;

			public int ResourceChunkThicknessIterations;

			public int ResourceGroundDensity;

			public int ResourceGroundRange;

			public int ResourceGroundThicknessIterations;

			public int ResourceMineralDensity;

			public int ResourceMineralRange;

			public int ResourceMineralThicknessIterations;
		}

		public List<JsonMainMenuScenarioColonists> MainMenuScenarioColonists = new List<JsonMainMenuScenarioColonists>();

		public List<JsonMainMenuScenarioItems> MainMenuScenarioItems = new List<JsonMainMenuScenarioItems>();

		public List<JsonMainMenuScenarioTechnologies> MainMenuScenarioTechnologies = new List<JsonMainMenuScenarioTechnologies>();

		public List<JsonGraphicsQualityContainer> JsonGraphicsQualityContainers = new List<JsonGraphicsQualityContainer>();

		/// <summary>
		/// Both this list and the next hold the same gradient type but are read as separate lists.
		/// </summary>
		public List<JsonGraphicsColorGradiendContainer> JsonGraphicsColorGradiendContainersExposure = new List<JsonGraphicsColorGradiendContainer>();

		public List<JsonGraphicsColorGradiendContainer> JsonGraphicsColorGradiendContainers = new List<JsonGraphicsColorGradiendContainer>();

		public List<JsonGraphicsToneMappingContainer> JsonGraphicsToneMappingContainers = new List<JsonGraphicsToneMappingContainer>();

		/// <summary>
		/// Three independent settings objects, each created empty; filling one does not affect the
		/// others.
		/// </summary>
		public JsonMainMenuTerrainMapSettings JsonMainMenuTerrainMapSettings128 = new JsonMainMenuTerrainMapSettings();

		public JsonMainMenuTerrainMapSettings JsonMainMenuTerrainMapSettings256 = new JsonMainMenuTerrainMapSettings();

		public JsonMainMenuTerrainMapSettings JsonMainMenuTerrainMapSettings314 = new JsonMainMenuTerrainMapSettings();
	}

	/// <summary>
	/// Three name lists that start empty.
	/// </summary>
	[Serializable]
	private class JsonColonistNamesContrainer
	{
		public List<string> FirstNamesMale = new List<string>();

		public List<string> FirstNamesFemale = new List<string>();

		public List<string> LastNames = new List<string>();
	}

	[Serializable]
	private class JsonColonistJobsectionsContrainer
	{
		/// <summary>
		/// Same fields as JsonColonistJobSubSection except Priority, which is an int here and a
		/// byte there, so sub-section priorities are limited to 0 to 255.
		/// </summary>
		[Serializable]
		public class JsonColonistJobsection
		{
			public string Title;

			public string Description;

			public string Type;

			public int Priority;

			public string SpriteIconOn;

			public string SpriteIconOff;
		}

		[Serializable]
		public class JsonColonistJobSubSection
		{
			public string Title;

			public string Description;

			public string Type;

			public byte Priority;

			public string SpriteIconOn;

			public string SpriteIconOff;
		}

		public List<JsonColonistJobsection> JsonColonistJobsections = new List<JsonColonistJobsection>();

		/// <summary>
		/// Only one sub-section list exists, filled from JsonColonistJobSubSectionsDoctor.
		/// </summary>
		public List<JsonColonistJobSubSection> JsonColonistJobSubSectionsDoctor = new List<JsonColonistJobSubSection>();
	}

	[Serializable]
	private class JsonTerrainBlockContrainer
	{
		public List<JsonTerrainBlock> JsonTerrainBlocks = new List<JsonTerrainBlock>();
	}

	/// <summary>
	/// MineValue, SpawnItemCount and SkillValue have starting values, while Probability and
	/// SpawnItemID start at 0 when the data omits them.
	/// </summary>
	[Serializable]
	private class JsonTerrainBlock
	{
		public string Title;

		public string Description;

		public string Texture;

		public bool IsGrowBlock;

		public bool IsGrassBlock;

		public int SpawnItemID;

		public float Probability;

		public float MineValue = 100f;

		/// <summary>
		/// Declared as a float even though it is a count, so the data may give fractional values.
		/// </summary>
		public float SpawnItemCount = 2f;

		public int SkillValue = 75;
	}

	[Serializable]
	private class JsonMaterialIconContrainer
	{
		[Serializable]
		public class JsonMaterialIcon
		{
			public string Key;

			public string Name;

			public string SpriteMaterial;
		}

		public List<JsonMaterialIcon> JsonMaterialIcons = new List<JsonMaterialIcon>();
	}

	/// <summary>
	/// Each floor entry creates its PSI infos and color total up front, so they are never null even
	/// when the data omits them.
	/// </summary>
	[Serializable]
	private class JsonFloorInfoContrainer
	{
		[Serializable]
		public class JsonFloorMaterialInfo0
		{
			public bool IsLockedByDemo;

			public string Name;

			public int ID;

			public string TMaterialType;

			public string TextureFloor;

			/// <summary>
			/// With name-based deserialization the field name is also the key read from the data,
			/// so changing its spelling would stop this value from loading.
			/// </summary>
			public string SpriteeIconFloor;

			public string MaterialIconKey;

			public string ConstructionMaterial;

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfos = new JsonPSI.JsonPSIMatInfos();

			public JsonMaterialColorInfoTotal MaterialColorInfoTotal = new JsonMaterialColorInfoTotal();
		}

		public List<JsonFloorMaterialInfo0> JsonFloorMaterialInfos0 = new List<JsonFloorMaterialInfo0>();
	}

	/// <summary>
	/// Public, unlike most containers here, because the public fence container and the other
	/// material entries embed it.
	/// </summary>
	[Serializable]
	public class JsonMaterialColorInfoTotal
	{
		public List<JsonMaterialColorInfo> MaterialColorInfos = new List<JsonMaterialColorInfo>();

		/// <summary>
		/// Builds a new BuildWallManager total and adds one converted entry for each list item, in
		/// list order, under that item's ID. An empty list gives a total with no entries. j is read
		/// directly, so it must not be null.
		/// </summary>
		public static BuildWallManager.MaterialColorInfoTotal Convert(JsonMaterialColorInfoTotal j)
		{
			BuildWallManager.MaterialColorInfoTotal materialColorInfoTotal = new BuildWallManager.MaterialColorInfoTotal();
			foreach (JsonMaterialColorInfo materialColorInfo in j.MaterialColorInfos)
			{
				// IDs come straight from the data. For example, items with IDs 0 and 2 give
				// entries under 0 and 2 and none under 1.
				materialColorInfoTotal.MaterialColorInfos.Add(materialColorInfo.ID, JsonMaterialColorInfo.Convert(materialColorInfo));
			}
			return materialColorInfoTotal;
		}
	}

	/// <summary>
	/// Key starts as "default" and the four color strings start empty when the data leaves them
	/// out.
	/// </summary>
	[Serializable]
	public class JsonMaterialColorInfo
	{
		public int ID;

		public string Key = "default";

		public string ColorShader = string.Empty;

		public string ColorIcons = string.Empty;

		public string ColorMaterialIcon = string.Empty;

		public string ColorSelect = string.Empty;

		/// <summary>
		/// Copies Key and ID unchanged and passes each of the four color strings through
		/// ItemLoader.LoadColor, so any parsing rules come from that method.
		/// </summary>
		public static BuildWallManager.MaterialColorInfo Convert(JsonMaterialColorInfo j)
		{
			return new BuildWallManager.MaterialColorInfo
			{
				Key = j.Key,
				ID = j.ID,
				ColorMaterialIcon = ItemLoader.LoadColor(j.ColorMaterialIcon),
				ColorIcons = ItemLoader.LoadColor(j.ColorIcons),
				ColorShader = ItemLoader.LoadColor(j.ColorShader),
				ColorSelect = ItemLoader.LoadColor(j.ColorSelect)
			};
		}
	}

	/// <summary>
	/// Two wall entry shapes: Info0 carries window, door and component frame textures, icons and
	/// five PSI infos, while Info1 carries only the wall itself and one PSI info.
	/// </summary>
	[Serializable]
	private class JsonWallInfoContrainer
	{
		[Serializable]
		public class JsonWallMaterialInfo0
		{
			public bool IsLockedByDemo;

			public string Title;

			public int ID;

			public string TMaterialType;

			public string TextureWall;

			public string TextureWallHalf;

			public string TextureWindowFrame;

			public string TextureDoorFrame;

			public string TextureComponentFrame;

			public string SpriteIconWall;

			public string SpriteIconWindowFrame;

			public string SpriteIconDoorFrame;

			public string SpriteIconComponentFrame;

			public string MaterialIconKey;

			public string ConstructionMaterial;

			public JsonMaterialColorInfoTotal MaterialColorInfoTotal = new JsonMaterialColorInfoTotal();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosW = new JsonPSI.JsonPSIMatInfos();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosW2 = new JsonPSI.JsonPSIMatInfos();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosWF = new JsonPSI.JsonPSIMatInfos();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosCF = new JsonPSI.JsonPSIMatInfos();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosDF = new JsonPSI.JsonPSIMatInfos();
		}

		[Serializable]
		public class JsonWallMaterialInfo1
		{
			public bool IsLockedByDemo;

			public string Title;

			public int ID;

			public string TMaterialType;

			public string TextureWall;

			public string TextureWallHalf;

			public string SpriteIconWall;

			public string MaterialIconKey;

			public JsonMaterialColorInfoTotal MaterialColorInfoTotal = new JsonMaterialColorInfoTotal();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosWall = new JsonPSI.JsonPSIMatInfos();
		}

		public List<JsonWallMaterialInfo0> JsonWallMaterialInfos0 = new List<JsonWallMaterialInfo0>();

		public List<JsonWallMaterialInfo1> JsonWallMaterialInfos1 = new List<JsonWallMaterialInfo1>();
	}

	/// <summary>
	/// Public container whose Convert turns one fence entry into
	/// BuildWallManager.FenceMaterialInfo.
	/// </summary>
	[Serializable]
	public class JsonFenceMaterialInfoContainer
	{
		[Serializable]
		public class JsonFenceMaterialInfo
		{
			public bool IsLockedByDemo;

			public string Title;

			public int ID;

			public int ItemIDFence;

			public int ItemIDFenceDoor;

			public string MaterialIconKey;

			public JsonMaterialColorInfoTotal MaterialColorInfoTotal = new JsonMaterialColorInfoTotal();
		}

		public List<JsonFenceMaterialInfo> JsonFenceMaterialInfos = new List<JsonFenceMaterialInfo>();

		/// <summary>
		/// Copies the scalar fields one to one, renaming Title to Name, then converts the nested
		/// color total through JsonMaterialColorInfoTotal.Convert. j and its MaterialColorInfoTotal
		/// must both be non-null.
		/// </summary>
		public static BuildWallManager.FenceMaterialInfo Convert(JsonFenceMaterialInfoContainer.JsonFenceMaterialInfo j)
		{
			return new BuildWallManager.FenceMaterialInfo
			{
				IsLockedByDemo = j.IsLockedByDemo,
				Name = j.Title,
				ID = j.ID,
				ItemIDFence = j.ItemIDFence,
				ItemIDFenceDoor = j.ItemIDFenceDoor,
				MaterialIconKey = j.MaterialIconKey,
				MaterialColorInfoTotal = ItemLoader.JsonMaterialColorInfoTotal.Convert(j.MaterialColorInfoTotal)
			};
		}
	}

	/// <summary>
	/// The Free and Full stair lists use the same entry type and are filled independently.
	/// </summary>
	[Serializable]
	private class JsonStairInfoContrainer
	{
		[Serializable]
		public class JsonStairMaterialInfo
		{
			public bool IsLockedByDemo;

			public string Title;

			public int ID;

			public string TMaterialType;

			/// <summary>
			/// Each stair shape has a texture and a second texture with a T suffix, plus an icon
			/// and PSI infos of its own.
			/// </summary>
			public string TextureStairStraight;

			public string TextureStairStraightT;

			public string TextureStairRight;

			public string TextureStairRightT;

			public string TextureStairLeft;

			public string TextureStairLeftT;

			public string SpriteIconStairStraight;

			public string SpriteIconStairRight;

			public string SpriteIconStairLeft;

			public string MaterialIconKey;

			public string ConstructionMaterial;

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosStraight = new JsonPSI.JsonPSIMatInfos();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosRight = new JsonPSI.JsonPSIMatInfos();

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfosLeft = new JsonPSI.JsonPSIMatInfos();

			public JsonMaterialColorInfoTotal MaterialColorInfoTotal = new JsonMaterialColorInfoTotal();
		}

		public List<JsonStairMaterialInfo> JsonStairMaterialInfosFree = new List<JsonStairMaterialInfo>();

		public List<JsonStairMaterialInfo> JsonStairMaterialInfosFull = new List<JsonStairMaterialInfo>();
	}

	/// <summary>
	/// Roof entries name eighteen sprite icons as separate string fields instead of a list, so each
	/// must appear by its exact field name in the data.
	/// </summary>
	[Serializable]
	private class JsonRoofInfoContrainer
	{
		[Serializable]
		public class JsonRoofMaterialInfo
		{
			public bool IsLockedByDemo;

			public string Title;

			public int ID;

			public string TMaterialType;

			public string TextureRoof;

			public string TextureBase;

			public string TextureBase2;

			public string SpriteIconRoofS;

			public string SpriteIconRoofCI;

			public string SpriteIconRoofCO;

			public string SpriteIconRoofT0;

			public string SpriteIconRoofT1;

			public string SpriteIconRoofT2;

			public string SpriteIconRoofT3;

			public string SpriteIconRoofT4;

			public string SpriteIconRoofT5;

			public string SpriteIconRoofB0;

			public string SpriteIconRoofB1;

			public string SpriteIconRoofB2;

			public string SpriteIconRoofB3;

			public string SpriteIconRoofB4;

			public string SpriteIconRoofB5;

			public string MaterialIconKey;

			public string ConstructionMaterial;

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfos = new JsonPSI.JsonPSIMatInfos();

			public JsonMaterialColorInfoTotal MaterialColorInfoTotal = new JsonMaterialColorInfoTotal();
		}

		public List<JsonRoofMaterialInfo> JsonRoofMaterialInfos = new List<JsonRoofMaterialInfo>();
	}

	[Serializable]
	private class JsonChimneyInfoContrainer
	{
		[Serializable]
		public class JsonChimneyMaterialInfo
		{
			public bool IsLockedByDemo;

			public string Title;

			public int ID;

			public string TMaterialType;

			public string TextureChimney;

			public string SpriteIconChimney;

			public string MaterialIconKey;

			public string ConstructionMaterial;

			/// <summary>
			/// Starts as an eight-digit hex string, unlike the color strings in
			/// JsonMaterialColorInfo, which start empty.
			/// </summary>
			public string Color = "#FFFFFFFF";

			public JsonPSI.JsonPSIMatInfos JsonPSIMatInfos = new JsonPSI.JsonPSIMatInfos();

			public JsonMaterialColorInfoTotal MaterialColorInfoTotal = new JsonMaterialColorInfoTotal();
		}

		public List<JsonChimneyMaterialInfo> JsonChimneyMaterialInfos = new List<JsonChimneyMaterialInfo>();
	}

	/// <summary>
	/// Four lists, each typed by a class nested in JsonItemsSM.
	/// </summary>
	[Serializable]
	private class JsonItemsSMContrainer
	{
		public List<JsonItemsSM.JsonItemSMSpecial> JsonItemsSMSpecial = new List<JsonItemsSM.JsonItemSMSpecial>();

		public List<JsonItemsSM.JsonItemSMTemporary> JsonItemsSMTemporary = new List<JsonItemsSM.JsonItemSMTemporary>();

		public List<JsonItemsSM.JsonItemSMExpire> JsonItemsSMExpire = new List<JsonItemsSM.JsonItemSMExpire>();

		public List<JsonItemsSM.JsonItemSMExpectation> JsonItemsSMExpectation = new List<JsonItemsSM.JsonItemSMExpectation>();
	}

	[Serializable]
	private partial class JsonItemsSM
	{
		/// <summary>
		/// Carries both a single MoodValue and a MoodValues list, plus MoodSpan as a Unity
		/// Vector2Int with int x and y.
		/// </summary>
		[Serializable]
		public class JsonItemSM
		{
			public int ID;

			public string Title;

			public string Msg;

			public int MoodValue;

			public List<int> MoodValues = new List<int>();

			public Vector2Int MoodSpan;
		}

		/// <summary>
		/// Inherits every JsonItemSM field and adds TimeExpire and a Titles list that starts empty.
		/// </summary>
		[Serializable]
		public class JsonItemSMSpecial : JsonItemSM
		{
			public float TimeExpire;

			public List<string> Titles = new List<string>();
		}
	}
}
