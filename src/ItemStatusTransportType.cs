/// <summary>
/// The transport status byte stored in ItemUnitResource.StatusX.TransportType. The values match
/// ItemFunctions.ITEM_TRANSPORT_TYPE (DEFAULT, FORBIDDEN, PRIORITY), which writes the same byte.
/// </summary>
public enum ItemStatusTransportType : byte
{
    Default = 0,
    Forbid = 1,
    Priority = 2
}
