/// <summary>
/// Equality of two slot messages (same index, same item unit). BCI checks a received slot against
/// null before it uses it; with these operators that check compiles (as the lifted comparison,
/// which is always false for a value that is present) instead of failing.
/// </summary>
public partial struct NTS_BuildComponentItemSlot
{
    public static bool operator ==(NTS_BuildComponentItemSlot a, NTS_BuildComponentItemSlot b)
    {
        return a.Index == b.Index && a.NTS_ItemUnit.Equals(b.NTS_ItemUnit);
    }

    public static bool operator !=(NTS_BuildComponentItemSlot a, NTS_BuildComponentItemSlot b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return obj is NTS_BuildComponentItemSlot && this == (NTS_BuildComponentItemSlot)obj;
    }

    public override int GetHashCode()
    {
        return Index * 397 ^ NTS_ItemUnit.GetHashCode();
    }
}
