using System;

/// <summary>
/// A stored pattern of player network colors. SaveAndLoadManager keeps a list of them; no file
/// in src reads or fills one yet, so it has no fields.
/// </summary>
[Serializable]
public class SavePatternPlayerNetworkColors
{
}
