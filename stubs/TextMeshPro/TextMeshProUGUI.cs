// Stand-in for TextMesh Pro's UI text component (TMPro.TextMeshProUGUI).
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
        /// <summary>preferredHeight is worked out when read, so there is nothing to prepare.</summary>
        public void CalculateLayoutInputVertical() { }
    }
}
