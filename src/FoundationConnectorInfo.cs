/// <summary>
/// Holds six per-side visibility flags, plus floor texture, outline texture and outline rotation
/// indices, for one foundation.
/// </summary>
public struct FoundationConnectorInfo
{
    public bool IsVisibleTop;

    public bool IsVisibleBottom;

    public bool IsVisibleRight;

    public bool IsVisibleLeft;

    public bool IsVisibleFront;

    public bool IsVisibleBack;

    public int TextureFloorIndex;

    public int TextureOutlineRotationIndex;

    public int TextureOutlineIndex;
}
