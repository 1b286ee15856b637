using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A colonist's face in a UI panel (selection slots, trade panels, the job select panel): the
/// eyes and brows the colonist's face currently wears, and optionally the colonist's name. Callers
/// that show the name in a text of their own pass isShowName false. A null colonist hides the face.
/// </summary>
public class UINpcFaceSetPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goContent = null;
    [SerializeField] private Image imageEyes = null;
    [SerializeField] private Image imageBrowes = null;
    [SerializeField] private TextMeshProUGUI textName = null;

    /// <summary>
    /// One sprite per face texture, made once and shared by all face panels.
    /// </summary>
    private static readonly Dictionary<Texture, Sprite> spritesOfTextures = new Dictionary<Texture, Sprite>();

    public Npc Npc;

    public void ReInitFromCreature(Npc npc, bool isShowName = true)
    {
        Npc = npc;
        bool isShown = npc != null;
        if (goContent != null)
        {
            goContent.SetActive(isShown);
        }
        if (textName != null)
        {
            textName.gameObject.SetActive(isShown && isShowName);
            textName.text = isShown && isShowName ? npc.CreatureControlInfo.FirstName : string.Empty;
        }
        if (!isShown)
        {
            return;
        }
        NpcFaceController face = npc.NpcLookController.NpcFaceController;
        SetSprite(imageEyes, face.TextureEyes);
        SetSprite(imageBrowes, face.TextureBrowes);
    }

    private static void SetSprite(Image image, Texture texture)
    {
        if (image == null)
        {
            return;
        }
        image.sprite = GetSprite(texture);
        image.enabled = image.sprite != null;
    }

    private static Sprite GetSprite(Texture texture)
    {
        Texture2D texture2D = texture as Texture2D;
        if (texture2D == null)
        {
            return null;
        }
        Sprite sprite;
        if (!spritesOfTextures.TryGetValue(texture, out sprite))
        {
            sprite = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            spritesOfTextures[texture] = sprite;
        }
        return sprite;
    }
}
