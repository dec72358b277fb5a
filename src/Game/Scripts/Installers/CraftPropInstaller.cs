/*
 * Zenject installer whose InstallBindings registers nothing with the container.
 */
using Game.Infrastructure;
using UnityEngine;
using Zenject;

namespace Game.Scripts.Installers
{
    public class CraftPropInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
        }
    }
}
