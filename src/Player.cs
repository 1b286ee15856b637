using UnityEngine;

/// <summary>
/// The local player: the camera rig that moves over the world, and its parts for building, the
/// build component menu, zones, creatures and interaction. MainManager creates it from its prefab
/// after loading and calls Init; MainManager.MainPlayer is the one in play.
/// </summary>
public class Player : MonoBehaviour
{
    [SerializeField]
    public PlayerMoveController PlayerMoveController;
    [SerializeField]
    public PlayerBuildController PlayerBuildController;
    [SerializeField]
    public PlayerBuildComponentController PlayerBuildComponentController;
    [SerializeField]
    public PlayerTerrainZoneController PlayerZoneController;
    [SerializeField]
    public PlayerNpcController PlayerNpcController;
    [SerializeField]
    public PlayerInteractController PlayerInteractController;

    /// <summary>
    /// Parts the prefab does not link are looked up on the player's objects, then every part is
    /// reset for the new game.
    /// </summary>
    public void Init()
    {
        if (PlayerMoveController == null) { PlayerMoveController = FindPart<PlayerMoveController>(); }
        if (PlayerBuildController == null) { PlayerBuildController = FindPart<PlayerBuildController>(); }
        if (PlayerBuildComponentController == null) { PlayerBuildComponentController = FindPart<PlayerBuildComponentController>(); }
        if (PlayerZoneController == null) { PlayerZoneController = FindPart<PlayerTerrainZoneController>(); }
        if (PlayerNpcController == null) { PlayerNpcController = FindPart<PlayerNpcController>(); }
        if (PlayerInteractController == null) { PlayerInteractController = FindPart<PlayerInteractController>(); }

        PlayerMoveController.Init(this);
        PlayerBuildController.Init();
        PlayerBuildComponentController.SetNull();
        PlayerZoneController.Init();
        PlayerNpcController.SetNull();
        PlayerInteractController.Init();
    }

    private T FindPart<T>() where T : Component
    {
        T[] parts = GetComponentsInChildren<T>(true);
        return parts.Length > 0 ? parts[0] : null;
    }

    /// <summary>
    /// Called when a rock goes: the main player drops every reference to it, so its menu does not
    /// keep showing a destroyed rock.
    /// </summary>
    public static void TrySetTerrainRockNull(TerrainRock terrainRock)
    {
        if (MainManager.MainPlayer == null || MainManager.MainPlayer.PlayerInteractController == null)
        {
            return;
        }
        MainManager.MainPlayer.PlayerInteractController.TrySetTerrainRockNull(terrainRock);
    }
}
