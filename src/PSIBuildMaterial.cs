using UnityEngine;

/// <summary>
/// The material a build component variant is made of: material and colour IDs of slot 0, how many
/// slots are used, the icon of slot 0 and the material key (e.g. for hit effects) of slot 0.
/// </summary>
[System.Serializable]
public class PSIBuildMaterial
{
    public int UsedMaterials;
    public int MaterialID0;
    public int ColorID0;
    public Sprite SpriteIconMat0;
    public string TMaterialType0;
}
