using UnityEngine;

/// <summary>
/// Reads the keys whose state the game's tools ask for during the frame. IS_X_PRESSED is true while
/// X is held: the destroy tools then take back already placed destroy jobs instead of adding new ones
/// (DestroyBuildComponentsInfoTotal). In a game F5 quick saves and the exit key opens the in-game menu.
/// </summary>
public class MainInputManager : MonoBehaviour
{
    public static bool IS_X_PRESSED = false;

    private void Update()
    {
        IS_X_PRESSED = Input.GetKey(KeyCode.X);

        if (!NTSettings.IS_SCENE_LOADED)
        {
            return;
        }
        // F5 quick saves; the exit key opens the in-game menu when no other menu waits for it.
        if (Input.GetKeyDown(KeyCode.F5))
        {
            SaveAndLoadManager.SaveGameQuick();
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !UIExitKeyManager.IsAnyMenuOpen())
        {
            MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.InitAtIngameParent(true);
            MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.JumpToIngameMenu();
        }
    }

    private void OnDisable()
    {
        IS_X_PRESSED = false;
    }
}
