// A plain stand-in for TextMesh Pro.
namespace UnityEngine.UI
{
    public class Graphic : Component { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
    }
}
