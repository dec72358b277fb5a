// Stand-in for Zenject's MonoInstaller and ScriptableObjectInstaller: InstallBindings on the context's container.
using UnityEngine;

namespace Zenject
{
    public interface IInstaller
    {
        void InstallBindings();
    }

    public abstract class MonoInstaller : MonoBehaviour, IInstaller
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

    public abstract class ScriptableObjectInstaller : ScriptableObject, IInstaller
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
