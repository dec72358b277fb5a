/*
 * A screen with inspector fields for a text label, a hand RectTransform and a damping value, plus
 * private hand, arrow-target and camera state; Start, DoText and DoFinger have empty bodies.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Game.UI
{
    public class TutorialScreen : UIScreen
    {
        [SerializeField]
        private TextMeshProUGUI text;

        [SerializeField]
        private RectTransform hand;

        [SerializeField]
        private float damping;

        private Vector3 startHandPosition;
        private Coroutine handMovement;
        private Transform arrowTarget;
        private Camera cam;

        private void Start()
        {
        }

        public void DoText(string text)
        {
        }

        public void DoFinger(RectTransform targetPos)
        {
        }
    }
}
