using Game.Infrastructure;
using Game.Scripts.Infrastructure;
using UnityEngine;
using Zenject;

namespace Game.Scripts.Installers
{
    /// <summary>
    /// Binds the core scene's player, camera and joystick for the scenes below it.
    /// </summary>
    public class MovingCharacterInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<Character.CharacterController>().FromComponentInHierarchy().AsSingle();
            Container.Bind<CameraController>().FromComponentInHierarchy().AsSingle();
            Container.Bind<Joystick>().FromComponentInHierarchy().AsSingle();
        }
    }
}
