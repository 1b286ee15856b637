// Stand-in for TextMesh Pro (TMPro): TextMeshProUGUI, a TextMesh Pro text inside a UI canvas. All of it is in TMP_Text.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
