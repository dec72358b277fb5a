using UnityEngine;
using Zenject;

namespace WordsCompilerGame.Infrastructure.Installers
{
    public class MenuSceneInstaller : MonoInstaller
    {
        private void Start()
        {
        }

        /// <summary>
        /// Zenject calls this while the scene context installs, before anything is injected.
        /// </summary>
        public override void InstallBindings()
        {
        }

        private void InstallUI()
        {
        }
    }
}
