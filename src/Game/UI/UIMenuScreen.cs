/*
 * Shows the start menu; pressing its start button fades the menu out through the base screen's
 * CloseScreen, which fires its close notifications.
 */
using WordsCompilerGame.Infrastructure;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI
{
    public class UIMenuScreen : UIScreen
    {
        [SerializeField] private Button startBtn;

        [Inject] private LevelEvents _levelEvents;

        private void Start()
        {
            startBtn.onClick.AddListener(OnStartBtnClick);
        }

        private void OnStartBtnClick()
        {
            CloseScreen();
        }
    }
}
