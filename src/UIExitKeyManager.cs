using System.Collections.Generic;

/// <summary>
/// Keeps the menus that the exit key should close, in the order they were opened: a menu is added
/// when it opens and removed when it closes, and the exit key goes to the one opened last.
/// </summary>
public static class UIExitKeyManager
{
    public enum MENU { AIEVENT, TRADING }

    private static readonly List<MENU> openMenus = new List<MENU>();

    /// <summary>
    /// A menu opened again moves to the top instead of being listed twice.
    /// </summary>
    public static void AddMenu(MENU menu)
    {
        openMenus.Remove(menu);
        openMenus.Add(menu);
    }

    public static void RemoveMenu(MENU menu)
    {
        openMenus.Remove(menu);
    }

    public static bool IsAnyMenuOpen()
    {
        return openMenus.Count > 0;
    }

    /// <summary>
    /// The menu the exit key closes next; only valid while IsAnyMenuOpen.
    /// </summary>
    public static MENU GetLastMenu()
    {
        return openMenus[openMenus.Count - 1];
    }

    public static void DestroyAll()
    {
        openMenus.Clear();
    }
}
