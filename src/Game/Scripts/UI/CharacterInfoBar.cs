/*
 * Keeps a health and armour bar over a world target's screen position, easing toward it each
 * frame. It hides its groups once it strays beyond a margin past the screen edges, and destroys
 * itself when the target is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Debug = UnityEngine.Debug;

namespace Game.Scripts.UI
{
    public class CharacterInfoBar : MonoBehaviour
    {
        public Slider hp;
        public Slider armor;
        [SerializeField] private float damping;
        [SerializeField] private float dy;
        public Transform target;
        private Camera cam;
        private RectTransform rt;
        private const float offset = -200;
        private Vector2 screenSize;
        private bool isEnemy;

        private void Start()
        {
            rt = GetComponent<RectTransform>();
            cam = Camera.main;
            screenSize = new Vector2(Screen.width, Screen.height);
        }

        private void Update()
        {
            // Unity's null check also catches a destroyed target, so the bar goes with it; an
            // unassigned target does the same on the first frame.
            if (!target)
            {
                Destroy(gameObject);
                return;
            }
            
            var transform1 = transform;
            // Damping is a fixed share per frame, not scaled by frame time: 0.2 covers a fifth of
            // the remaining gap each frame.
            transform1.position = Vector3.Lerp
            (
                transform1.position, 
                cam.WorldToScreenPoint(target.position + new Vector3(0, dy, 0)),
                damping
            );
            HideIfNotVisible();
        }

        private void HideIfNotVisible()
        {
            // With offset -200 the bar stays shown up to 200 pixels past each edge: on a 1920-wide
            // screen, x may run from -200 to 2120.
            if (transform.position.x < offset || transform.position.x > Screen.width - offset
                || transform.position.y < offset || transform.position.y > screenSize.y - offset)
            {
                SetState(false);
                return;
            }
            SetState(true);
        }

        private void SetState(bool state)
        {
            hp.transform.parent.gameObject.SetActive(state);
            // An enemy's bar never shows the armour group.
            armor.transform.parent.gameObject.SetActive(state && !isEnemy);
        }

        public void SetEnemyView()
        {
            isEnemy = true;
            armor.transform.parent.gameObject.SetActive(false);
        }
    }
}
