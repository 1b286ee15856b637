using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the resource paths that the demo build leaves out. ItemLoader asks it before loading a
/// sprite or a prefab: a path in (or under) one of the removed folders is invalid and is not loaded,
/// so the demo build does not log an error for every asset it does not ship. The list is set on the
/// scene object; an empty list leaves every path valid (the full game).
/// </summary>
public class TDemoConverter : MonoBehaviour
{
    [SerializeField]
    private List<string> removedPaths = new List<string>();

    /// <summary>
    /// True when path equals a removed path or lies under a removed folder (a removed entry that
    /// ends with '/' matches every path that starts with it). Null or empty paths are invalid.
    /// </summary>
    public bool IsPathInvalid(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return true;
        }

        foreach (string removed in removedPaths)
        {
            if (string.IsNullOrEmpty(removed))
            {
                continue;
            }
            if (removed.EndsWith("/"))
            {
                if (path.StartsWith(removed, System.StringComparison.Ordinal))
                {
                    return true;
                }
            }
            else if (path == removed)
            {
                return true;
            }
        }
        return false;
    }
}
