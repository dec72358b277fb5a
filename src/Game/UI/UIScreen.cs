/*
 * Base for the UI screens: it shows and hides a screen by fading its CanvasGroup's alpha with
 * DOTween and reports each stage through reactive commands. OnScreenCloseStart fires as soon as
 * closing begins, while OnScreenOpen and OnScreenClose fire only when their fade completes.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Game.UI
{
    public class UIScreen : MonoBehaviour
    {
        [SerializeField] private CanvasGroup cg;
        public float openDuration;
        public float openDelay;
        public float closeDuration;
        public float closeDelay;
        public bool isPlayerHere;
        
        private readonly ReactiveCommand _screenOpen = new ReactiveCommand();
        private readonly ReactiveCommand _screenCloseStart = new ReactiveCommand();
        private readonly ReactiveCommand _screenClose = new ReactiveCommand();
        
        public ReactiveCommand OnScreenOpen => _screenOpen;
        public ReactiveCommand OnScreenCloseStart => _screenCloseStart;
        public ReactiveCommand OnScreenClose => _screenClose;

        public void OpenScreen()
        {
            // Killing the running fade lets an open interrupt a close and the reverse. A killed
            // fade does not run its completion handler, so its event does not fire.
            cg.DOKill();
            cg.DOFade(1, openDuration).SetDelay(openDelay).OnComplete(OpenCompleteHandler);
        }

        public void CloseScreen()
        {
            cg.DOKill();
            _screenCloseStart.Execute();
            cg.DOFade(0, closeDuration).SetDelay(closeDelay).OnComplete(CloseCompleteHandler);
        }
        
        private void OpenCompleteHandler()
        {
            _screenOpen.Execute();
        }
        private void CloseCompleteHandler()
        {
            _screenClose.Execute();
        }
    }
}
