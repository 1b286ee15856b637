using UnityEngine;

/// <summary>
/// Reads the keys whose state the game's tools ask for during the frame. IS_X_PRESSED is true while
/// X is held: the destroy tools then take back already placed destroy jobs instead of adding new ones
/// (DestroyBuildComponentsInfoTotal).
/// </summary>
public class MainInputManager : MonoBehaviour
{
    public static bool IS_X_PRESSED = false;

    private void Update()
    {
        IS_X_PRESSED = Input.GetKey(KeyCode.X);
    }

    private void OnDisable()
    {
        IS_X_PRESSED = false;
    }
}
