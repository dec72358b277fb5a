// Stand-in for Zenject's contexts: SceneContext (a scene's container) and GameObjectContext (a subtree's child container).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public abstract class Context : MonoBehaviour
    {
        [SerializeField] private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();
        [SerializeField] private List<ScriptableObjectInstaller> _scriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        public DiContainer Container { get; private set; }

        public IEnumerable<MonoInstaller> Installers
        {
            get { return _monoInstallers; }
            set { _monoInstallers = value.ToList(); }
        }

        public IEnumerable<ScriptableObjectInstaller> ScriptableObjectInstallers
        {
            get { return _scriptableObjectInstallers; }
            set { _scriptableObjectInstallers = value.ToList(); }
        }

        internal void InstallAndInject(DiContainer container, System.Action inject)
        {
            Container = container;
            // Null installers are skipped; Zenject's Context asserts on a null entry.
            foreach (var installer in _scriptableObjectInstallers.Where(i => i != null))
            {
                installer.Install(container);
            }
            foreach (var installer in _monoInstallers.Where(i => i != null))
            {
                installer.Install(container);
            }
            container.FlushQueue();
            inject();
            // Runs inside Awake; Zenject's kernel calls Initialize from Start.
            container.InitializeAll();
        }
    }

    [DefaultExecutionOrder(-9999)]
    public class SceneContext : Context
    {
        private static readonly List<SceneContext> Running = new List<SceneContext>();

        [SerializeField] private List<string> _contractNames = new List<string>();
        [SerializeField] private List<string> _parentContractNames = new List<string>();

        public IEnumerable<string> ContractNames
        {
            get { return _contractNames; }
            set { _contractNames = value.ToList(); }
        }

        public IEnumerable<string> ParentContractNames
        {
            get { return _parentContractNames; }
            set { _parentContractNames = value.ToList(); }
        }

        private void Awake()
        {
            Running.RemoveAll(c => c == null);
            // Takes only the latest matching context, and otherwise has no parent; Zenject uses
            // every match, throws when parent contracts are named but none matches, and otherwise
            // parents to the ProjectContext.
            var parent = Running.LastOrDefault(c => c.Container != null && c._contractNames.Intersect(_parentContractNames).Any());
            var container = new DiContainer(parent == null ? null : parent.Container);
            var scene = gameObject.scene;
            container.Roots = () => scene.GetRootGameObjects();
            Running.Add(this);
            InstallAndInject(container, () =>
            {
                foreach (var root in scene.GetRootGameObjects())
                {
                    container.InjectTree(root, null, null, new List<Arg>());
                }
            });
        }

        private void OnDestroy()
        {
            Running.Remove(this);
        }
    }

    public class GameObjectContext : Context
    {
        internal static GameObjectContext Of(Transform t, Transform stop, GameObjectContext fallback)
        {
            for (var x = t; x != null; x = x.parent)
            {
                var context = x.GetComponent<GameObjectContext>();
                if (context != null)
                {
                    return context;
                }
                if (x == stop)
                {
                    break;
                }
            }
            return fallback;
        }

        internal void Install(DiContainer parent, Component target, List<Arg> args)
        {
            if (Container != null)
            {
                return;
            }
            var container = new DiContainer(parent) { DefaultParent = transform };
            container.Roots = () => new[] { gameObject };
            InstallAndInject(container, () => container.InjectTree(gameObject, this, target, args));
        }
    }
}
