/// <summary>
/// Five modes, ROOFS through INVISIBLE, backed by the int values zero to four.
/// </summary>
public enum BUILD_TRANSPARENT_MODE
{
    ROOFS,
    WALLS,
    HALF_WALLS,
    HALF_WALLS_T,
    INVISIBLE
}
