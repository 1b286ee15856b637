/*
 * Registers loaded pictures by key, gives each one its own material built from
 * MaterialPictureNormal with the picture texture, and looks them up with a fallback to default
 * entries. Section and type are parsed from strings by enum name, and the UI list is rebuilt into
 * one reused static list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildPictureManager : MonoBehaviour
{
    public static Dictionary<string, PictureInfo> PictureInfos;

    private static List<PictureInfo> pictureInfosSL;

    [SerializeField]
    public Material MaterialPictureNormal;

    static BuildPictureManager()
    {
        BuildPictureManager.PictureInfos = new Dictionary<string, PictureInfo>();
        BuildPictureManager.pictureInfosSL = new List<PictureInfo>();
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key. Both picture types copy the same base material, so
    /// each picture gets its own texture without changing the shared one.
    /// </summary>
    public static void AddFromItemLoader(PictureInfo b)
    {
        BuildPictureManager.PictureInfos.Add(b.Key, b);
        if (b.PictureType == BuildPictureManager.PICTURE_TYPE.NORMAL)
        {
            b.MaterialPicture = new Material(MainManager.BuildingManager.BuildPictureManager.MaterialPictureNormal);
            b.MaterialPicture.mainTexture = b.TexturePicture;
            return;
        }
        b.MaterialPicture = new Material(MainManager.BuildingManager.BuildPictureManager.MaterialPictureNormal);
        b.MaterialPicture.mainTexture = b.TexturePicture;
    }

    /// <summary>
    /// An unknown key falls back to the "default_normal" or "default_large" entry, chosen by type.
    /// Those two keys have to be registered.
    /// </summary>
    public static PictureInfo GetPictureInfoByKey(string key, BuildPictureManager.PICTURE_TYPE pictureType)
    {
        if (BuildPictureManager.PictureInfos.ContainsKey(key))
        {
            return BuildPictureManager.PictureInfos[key];
        }
        if (pictureType == BuildPictureManager.PICTURE_TYPE.NORMAL)
        {
            return BuildPictureManager.PictureInfos["default_normal"];
        }
        return BuildPictureManager.PictureInfos["default_large"];
    }

    /// <summary>
    /// Matches names case-insensitively through ToUpper, so "achievement" gives ACHIEVEMENT. A key
    /// that fails to parse, including null, falls into the catch and gives DEFAULT.
    /// </summary>
    public static BuildPictureManager.PICTURE_SECTION GetPictureSectionOfKey(string key)
    {
        BuildPictureManager.PICTURE_SECTION pictureSection;
        try
        {
            pictureSection = (BuildPictureManager.PICTURE_SECTION)Enum.Parse(typeof(BuildPictureManager.PICTURE_SECTION), key.ToUpper());
        }
        catch
        {
            pictureSection = BuildPictureManager.PICTURE_SECTION.DEFAULT;
        }
        return pictureSection;
    }

    /// <summary>
    /// Builds the localization key from the lowercase enum name, for example
    /// "ui_ingame_bc_picturemenu_section_default".
    /// </summary>
    public static string GetPictureSectionName(BuildPictureManager.PICTURE_SECTION pictureSection)
    {
        return LanguageManager.GetEntry(string.Concat("ui_ingame_bc_picturemenu_section_", pictureSection.ToString().ToLower()));
    }

    /// <summary>
    /// An unparseable or null key gives NORMAL.
    /// </summary>
    public static BuildPictureManager.PICTURE_TYPE GetPictureTypeOfKey(string key)
    {
        BuildPictureManager.PICTURE_TYPE pictureType;
        try
        {
            pictureType = (BuildPictureManager.PICTURE_TYPE)Enum.Parse(typeof(BuildPictureManager.PICTURE_TYPE), key.ToUpper());
        }
        catch
        {
            pictureType = BuildPictureManager.PICTURE_TYPE.NORMAL;
        }
        return pictureType;
    }

    /// <summary>
    /// Returns the same static list on every call, refilled from the dictionary, so a list a caller
    /// kept from an earlier call changes with the next call.
    /// </summary>
    public static List<PictureInfo> GetPictureInfosListSL()
    {
        BuildPictureManager.pictureInfosSL.Clear();
        foreach (KeyValuePair<string, PictureInfo> pictureInfo in BuildPictureManager.PictureInfos)
        {
            BuildPictureManager.pictureInfosSL.Add(pictureInfo.Value);
        }
        return BuildPictureManager.pictureInfosSL;
    }

    public enum PICTURE_SECTION
    {
        DEFAULT,
        ACHIEVEMENT
    }

    public enum PICTURE_TYPE
    {
        NORMAL,
        LARGE
    }
}
