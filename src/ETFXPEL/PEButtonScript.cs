/*
 * Receives pointer-enter and pointer-exit callbacks from Unity's EventSystem through its two
 * handler interfaces, and offers OnButtonClicked as a click entry point next to a ButtonTypes
 * value that can be set per instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ETFXPEL
{
    public class PEButtonScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Button myButton;

        public ButtonTypes ButtonType;

        private void Start()
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }

        public void OnButtonClicked()
        {
        }
    }
}
