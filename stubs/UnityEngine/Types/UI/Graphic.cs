// Stand-in for UnityEngine.UI's Graphic and Image: UI visuals that keep their colour and sprite (nothing is drawn).
using UnityEngine;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get => m_Color;
            // Only stores it; Unity's Graphic also marks its vertices dirty on a change.
            set => m_Color = value;
        }

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private bool m_PreserveAspect;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public bool preserveAspect
        {
            get => m_PreserveAspect;
            set => m_PreserveAspect = value;
        }
    }
}
