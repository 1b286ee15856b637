using UnityEngine;
using KSNet;

/// <summary>
/// Job section type value.
/// </summary>
public struct NTS_StateUpdateNpcJobSectionType
{
    public byte Value;
}
