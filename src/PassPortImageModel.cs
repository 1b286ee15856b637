using UnityEngine;

/// <summary>
/// The colonist model the passport camera photographs: a body and a head with their own materials
/// (colonist look and clothes are set on them before each photo) and a face plane that shows one face
/// texture at a time while the face sprites are made. Head wear (H) and special wear (S) are drawn by
/// the body material, like the other clothes slots.
/// </summary>
public class PassPortImageModel : MonoBehaviour
{
    public MeshRenderer MeshRendererBody;
    public MeshRenderer MeshRendererHead;
    public MeshRenderer MeshRendererFacePlane;

    /// <summary>
    /// Own copies of the body and head materials; callers set skin, hair and clothes on them and put
    /// them back on the renderers.
    /// </summary>
    public Material MaterialBody;
    public Material MaterialHead;

    private void Awake()
    {
        MaterialBody = OwnMaterial(MeshRendererBody, MaterialBody);
        MaterialHead = OwnMaterial(MeshRendererHead, MaterialHead);
        OwnMaterial(MeshRendererFacePlane, null);

        // The face plane is only shown while face sprites are made.
        if (MeshRendererFacePlane != null)
        {
            MeshRendererFacePlane.enabled = false;
        }
    }

    /// <summary>
    /// The renderer's own material (a copy of the given or shared one); a renderer without any gets
    /// a blank material so the properties set on it are kept.
    /// </summary>
    private static Material OwnMaterial(MeshRenderer meshRenderer, Material given)
    {
        if (meshRenderer == null)
        {
            return given;
        }
        if (given != null)
        {
            meshRenderer.material = given;
        }
        else if (meshRenderer.sharedMaterial == null)
        {
            meshRenderer.material = new Material((Material)null);
        }
        return meshRenderer.material;
    }

    /// <summary>
    /// Head wear: its body texture and colour, or a clear colour when the colonist wears none.
    /// </summary>
    public void SetHead(ItemClothes itemClothes, Color color)
    {
        SetClothesSlot("H", itemClothes, color);
    }

    /// <summary>
    /// Special wear (e.g. glasses): its body texture and colour, or a clear colour when there is none.
    /// </summary>
    public void SetSpecial(ItemClothes itemClothes, Color color)
    {
        SetClothesSlot("S", itemClothes, color);
    }

    private void SetClothesSlot(string slot, ItemClothes itemClothes, Color color)
    {
        if (MaterialBody == null)
        {
            return;
        }
        if (itemClothes != null && itemClothes.PSIClothesGeneral != null)
        {
            MaterialBody.SetTexture("_Tex" + slot, itemClothes.PSIClothesGeneral.TextureBodyNormal);
            MaterialBody.SetColor("_Color" + slot + "R", color);
        }
        else
        {
            MaterialBody.SetColor("_Color" + slot + "R", new Color(0, 0, 0, 0));
        }
    }
}
