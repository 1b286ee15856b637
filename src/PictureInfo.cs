/*
 * Holds one picture's key, title, icons, texture, type, section, achievement requirement and the
 * material that BuildPictureManager creates.
 */
using UnityEngine;

public class PictureInfo
{
    public string Key;

    public string Title;

    public Sprite SpriteIcon;

    public Sprite SpriteIconLocked;

    public Texture2D TexturePicture;

    public BuildPictureManager.PICTURE_TYPE PictureType;

    public BuildPictureManager.PICTURE_SECTION PictureSection;

    public Material MaterialPicture;

    public bool IsAchivementRequired;

    public string AchievementKey;

    public PictureInfo()
    {
    }
}
