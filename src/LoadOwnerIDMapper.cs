/// <summary>
/// Pairs a LoadOwnerID value with a MappedOwnerID value; both default to zero.
/// </summary>
public struct LoadOwnerIDMapper
{
    public int LoadOwnerID;

    public int MappedOwnerID;
}
