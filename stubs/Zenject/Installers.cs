// Stand-in for Zenject's MonoInstaller and ScriptableObjectInstaller: InstallBindings on the context's container.
using UnityEngine;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }

        internal void Install(DiContainer container)
        {
            Container = container;
            container.Inject(this);
            InstallBindings();
        }

        /// <summary>
        /// Abstract in both stub installers; Zenject's are virtual and throw
        /// NotImplementedException when not overridden.
        /// </summary>
        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        protected DiContainer Container { get; private set; }

        internal void Install(DiContainer container)
        {
            Container = container;
            container.Inject(this);
            InstallBindings();
        }

        public abstract void InstallBindings();
    }
}
