using System.Collections.Generic;

/// <summary>
/// A material kind hits can land on (wood, metal, blood, ...), by its type key as the effect files
/// name it (e.g. "tmaterial_blood"). The effect files register the kinds first; impact effects and
/// TMaterialSingle components then refer to them by type.
/// </summary>
public class TMaterial
{
    public string Type;

    private static readonly Dictionary<string, TMaterial> tMaterials = new Dictionary<string, TMaterial>();

    /// <summary>
    /// Registers a material kind; the same type twice stays one kind.
    /// </summary>
    public static void LoadTMaterial(string type)
    {
        if (string.IsNullOrEmpty(type) || tMaterials.ContainsKey(type))
        {
            return;
        }
        tMaterials.Add(type, new TMaterial() { Type = type });
    }

    public static bool IsTMaterial(string type)
    {
        return !string.IsNullOrEmpty(type) && tMaterials.ContainsKey(type);
    }
}
