using UnityEngine;

/// <summary>
/// What a click of the player does in the world: the normal selection, or placing a multiplayer
/// ping banner (MPCONTROL) of a type (default, attack, defend) for the other players. It also
/// remembers the rock whose menu is open, so the menu can close when the rock goes.
/// </summary>
public class PlayerInteractController : MonoBehaviour
{
    public enum MODE
    {
        NORMAL,
        MPCONTROL
    }

    public enum MPCONTROL_MODE
    {
        NULL,
        BANNER
    }

    /// <summary>
    /// The ping buttons pass their int as this type, so the order is the buttons' order.
    /// </summary>
    public enum MPCONTROL_TYPE
    {
        BANNER_DEFAULT,
        ATTACK,
        DEFEND
    }

    public MODE Mode = MODE.NORMAL;
    public MPCONTROL_MODE MPControlMode = MPCONTROL_MODE.NULL;
    public MPCONTROL_TYPE MPControlType = MPCONTROL_TYPE.BANNER_DEFAULT;

    /// <summary>
    /// The rock whose menu is open, or null.
    /// </summary>
    public TerrainRock CurrentTerrainRock;

    public void Init()
    {
        CurrentTerrainRock = null;
        SetMode(MODE.NORMAL);
    }

    /// <summary>
    /// Back to NORMAL also ends any banner placing.
    /// </summary>
    public void SetMode(MODE mode)
    {
        Mode = mode;
        if (mode == MODE.NORMAL)
        {
            MPControlMode = MPCONTROL_MODE.NULL;
            MPControlType = MPCONTROL_TYPE.BANNER_DEFAULT;
        }
    }

    /// <summary>
    /// Starts placing a ping of the type; a mode other than NULL switches to MPCONTROL, NULL goes
    /// back to NORMAL.
    /// </summary>
    public void SetMPControlMode(MPCONTROL_MODE mpControlMode, MPCONTROL_TYPE mpControlType)
    {
        if (mpControlMode == MPCONTROL_MODE.NULL)
        {
            SetMode(MODE.NORMAL);
            return;
        }
        Mode = MODE.MPCONTROL;
        MPControlMode = mpControlMode;
        MPControlType = mpControlType;
    }

    /// <summary>
    /// Forgets the rock and closes its menu when it is the one open.
    /// </summary>
    public void TrySetTerrainRockNull(TerrainRock terrainRock)
    {
        if (terrainRock == null || CurrentTerrainRock != terrainRock)
        {
            return;
        }
        CurrentTerrainRock = null;
        MainManager.ModeChangeManager.SetModeNull();
    }
}
