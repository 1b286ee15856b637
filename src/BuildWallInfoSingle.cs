/*
 * Provides a sentinel wall entry whose IsNull is true, other fields default.
 */
using UnityEngine;

public partial struct BuildWallInfoSingle {
    public bool IsNull;

    public static BuildWallInfoSingle Null()
    {
        return new BuildWallInfoSingle()
        {
            IsNull = true,
        };
    }
}
