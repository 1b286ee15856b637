using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of the construction materials loaded by the item loader: floors, walls, fences,
/// stairs, roofs, chimneys and their colour sets, plus the icons of the materials. It also makes
/// and keeps the materials the build components render with: one per fence and fence door variant,
/// one per bed item and bed type, and one per chimney variant.
/// </summary>
public class BuildWallManager : MonoBehaviour
{
    #region Nested

    [System.Serializable]
    public class MaterialIconInfo
    {
        public string Key;
        public string NameMaterial;
        public Sprite SpriteMaterial;
    }

    /// <summary>
    /// One colour variant of a material: the shader colour and the colours of its icons and
    /// selection.
    /// </summary>
    [System.Serializable]
    public class MaterialColorInfo
    {
        public string Key;
        public int ID;
        public Color ColorMaterialIcon;
        public Color ColorIcons;
        public Color ColorShader;
        public Color ColorSelect;
    }

    /// <summary>
    /// All colour variants of a material, by colour ID.
    /// </summary>
    [System.Serializable]
    public class MaterialColorInfoTotal
    {
        public Dictionary<int, MaterialColorInfo> MaterialColorInfos = new Dictionary<int, MaterialColorInfo>();
    }

    /// <summary>
    /// The normal (not transparent) material a component renders with.
    /// </summary>
    public class MaterialNormalSet
    {
        public Material MatN;
    }

    [System.Serializable]
    public class FloorMaterialInfo
    {
        public bool IsLockedByDemo;
        public string Name;
        public int ID;
        public string TMaterialType;
        public Texture2D TextureFloor;
        public Sprite SpriteeIconFloor;
        public string MaterialIconKey;
        public PSIMatInfos MatItemInfo;
        public BuildComponent.CONSTRUCTION_MATERIAL ConstructionMaterial;
        public MaterialColorInfoTotal MaterialColorInfoTotal;
    }

    /// <summary>
    /// Full wall material: walls, half walls, door, window and component frames.
    /// </summary>
    [System.Serializable]
    public class WallMaterialInfo0
    {
        public bool IsLockedByDemo;
        public string Name;
        public int ID;
        public string TMaterialType;
        public MaterialColorInfoTotal MaterialColorInfoTotal;
        public Texture2D TextureWall;
        public Texture2D TextureWallHalf;
        public Texture2D TextureDoorFrame;
        public Texture2D TextureWindowFrame;
        public Texture2D TextureComponentFrame;
        public Sprite SpriteIconWall;
        public Sprite SpriteIconDoorFrame;
        public Sprite SpriteIconWindowFrame;
        public Sprite SpriteIconComponentFrame;
        public string MaterialIconKey;
        public PSIMatInfos MatItemInfoWall00;
        public PSIMatInfos MatItemInfoWall01;
        public PSIMatInfos MatItemInfoWall00WF;
        public PSIMatInfos MatItemInfoWall00CF;
        public PSIMatInfos MatItemInfoWall00DF;
        public BuildComponent.CONSTRUCTION_MATERIAL ConstructionMaterial;
    }

    /// <summary>
    /// Wall material with walls and half walls only.
    /// </summary>
    [System.Serializable]
    public class WallMaterialInfo1
    {
        public bool IsLockedByDemo;
        public string Name;
        public int ID;
        public string TMaterialType;
        public MaterialColorInfoTotal MaterialColorInfoTotal;
        public Texture2D TextureWall;
        public Texture2D TextureWallHalf;
        public Sprite SpriteIconWall;
        public string MaterialIconKey;
        public PSIMatInfos MatItemInfoWall01;
    }

    /// <summary>
    /// Fence material; the fence and fence door items of its colours are made from the two item
    /// templates named here.
    /// </summary>
    [System.Serializable]
    public class FenceMaterialInfo
    {
        public bool IsLockedByDemo;
        public string Name;
        public int ID;
        public int ItemIDFence;
        public int ItemIDFenceDoor;
        public string MaterialIconKey;
        public MaterialColorInfoTotal MaterialColorInfoTotal;
    }

    [System.Serializable]
    public class StairMaterialInfo
    {
        public bool IsLockedByDemo;
        public string Name;
        public int ID;
        public string TMaterialType;
        public Texture2D TextureStairStraight00;
        public Texture2D TextureStairStraight00T;
        public Texture2D TextureStairRight00;
        public Texture2D TextureStairRight00T;
        public Texture2D TextureStairLeft00;
        public Texture2D TextureStairLeft00T;
        public Sprite SpriteIconStairStraight00;
        public Sprite SpriteIconStairRight00;
        public Sprite SpriteIconStairLeft00;
        public string MaterialIconKey;
        public PSIMatInfos MatItemInfoStraight;
        public PSIMatInfos MatItemInfoRight;
        public PSIMatInfos MatItemInfoLeft;
        public BuildComponent.CONSTRUCTION_MATERIAL ConstructionMaterial;
        public MaterialColorInfoTotal MaterialColorInfoTotal;
    }

    [System.Serializable]
    public class RoofMaterialInfo
    {
        public bool IsLockedByDemo;
        public string Name;
        public int ID;
        public string TMaterialType;
        public Texture2D TextureRoof;
        public Texture2D TextureBase;
        public Texture2D TextureBase2;
        public Sprite SpriteIconRoofS;
        public Sprite SpriteIconRoofCI;
        public Sprite SpriteIconRoofCO;
        public Sprite SpriteIconRoofT0;
        public Sprite SpriteIconRoofT1;
        public Sprite SpriteIconRoofT2;
        public Sprite SpriteIconRoofT3;
        public Sprite SpriteIconRoofT4;
        public Sprite SpriteIconRoofT5;
        public Sprite SpriteIconRoofB0;
        public Sprite SpriteIconRoofB1;
        public Sprite SpriteIconRoofB2;
        public Sprite SpriteIconRoofB3;
        public Sprite SpriteIconRoofB4;
        public Sprite SpriteIconRoofB5;
        public string MaterialIconKey;
        public PSIMatInfos MatItemInfo;
        public BuildComponent.CONSTRUCTION_MATERIAL ConstructionMaterial;
        public MaterialColorInfoTotal MaterialColorInfoTotal;
    }

    [System.Serializable]
    public class ChimneyMaterialInfo
    {
        public bool IsLockedByDemo;
        public string Name;
        public int ID;
        public Texture2D TextureChimney;
        public Sprite SpriteIconChimney;
        public string MaterialIconKey;
        public PSIMatInfos MatItemInfo;
        public string TMaterialType;
        public BuildComponent.CONSTRUCTION_MATERIAL ConstructionMaterial;
        public MaterialColorInfoTotal MaterialColorInfoTotal;
    }

    #endregion Nested

    /// <summary>
    /// Material the bed type materials are copied from; each copy gets the texture of its type.
    /// </summary>
    [SerializeField]
    public Material MaterialBed;

    public static Dictionary<string, MaterialIconInfo> MaterialIconInfos = new Dictionary<string, MaterialIconInfo>();
    public static Dictionary<int, FloorMaterialInfo> FloorMaterialInfos = new Dictionary<int, FloorMaterialInfo>();
    public static Dictionary<int, WallMaterialInfo0> WallMaterialInfos0 = new Dictionary<int, WallMaterialInfo0>();
    public static Dictionary<int, WallMaterialInfo1> WallMaterialInfos1 = new Dictionary<int, WallMaterialInfo1>();
    public static Dictionary<int, FenceMaterialInfo> FenceMaterialInfos = new Dictionary<int, FenceMaterialInfo>();
    public static Dictionary<int, StairMaterialInfo> StairMaterialInfosFull = new Dictionary<int, StairMaterialInfo>();
    public static Dictionary<int, RoofMaterialInfo> RoofMaterialInfos = new Dictionary<int, RoofMaterialInfo>();
    public static Dictionary<int, ChimneyMaterialInfo> ChimneyMaterialInfos = new Dictionary<int, ChimneyMaterialInfo>();

    /// <summary>
    /// Fence and fence door variants: their tinted material, and the item by (material ID, colour
    /// ID). Filled by ItemLoader.LoadBuildComponentsFencesFromManager.
    /// </summary>
    public static Dictionary<ItemBuildComponentFence, Material> FenceMaterialsFence = new Dictionary<ItemBuildComponentFence, Material>();
    public static Dictionary<ItemBuildComponentFence, Material> FenceMaterialsFenceDoor = new Dictionary<ItemBuildComponentFence, Material>();
    public static Dictionary<Vector2Int, ItemBuildComponentFence> ItemBuildComponentsFence = new Dictionary<Vector2Int, ItemBuildComponentFence>();
    public static Dictionary<Vector2Int, ItemBuildComponentFence> ItemBuildComponentsFenceDoor = new Dictionary<Vector2Int, ItemBuildComponentFence>();

    /// <summary>
    /// Bed materials by bed item ID and bed type.
    /// </summary>
    private static Dictionary<int, Dictionary<BuildComponentBed.BED_TYPE, Material>> bedTypeMaterials = new Dictionary<int, Dictionary<BuildComponentBed.BED_TYPE, Material>>();

    /// <summary>
    /// Chimney materials by chimney material ID and colour ID, made on first use.
    /// </summary>
    private static Dictionary<Vector2Int, MaterialNormalSet> chimneyMaterials = new Dictionary<Vector2Int, MaterialNormalSet>();

    #region Add

    /// <summary>
    /// The Add calls replace an entry with the same key, so loading the same data twice keeps one
    /// entry each.
    /// </summary>
    public static void AddMaterialIconInfo(MaterialIconInfo info)
    {
        MaterialIconInfos[info.Key] = info;
    }

    public static void AddFloorMaterial(FloorMaterialInfo info)
    {
        FloorMaterialInfos[info.ID] = info;
    }

    public static void AddWallMaterialInfo0(WallMaterialInfo0 info)
    {
        WallMaterialInfos0[info.ID] = info;
    }

    public static void AddWallMaterialInfo1(WallMaterialInfo1 info)
    {
        WallMaterialInfos1[info.ID] = info;
    }

    public static void AddFenceMaterialInfo(FenceMaterialInfo info)
    {
        FenceMaterialInfos[info.ID] = info;
    }

    public static void AddStairMaterialInfoFull(StairMaterialInfo info)
    {
        StairMaterialInfosFull[info.ID] = info;
    }

    public static void AddRoofMaterialInfo(RoofMaterialInfo info)
    {
        RoofMaterialInfos[info.ID] = info;
        chimneyMaterials.Clear();
    }

    public static void AddChimneyMaterialInfo(ChimneyMaterialInfo info)
    {
        ChimneyMaterialInfos[info.ID] = info;
        chimneyMaterials.Clear();
    }

    /// <summary>
    /// Makes the fence and fence door items of all registered fence materials again; the variants
    /// of an earlier load are dropped first.
    /// </summary>
    public static void LoadFencesFromItemLoader()
    {
        FenceMaterialsFence.Clear();
        FenceMaterialsFenceDoor.Clear();
        ItemBuildComponentsFence.Clear();
        ItemBuildComponentsFenceDoor.Clear();
        ItemLoader.LoadBuildComponentsFencesFromManager();
    }

    /// <summary>
    /// Makes one material per bed type the item has, from MaterialBed with the type's texture.
    /// </summary>
    public void LoadBuildComponentBed(ItemBuildComponentBed item)
    {
        Dictionary<BuildComponentBed.BED_TYPE, Material> materials = new Dictionary<BuildComponentBed.BED_TYPE, Material>();
        foreach (PSIBuildBedInfo.PSIBedTypeInfo typeInfo in item.PSIBuildBedInfo.PSIBedTypeInfos)
        {
            Material material = new Material(this.MaterialBed);
            material.mainTexture = typeInfo.TextureBedType;
            materials[typeInfo.BedType] = material;
        }
        bedTypeMaterials[item.PSIItem.ID] = materials;
    }

    #endregion Add

    #region Get

    /// <summary>
    /// The material of the bed item for the type; a type the item has no texture for uses the
    /// NORMAL one, and null when the item has none at all.
    /// </summary>
    public static Material GetBedTypeMaterial(ItemBuildComponentBed item, BuildComponentBed.BED_TYPE bedType)
    {
        Dictionary<BuildComponentBed.BED_TYPE, Material> materials;
        if (item == null || !bedTypeMaterials.TryGetValue(item.PSIItem.ID, out materials))
        {
            return null;
        }
        Material material;
        if (materials.TryGetValue(bedType, out material))
        {
            return material;
        }
        if (materials.TryGetValue(BuildComponentBed.BED_TYPE.NORMAL, out material))
        {
            return material;
        }
        return null;
    }

    /// <summary>
    /// The tinted material of a fence door variant, null for an item that is no fence door variant.
    /// </summary>
    public Material GetFenceDoorMaterial(ItemBuildComponent item)
    {
        ItemBuildComponentFence itemFence = item as ItemBuildComponentFence;
        Material material;
        if (itemFence != null && FenceMaterialsFenceDoor.TryGetValue(itemFence, out material))
        {
            return material;
        }
        return null;
    }

    /// <summary>
    /// The chimney material of a roof item: a copy of the item's chimney material with the texture
    /// of its chimney material (MaterialID0) and the shader colour of its colour (ColorID0). Made
    /// once per variant; without chimney data the item's own material is used.
    /// </summary>
    public static MaterialNormalSet GetChimneyMaterial(ItemBuildComponent item)
    {
        Vector2Int key = new Vector2Int(item.PSIBuildMaterial.MaterialID0, item.PSIBuildMaterial.ColorID0);
        MaterialNormalSet set;
        if (chimneyMaterials.TryGetValue(key, out set))
        {
            return set;
        }
        ItemBuildComponentRoof itemRoof = item as ItemBuildComponentRoof;
        set = new MaterialNormalSet();
        if (itemRoof == null || itemRoof.MaterialChimney == null)
        {
            return set;
        }
        ChimneyMaterialInfo chimneyInfo;
        if (!ChimneyMaterialInfos.TryGetValue(key.x, out chimneyInfo))
        {
            set.MatN = itemRoof.MaterialChimney;
            return set;
        }
        set.MatN = new Material(itemRoof.MaterialChimney);
        if (chimneyInfo.TextureChimney != null)
        {
            set.MatN.mainTexture = chimneyInfo.TextureChimney;
        }
        MaterialColorInfo colorInfo;
        if (chimneyInfo.MaterialColorInfoTotal != null && chimneyInfo.MaterialColorInfoTotal.MaterialColorInfos.TryGetValue(key.y, out colorInfo))
        {
            set.MatN.SetColor("_Color", colorInfo.ColorShader);
        }
        chimneyMaterials[key] = set;
        return set;
    }

    #endregion Get
}
