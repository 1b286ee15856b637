using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shared look of the game: the colours, gradients, sprites, textures and the combat layer mask
/// that UI panels, log messages and combat read through MainManager.Constants. The values are set on
/// the scene object; the defaults below are the game's palette (dark grey panels, light text, green
/// for good, red for bad, yellow/orange for warnings).
/// </summary>
public class Constants : MonoBehaviour
{
    #region Avatars, sprites and textures
    /// <summary>
    /// The avatars a player can pick when Steam gives none; NTSettings.NT_AVATAR_ID indexes it, the
    /// first is the fallback.
    /// </summary>
    public List<Sprite> AC_AVATARS = new List<Sprite>();

    public Sprite SPRITE_AVATAR_DEFAULT;

    public Sprite SPRITE_CHECKMARK_YES;
    public Sprite SPRITE_CHECKMARK_NO;
    public Sprite SPRITE_CHECKMARK_MAYBE;

    public Sprite SPRITE_SRMENU_RELATIONSHIP_PARTNER;
    public Sprite SPRITE_SRMENU_RELATIONSHIP_MARRIAGE;
    public Sprite SPRITE_SRMENU_RELATIONSHIP_BREAKUP;

    /// <summary>
    /// Put in texture slots that show nothing (no clothes, no extra animal texture). Made as a 1x1
    /// clear texture on Awake when the scene does not give one.
    /// </summary>
    public Texture2D TEXTURE_EMPTY;
    #endregion

    #region Layers
    /// <summary>
    /// Layers combat ray casts and explosions hit: build components (layer 0, Default) and creatures
    /// (layer 8, CreatureLayer).
    /// </summary>
    public LayerMask LAYERMASK_COMBAT = (1 << 0) | (1 << 8);
    #endregion

    #region Panels and main menu buttons
    // COLOR_PANEL_DEFAULT_NN: the panel grey at NN percent brightness.
    public Color COLOR_PANEL_DEFAULT_10 = new Color(0.10f, 0.10f, 0.10f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_15 = new Color(0.15f, 0.15f, 0.15f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_20 = new Color(0.20f, 0.20f, 0.20f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_25 = new Color(0.25f, 0.25f, 0.25f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_35 = new Color(0.35f, 0.35f, 0.35f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_40 = new Color(0.40f, 0.40f, 0.40f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_45 = new Color(0.45f, 0.45f, 0.45f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_50 = new Color(0.50f, 0.50f, 0.50f, 1.0f);
    public Color COLOR_PANEL_DEFAULT_60 = new Color(0.60f, 0.60f, 0.60f, 1.0f);

    public Color COLOR_MAINMENU_BUTTON_NORMAL = new Color(0.20f, 0.20f, 0.20f, 1.0f);
    public Color COLOR_MAINMENU_BUTTON_SELECTED = new Color(0.32f, 0.32f, 0.32f, 1.0f);
    public Color COLOR_MAINMENU_BUTTON_SELECTED_RED = new Color(0.55f, 0.14f, 0.12f, 1.0f);
    public Color COLOR_MAINMENU_BUTTON_DISABLED = new Color(0.14f, 0.14f, 0.14f, 1.0f);
    /// <summary>
    /// Added on top of a button's colour while the pointer is over it; alpha 0 so the sum keeps
    /// the button's alpha.
    /// </summary>
    public Color COLOR_MAINMENU_BUTTON_HIGHLIGHTFAC = new Color(0.08f, 0.08f, 0.08f, 0.0f);
    // PX_SELECTED: the accent of a selected slot or entry.
    public Color COLOR_MAINMENU_BUTTON_PX_SELECTED = new Color(0.85f, 0.55f, 0.15f, 1.0f);
    public Color COLOR_MAINMENU_BUTTON_PX_SELECTED_RED = new Color(0.75f, 0.18f, 0.14f, 1.0f);
    #endregion

    #region Icons, checkmarks, sliders
    public Color COLOR_ICON_WHITE_ENABLED = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public Color COLOR_ICON_WHITE_ENABLED_DARK = new Color(0.70f, 0.70f, 0.70f, 1.0f);
    public Color COLOR_ICON_WHITE_DISABLED = new Color(1.0f, 1.0f, 1.0f, 0.30f);
    public Color COLOR_ICON_RED_SELECTED = new Color(0.90f, 0.25f, 0.20f, 1.0f);

    // Checkmark (yes), X (no) and M (maybe), each with a greyed-out disabled form.
    public Color COLOR_CHECKMARK_NORMAL = new Color(0.35f, 0.80f, 0.35f, 1.0f);
    public Color COLOR_CHECKMARK_DISABLED = new Color(0.35f, 0.80f, 0.35f, 0.35f);
    public Color COLOR_CHECKMARK_X_NORMAL = new Color(0.85f, 0.28f, 0.22f, 1.0f);
    public Color COLOR_CHECKMARK_X_DISABLED = new Color(0.85f, 0.28f, 0.22f, 0.35f);
    public Color COLOR_CHECKMARK_M_NORMAL = new Color(0.95f, 0.75f, 0.20f, 1.0f);
    public Color COLOR_CHECKMARK_M_DISABLED = new Color(0.95f, 0.75f, 0.20f, 0.35f);

    public Color COLOR_SLIDER_BACKGOUND_NORMAL = new Color(0.15f, 0.15f, 0.15f, 1.0f);
    public Color COLOR_SLIDER_BACKGOUND_DISABLED = new Color(0.15f, 0.15f, 0.15f, 0.5f);
    public Color COLOR_SLIDER_BAR_NORMAL = new Color(0.85f, 0.55f, 0.15f, 1.0f);
    public Color COLOR_SLIDER_BAR_DISABLED = new Color(0.40f, 0.40f, 0.40f, 1.0f);
    public Color COLOR_SLIDER_HANDLE_NORMAL = new Color(0.90f, 0.90f, 0.90f, 1.0f);
    public Color COLOR_SLIDER_HANDLE_DISABLED = new Color(0.50f, 0.50f, 0.50f, 1.0f);
    public Color COLOR_SLIDER_HANDLEFILL_NORMAL = new Color(0.85f, 0.55f, 0.15f, 1.0f);
    public Color COLOR_SLIDER_HANDLEFILL_DISABLED = new Color(0.35f, 0.35f, 0.35f, 1.0f);

    /// <summary>
    /// Bars of food, sleep and mood: red when empty, yellow half way, green when full.
    /// </summary>
    public Gradient GRADIENT_FOOD_CONTROLLER = CreateGradient(new Color(0.85f, 0.22f, 0.18f, 1.0f), new Color(0.95f, 0.80f, 0.20f, 1.0f), new Color(0.35f, 0.80f, 0.35f, 1.0f));
    /// <summary>
    /// The same bars while disabled: dark to light grey.
    /// </summary>
    public Gradient GRADIENT_FOOD_CONTROLLER_DISABLED = CreateGradient(new Color(0.30f, 0.30f, 0.30f, 1.0f), new Color(0.40f, 0.40f, 0.40f, 1.0f), new Color(0.50f, 0.50f, 0.50f, 1.0f));
    #endregion

    #region Texts
    public Color COLOR_TEXT_GENERAL = new Color(0.90f, 0.90f, 0.90f, 1.0f);
    public Color COLOR_TEXT_GENERAL_DISABLED = new Color(0.50f, 0.50f, 0.50f, 1.0f);
    public Color COLOR_TEXT_GENERAL_EMPTY = new Color(0.60f, 0.60f, 0.60f, 0.60f);
    public Color COLOR_TEXT_GENERAL_GREEN = new Color(0.40f, 0.85f, 0.40f, 1.0f);
    public Color COLOR_TEXT_GENERAL_RED = new Color(0.90f, 0.30f, 0.25f, 1.0f);
    public Color COLOR_TEXT_GENERAL_INVALID = new Color(0.90f, 0.30f, 0.25f, 1.0f);
    /// <summary>
    /// Key values picked out in a text (prices, the accept line of a trade).
    /// </summary>
    public Color COLOR_KEY_TEXT = new Color(1.0f, 0.82f, 0.35f, 1.0f);

    public Color COLOR_ATTRIBUTE_POSITIVE = new Color(0.40f, 0.85f, 0.40f, 1.0f);
    public Color COLOR_ATTRIBUTE_NEGATIVE = new Color(0.90f, 0.30f, 0.25f, 1.0f);

    // Power values: generated, consumed, stored.
    public Color COLOR_TEXT_KWH_GENERATE = new Color(0.40f, 0.85f, 0.40f, 1.0f);
    public Color COLOR_TEXT_KWH_CONSUME = new Color(0.95f, 0.55f, 0.20f, 1.0f);
    public Color COLOR_TEXT_KWH_STORE = new Color(0.35f, 0.70f, 0.95f, 1.0f);

    public Color COLOR_AIEVENTINFO_TEXT_TITLE_NORMAL = new Color(0.90f, 0.90f, 0.90f, 1.0f);
    public Color COLOR_AIEVENTINFO_TEXT_TITLE_YELLOW = new Color(0.95f, 0.80f, 0.20f, 1.0f);
    public Color COLOR_AIEVENTINFO_TEXT_TITLE_RED = new Color(0.90f, 0.25f, 0.20f, 1.0f);
    #endregion

    #region Log messages
    public Color COLOR_LM_GREEN = new Color(0.40f, 0.85f, 0.40f, 1.0f);
    public Color COLOR_LM_YELLOW = new Color(0.95f, 0.82f, 0.25f, 1.0f);
    public Color COLOR_LM_ORANGE = new Color(0.95f, 0.55f, 0.15f, 1.0f);
    public Color COLOR_LM_RED = new Color(0.90f, 0.25f, 0.20f, 1.0f);
    public Color COLOR_LM_VIOLET = new Color(0.70f, 0.40f, 0.90f, 1.0f);
    #endregion

    private void Awake()
    {
        if (TEXTURE_EMPTY == null)
        {
            TEXTURE_EMPTY = new Texture2D(1, 1);
            TEXTURE_EMPTY.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.0f));
            TEXTURE_EMPTY.Apply();
        }
        // The avatar pictures are art that the scene holds; without it one blank avatar stands in, so
        // that the fallback AC_AVATARS[0] is there.
        if (AC_AVATARS.Count == 0)
        {
            AC_AVATARS.Add(Sprite.Create(TEXTURE_EMPTY, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)));
        }
    }

    private static Gradient CreateGradient(Color empty, Color half, Color full)
    {
        Gradient gradient = new Gradient();
        gradient.SetKeys(
            new GradientColorKey[] { new GradientColorKey(empty, 0.0f), new GradientColorKey(half, 0.5f), new GradientColorKey(full, 1.0f) },
            new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
        return gradient;
    }
}
