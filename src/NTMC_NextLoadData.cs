using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request for the next part of the save file being sent; it has no fields, the
/// sender's client id says who asks.
/// </summary>
public class NTMC_NextLoadData : NTMessageBase
{
    public override void Serialize(NetworkWriter writer)
    {
    }

    public override void Deserialize(NetworkReader reader)
    {
    }
}
