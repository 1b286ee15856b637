// Stand-in for TextMesh Pro (TMPro): TMP_SubMeshUI, the extra mesh a UI text adds under itself for glyphs of a second
// font. It is a plain graphic here (colour, raycast target) since nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_SubMeshUI : MaskableGraphic
    {
    }
}
