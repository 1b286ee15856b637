using System;
using UnityEngine;

/// <summary>
/// Settings a build component keeps when it is moved. Type 0 means none, 1 bed, 2 entertainment, 3
/// turret, 4 on wall.
/// </summary>
public struct NTS_MoveBuildComponentInfo
{
    public byte     Type;
    public Int32[]  IDs0;
    public Int32[]  IDs1;
    public String[] Strings0;

    /// <summary>
    /// No settings to keep: type 0 and empty arrays, so the arrays can be sent and read.
    /// </summary>
    public static NTS_MoveBuildComponentInfo Null()
    {
        return new NTS_MoveBuildComponentInfo
        {
            Type = 0,
            IDs0 = new Int32[0],
            IDs1 = new Int32[0],
            Strings0 = new String[0]
        };
    }
}
