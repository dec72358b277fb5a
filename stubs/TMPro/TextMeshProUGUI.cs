// Stand-in for TextMesh Pro's TextMeshProUGUI: a UI graphic that holds the label's text.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        [UnityEngine.SerializeField] private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
    }
}
