using Game.Infrastructure;
using Game.Scripts.Infrastructure;
using UnityEngine;
using Zenject;

namespace Game.Scripts.Installers
{
    /// <summary>
    /// Installer with no bindings.
    /// </summary>
    public class MovingCharacterInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
        }
    }
}
